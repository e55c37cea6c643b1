/*
 * Turns a received "vrcalcbatch" sync revision into VRCalcBatch storage work. The registered
 * factory forwards each revision to the V1 factory's fast overload. That overload deserializes the
 * revision's JSON into Obj_VRCalcBatch_V1, then queues a VRCalcBatch_FastUpdate row followed by a
 * Revision_FastUpdate row for a later bulk write. The other V1 overload writes directly: it builds
 * a VRCalcBatch for the batch ID, copies the payload fields over and saves it. Neither overload
 * catches exceptions, so bad JSON or a failed save reaches the caller.
 */
using CropRecordsPCL.Sync;
using CropRecordsPCL.Models;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{

    [Attribute_SyncObjectName_Received("vrcalcbatch")]
    [CropRecordsPCL.SRDISingleton]
    internal class Obj_VRCalcBatch_Factory : IObj_Factory
    {
        /// <summary>
        /// Version-specific factory supplied through the constructor; every revision this class
        /// receives is handed to it.
        /// </summary>
        Obj_VRCalcBatch_V1_Factory asd;
        public Obj_VRCalcBatch_Factory(Obj_VRCalcBatch_V1_Factory obj_VRCalcBatch_V1_Factory)
        {
            asd = obj_VRCalcBatch_V1_Factory;
        }

        /// <summary>
        /// FastUpdates is passed on by reference, so the rows the V1 factory appends end up in the
        /// caller's list.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            return asd.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
        }
    }

    [CropRecordsPCL.SRDISingleton]
    internal class Obj_VRCalcBatch_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();
            Obj_VRCalcBatch_V1 s = JsonConvert.DeserializeObject<Obj_VRCalcBatch_V1>(revision.ObjectData);
            // Built from the revision's database info and the batch ID; every synced field is then
            // overwritten from the payload.
            VRCalcBatch vrcalcbatch = new VRCalcBatch(revision.DBInfo, s.VRCalcBatchID);
            vrcalcbatch.VRCalcBatchID = s.VRCalcBatchID;
            vrcalcbatch.FarmContactID = s.FarmContactID;
            vrcalcbatch.DateCreatedTicks = s.DateCreatedTicks;
            vrcalcbatch.FarmID = s.FarmID;
            vrcalcbatch.Description = s.Description;
            vrcalcbatch.Deleted = revision.Deleted;

            Revision newrevision = revision.ToDatabaseRevision(s.VRCalcBatchID, vrcalcbatch);
            vrcalcbatch.Save(newrevision);
            return r;
        }


        /// <summary>
        /// The deleted flag of the revision is copied into the fast-update row here, so a
        /// batch entry is written with the deleted state of the revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult r = new ProcessRevisionResult();
            Obj_VRCalcBatch_V1 s = JsonConvert.DeserializeObject<Obj_VRCalcBatch_V1>(revision.ObjectData);
            VRCalcBatch_FastUpdate vrcalcbatch_FastUpdate = new VRCalcBatch_FastUpdate();
            vrcalcbatch_FastUpdate.VRCalcBatchID = s.VRCalcBatchID;
            vrcalcbatch_FastUpdate.FarmContactID = s.FarmContactID;
            vrcalcbatch_FastUpdate.DateCreatedTicks = s.DateCreatedTicks;
            vrcalcbatch_FastUpdate.FarmID = s.FarmID;
            vrcalcbatch_FastUpdate.Description = s.Description;
            vrcalcbatch_FastUpdate.Deleted = revision.Deleted;
            vrcalcbatch_FastUpdate.VRCalcBatchID = s.VRCalcBatchID;
            // The revision row carries only the batch ID and the data row's table name, which ties
            // it to the data row queued with it.
            Revision_FastUpdate newrevision_FastUpdate = revision.ToDatabaseRevisionFast(s.VRCalcBatchID, vrcalcbatch_FastUpdate.TableName);

            // Both rows are built before either is added, so an exception above leaves FastUpdates
            // untouched; the data row always comes before its revision row.
            FastUpdates.Add(vrcalcbatch_FastUpdate);
            FastUpdates.Add(newrevision_FastUpdate);
            return r;
        }
    }
}
