using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Applies received version 1 "farmsoilsamplingdefault" revisions: the row is saved at once with its revision record. A deleted revision carries only the id.
    /// </summary>
    [SRDISingleton]
    internal class Obj_FarmSoilSamplingDefault_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var syncObject = JsonConvert.DeserializeObject<Obj_FarmSoilSamplingDefault_V1>(revision.ObjectData);
                // The stored row is loaded first, so fields not sent keep their values.
                var row = new FarmSoilSamplingDefault(revision.DBInfo, syncObject.FarmSoilSamplingDefaultID);
                row.FarmSoilSamplingDefaultID = syncObject.FarmSoilSamplingDefaultID;
                if (!revision.Deleted)
                {
                    row.FarmID = syncObject.FarmID;
                    row.DefaultSettingsJson = syncObject.DefaultSettingsJson;
                    row.JsonVersion = syncObject.JsonVersion;
                }
                row.Deleted = revision.Deleted;

                // There is no bulk form of this row, so it is saved here with its revision record.
                row.Save(revision.ToDatabaseRevision(syncObject.FarmSoilSamplingDefaultID, row));
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FarmSoilSamplingDefault_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
}
