/*
 * Applies incoming crop-planting hydrology revisions to the local store, routing each one by its
 * object version to a per-version handler. The top-level factory receives every version handler
 * through its constructor and calls the matching one for versions 1 to 8; version 9 and any other
 * number go to the version 9 handler. Each version handler deserializes the revision's JSON into
 * that version's sync type and copies the fields that version carries onto a row object. It then
 * either saves the row directly with its database revision or, on the fast path, appends the row
 * and its revision to the caller's FastUpdates list instead of writing.
 */
using System;
using System.Collections.Generic;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Received("cropplantinghydrology")]
    [SRDISingleton]
    internal class Obj_CropPlantingHydrology_Factory : IObj_Factory
    {
        private Obj_CropPlantingHydrology_V1_Factory obj_CropPlantingHydrology_V1_Factory;
        private Obj_CropPlantingHydrology_V2_Factory obj_CropPlantingHydrology_V2_Factory;
        private Obj_CropPlantingHydrology_V3_Factory obj_CropPlantingHydrology_V3_Factory;
        private Obj_CropPlantingHydrology_V4_Factory obj_CropPlantingHydrology_V4_Factory;
        private Obj_CropPlantingHydrology_V5_Factory obj_CropPlantingHydrology_V5_Factory;
        private Obj_CropPlantingHydrology_V6_Factory obj_CropPlantingHydrology_V6_Factory;
        private Obj_CropPlantingHydrology_V7_Factory obj_CropPlantingHydrology_V7_Factory;
        private Obj_CropPlantingHydrology_V8_Factory obj_CropPlantingHydrology_V8_Factory;
        private Obj_CropPlantingHydrology_V9_Factory obj_CropPlantingHydrology_V9_Factory;

        /// <summary>
        /// Every version handler is passed in and kept, so dispatch does no construction of its
        /// own.
        /// </summary>
        public Obj_CropPlantingHydrology_Factory(Obj_CropPlantingHydrology_V1_Factory obj_CropPlantingHydrology_V1_Factory,
            Obj_CropPlantingHydrology_V2_Factory obj_CropPlantingHydrology_V2_Factory,
            Obj_CropPlantingHydrology_V3_Factory obj_CropPlantingHydrology_V3_Factory,
            Obj_CropPlantingHydrology_V4_Factory obj_CropPlantingHydrology_V4_Factory,
            Obj_CropPlantingHydrology_V5_Factory obj_CropPlantingHydrology_V5_Factory,
            Obj_CropPlantingHydrology_V6_Factory obj_CropPlantingHydrology_V6_Factory,
            Obj_CropPlantingHydrology_V7_Factory obj_CropPlantingHydrology_V7_Factory,
            Obj_CropPlantingHydrology_V8_Factory obj_CropPlantingHydrology_V8_Factory,
            Obj_CropPlantingHydrology_V9_Factory obj_CropPlantingHydrology_V9_Factory)
        {
            this.obj_CropPlantingHydrology_V1_Factory = obj_CropPlantingHydrology_V1_Factory;
            this.obj_CropPlantingHydrology_V2_Factory = obj_CropPlantingHydrology_V2_Factory;
            this.obj_CropPlantingHydrology_V3_Factory = obj_CropPlantingHydrology_V3_Factory;
            this.obj_CropPlantingHydrology_V4_Factory = obj_CropPlantingHydrology_V4_Factory;
            this.obj_CropPlantingHydrology_V5_Factory = obj_CropPlantingHydrology_V5_Factory;
            this.obj_CropPlantingHydrology_V6_Factory = obj_CropPlantingHydrology_V6_Factory;
            this.obj_CropPlantingHydrology_V7_Factory = obj_CropPlantingHydrology_V7_Factory;
            this.obj_CropPlantingHydrology_V8_Factory = obj_CropPlantingHydrology_V8_Factory;
            this.obj_CropPlantingHydrology_V9_Factory = obj_CropPlantingHydrology_V9_Factory;
        }
        /// <summary>
        /// Only the overload that takes FastUpdates is reached from here, so every received
        /// revision goes through the list-appending path. For example, ObjectVersion 4 calls the V4
        /// handler, while 0 or 12 fall to default and are read as V9 JSON.
        /// </summary>
        public ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            switch (revision.ObjectVersion)
            {
                case 1:
                    return obj_CropPlantingHydrology_V1_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
                case 2:
                    return obj_CropPlantingHydrology_V2_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
                case 3:
                    return obj_CropPlantingHydrology_V3_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
                case 4:
                    return obj_CropPlantingHydrology_V4_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
                case 5:
                    return obj_CropPlantingHydrology_V5_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
                case 6:
                    return obj_CropPlantingHydrology_V6_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
                case 7:
                    return obj_CropPlantingHydrology_V7_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
                case 8:
                    return obj_CropPlantingHydrology_V8_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
                case 9:
                // Unknown versions share the newest handler, so a revision from a later version is
                // parsed with the V9 type. Under Newtonsoft's default settings, JSON properties
                // that V9 does not declare are ignored.
                default:
                    return obj_CropPlantingHydrology_V9_Factory.ProcessRevision(revision, clientDeviceUser, ref FastUpdates);
            }
        }
    }

    /// <summary>
    /// Handles revisions whose JSON has the version 1 shape and offers both a direct save and a
    /// fast path.
    /// </summary>
    [SRDISingleton]
    internal class Obj_CropPlantingHydrology_V1_Factory
    {
        private readonly ILogger<Obj_CropPlantingHydrology_V1_Factory> _logger;

        public Obj_CropPlantingHydrology_V1_Factory(ILogger<Obj_CropPlantingHydrology_V1_Factory> logger)
        {
            _logger = logger;
        }
        
        /// <summary>
        /// Direct path: builds the desktop row for this ID, copies the six fields version 1
        /// carries, and saves the row together with the database revision built from it. Any
        /// failure, including malformed JSON, is logged and returned as Success false instead of
        /// being thrown.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();
            try
            {
                // A JSON null literal deserializes to null. The next line then throws
                // NullReferenceException, and the catch turns that into a failed result.
                var sync = JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V1>(revision.ObjectData);
                var ddCropPlantingHydrology = new CropPlantingHydrology_Desktop(revision.DBInfo, sync.CropPlantingID);
                ddCropPlantingHydrology.CropPlantingID = sync.CropPlantingID;
                // For a deletion no data fields are copied; only the ID and the Deleted flag are
                // set before saving.
                if (revision.Deleted == false)
                {
                    ddCropPlantingHydrology.CropSeedType = sync.CropSeedType;
                    ddCropPlantingHydrology.CropSeedDate = sync.CropSeedDate;
                    ddCropPlantingHydrology.EtcPM = sync.EtcPM;
                    ddCropPlantingHydrology.Dei = sync.Dei;
                    ddCropPlantingHydrology.DS = sync.DS;
                    ddCropPlantingHydrology.VMC = sync.VMC;
                }
                ddCropPlantingHydrology.Deleted = revision.Deleted;
                // The revision is built from the row and then passed into that row's Save, so one
                // call stores both.
                var dbrevision = revision.ToDatabaseRevision(sync.CropPlantingID, ddCropPlantingHydrology);
                ddCropPlantingHydrology.Save(dbrevision);
                result.Success = true;
                return result;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = $"Obj_CropPlantingHydrology_V1_Factory.ProcessRevision Failed: {ex}";
                _logger.LogError(ex.ToString());
            }
            return result;
        }
        /// <summary>
        /// Fast path: fills a new CropPlantingHydrology_FastUpdate instead of the desktop row and
        /// writes nothing itself. Fields that version 1 does not carry keep the class defaults, so
        /// ZoneFactor stays 1.0 and Layer12ETMultiplier 0.40 when the row is later inserted.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var sync = JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V1>(revision.ObjectData);
                var ddCropPlantingHydrology = new CropPlantingHydrology_FastUpdate();
                ddCropPlantingHydrology.CropPlantingID = sync.CropPlantingID;
                if (revision.Deleted == false)
                {
                    ddCropPlantingHydrology.CropSeedType = sync.CropSeedType;
                    ddCropPlantingHydrology.CropSeedDate = sync.CropSeedDate;
                    ddCropPlantingHydrology.EtcPM = sync.EtcPM;
                    ddCropPlantingHydrology.Dei = sync.Dei;
                    ddCropPlantingHydrology.DS = sync.DS;
                    ddCropPlantingHydrology.VMC = sync.VMC;
                }
                ddCropPlantingHydrology.Deleted = revision.Deleted;
                // Only the ID and the table name go into this revision, whereas the direct path
                // passes the whole row.
                var dbrevision = revision.ToDatabaseRevisionFast(sync.CropPlantingID, ddCropPlantingHydrology.TableName);

                // The row is added before its revision, so a caller walking the list in order
                // meets the data row first. Both are added only after deserializing and mapping
                // succeed, so a revision that fails earlier leaves the list unchanged.
                FastUpdates.Add(ddCropPlantingHydrology);
                FastUpdates.Add(dbrevision);

                result.Success = true;
                return result;
            }
            catch (Exception ex)
            {
                // The fast path reports the error in the result but does not log it, unlike the
                // direct path.
                result.Success = false;
                result.ErrorMessage = $"Obj_CropPlantingHydrology_V1_Factory.ProcessRevision Failed: {ex}";
            }
            return result;
        }
    }

    /// <summary>
    /// Handles version 2 JSON, which adds four fields to the version 1 set.
    /// </summary>
    [SRDISingleton]
    internal class Obj_CropPlantingHydrology_V2_Factory
    {
        private readonly ILogger<Obj_CropPlantingHydrology_V2_Factory> _logger;

        public Obj_CropPlantingHydrology_V2_Factory(ILogger<Obj_CropPlantingHydrology_V2_Factory> logger)
        {
            _logger = logger;
        }
        
        /// <summary>
        /// Same flow as the version 1 direct path, but version 2 also carries the two ECe values,
        /// the maximum theoretical yield and the soil moisture guess, ten data fields in all.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var sync = JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V2>(revision.ObjectData);
                var ddCropPlantingHydrology = new CropPlantingHydrology_Desktop(revision.DBInfo, sync.CropPlantingID);
                ddCropPlantingHydrology.CropPlantingID = sync.CropPlantingID;
                if (revision.Deleted == false)
                {
                    ddCropPlantingHydrology.CropSeedType = sync.CropSeedType;
                    ddCropPlantingHydrology.CropSeedDate = sync.CropSeedDate;
                    ddCropPlantingHydrology.EtcPM = sync.EtcPM;
                    ddCropPlantingHydrology.Dei = sync.Dei;
                    ddCropPlantingHydrology.DS = sync.DS;
                    ddCropPlantingHydrology.VMC = sync.VMC;
                    ddCropPlantingHydrology.ECe_Assumed_EC_of_soil_water_dS_per_m = sync.ECe_Assumed_EC_of_soil_water_dS_per_m;
                    ddCropPlantingHydrology.ECe_Threshold_dS_per_m = sync.ECe_Threshold_dS_per_m;
                    ddCropPlantingHydrology.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre = sync.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre;
                    ddCropPlantingHydrology.CurrentSoilMoistureContent_Guess_fraction = sync.CurrentSoilMoistureContent_Guess_fraction;
                }
                ddCropPlantingHydrology.Deleted = revision.Deleted;
                var dbrevision = revision.ToDatabaseRevision(sync.CropPlantingID, ddCropPlantingHydrology);
                ddCropPlantingHydrology.Save(dbrevision);
                result.Success = true;
                return result;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = $"Obj_CropPlantingHydrology_V2_Factory.ProcessRevision Failed: {ex}";
                _logger.LogError(ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Same flow as the version 1 fast path, with the ten version 2 fields. The layer
        /// multipliers, flags, scheduler text and ZoneFactor still take the FastUpdate defaults,
        /// such as TopLayerETOnly true.
        /// </summary>
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var sync = JsonConvert.DeserializeObject<Obj_CropPlantingHydrology_V2>(revision.ObjectData);
                var ddCropPlantingHydrology = new CropPlantingHydrology_FastUpdate();
                ddCropPlantingHydrology.CropPlantingID = sync.CropPlantingID;
                // A deletion again skips the copy, so the deleted row is inserted with empty text,
                // DateTime.MinValue (0 ticks) and zero measurements, with the deleted column set
                // to 1.
                if (revision.Deleted == false)
                {
                    ddCropPlantingHydrology.CropSeedType = sync.CropSeedType;
                    ddCropPlantingHydrology.CropSeedDate = sync.CropSeedDate;
                    ddCropPlantingHydrology.EtcPM = sync.EtcPM;
                    ddCropPlantingHydrology.Dei = sync.Dei;
                    ddCropPlantingHydrology.DS = sync.DS;
                    ddCropPlantingHydrology.VMC = sync.VMC;
                    ddCropPlantingHydrology.ECe_Assumed_EC_of_soil_water_dS_per_m = sync.ECe_Assumed_EC_of_soil_water_dS_per_m;
                    ddCropPlantingHydrology.ECe_Threshold_dS_per_m = sync.ECe_Threshold_dS_per_m;
                    ddCropPlantingHydrology.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre = sync.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre;
                    ddCropPlantingHydrology.CurrentSoilMoistureContent_Guess_fraction = sync.CurrentSoilMoistureContent_Guess_fraction;
                }
                ddCropPlantingHydrology.Deleted = revision.Deleted;
                var dbrevision = revision.ToDatabaseRevisionFast(sync.CropPlantingID, ddCropPlantingHydrology.TableName);

                FastUpdates.Add(ddCropPlantingHydrology);
                FastUpdates.Add(dbrevision);

                result.Success = true;
                return result;
            }
            catch (Exception ex)
            {
                result.Success = false;
                result.ErrorMessage = $"Obj_CropPlantingHydrology_V2_Factory.ProcessRevision Failed: {ex}";
            }
            return result;
        }

    }
}
