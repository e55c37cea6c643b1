/*
 * Applies a synced revision carrying a version-5 crop planting hydrology payload, including
 * scaling factors and map supplementary text, to a local row keyed by CropPlantingID. The payload
 * is deserialized, its fields are copied unless the revision is a deletion, and Deleted is set
 * from the revision. One overload then saves the row with its database revision straight away. The
 * other appends the row and a revision built from its table name to the caller's FastUpdates list
 * for later writing. Failures come back in ProcessRevisionResult with the exception text instead
 * of being thrown.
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
    internal class Obj_CropPlantingHydrology_V5_Factory
    {
        /// <summary>
        /// Used only when the immediate-save overload catches an exception.
        /// </summary>
        private readonly ILogger<Obj_CropPlantingHydrology_V5_Factory> logger;

        public Obj_CropPlantingHydrology_V5_Factory (ILogger<Obj_CropPlantingHydrology_V5_Factory> logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Produces Success true only after Save returns without throwing. Any earlier exception
        /// skips the save entirely, is logged, and is returned in ErrorMessage.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult{};

            try
            {

                // A payload of JSON "null" yields null data, so reading CropPlantingID on the next
                // line throws into the catch below.
                var data = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V5>(revision.ObjectData);

                CropPlantingHydrology_Desktop obj = new CropPlantingHydrology_Desktop(revision.DBInfo, data.CropPlantingID);
                obj.CropPlantingID = data.CropPlantingID;

                // Example: for a deletion, the fourteen copies below are skipped and only the key
                // and Deleted reach the saved row.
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
                    // The text is copied exactly as received, including null if the payload holds
                    // null; nothing here checks it.
                    obj.MapSupplementaryText = data.MapSupplementaryText;
                }

                obj.Deleted = revision.Deleted;

                obj.Deleted = revision.Deleted;
                // This runs after Deleted is final, so the database revision is built from the row
                // as it will be saved.
                var dbRevision = revision.ToDatabaseRevision(data.CropPlantingID, obj);

                // The row and its revision are saved together, and success is recorded only if
                // this call returns.
                obj.Save(dbRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = $"Obj_CropPlantingHydrology_V5_Factory.ProcessRevision Failed: {ex}";
                logger.LogError(ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Nothing is written here: the row and its revision are appended in that order, so
        /// processing two revisions adds four entries to FastUpdates.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult{};

            try
            {

                var data = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V5>(revision.ObjectData);

                // Built with no database info or ID lookup; its contents are only the values set
                // below.
                CropPlantingHydrology_FastUpdate obj = new CropPlantingHydrology_FastUpdate();
                obj.CropPlantingID = data.CropPlantingID;

                // A deletion skips the fourteen copies, so the queued row carries only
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
                }

                obj.Deleted = revision.Deleted;

                // Keyed by the planting ID and the row's TableName; it is created before any Add,
                // so a failure here leaves FastUpdates untouched.
                var dbRevision = revision.ToDatabaseRevisionFast(data.CropPlantingID, obj.TableName);

                FastUpdates.Add(obj);
                FastUpdates.Add(dbRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // No logging happens here; ErrorMessage is the only record of the failure.
                result.ErrorMessage = $"Obj_CropPlantingHydrology_V5_Factory.ProcessRevision Failed: {ex}";
            }

            return result;
        }
    }
}
