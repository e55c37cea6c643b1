/*
 * Applies a synced revision carrying a version-7 crop planting hydrology payload to a local row
 * keyed by CropPlantingID. Version 7 includes the crop, soil, scaling, map, layer-multiplier and
 * top-layer fields, plus scheduler settings and an auto-generate-water-maps flag. Both overloads
 * deserialize the payload, copy all fields unless the revision is a deletion, and set Deleted. One
 * then saves the row with its database revision immediately; the other appends both to the
 * caller's FastUpdates list for a later batch. Exceptions are caught and reported through
 * ProcessRevisionResult.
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
    internal class Obj_CropPlantingHydrology_V7_Factory
    {
        /// <summary>
        /// Used only by the catch in the overload that saves immediately.
        /// </summary>
        private readonly ILogger<Obj_CropPlantingHydrology_V7_Factory> logger;

        public Obj_CropPlantingHydrology_V7_Factory (ILogger<Obj_CropPlantingHydrology_V7_Factory> logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Success is true only after Save returns. An exception at any earlier step skips the
        /// save, is logged, and is returned in ErrorMessage.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult{};

            try
            {

                // A JSON "null" payload gives null data, so the next line throws and the catch
                // reports a failed result.
                var data = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V7>(revision.ObjectData);

                CropPlantingHydrology_Desktop obj = new CropPlantingHydrology_Desktop(revision.DBInfo, data.CropPlantingID);
                obj.CropPlantingID = data.CropPlantingID;

                // Example: a revision with Deleted true skips all twenty-six copies below, so only
                // the key and Deleted are set on the row here.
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
                    obj.MapSupplementaryText = data.MapSupplementaryText;

                        obj.Layer12ETMultiplier = data.Layer12ETMultiplier;
                        obj.Layer24ETMultiplier = data.Layer24ETMultiplier;
                        obj.Layer36ETMultiplier = data.Layer36ETMultiplier;
                        obj.Layer48ETMultiplier = data.Layer48ETMultiplier;
                        obj.Layer12AvailableWaterMultiplier = data.Layer12AvailableWaterMultiplier;
                        obj.Layer24AvailableWaterMultiplier = data.Layer24AvailableWaterMultiplier;
                        obj.Layer36AvailableWaterMultiplier = data.Layer36AvailableWaterMultiplier;
                        obj.Layer48AvailableWaterMultiplier = data.Layer48AvailableWaterMultiplier;
                        obj.TopLayerETOnly = data.TopLayerETOnly;
                        obj.TopLayerAvailableWaterOnly = data.TopLayerAvailableWaterOnly;
                            // The scheduler settings and the auto-generate flag are assigned
                            // straight from the payload; nothing here validates them.
                            obj.SchedulerSettings = data.SchedulerSettings;
                            obj.AutoGenerateWaterMaps = data.AutoGenerateWaterMaps;
                }

                obj.Deleted = revision.Deleted;

                obj.Deleted = revision.Deleted;
                // This runs after Deleted is set, so the conversion works from the row as it will
                // be saved.
                var dbRevision = revision.ToDatabaseRevision(data.CropPlantingID, obj);

                // The row and its revision are saved together, and a throw here leaves Success
                // false.
                obj.Save(dbRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // The message embeds the full exception text, and the same text is also logged.
                result.ErrorMessage = $"Obj_CropPlantingHydrology_V7_Factory.ProcessRevision Failed: {ex.ToString()}";
                logger.LogError(ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// No database write happens here: each successful call appends the row and then its
        /// revision, so four revisions into an empty list give eight entries in row, revision
        /// order.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult{};

            try
            {

                var data = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V7>(revision.ObjectData);

                // Created with no arguments, so the row contains only the values set below.
                CropPlantingHydrology_FastUpdate obj = new CropPlantingHydrology_FastUpdate();
                obj.CropPlantingID = data.CropPlantingID;

                // A deletion skips these twenty-six copies, leaving the queued row with only
                // CropPlantingID and Deleted.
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
                    obj.MapSupplementaryText = data.MapSupplementaryText;

                        obj.Layer12ETMultiplier = data.Layer12ETMultiplier;
                        obj.Layer24ETMultiplier = data.Layer24ETMultiplier;
                        obj.Layer36ETMultiplier = data.Layer36ETMultiplier;
                        obj.Layer48ETMultiplier = data.Layer48ETMultiplier;
                        obj.Layer12AvailableWaterMultiplier = data.Layer12AvailableWaterMultiplier;
                        obj.Layer24AvailableWaterMultiplier = data.Layer24AvailableWaterMultiplier;
                        obj.Layer36AvailableWaterMultiplier = data.Layer36AvailableWaterMultiplier;
                        obj.Layer48AvailableWaterMultiplier = data.Layer48AvailableWaterMultiplier;
                        obj.TopLayerETOnly = data.TopLayerETOnly;
                        obj.TopLayerAvailableWaterOnly = data.TopLayerAvailableWaterOnly;
                            // These copies must match the immediate-save overload's, or the two
                            // paths would store different rows for the same revision.
                            obj.SchedulerSettings = data.SchedulerSettings;
                            obj.AutoGenerateWaterMaps = data.AutoGenerateWaterMaps;
                }

                obj.Deleted = revision.Deleted;

                // Built from the planting ID and TableName before any Add, so a failure here
                // leaves the list untouched.
                var dbRevision = revision.ToDatabaseRevisionFast(data.CropPlantingID, obj.TableName);

                // The row is added before its revision so that the pair stays adjacent in the
                // list.
                FastUpdates.Add(obj);
                FastUpdates.Add(dbRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // Nothing is logged here; ErrorMessage is the caller's only view of the failure.
                result.ErrorMessage = $"Obj_CropPlantingHydrology_V7_Factory.ProcessRevision Failed: {ex.ToString()}";
            }

            return result;
        }
    }
}
