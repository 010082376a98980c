/*
 * Wraps one TTransmittal row as a domain object: its properties read and write straight through to
 * the row, and Commit stamps the audit fields. New instances come from Make(context), existing
 * rows from Make(context, entity), and Commit runs the base commit before it fills in the creation
 * and modification user and date.
 */
using Cyrovio.Common.BusinessLayer;
using Cyrovio.Common.BusinessLayer.Exceptions;
using Cyrovio.Common.BusinessLayer.User;
using Cyrovio.Common.DataAccessLayer;
using Cyrovio.Engineering.DataAccessLayer;
using System;
using System.Collections.Generic;

namespace Cyrovio.Engineering.BusinessLayer
{
    [Description(Name = "Transmittal No.")]
    public class Transmittal : DomainEntity<ROSEDBDocumentEntities, TTransmittal>
    {
        /// <summary>
        /// A null entity is replaced by a new TTransmittal, so a Transmittal built here always
        /// wraps a row.
        /// </summary>
        public Transmittal(ROSEDBDocumentEntities context, IEntity entity, string entityPropName = null)
            : base(context, entity ?? new TTransmittal(), entityPropName)
        {
        }

        #region Static Factory Methods

        internal static Transmittal Make(ROSEDBDocumentEntities context)
        {
            return new Transmittal(context, null);
        }

        /// <summary>
        /// Unlike the constructor, this returns null for a null entity instead of wrapping a blank
        /// row; it also returns null if the base constructor leaves Entity null.
        /// </summary>
        internal static Transmittal Make(ROSEDBDocumentEntities context, IEntity entity, string entityProp = null)
        {
            if (entity == null) return null;


            var result = new Transmittal(context, entity, entityProp);
            if (result.Entity == null) return null;

            return result;
        }

        #endregion

        public string TransmittalNo
        {
            get { return Entity.TransmittalNo; }
            set { Entity.TransmittalNo = value; }
        }

        public DateTime TransmittalDate
        {
            get { return Entity.TransmittalDate; }
            set { Entity.TransmittalDate = value; }
        }

        public Cyrovio.Common.BusinessLayer.Enums.TransmittalType TransmittalType
        {
            // The stored byte is cast to the enum, and the setter narrows the enum back to a byte.
            get { return (Cyrovio.Common.BusinessLayer.Enums.TransmittalType)Entity.TransmittalType; }
            set { Entity.TransmittalType = ((byte)value); }
        }

        public string Description
        {
            get { return Entity.Description; }
            set { Entity.Description = value; }
        }

        public bool HasDocument
        {
            // False both when the collection is null and when it is empty.
            get { return Entity.TEngineeringDocuments == null ? false : Entity.TEngineeringDocuments.Count > 0; }
        }

        public DateTime? LastModifiedDate
        {
            get { return Entity.LastModifiedDate; }
            set { Entity.LastModifiedDate = value; }
        }

        public int? LastModifiedUserID
        {
            get { return Entity.LastModifiedUserID; }
            set { Entity.LastModifiedUserID = value; }
        }

        protected override void Commit(ref List<ServerError> errors)
        {
            // The base commit runs first, and the audit stamps are set after it.
            base.Commit(ref errors);

            int currentUserId = UserManager.GetCurrentUser().ID;

            // DateTime.MinValue is the default for a new row, so the first commit sets the
            // creation date and later commits keep it.
            if (Entity.CreationDate == DateTime.MinValue)
                Entity.CreationDate = DateTime.Now;

            // CreationUserID 0 marks an unsaved row; for example, a new transmittal saved by user
            // 12 gets creator 12, and an edit by user 15 leaves the creator at 12.
            if (Entity.CreationUserID == 0)
                Entity.CreationUserID = currentUserId;

            // Last-modified values are overwritten on every commit, using local time.
            Entity.LastModifiedUserID = currentUserId;
            Entity.LastModifiedDate = DateTime.Now;
        }
    }
}
