/*
 * Applies a received version 1 fieldoperationharvest revision in one of two ways. The two-argument
 * ProcessRevision writes the row at once through FieldOperationHarvest.Save(Revision). The
 * overload with FastUpdates only appends a FieldOperationHarvest_FastUpdate and its revision to
 * the list for a later batch write. Both return failures, malformed JSON included, in the result
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_FieldOperationHarvest_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();
            try
            {
                Obj_FieldOperationHarvest_V1 syncObject = JsonConvert.DeserializeObject<Obj_FieldOperationHarvest_V1>(revision.ObjectData);

                // Loading first makes an existing row take the update path; a miss clears the ID
                // to Guid.Empty, which is why it is set again below.
                var obj = new FieldOperationHarvest(revision.DBInfo, syncObject.FieldOperationHarvestID);
                obj.FieldOperationID = syncObject.FieldOperationID;
                obj.Notes = syncObject.Notes;
                obj.FieldOperationHarvestID = syncObject.FieldOperationHarvestID;
                obj.FieldWorkOrderHarvestID = syncObject.FieldWorkOrderHarvestID;
                obj.HarvestOperationType = syncObject.HarvestOperationType;
                // The deleted flag comes from the revision, not from the JSON object.
                obj.Deleted = revision.Deleted;

                var dbRevision = revision.ToDatabaseRevision(syncObject.FieldOperationHarvestID, obj);

                // Save(Revision) skips NewRevision; the revision here is built from the incoming
                // one.
                obj.Save(dbRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // The full exception text, including the stack trace, goes into the message.
                result.ErrorMessage = "Obj_FieldOperationHarvest_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }

        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var syncObject = JsonConvert.DeserializeObject<Obj_FieldOperationHarvest_V1>(revision.ObjectData);

                // No database read happens on this path; every field comes from the JSON, and the
                // queued INSERT OR REPLACE writes the whole row.
                var obj = new FieldOperationHarvest_FastUpdate();
                obj.FieldOperationID = syncObject.FieldOperationID;
                obj.Notes = syncObject.Notes;
                obj.FieldOperationHarvestID = syncObject.FieldOperationHarvestID;
                obj.FieldWorkOrderHarvestID = syncObject.FieldWorkOrderHarvestID;
                obj.HarvestOperationType = syncObject.HarvestOperationType;
                obj.Deleted = revision.Deleted;

                var dbRevision = revision.ToDatabaseRevisionFast(syncObject.FieldOperationHarvestID, obj.TableName);

                // The row is added before its revision, so a batch processed in list order writes
                // the row first.
                FastUpdates.Add(obj);
                FastUpdates.Add(dbRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FieldOperationHarvest_V1_Factory.ProcessRevision Failed: " + ex.ToString();
            }

            return result;
        }
    }
}
