/*
 * Applies crop-group objects received during sync. Obj_CropGroup_Factory is matched to the name
 * cropgroup and forwards to the version 1 factory's queued overload. That overload decodes the
 * JSON payload into a CropGroup_FastUpdate and appends it, then its revision record, to the
 * caller's list. The other overload loads the CropGroup and saves it immediately through
 * Save(Revision), which records no new revision.
 */
namespace CropRecordsClientDB
{
    using System.Data.SQLite;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using System.IO.Compression;
    using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
    using CropRecordsPCL;
    using CropRecordsPCL.Services;
    using CropRecordsPCL.Helper;
    using CropRecordsPCL.Models;
    using CropRecordsPCL.Sync;
    using CropRecordsClientDB;

    [Attribute_SyncObjectName_Received("cropgroup")]
    [SRDISingleton]
    internal class Obj_CropGroup_Factory : IObj_Factory
    {
        Obj_CropGroup_V1_Factory v1Factory;

        public Obj_CropGroup_Factory(Obj_CropGroup_V1_Factory obj_CropGroup_V1_Factory)
        {
            v1Factory = obj_CropGroup_V1_Factory;
        }

        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return v1Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }


    [SRDISingleton]
    internal class Obj_CropGroup_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            Obj_CropGroup_V1 item = JsonConvert.DeserializeObject<Obj_CropGroup_V1>(revision.ObjectData);
            CropGroup cropGroup = new CropGroup(revision.DBInfo, item.CropGroupID);
            // CropGroup.Load clears the ID to Guid.Empty when the row is missing, so the received
            // ID is restored before saving. SaveObject then inserts or updates under that ID.
            cropGroup.CropGroupID = item.CropGroupID;
            if (!revision.Deleted)
            {
                cropGroup.CropGroupName = item.CropGroupName;
            }
            // A deleted revision saves with deleted=1. Because the name was skipped, it keeps
            // whatever name Load read.
            cropGroup.Deleted = revision.Deleted;
            Revision revision2 = revision.ToDatabaseRevision(item.CropGroupID, cropGroup);
            cropGroup.Save(revision2);
            return processRevisionResult;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
            Obj_CropGroup_V1 item = JsonConvert.DeserializeObject<Obj_CropGroup_V1>(revision.ObjectData);
            CropGroup_FastUpdate cropGroup = new CropGroup_FastUpdate();
            cropGroup.CropGroupID = item.CropGroupID;
            if (!revision.Deleted)
            {
                // When deleted, the queued row keeps an empty name, which INSERT OR REPLACE writes
                // over the stored one.
                cropGroup.CropGroupName = item.CropGroupName;
            }
            cropGroup.Deleted = revision.Deleted;
            Revision_FastUpdate revision2 = revision.ToDatabaseRevisionFast(item.CropGroupID, cropGroup.TableName);
            // Row first, then its revision record.
            FastUpdates.Add(cropGroup);
            FastUpdates.Add(revision2);
            return processRevisionResult;
        }
    }
}
