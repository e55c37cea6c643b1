using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Applies received version 1 "herbiciderateunit" revisions: the row is saved at once with its revision record. A deleted revision carries only the id.
    /// </summary>
    [SRDISingleton]
    internal class Obj_HerbicideRateUnit_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var syncObject = JsonConvert.DeserializeObject<Obj_HerbicideRateUnit_V1>(revision.ObjectData);
                // The stored row is loaded first, so fields not sent keep their values.
                var row = new HerbicideRateUnit(revision.DBInfo, syncObject.HerbicideRateUnitID);
                row.HerbicideRateUnitID = syncObject.HerbicideRateUnitID;
                if (!revision.Deleted)
                {
                    row.UnitOf = syncObject.UnitOf;
                    row.UnitPer = syncObject.UnitPer;
                    row.Unit = syncObject.Unit;
                    row.SortOrder = syncObject.SortOrder;
                }
                row.Deleted = revision.Deleted;

                // There is no bulk form of this row, so it is saved here with its revision record.
                row.Save(revision.ToDatabaseRevision(syncObject.HerbicideRateUnitID, row));
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_HerbicideRateUnit_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
}
