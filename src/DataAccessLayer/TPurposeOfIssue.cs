/*
 * Purpose-of-issue lookup row that many engineering documents can point to through
 * PurposeOfIssueID.
 */
using System;
using System.Collections.Generic;

namespace Cyrovio.Engineering.DataAccessLayer
{
    public class TPurposeOfIssue
    {
        public TPurposeOfIssue()
        {
            // Starts with an empty set, so the navigation is never null on a new instance.
            this.TEngineeringDocuments = new HashSet<TEngineeringDocument>();
        }

        public int ID { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public byte Type { get; set; }

        public virtual ICollection<TEngineeringDocument> TEngineeringDocuments { get; set; }
    }
}
