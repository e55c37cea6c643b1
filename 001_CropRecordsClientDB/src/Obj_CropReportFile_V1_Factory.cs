using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Applies received version 1 "cropreportfile" revisions in the batched path: the row and its revision record are queued in FastUpdates, nothing is written here. A deleted revision carries only the id.
    /// </summary>
    [SRDISingleton]
    internal class Obj_CropReportFile_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var syncObject = JsonConvert.DeserializeObject<Obj_CropReportFile_V1>(revision.ObjectData);
                var row = new CropReportFile_FastUpdate();
                row.CropReportFileID = syncObject.CropReportFileID;
                if (!revision.Deleted)
                {
                    row.CropReportID = syncObject.CropReportID;
                    row.FileReferenceID = syncObject.FileReferenceID;
                }
                row.Deleted = revision.Deleted;

                // The row is queued before its revision record.
                FastUpdates.Add(row);
                FastUpdates.Add(revision.ToDatabaseRevisionFast(syncObject.CropReportFileID, row.TableName));
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_CropReportFile_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
}
