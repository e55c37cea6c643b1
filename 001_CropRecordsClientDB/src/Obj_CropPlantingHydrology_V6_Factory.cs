/*
 * Applies a synced revision whose JSON payload is a version-6 crop planting hydrology object to a
 * local row keyed by CropPlantingID. Beyond the core crop and soil fields, version 6 also carries
 * scaling factors, map supplementary text, per-layer ET and available-water multipliers, and two
 * top-layer flags. Deserialization, copying (skipped for deletions) and setting Deleted are the
 * same in both overloads. They differ only at the end: one saves the row with its database
 * revision immediately, and the other queues both in the caller's FastUpdates list. Errors are
 * returned in ProcessRevisionResult rather than thrown.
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
    internal class Obj_CropPlantingHydrology_V6_Factory
    {
        /// <summary>
        /// Read only by the catch of the overload that saves immediately.
        /// </summary>
        private readonly ILogger<Obj_CropPlantingHydrology_V6_Factory> logger;

        public Obj_CropPlantingHydrology_V6_Factory (ILogger<Obj_CropPlantingHydrology_V6_Factory> logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Returns Success true only when every step through Save completes. A thrown exception
        /// skips the save, is logged, and its text is returned in ErrorMessage.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult{};

            try
            {

                // A JSON "null" payload deserializes to null, and the following line then throws
                // into the catch.
                var data = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V6>(revision.ObjectData);

                CropPlantingHydrology_Desktop obj = new CropPlantingHydrology_Desktop(revision.DBInfo, data.CropPlantingID);
                obj.CropPlantingID = data.CropPlantingID;

                // Example: a deletion skips all twenty-four copies below, leaving the row with
                // only CropPlantingID and Deleted set here.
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

                        // The eight layer multipliers and the two top-layer flags are copied one
                        // by one with no checks or combining. Whatever values or combinations the
                        // payload holds reach the row unchanged.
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
                }

                obj.Deleted = revision.Deleted;

                obj.Deleted = revision.Deleted;
                // This runs after Deleted is set, so the database revision is derived from the
                // row's final state.
                var dbRevision = revision.ToDatabaseRevision(data.CropPlantingID, obj);

                // The row and its revision are saved in one call, and Success is set only after it
                // returns.
                obj.Save(dbRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // Calling ToString explicitly gives the same text as interpolating the exception
                // directly: type, message and stack trace.
                result.ErrorMessage = $"Obj_CropPlantingHydrology_V6_Factory.ProcessRevision Failed: {ex.ToString()}";
                logger.LogError(ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Fills an in-memory row and queues it, followed by its revision, in FastUpdates; nothing
        /// touches the database here. For example, five revisions processed into an empty list
        /// leave ten entries.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult{};

            try
            {

                var data = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V6>(revision.ObjectData);

                // Created with no arguments, so the row holds only the values assigned below.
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
                    obj.MapSupplementaryText = data.MapSupplementaryText;

                        // These copies mirror the ones in the immediate-save overload. A field
                        // added to one and not the other would make the queued and saved paths
                        // store different rows.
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
                }

                obj.Deleted = revision.Deleted;

                // Built from the planting ID and TableName before either Add, so a failure here
                // adds nothing to the list.
                var dbRevision = revision.ToDatabaseRevisionFast(data.CropPlantingID, obj.TableName);

                // The row comes before its revision, keeping each pair adjacent.
                FastUpdates.Add(obj);
                FastUpdates.Add(dbRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // This path does not log; the caller sees the failure only through ErrorMessage.
                result.ErrorMessage = $"Obj_CropPlantingHydrology_V6_Factory.ProcessRevision Failed: {ex.ToString()}";
            }

            return result;
        }
    }
}
