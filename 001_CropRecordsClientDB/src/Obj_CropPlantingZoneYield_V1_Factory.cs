using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Applies received version 1 "cropplantingzoneyield" revisions: the row is saved at once with its revision record. A deleted revision carries only the id.
    /// </summary>
    [SRDISingleton]
    internal class Obj_CropPlantingZoneYield_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var syncObject = JsonConvert.DeserializeObject<Obj_CropPlantingZoneYield_V1>(revision.ObjectData);
                // The stored row is loaded first, so fields not sent keep their values.
                var row = new CropPlantingZoneYield(revision.DBInfo, syncObject.CropPlantingZoneYieldID);
                row.CropPlantingZoneYieldID = syncObject.CropPlantingZoneYieldID;
                if (!revision.Deleted)
                {
                    row.YieldAverage = syncObject.YieldAverage;
                    row.YieldStdDev = syncObject.YieldStdDev;
                    row.YieldMin = syncObject.YieldMin;
                    row.YieldMax = syncObject.YieldMax;
                    row.PercentOfFieldAverage = syncObject.PercentOfFieldAverage;
                    row.ZoneAcres = syncObject.ZoneAcres;
                    row.YieldGoal = syncObject.YieldGoal;
                    row.DateCreatedTicks = syncObject.DateCreatedTicks;
                    row.CropPlantingID = syncObject.CropPlantingID;
                    row.Zone = syncObject.Zone;
                    row.YieldUnit = syncObject.YieldUnit;
                }
                row.Deleted = revision.Deleted;

                // There is no bulk form of this row, so it is saved here with its revision record.
                row.Save(revision.ToDatabaseRevision(syncObject.CropPlantingZoneYieldID, row));
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_CropPlantingZoneYield_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
}
