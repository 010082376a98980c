/*
 * Engineering document row: it holds its number, title and revision, its project and discipline,
 * an optional transmittal and purpose of issue, a workflow state, creation and modification audit
 * fields, and a set of optional yes/no check flags. EngineeringManager filters it by ProjectID,
 * DisciplineID, CurrentState and CreationUserID.
 */
using Cyrovio.Common.DataAccessLayer;
using System;

namespace Cyrovio.Engineering.DataAccessLayer
{
    public class TEngineeringDocument : IEntity
    {
        public int ID { get; set; }
        public string DocumentNo { get; set; }
        public string DocumentTitle { get; set; }
        /// <summary>
        /// A Guid that matches t0001Projects.ProjectID.
        /// </summary>
        public System.Guid ProjectID { get; set; }
        public int DisciplineID { get; set; }
        public string DisciplineName { get; set; }
        public Nullable<int> SheetNo { get; set; }
        /// <summary>
        /// Nullable, so a document can exist without being attached to a transmittal.
        /// </summary>
        public Nullable<int> TransmittalID { get; set; }
        public Nullable<int> PurposeOfIssueID { get; set; }
        public string Description { get; set; }
        public string Revision { get; set; }
        /// <summary>
        /// The cartable compares this against fixed numbers, and a null state matches none of those
        /// tests.
        /// </summary>
        public Nullable<int> CurrentState { get; set; }
        public string FileDirection { get; set; }
        /// <summary>
        /// Compared with the current user's ID to decide which documents are the user's own.
        /// </summary>
        public int CreationUserID { get; set; }
        public System.DateTime CreationDate { get; set; }
        public Nullable<System.DateTime> LastModifiedDate { get; set; }
        public Nullable<int> LastModifiedUserID { get; set; }
        public Nullable<bool> CheckDocNumber { get; set; }
        public Nullable<bool> CheckUnitName { get; set; }
        public Nullable<bool> CheckDocTitle { get; set; }
        public Nullable<bool> CheckDocRev { get; set; }
        public Nullable<bool> CheckPageNumber { get; set; }
        public Nullable<bool> CheckTableContent { get; set; }
        public Nullable<bool> ChecDocFormat { get; set; }
        public Nullable<bool> CheckRevMark { get; set; }
        public Nullable<bool> CheckProject { get; set; }
        public Nullable<bool> UploadPdf { get; set; }
        public Nullable<bool> Appendix { get; set; }
        public Nullable<bool> ChangeReferPrevious { get; set; }
        public Nullable<bool> ChangeLeadOptim { get; set; }

        public virtual t0001Projects t0001Projects { get; set; }
        /// <summary>
        /// Two separate references to the users table; which foreign key each one follows is set by
        /// the model mapping.
        /// </summary>
        public virtual t100SecurityUsers t100SecurityUsers { get; set; }
        public virtual t100SecurityUsers t100SecurityUsers1 { get; set; }
        public virtual TTransmittal TTransmittal { get; set; }
        public virtual TPurposeOfIssue TPurposeOfIssue { get; set; }
    }
}
