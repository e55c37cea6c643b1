using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Applies received version 1 "herbiciderate" revisions in the batched path: the row and its revision record are queued in FastUpdates, nothing is written here. A deleted revision carries only the id.
    /// </summary>
    [SRDISingleton]
    internal class Obj_HerbicideRate_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var syncObject = JsonConvert.DeserializeObject<Obj_HerbicideRate_V1>(revision.ObjectData);
                var row = new HerbicideRate_FastUpdate();
                row.HerbicideRateID = syncObject.HerbicideRateID;
                if (!revision.Deleted)
                {
                    row.HerbicideID = syncObject.HerbicideID;
                    row.HerbicideRateUnit = syncObject.HerbicideRateUnit;
                    // The rate arrives as text; text that does not parse leaves 0.
                    if (double.TryParse(syncObject.HerbicideRate, out double rate))
                    {
                        row.Rate = rate;
                    }
                    row.Formulation = syncObject.Formulation;
                    row.Description = syncObject.Description;
                }
                row.Deleted = revision.Deleted;

                // The row is queued before its revision record.
                FastUpdates.Add(row);
                FastUpdates.Add(revision.ToDatabaseRevisionFast(syncObject.HerbicideRateID, row.TableName));
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_HerbicideRate_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
}
