/*
 * Applies one synced revision of a crop planting hydrology record, sent as a version-3 JSON
 * payload, to local storage. Both overloads deserialize revision.ObjectData and copy the payload
 * onto a row keyed by CropPlantingID, skipping the payload fields when the revision is a deletion.
 * Each then sets Deleted and pairs the row with a database revision. The first overload saves that
 * pair at once; the second only appends it to a caller-owned list for a later batch write. Errors
 * are caught and reported through ProcessRevisionResult instead of being thrown.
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
/// <summary>
/// The only field is the injected logger, so one shared instance carries no per-revision state from
/// one call to the next.
/// </summary>
[SRDISingleton]
    internal class Obj_CropPlantingHydrology_V3_Factory
    {
        private readonly ILogger<Obj_CropPlantingHydrology_V3_Factory> logger;

        public Obj_CropPlantingHydrology_V3_Factory (ILogger<Obj_CropPlantingHydrology_V3_Factory> logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Success becomes true only after Save returns. Any exception from deserializing,
        /// building, converting or saving goes to the catch, is logged, and comes back as Success
        /// false.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult{};

            try
            {

                // A JSON "null" payload gives a null data object, so the next line throws and the
                // catch reports the failure.
                var data = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V3>(revision.ObjectData);

                CropPlantingHydrology_Desktop obj = new CropPlantingHydrology_Desktop(revision.DBInfo, data.CropPlantingID);
                obj.CropPlantingID = data.CropPlantingID;

                // For a deletion only CropPlantingID and Deleted are set here, so the other fields
                // keep whatever the row's constructor gave them.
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
                    
                }

                // This is set after the copy and before the conversion, so ToDatabaseRevision
                // receives the row with its final Deleted value.
                obj.Deleted = revision.Deleted;

                var dbRevision = revision.ToDatabaseRevision(data.CropPlantingID, obj);

                obj.Save(dbRevision);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = $"Obj_CropPlantingHydrology_V3_Factory.ProcessRevision Failed: {ex}";
                logger.LogError(ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// Nothing is written to the database here. The row and its revision are queued in
        /// FastUpdates, two entries per successful call; for example, three revisions processed
        /// into an empty list leave six entries, ordered row, revision, row, revision.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult{};

            try
            {

                var data = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V3>(revision.ObjectData);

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
                }

                obj.Deleted = revision.Deleted;

                // The revision is built from the planting ID and the row's TableName rather than
                // from the row itself. Because this runs before either Add, a failed conversion
                // leaves the list unchanged.
                var dbRevision = revision.ToDatabaseRevisionFast(data.CropPlantingID, obj.TableName);

                FastUpdates.Add(obj);
                FastUpdates.Add(dbRevision);

                result.Success = true;
            }
            catch (Exception ex)
            {
                result.Success = false;
                // This overload does not log, so the error text reaches the caller only through
                // the result.
                result.ErrorMessage = $"Obj_CropPlantingHydrology_V3_Factory.ProcessRevision Failed: {ex}";
            }

            return result;
        }
    }
}
