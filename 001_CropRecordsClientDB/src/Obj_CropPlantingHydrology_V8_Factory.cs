/*
 * Applies a synced revision whose JSON payload is an Obj_CropPlantingHydrology_V8 to local crop
 * planting hydrology data. Both ProcessRevision overloads deserialize the revision's ObjectData
 * and copy the hydrology settings onto a row object keyed by CropPlantingID. They also carry over
 * the revision's Deleted flag. The first overload saves a CropPlantingHydrology_Desktop at once,
 * together with a database revision. The second only builds a CropPlantingHydrology_FastUpdate and
 * a Revision_FastUpdate and appends them to the caller's list. Neither overload lets an exception
 * escape; each failure becomes an unsuccessful ProcessRevisionResult.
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
    internal class Obj_CropPlantingHydrology_V8_Factory
    {
        /// <summary>
        /// Injected logger, written to only on the first overload's error path.
        /// </summary>
        private ILogger<Obj_CropPlantingHydrology_V8_Factory> logger;

        public Obj_CropPlantingHydrology_V8_Factory(ILogger<Obj_CropPlantingHydrology_V8_Factory> logger) 
        {
            this.logger = logger;
        }

        /// <summary>
        /// Saves straight to the database. Success is true only when deserialization, the field
        /// copy and obj.Save all complete.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser? clientDeviceUser)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                // A malformed payload throws here. A payload of JSON null deserializes to null, so
                // the next line throws. Both cases end in the catch below.
                Obj_CropPlantingHydrology_V8 tmp = JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V8>(revision.ObjectData!);

                // Built from the revision's DBInfo and the payload's planting id; the next line
                // assigns the same id again.
                CropPlantingHydrology_Desktop obj = new(revision.DBInfo, tmp.CropPlantingID);

                obj.CropPlantingID = tmp.CropPlantingID;

                // For a deleted revision only the id and the Deleted flag are set, so every other
                // field keeps whatever the constructor gave it.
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
                }

                obj.Deleted = revision.Deleted;

                // The database revision is built from the same planting id and the row object,
                // then handed to obj.Save.
                Revision databaseRevision = revision.ToDatabaseRevision(tmp.CropPlantingID, obj);
                obj.Save(databaseRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                // The full exception text goes into ErrorMessage and into the log; the caller sees
                // the failure only through the result.
                result.Success = false;
                result.ErrorMessage = $"{nameof(Obj_CropPlantingHydrology_V8_Factory)}.ProcessRevision Failed: " + ex.ToString();
                logger.LogError(ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Batching variant: it writes nothing itself but appends two entries to FastUpdates, the
        /// row first and then its revision record. For example, a list of 4 items holds 6 after a
        /// successful call. The adds come after every other step, so a failure earlier leaves the
        /// list unchanged.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser? clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            ProcessRevisionResult result = new ProcessRevisionResult();

            try
            {
                Obj_CropPlantingHydrology_V8 tmp = JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V8>(revision.ObjectData!);

                // Starts from a default FastUpdate object, so for a deleted revision every field
                // except the id and Deleted keeps its default value.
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
                }

                obj.Deleted = revision.Deleted;

                // Keyed by the planting id and the FastUpdate object's TableName, not by the
                // object itself.
                Revision_FastUpdate databaseRevisionFast = revision.ToDatabaseRevisionFast(tmp.CropPlantingID, obj.TableName);

                FastUpdates.Add(obj);
                FastUpdates.Add(databaseRevisionFast);

                result.Success = true;
            }
            catch (Exception ex) 
            {
                // This failure path is not logged; only the result carries the message.
                result.Success = false;
                result.ErrorMessage = $"{nameof(Obj_CropPlantingHydrology_V8_Factory)}.ProcessRevision Failed: {ex.ToString()}";
            }
            return result;
        }
    }
}
