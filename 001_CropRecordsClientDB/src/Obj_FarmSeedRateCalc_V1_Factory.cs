/*
 * Applies received version-1 farm seed-rate calculation revisions, following the same pattern as
 * the seed-rate factory. One overload loads any existing FarmSeedRateCalc, overwrites its fields
 * from the JSON payload and saves it with the given revision. The other builds a
 * FarmSeedRateCalc_FastUpdate and revision record and appends both to the caller's list for
 * batched execution. Values are copied without text parsing, and the deleted flag comes from the
 * revision envelope.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.Models.Seed;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Helper;
using Newtonsoft.Json;
using Microsoft.Extensions.Logging;
using NLog;
namespace CropRecordsClientDB
{
[SRDISingleton]
internal class Obj_FarmSeedRateCalc_V1_Factory
{
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
    {
        ProcessRevisionResult pr = new ProcessRevisionResult();
        try
        {
            Obj_FarmSeedRateCalc_V1 pObj = JsonConvert.DeserializeObject<Obj_FarmSeedRateCalc_V1>(revision.ObjectData);
            // The constructor loads any existing row by ID, and every field below is then
            // overwritten from the payload.
            FarmSeedRateCalc data = new FarmSeedRateCalc(revision.DBInfo, pObj.FarmSeedRateCalcID);
         // The key is reassigned from the payload so it is set even when no stored row was found.
         data.FarmSeedRateCalcID = pObj.FarmSeedRateCalcID;
         data.FarmID = pObj.FarmID;
         data.CropYear = pObj.CropYear;
         data.CropVarietyID = pObj.CropVarietyID;
         data.CropVarietyName = pObj.CropVarietyName;
         data.SeedLot = pObj.SeedLot;
         data.TKW = pObj.TKW;
         data.TKW_Unit = pObj.TKW_Unit;
         data.DesiredPlantStand = pObj.DesiredPlantStand;
         data.DesiredPlantStandUnit = pObj.DesiredPlantStandUnit;
         data.GerminationPct = pObj.GerminationPct;
         data.MortalityPct = pObj.MortalityPct;
         data.SeedingRate = pObj.SeedingRate;
         data.SeedingRateUnit = pObj.SeedingRateUnit;
         data.AltSeedingRate = pObj.AltSeedingRate;
         data.AltSeedingRateUnit = pObj.AltSeedingRateUnit;
            data.Deleted = revision.Deleted;
            Revision rev = revision.ToDatabaseRevision(pObj.FarmSeedRateCalcID, data);
            // Saving with the revision passed in stores the change under that revision.
            data.Save(rev);
            pr.Success = true;
        }
        catch (Exception ex)
        {
            pr.Success = false;
            // Any failure, including malformed JSON, is reported through the result instead of
            // being thrown.
            pr.ErrorMessage = "Obj_FarmSeedRateCalc_V1_Factory.ProcessRevision Failed: " + ex.ToString();
        }
        return (pr);
    }
    /// <summary>
    /// Queues the work instead of writing it, and the caller must execute the FastUpdates list
    /// afterwards.
    /// </summary>
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
    {
        ProcessRevisionResult pr = new ProcessRevisionResult();
        try
        {
            var pObj = JsonConvert.DeserializeObject<Obj_FarmSeedRateCalc_V1>(revision.ObjectData); 
            var data = new FarmSeedRateCalc_FastUpdate();
         data.FarmSeedRateCalcID = pObj.FarmSeedRateCalcID;
         data.FarmID = pObj.FarmID;
         data.CropYear = pObj.CropYear;
         data.CropVarietyID = pObj.CropVarietyID;
         data.CropVarietyName = pObj.CropVarietyName;
         data.SeedLot = pObj.SeedLot;
         data.TKW = pObj.TKW;
         data.TKW_Unit = pObj.TKW_Unit;
         data.DesiredPlantStand = pObj.DesiredPlantStand;
         data.DesiredPlantStandUnit = pObj.DesiredPlantStandUnit;
         data.GerminationPct = pObj.GerminationPct;
         data.MortalityPct = pObj.MortalityPct;
         data.SeedingRate = pObj.SeedingRate;
         data.SeedingRateUnit = pObj.SeedingRateUnit;
         data.AltSeedingRate = pObj.AltSeedingRate;
         data.AltSeedingRateUnit = pObj.AltSeedingRateUnit;
            data.Deleted = revision.Deleted;
            Revision_FastUpdate rev = revision.ToDatabaseRevisionFast(pObj.FarmSeedRateCalcID, data.TableName);
            // The row goes into the list before its revision record, the same order the seed-rate
            // factory uses.
            FastUpdates.Add(data);
            FastUpdates.Add(rev);
            pr.Success = true;
        }
        catch (Exception ex)
        {
            pr.Success = false;
            pr.ErrorMessage = "Obj_FarmSeedRateCalc_V1_Factory.ProcessRevision Failed: " + ex.ToString();
        }
        return (pr);
    }
}
}
