/*
 * Handles received "weed" revisions. A dispatcher chooses a version-specific factory by the
 * revision's ObjectVersion. The version 1 factory can either save a Weed entity directly with its
 * revision record or queue a Weed_FastUpdate row and its revision record in the caller's list.
 * Neither version 1 route catches exceptions, so deserialization or save errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Text.Json;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using NLog;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Registers this dispatcher as the handler for received objects named "weed".
    /// </summary>
    [Attribute_SyncObjectName_Received("weed")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_Weed_Factory : IObj_Factory
    {
        /// <summary>
        /// Factories for version 1 and for every other version, supplied through the constructor.
        /// </summary>
        Obj_Weed_V1_Factory asn;
        Obj_Weed_V2_Factory aso;
        public Obj_Weed_Factory(Obj_Weed_V1_Factory obj_Weed_V1_Factory, Obj_Weed_V2_Factory obj_Weed_V2_Factory)
        {
            asn = obj_Weed_V1_Factory;
            aso = obj_Weed_V2_Factory;
        }
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser,ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            // Only ObjectVersion 1 goes to the version 1 factory. Any other value, such as 2, 3 or
            // 0, is sent to the version 2 factory.
            if (revision.ObjectVersion == 1)
            {
                return asn.ProcessRevision(revision, clientDeviceUser,ref FastUpdates);
            }
            else
            {
                return aso.ProcessRevision(revision, clientDeviceUser,ref FastUpdates);
            }
        }
    }
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_Weed_V1_Factory
    {
        /// <summary>
        /// Direct route. It creates a Weed bound to the revision's DBInfo and id, copies the
        /// payload fields unless the revision is a deletion, and saves the entity with a revision
        /// record derived from it. No exception is caught here.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            Obj_Weed_V1 so = JsonConvert.DeserializeObject<Obj_Weed_V1>(revision.ObjectData);
            //check if this is a new entry or one to update.
            var weed = new Weed(revision.DBInfo, so.WeedID);
            weed.WeedID = so.WeedID;

            // A deletion leaves name, type and Obsolete untouched on the entity, and only the
            // Deleted flag changes.
            if (!revision.Deleted)
            {
                weed.WeedName = so.WeedName;
                weed.WeedTypeID = so.WeedTypeID;
                weed.Obsolete = so.Obsolete;
            }
            weed.Deleted = revision.Deleted;

            // create revision
            Revision rev = revision.ToDatabaseRevision(so.WeedID, weed);
            // The revision record is built from the entity after its fields are set, so both
            // reflect the same state when saved.
            weed.Save(rev);

            return ret;
        }
        /// <summary>
        /// Batched route. It fills a Weed_FastUpdate row and appends it, then its revision record,
        /// to the caller's list. With no try/catch, an invalid payload throws to the caller before
        /// anything is appended.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult ret = new ProcessRevisionResult();
            Obj_Weed_V1 so = JsonConvert.DeserializeObject<Obj_Weed_V1>(revision.ObjectData);

            Weed_FastUpdate weed = new Weed_FastUpdate();
            weed.WeedID= so.WeedID;

            // For a deletion, only WeedID and Deleted are set on the row.
            if (!revision.Deleted)
            {
                weed.WeedName = so.WeedName;
                weed.WeedTypeID = so.WeedTypeID;
                weed.Obsolete = so.Obsolete;
            }
            weed.Deleted = revision.Deleted;

            // create revision
            Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(so.WeedID, weed.TableName);


            // The row is queued ahead of its revision record, and both use WeedID and the row's
            // TableName.
            FastUpdates.Add(weed);
            FastUpdates.Add(rev);
            return ret;
        }
    }
}
