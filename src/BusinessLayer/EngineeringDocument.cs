/*
 * Wraps a TEngineeringDocument data entity as a business object whose properties read and write
 * the entity's columns directly. A few read-only values come from related records instead.
 * Instances come from the constructor or the two Make factories. One factory supplies a blank
 * entity when none is given, and the other returns null when there is nothing to wrap. The
 * transmittal link is exposed through a relation handler, built on first use, that edits
 * TransmittalID. Commit stamps the creation and last-modified audit fields with the current user
 * and the local time.
 */
using Cyrovio.Common;
using Cyrovio.Common.DataAccessLayer;
using Cyrovio.Engineering.DataAccessLayer;
using System;
using System.Collections.Generic;
using Cyrovio.Common.BusinessLayer.Enums;
using Cyrovio.Common.BusinessLayer;
using Cyrovio.Common.BusinessLayer.Exceptions;
using Cyrovio.Common.BusinessLayer.User;

namespace Cyrovio.Engineering.BusinessLayer
{
    /// <summary>
    /// Engineering Document
    /// </summary>
    [Cyrovio.Common.BusinessLayer.Description(Name = "Transmittal Document")]
    public class EngineeringDocument : DomainEntity<Cyrovio.Engineering.DataAccessLayer.ROSEDBDocumentEntities, Cyrovio.Engineering.DataAccessLayer.TEngineeringDocument>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"> ROSEDBDocumentEntities </param>
        /// <param name="entity">   IEntity      </param>
        /// <param name="entityPropName"> string </param>
        public EngineeringDocument(ROSEDBDocumentEntities context, IEntity entity, string entityPropName = null) : base(context, entity ?? new TEngineeringDocument(), entityPropName) { }

        /// <summary>
        /// Creates a document around a new, empty TEngineeringDocument, because passing null makes
        /// the constructor substitute one.
        /// </summary>
        internal static EngineeringDocument Make(ROSEDBDocumentEntities context)
        {
            return new EngineeringDocument(context, null);
        }

        /// <summary>
        /// Wraps an existing entity. Unlike the one-argument overload, a null entity yields null
        /// rather than a blank document, so callers must check the result.
        /// </summary>
        internal static EngineeringDocument Make(ROSEDBDocumentEntities context, IEntity entity, string entityProp = null)
        {
            if (entity == null) return null;

            var result = new EngineeringDocument(context, entity, entityProp);

            // If Entity is still null once the base constructor has run, null is returned instead
            // of a wrapper with nothing behind it.
            return result.Entity == null ? null : result;
        }


        /// <summary>
        /// TransmittalID
        /// </summary>
        public int? TransmittalID
        {
            get { return Entity.TransmittalID; }
            set { Entity.TransmittalID = value; }
        }

        /// <summary>
        /// Cached handler, created on the first read of TransmittalInfo and reused afterwards. The
        /// Transmittal passed to it is the one linked at the moment it was built.
        /// </summary>
        private RelationHandler<Transmittal> transmittal;

        /// <summary>
        /// Transmittal
        /// </summary>
        public RelationHandler<Transmittal> TransmittalInfo
        {
            get
            {
                // Built lazily, so a document whose transmittal is never read never creates a
                // Transmittal wrapper.
                if (transmittal == null)
                {
                    // The reference reads and writes the document's TransmittalID, so it works with
                    // no transmittal linked and relinking never touches a transmittal's own key.
                    Ref<int?> rid = new Ref<int?>(() => Entity.TransmittalID, a => Entity.TransmittalID = a);
                    // Pairs the ID reference with the wrapper that Transmittal.Make builds from
                    // the TTransmittal navigation entity as it stands now.
                    transmittal = new RelationHandler<Transmittal>(rid, Transmittal.Make(Context, Entity.TTransmittal));
                }

                return transmittal;
            }
        }

        /// <summary>
        /// Document No.
        /// </summary>
        public string DocumentNo
        {
            get { return Entity.DocumentNo; }
            set { Entity.DocumentNo = value; }
        }

        /// <summary>
        /// Document Title
        /// </summary>
        public string DocumentTitle
        {
            get { return Entity.DocumentTitle; }
            set { Entity.DocumentTitle = value; }
        }

        /// <summary>
        /// ID of project Engineering Document 
        /// </summary>
        public Guid ProjectID
        {
            get { return Entity.ProjectID; }
            set { Entity.ProjectID = value; }
        }

        /// <summary>
        /// ID Discipline
        /// </summary>
        public int DisciplineID
        {
            get { return Entity.DisciplineID; }
            set { Entity.DisciplineID = value; }
        }

