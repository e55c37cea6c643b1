/*
 * Converts crop health rows to and from the version 1 sync object Obj_CropHealth_V1.
 * CropHealth_Sync builds the outgoing object for a revision, and the factories turn a received
 * revision back into row data. The registered factory forwards to the fast path of
 * Obj_CropHealth_V1_Factory. That path writes nothing; it queues the row and its revision in the
 * FastUpdates list for a later batch write.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("crophealths")]
    internal class CropHealth_Sync : IObj_Sync
    {
        public CropHealth_Sync()
        {
            ObjectName = "crophealth";
            ObjectNamePlural = "crophealths";
            LatestVersion = 1;
        }

        protected override object GetSyncObject(Revision revision)
        {
            // Load clears the ID when the row is missing, so the revision's row ID is put back to
            // keep it in the outgoing object.
            var crophealth = new CropHealth(revision.DBInfo, revision.RowID);
            crophealth.CropHealthID = revision.RowID;
            return ToSyncObject(crophealth, revision);
        }

        /// <summary>
        /// For a deleted row or a deleted revision, only the ID is sent and the name and sort order
        /// are left unset. The sort order is sent as text. Any exception leaves the result null.
        /// </summary>
        public object ToSyncObject(CropHealth crophealth, Revision revision)
        {
            object syncObj = null;
            try
            {
                var syncObj2 = new Obj_CropHealth_V1();
                syncObj2.CropHealthID = crophealth.CropHealthID;
                if (!crophealth.Deleted && !revision.Deleted)
                {
                    syncObj2.CropHealthName = crophealth.CropHealthName;
                    syncObj2.SortOrder = crophealth.SortOrder.ToString();
                }
                syncObj = syncObj2;
            }
            catch { }
            return syncObj;
        }
    }

    [Attribute_SyncObjectName_Received("crophealth")]
    [SRDISingleton]
    internal class Obj_CropHealth_Factory : IObj_Factory
    {
        #region private Variables

        private Obj_CropHealth_V1_Factory v1Factory;
        #endregion private Variables

        public Obj_CropHealth_Factory(Obj_CropHealth_V1_Factory obj_CropHealth_V1_Factory)
        {
            v1Factory = obj_CropHealth_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [SRDISingleton]
    internal class Obj_CropHealth_V1_Factory
    {
        /// <summary>
        /// Applies a revision through a full CropHealth object instead of queuing a fast update. A
        /// SortOrder string that does not parse leaves the order at 0.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceuser)
        {
            ProcessRevisionResult retval = new ProcessRevisionResult();

            var syncObj = JsonConvert.DeserializeObject<Obj_CropHealth_V1>(revision.ObjectData);

            var crophealth = new CropHealth(revision.DBInfo, syncObj.CropHealthID);
            crophealth.CropHealthID = syncObj.CropHealthID;
            crophealth.CropHealthName = syncObj.CropHealthName;
            Int64 ord = 0;
            Int64.TryParse(syncObj.SortOrder, out ord);
            crophealth.SortOrder = ord;
            crophealth.Deleted = revision.Deleted;
            var dbRevision = revision.ToDatabaseRevision(syncObj.CropHealthID, crophealth);
            crophealth.Save(dbRevision);
            return retval;
        }

        /// <summary>
        /// Nothing is written here: the row and then its database revision are appended to
        /// FastUpdates for the caller to run. For a deletion only the ID and the flag are copied,
        /// so the name stays empty. A sort order that fails to parse becomes 0.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceuser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult retval = new ProcessRevisionResult();

            var syncObj = JsonConvert.DeserializeObject<Obj_CropHealth_V1>(revision.ObjectData);

            CropHealth_FastUpdate crophealth = new CropHealth_FastUpdate();
            crophealth.CropHealthID = syncObj.CropHealthID;

            if (!revision.Deleted)
            {
                crophealth.CropHealthName = syncObj.CropHealthName;
                Int64 ord = 0;
                Int64.TryParse(syncObj.SortOrder, out ord);
                crophealth.SortOrder = ord;
            }
            crophealth.Deleted = revision.Deleted;
            var dbRevision = revision.ToDatabaseRevisionFast(syncObj.CropHealthID, crophealth.TableName);
            FastUpdates.Add(crophealth);
            FastUpdates.Add(dbRevision);

            return retval;
        }
    }
}
