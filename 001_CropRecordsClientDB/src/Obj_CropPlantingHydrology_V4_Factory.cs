/*
 * Turns a synced revision whose JSON payload is a version-4 crop planting hydrology object into a
 * local row, including the ET and grid scaling factors. One overload fills a
 * CropPlantingHydrology_Desktop row built from the revision's DBInfo and saves it together with
 * its database revision. The other fills a CropPlantingHydrology_FastUpdate row and queues it,
 * followed by its revision, in a caller-supplied list. In both, a deletion carries only the
 * planting ID and the Deleted flag. Exceptions are caught and returned in a ProcessRevisionResult
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Services;
using System.Transactions;

namespace CropRecordsClientDB
{
[SRDISingleton]
    internal class Obj_CropPlantingHydrology_V4_Factory
    {
        /// <summary>
        /// Read only by the catch of the overload that saves immediately.
        /// </summary>
        private readonly ILogger<Obj_CropPlantingHydrology_V4_Factory> logger;

        public Obj_CropPlantingHydrology_V4_Factory (ILogger<Obj_CropPlantingHydrology_V4_Factory> logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Returns Success true only when deserialization, conversion and Save all finish.
        /// Otherwise ErrorMessage holds the full exception text, and the same text is also logged.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult{};

            try
            {

                // A JSON "null" payload leaves data null, so reading CropPlantingID on the next
                // line throws before any row exists, and the catch turns that into a failed
                // result.
                var data = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V4>(revision.ObjectData);

                CropPlantingHydrology_Desktop obj = new CropPlantingHydrology_Desktop(revision.DBInfo, data.CropPlantingID);
                obj.CropPlantingID = data.CropPlantingID;

                // Example: a revision with Deleted true skips all thirteen copies below, so the
                // saved row keeps whatever its constructor set for those fields.
                if (!revision.Deleted)
                {
                    obj.CropSeedType = data.CropSeedType;
                    obj.CropSeedDate = data.CropSeedDate;
                    obj.EtcPM = data.EtcPM;
                    obj.Dei = data.Dei;
                    obj.DS = data.DS;
                    obj.VMC = data.VMC;
                    obj.ECe_Assumed_EC_of_soil_water_dS_per_m = data.ECe_Assumed_EC_of_soil_water_dS_per_m;
                    obj.ECe_Threshold_dS_per_m = data.ECe_Threshold_dS_per_m;
                    obj.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre = data.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre;
                    obj.CurrentSoilMoistureContent_Guess_fraction = data.CurrentSoilMoistureContent_Guess_fraction;
                    obj.RootZoneDepthOnFirstDay_m = data.RootZoneDepthOnFirstDay_m;
                    obj.ETScalingFactor__unitless = data.ETScalingFactor__unitless;
                    obj.GridScalingFactor__unitless = data.GridScalingFactor__unitless;
                }

                obj.Deleted = revision.Deleted;

                // This runs after Deleted is set, so the conversion sees the row in its final
                // state.
                var dbRevision = revision.ToDatabaseRevision(data.CropPlantingID, obj);

                obj.Save(dbRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = $"Obj_CropPlantingHydrology_V4_Factory.ProcessRevision Failed: {ex}";
                logger.LogError(ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Fills an in-memory row and hands it to the caller through FastUpdates instead of saving.
        /// Each successful call adds exactly two entries, the row and then its revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult{};

            try
            {

                var data = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V4>(revision.ObjectData);

                // Created with no arguments, so nothing is looked up by ID; the row holds only
                // what is copied below.
                CropPlantingHydrology_FastUpdate obj = new CropPlantingHydrology_FastUpdate();
                obj.CropPlantingID = data.CropPlantingID;

                if (!revision.Deleted)
                {
                    obj.CropSeedType = data.CropSeedType;
                    obj.CropSeedDate = data.CropSeedDate;
                    obj.EtcPM = data.EtcPM;
                    obj.Dei = data.Dei;
                    obj.DS = data.DS;
                    obj.VMC = data.VMC;
                    obj.ECe_Assumed_EC_of_soil_water_dS_per_m = data.ECe_Assumed_EC_of_soil_water_dS_per_m;
                    obj.ECe_Threshold_dS_per_m = data.ECe_Threshold_dS_per_m;
                    obj.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre = data.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre;
                    obj.CurrentSoilMoistureContent_Guess_fraction = data.CurrentSoilMoistureContent_Guess_fraction;
                    obj.RootZoneDepthOnFirstDay_m = data.RootZoneDepthOnFirstDay_m;
                    obj.ETScalingFactor__unitless = data.ETScalingFactor__unitless;
                    obj.GridScalingFactor__unitless = data.GridScalingFactor__unitless;
                }

                obj.Deleted = revision.Deleted;

                // The revision is built from the planting ID and the row's TableName. Because it
                // runs before the Adds, a failure here leaves the list as it was.
                var dbRevision = revision.ToDatabaseRevisionFast(data.CropPlantingID, obj.TableName);

                // The row goes in before its revision, so each call adds an adjacent pair.
                FastUpdates.Add(obj);
                FastUpdates.Add(dbRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                // Nothing is logged on this path; the caller learns of the failure only from
                // ErrorMessage.
                result.Success = false;
                result.ErrorMessage = $"Obj_CropPlantingHydrology_V4_Factory.ProcessRevision Failed: {ex}";
            }

            return result;
        }
    }
}