        /// <summary>
        /// Discipline Name
        /// </summary>
        public string DisciplineName
        {
            get { return Entity.DisciplineName; }
            set { Entity.DisciplineName = value; }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string  Description
        {
            get { return Entity.Description; }
            set { Entity.Description = value; }
        }


        /// <summary>
        /// SheetNo
        /// </summary>
        public int? SheetNo
        {
            get { return Entity.SheetNo; }
            set { Entity.SheetNo = value; }
        }

        /// <summary>
        ///  Revision
        /// </summary>
        public string Revision
        {
            get { return Entity.Revision; }
            set { Entity.Revision = value; }
        }

        /// <summary>
        /// File	Direction
        /// </summary>
        public string FileDirection
        {
            get { return Entity.FileDirection; }
            set { Entity.FileDirection = value; }
        }

        /// <summary>
        ///  Current document state
        /// </summary>
        public DocumentState CurrentState
        {

            // The stored column is a nullable integer, so a read needs a state to have been
            // stored. An integer with no matching member, such as 99, comes back as an unnamed
            // DocumentState value rather than failing.
            get { return (DocumentState)Entity.CurrentState.Value; }
            // Writes the enum's underlying integer, so a member whose value is 3 is stored as 3.
            set { Entity.CurrentState = ((int)value); }
        }

        /// <summary>
        /// PurposeOfIssueID
        /// </summary>
        public int? PurposeOfIssueID
        {
            get { return Entity.PurposeOfIssueID; }
            set { Entity.PurposeOfIssueID = value; }
        }


        /// <summary>
        /// PurposeOfIssue
        /// </summary>
        public string PurposeOfIssue
        {
            get {
                // Read-only. The title comes from the related purpose-of-issue record, and an
                // empty string, not null, is returned when none is attached.
                if (Entity.TPurposeOfIssue != null)
                    return Entity.TPurposeOfIssue.Title;
                return "";
            }
        }

      
        /// <summary>
        /// Last modification date
        /// </summary>
        public DateTime? LastModifiedDate
        {
            get { return Entity.LastModifiedDate; }
            set { Entity.LastModifiedDate = value; }
        }

        /// <summary>
        /// End user user that last modified the object
        /// </summary>
        public int? LastModifiedUserID
        {
            get { return Entity.LastModifiedUserID; }
            set { Entity.LastModifiedUserID = value; }
        }

        /// <summary>
        /// User ID of the creator of the document
        /// </summary>
        public int CreationUserID
        {
            get { return Entity.CreationUserID; }
            set { Entity.CreationUserID = value; }
        }


        /// <summary>
        /// Creation User name
        /// </summary>
        public string CreationUser
        {
            // Returns only the creator's last name, taken from the related security user record.
            // With no such record the result is null, unlike PurposeOfIssue, which returns an
            // empty string.
            get { if (Entity.t100SecurityUsers != null)
                    return Entity.t100SecurityUsers.LastName;
                return null;
            }
            }

        /// <summary>
        /// Appendix
        /// </summary>
        public bool? Appendix
        {
            get { return Entity.Appendix; }
            set { Entity.Appendix = value; }
        }

        /// <summary>
        /// ChangeLeadOptim
        /// </summary>
        public bool? ChangeLeadOptim
        {
            get { return Entity.ChangeLeadOptim; }
            set { Entity.ChangeLeadOptim = value; }
        }

        /// <summary>
        ///  ChangeReferPrevious
        /// </summary>
        public bool? ChangeReferPrevious
        {
            get { return Entity.ChangeReferPrevious; }
            set { Entity.ChangeReferPrevious = value; }
        }

        /// <summary>
        /// ChecDocFormat
        /// </summary>
        public bool? ChecDocFormat
        {
            get { return Entity.ChecDocFormat; }
            set { Entity.ChecDocFormat = value; }
        }


        /// <summary>
        /// CheckDocNumber
        /// </summary>
        public bool? CheckDocNumber
        {
            get { return Entity.CheckDocNumber; }
            set { Entity.CheckDocNumber = value; }
        }

        /// <summary>
        /// CheckDocRev
        /// </summary>
        public bool? CheckDocRev
        {
            get { return Entity.CheckDocRev; }
            set { Entity.CheckDocRev = value; }
        }

        /// <summary>
        /// CheckDocTitle
        /// </summary>
        public bool? CheckDocTitle
        {
            get { return Entity.CheckDocTitle; }
            set { Entity.CheckDocTitle = value; }
        }

        /// <summary>
        /// CheckPageNumber
        /// </summary>
        public bool? CheckPageNumber
        {
            get { return Entity.CheckPageNumber; }
            set { Entity.CheckPageNumber = value; }
        }

        /// <summary>
        /// CheckProject
        /// </summary>
        public bool? CheckProject
        {
            get { return Entity.CheckProject; }
            set { Entity.CheckProject = value; }
        }

        /// <summary>
        ///  CheckRevMark
        /// </summary>
        public bool? CheckRevMark
        {
            get { return Entity.CheckRevMark; }
            set { Entity.CheckRevMark = value; }
        }

        /// <summary>
        ///  CheckTableContent
        /// </summary>
        public bool? CheckTableContent
        {
            get { return Entity.CheckTableContent; }
            set { Entity.CheckTableContent = value; }
        }

        /// <summary>
        /// CheckUnitName
        /// </summary>
        public bool? CheckUnitName
        {
            get { return Entity.CheckUnitName; }
            set { Entity.CheckUnitName = value; }
        }

        /// <summary>
        /// UploadPdf
        /// </summary>
        public bool? UploadPdf
        {
            get { return Entity.UploadPdf; }
            set { Entity.UploadPdf = value; }
        }

        /// <summary>
        /// Runs the base commit first, then fills the audit fields on the entity. The creation
        /// values are set only while they still hold their defaults, and the last-modified values
        /// are set on every commit.
        /// </summary>
        protected override void Commit(ref List<ServerError> errors)
        {

            base.Commit(ref errors);
            // Read once, so the creation and modification user IDs set below come from the same
            // lookup.
            var userID = UserManager.GetCurrentUser().ID;
            // DateTime.MinValue is the default of a non-nullable DateTime, so it marks a creation
            // date that was never set. A date that is already set is kept.
            if (Entity.CreationDate == DateTime.MinValue)
                Entity.CreationDate = DateTime.Now;

            // Zero counts as having no creator. An ID that is already set, for example 17 from an
            // earlier save, stays, and only a document without one gets the current user.
            if (Entity.CreationUserID == 0)
                Entity.CreationUserID = userID;

            // Overwritten on every commit, so afterwards these hold the committing user and the
            // local time. DateTime.Now is read separately from the creation timestamp, so the two
            // times can differ slightly.
            Entity.LastModifiedUserID = userID;
            Entity.LastModifiedDate = DateTime.Now;
        }

    }
}
