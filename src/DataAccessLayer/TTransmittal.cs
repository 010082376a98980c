/*
 * Transmittal row that groups engineering documents and records its number, date, type byte and
 * the audit fields that Transmittal.Commit fills in.
 */
using Cyrovio.Common.DataAccessLayer;
using System;
using System.Collections.Generic;

namespace Cyrovio.Engineering.DataAccessLayer
{
    public class TTransmittal : IEntity
    {
        public TTransmittal()
        {
            // An empty set on a new row lets Transmittal.HasDocument report false.
            this.TEngineeringDocuments = new HashSet<TEngineeringDocument>();
        }

        public int ID { get; set; }
        public string TransmittalNo { get; set; }
        public System.DateTime TransmittalDate { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Stored as a byte, and Transmittal exposes it as an enum.
        /// </summary>
        public byte TransmittalType { get; set; }
        /// <summary>
        /// Left at 0 and DateTime.MinValue on a new row, and Commit treats those defaults as unset.
        /// </summary>
        public int CreationUserID { get; set; }
        public System.DateTime CreationDate { get; set; }
        public Nullable<System.DateTime> LastModifiedDate { get; set; }
        public Nullable<int> LastModifiedUserID { get; set; }

        public virtual t100SecurityUsers t100SecurityUsers { get; set; }
        public virtual t100SecurityUsers t100SecurityUsers1 { get; set; }
        public virtual ICollection<TEngineeringDocument> TEngineeringDocuments { get; set; }
    }
}
