/*
 * Turns received sync revisions for insecticide groups into database changes.
 * Obj_InsecticideGroup_Factory is the entry point tagged with the received object name, and it
 * forwards each revision to the V1 factory. The V1 factory reads the revision's JSON into
 * Obj_InsecticideGroup_V1. One V1 path loads the row, copies the fields and saves it at once. The
 * other builds an InsecticideGroup_FastUpdate and queues it, with a revision record, on a
 * caller-owned list for a later batch write.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("insecticidegroup")]
    [CropRecordsPCL.SRDISingleton]
    class Obj_InsecticideGroup_Factory : IObj_Factory
    {
        /// <summary>
        /// Set once by the constructor and used by the forwarding method below.
        /// </summary>
        Obj_InsecticideGroup_V1_Factory _obj_insecticidegroup_v1_factory;

        public Obj_InsecticideGroup_Factory(Obj_InsecticideGroup_V1_Factory obj_InsecticideGroup_V1_Factory)
        {
            _obj_insecticidegroup_v1_factory = obj_InsecticideGroup_V1_Factory;
        }
        /// <summary>
        /// This entry point reaches only the fast-update path; FastUpdates is appended to, never
        /// replaced.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return _obj_insecticidegroup_v1_factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [CropRecordsPCL.SRDISingleton]
    class Obj_InsecticideGroup_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceuser)
        {
            ProcessRevisionResult retProcessRevisionResult = new ProcessRevisionResult();

            Obj_InsecticideGroup_V1 obj_InsecticideGroup_V1 = JsonConvert.DeserializeObject<Obj_InsecticideGroup_V1>(revision.ObjectData);
            InsecticideGroup insecticidegroup = new InsecticideGroup(revision.DBInfo, obj_InsecticideGroup_V1.InsecticideGroupID);
            // Assigned again because the constructor's load clears the ID to Guid.Empty when no
            // row exists yet, and the save must keep the sender's ID.
            insecticidegroup.InsecticideGroupID = obj_InsecticideGroup_V1.InsecticideGroupID;

            if (revision.Deleted == false)
            {
                Int64 SortOrderTest = 0;
                // A SortOrder that is null or not a whole number leaves SortOrderTest at 0, e.g.
                // "12a" gives 0.
                Int64.TryParse(obj_InsecticideGroup_V1.SortOrder, out SortOrderTest);
                insecticidegroup.InsecticideGroupName = obj_InsecticideGroup_V1.InsecticideGroupName;
                insecticidegroup.SortOrder = SortOrderTest;
            }

            insecticidegroup.Deleted = revision.Deleted;
            Revision rev = revision.ToDatabaseRevision(obj_InsecticideGroup_V1.InsecticideGroupID, insecticidegroup);
            // Save(rev) calls SaveObject(false), so no further revision record is written for a
            // change that arrived by sync.
            insecticidegroup.Save(rev);

            return retProcessRevisionResult;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceuser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult retProcessRevisionResult = new ProcessRevisionResult();

            Obj_InsecticideGroup_V1 obj_insecticidegroup_v1 = JsonConvert.DeserializeObject<Obj_InsecticideGroup_V1>(revision.ObjectData);
            InsecticideGroup_FastUpdate insecticidegroup = new InsecticideGroup_FastUpdate();
            insecticidegroup.InsecticideGroupID = obj_insecticidegroup_v1.InsecticideGroupID;

            if (revision.Deleted == false)
            {
                insecticidegroup.InsecticideGroupName = obj_insecticidegroup_v1.InsecticideGroupName;
                Int64 SortOrderTest = 0;
                Int64.TryParse(obj_insecticidegroup_v1.SortOrder, out SortOrderTest);
                insecticidegroup.SortOrder = SortOrderTest;
            }

            insecticidegroup.Deleted = revision.Deleted;
            Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(obj_insecticidegroup_v1.InsecticideGroupID, insecticidegroup.TableName);
            // The row is queued before its revision record, and the list keeps that order for the
            // caller.
            FastUpdates.Add(insecticidegroup);
            FastUpdates.Add(rev);

            return retProcessRevisionResult;
        }
    }
}
