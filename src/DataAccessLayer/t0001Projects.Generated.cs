/*
 * Project row keyed by a Guid; engineering documents refer to it through ProjectID, and its
 * constructor leaves the document collection empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace Cyrovio.Engineering.DataAccessLayer
{
    public class t0001Projects
    {
        public t0001Projects()
        {
            // A new project reports zero documents instead of a null collection.
            this.TEngineeringDocuments = new HashSet<TEngineeringDocument>();
        }

        /// <summary>
        /// The same Guid type and value that TEngineeringDocument.ProjectID and
        /// GetEngineeringDocuments filter on.
        /// </summary>
        public System.Guid ProjectID { get; set; }
        public string ProjectName { get; set; }
        public Nullable<int> ProjectP3ID { get; set; }
        public System.Guid FormatID { get; set; }
        public System.DateTime DateIn { get; set; }
        public Nullable<System.DateTime> DateUpdate { get; set; }
        public int UserID { get; set; }
        public string TransmittalName { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> RuleID { get; set; }
        public Nullable<bool> ConvertTRDateToShamsi { get; set; }
        public bool IsTender { get; set; }
        public bool IsFeasibility { get; set; }
        public Nullable<int> EstimationTypeID { get; set; }
        public Nullable<int> SecondProjectP3ID { get; set; }
        public string SMSCode { get; set; }
        public Nullable<int> BarsaProjectID { get; set; }
        public bool IsProcurement { get; set; }

        public virtual ICollection<TEngineeringDocument> TEngineeringDocuments { get; set; }
    }
}
