/*
 * User row with login, name, contact, picture and status fields, and two collections each of
 * transmittals and engineering documents, one for each of the two user references those rows
 * carry. The constructor sets all four collections to empty sets so that code can add to them
 * without a null check.
 */
using System;
using System.Collections.Generic;

namespace Cyrovio.Engineering.DataAccessLayer
{
    public class t100SecurityUsers
    {
        public t100SecurityUsers()
        {
            this.TTransmittals = new HashSet<TTransmittal>();
            this.TTransmittals1 = new HashSet<TTransmittal>();
            // The same pairing as the transmittals: each collection answers one of the two user
            // references on TEngineeringDocument.
            this.TEngineeringDocuments = new HashSet<TEngineeringDocument>();
            this.TEngineeringDocuments1 = new HashSet<TEngineeringDocument>();
        }

        /// <summary>
        /// Integer key; the same kind of ID is stored in the CreationUserID and LastModifiedUserID
        /// columns.
        /// </summary>
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string PersonelCode { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string PersianLastName { get; set; }
        public string PersianFirstName { get; set; }
        public Nullable<bool> IsMan { get; set; }
        public Nullable<int> SexID { get; set; }
        public string Phone { get; set; }
        public string CellPhone { get; set; }
        public string ExtensionNo { get; set; }
        public Nullable<System.DateTime> StartJob { get; set; }
        public string CompanyEmail { get; set; }
        public string PersonalEmail { get; set; }
        public string Address { get; set; }
        public string Image { get; set; }
        /// <summary>
        /// Raw picture bytes, stored with their own name, size and content type fields below.
        /// </summary>
        public byte[] Pic { get; set; }
        public string PicName { get; set; }
        public Nullable<int> PicSize { get; set; }
        public string PicContentType { get; set; }
        /// <summary>
        /// A non-null bool, unlike IsChangedUserPassword, which may be null.
        /// </summary>
        public bool Enable { get; set; }
        public string HisUserName { get; set; }
        public string HisPassword { get; set; }
        public Nullable<bool> IsChangedUserPassword { get; set; }

        public virtual ICollection<TTransmittal> TTransmittals { get; set; }
        public virtual ICollection<TTransmittal> TTransmittals1 { get; set; }
        public virtual ICollection<TEngineeringDocument> TEngineeringDocuments { get; set; }
        public virtual ICollection<TEngineeringDocument> TEngineeringDocuments1 { get; set; }
    }
}
