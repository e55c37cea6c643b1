/*
 * Applies a synced revision whose JSON payload is an Obj_CropPlantingHydrology_V9 to local crop
 * planting hydrology data, including the ZoneFactor setting. Each ProcessRevision overload
 * deserializes the revision's ObjectData, copies the settings onto a row object keyed by
 * CropPlantingID, and carries over the revision's Deleted flag. The first overload writes a
 * CropPlantingHydrology_Desktop immediately along with a database revision. The second builds a
 * CropPlantingHydrology_FastUpdate and a Revision_FastUpdate and appends both to the caller's list
 * for a later batch write. Exceptions never leave either overload; they come back as an
 * unsuccessful ProcessRevisionResult.
 */
using System.IO.Compression;
using System.Xml.Serialization;

using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    internal class Obj_CropPlantingHydrology_V9_Factory
    {
        /// <summary>
        /// Injected logger, used only when the first overload fails.
        /// </summary>
        private ILogger<Obj_CropPlantingHydrology_V9_Factory> logger;

        public Obj_CropPlantingHydrology_V9_Factory(ILogger<Obj_CropPlantingHydrology_V9_Factory> logger) 
        {
            this.logger = logger;
        }

        /// <summary>
        /// Saves directly to the database. Success is true only if deserialization, copying and
        /// obj.Save all finish without an exception.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser? clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                // Malformed JSON throws here. A JSON null payload yields null, and reading
                // tmp.CropPlantingID then throws. Either way control reaches the catch.
                Obj_CropPlantingHydrology_V9 tmp = JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V9>(revision.ObjectData!);

                // Constructed from the revision's DBInfo and the payload's planting id; the id is
                // set once more on the next line.
                CropPlantingHydrology_Desktop obj = new(revision.DBInfo, tmp.CropPlantingID);

                obj.CropPlantingID = tmp.CropPlantingID;

                // A deleted revision sets only the id and Deleted, leaving ZoneFactor and every
                // other field as the constructor left them.
                if (revision.Deleted == false)
                {
                    obj.CropSeedType = tmp.CropSeedType;
                    obj.CropSeedDate = tmp.CropSeedDate;
                    obj.EtcPM = tmp.EtcPM;
                    obj.Dei = tmp.Dei;
                    obj.DS = tmp.DS;
                    obj.VMC = tmp.VMC;
                    obj.ECe_Assumed_EC_of_soil_water_dS_per_m = tmp.ECe_Assumed_EC_of_soil_water_dS_per_m;
                    obj.ECe_Threshold_dS_per_m = tmp.ECe_Threshold_dS_per_m;
                    obj.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre = tmp.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre;
                    obj.CurrentSoilMoistureContent_Guess_fraction = tmp.CurrentSoilMoistureContent_Guess_fraction;
                    obj.RootZoneDepthOnFirstDay_m = tmp.RootZoneDepthOnFirstDay_m;
                    obj.ETScalingFactor__unitless = tmp.ETScalingFactor__unitless;
                    obj.GridScalingFactor__unitless = tmp.GridScalingFactor__unitless;
                    obj.MapSupplementaryText = tmp.MapSupplementaryText;
                    obj.Layer12ETMultiplier = tmp.Layer12ETMultiplier;
                    obj.Layer24ETMultiplier = tmp.Layer24ETMultiplier;
                    obj.Layer36ETMultiplier = tmp.Layer36ETMultiplier;
                    obj.Layer48ETMultiplier = tmp.Layer48ETMultiplier;
                    obj.Layer12AvailableWaterMultiplier = tmp.Layer12AvailableWaterMultiplier;
                    obj.Layer24AvailableWaterMultiplier = tmp.Layer24AvailableWaterMultiplier;
                    obj.Layer36AvailableWaterMultiplier = tmp.Layer36AvailableWaterMultiplier;
                    obj.Layer48AvailableWaterMultiplier = tmp.Layer48AvailableWaterMultiplier;
                    obj.TopLayerETOnly = tmp.TopLayerETOnly;
                    obj.TopLayerAvailableWaterOnly = tmp.TopLayerAvailableWaterOnly;
                    obj.SchedulerSettings = tmp.SchedulerSettings;
                    obj.AutoGenerateWaterMaps = tmp.AutoGenerateWaterMaps;
                    obj.CroppingSystem = tmp.CroppingSystem;
                    obj.SurfaceManagement = tmp.SurfaceManagement;
                    obj.HydrologicCondition = tmp.HydrologicCondition;
                    obj.ZoneFactor = tmp.ZoneFactor;
                }

                obj.Deleted = revision.Deleted;

                // Built from the planting id and the row object, then passed to obj.Save.
                Revision databaseRevision = revision.ToDatabaseRevision(tmp.CropPlantingID, obj);
                obj.Save(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                // The full exception text is stored in ErrorMessage and also logged; nothing is
                // rethrown.
                result.Success = false;
                result.ErrorMessage = $"{nameof(Obj_CropPlantingHydrology_V9_Factory)}.ProcessRevision Failed: " + ex.ToString();
                logger.LogError(ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Batch path: nothing is written here. The row and then its revision record are appended
        /// to FastUpdates, so a list of 4 items grows to 6 on success. Both adds come last, so an
        /// earlier failure leaves the list as it was.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser? clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_CropPlantingHydrology_V9 tmp = JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V9>(revision.ObjectData!);

                // Starts from a default FastUpdate object, so a deleted revision leaves every
                // field except the id and Deleted at its default.
                CropPlantingHydrology_FastUpdate obj = new();
                obj.CropPlantingID = tmp.CropPlantingID;

                if (revision.Deleted == false)
                {
                    obj.CropSeedType = tmp.CropSeedType;
                    obj.CropSeedDate = tmp.CropSeedDate;
                    obj.EtcPM = tmp.EtcPM;
                    obj.Dei = tmp.Dei;
                    obj.DS = tmp.DS;
                    obj.VMC = tmp.VMC;
                    obj.ECe_Assumed_EC_of_soil_water_dS_per_m = tmp.ECe_Assumed_EC_of_soil_water_dS_per_m;
                    obj.ECe_Threshold_dS_per_m = tmp.ECe_Threshold_dS_per_m;
                    obj.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre = tmp.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre;
                    obj.CurrentSoilMoistureContent_Guess_fraction = tmp.CurrentSoilMoistureContent_Guess_fraction;
                    obj.RootZoneDepthOnFirstDay_m = tmp.RootZoneDepthOnFirstDay_m;
                    obj.ETScalingFactor__unitless = tmp.ETScalingFactor__unitless;
                    obj.GridScalingFactor__unitless = tmp.GridScalingFactor__unitless;
                    obj.MapSupplementaryText = tmp.MapSupplementaryText;
                    obj.Layer12ETMultiplier = tmp.Layer12ETMultiplier;
                    obj.Layer24ETMultiplier = tmp.Layer24ETMultiplier;
                    obj.Layer36ETMultiplier = tmp.Layer36ETMultiplier;
                    obj.Layer48ETMultiplier = tmp.Layer48ETMultiplier;
                    obj.Layer12AvailableWaterMultiplier = tmp.Layer12AvailableWaterMultiplier;
                    obj.Layer24AvailableWaterMultiplier = tmp.Layer24AvailableWaterMultiplier;
                    obj.Layer36AvailableWaterMultiplier = tmp.Layer36AvailableWaterMultiplier;
                    obj.Layer48AvailableWaterMultiplier = tmp.Layer48AvailableWaterMultiplier;
                    obj.TopLayerETOnly = tmp.TopLayerETOnly;
                    obj.TopLayerAvailableWaterOnly = tmp.TopLayerAvailableWaterOnly;
                    obj.SchedulerSettings = tmp.SchedulerSettings;
                    obj.AutoGenerateWaterMaps = tmp.AutoGenerateWaterMaps;
                    obj.CroppingSystem = tmp.CroppingSystem;
                    obj.SurfaceManagement = tmp.SurfaceManagement;
                    obj.HydrologicCondition = tmp.HydrologicCondition;
                    obj.ZoneFactor = tmp.ZoneFactor;
                }

                obj.Deleted = revision.Deleted;

                // Uses the planting id and the FastUpdate object's TableName rather than the
                // object itself.
                Revision_FastUpdate databaseRevisionFast = revision.ToDatabaseRevisionFast(tmp.CropPlantingID, obj.TableName);

                FastUpdates.Add(obj);
                FastUpdates.Add(databaseRevisionFast);

                result.Success = true;
            }
            catch (Exception ex) 
            {
                // No logging on this path; the message reaches the caller only through the result.
                result.Success = false;
                result.ErrorMessage = $"{nameof(Obj_CropPlantingHydrology_V9_Factory)}.ProcessRevision Failed: {ex.ToString()}";
            }
            return result;
        }

    }
}
