/*
 * Turns a stored crop-planting hydrology row into the version 9 sync object sent out for a
 * revision. GetSyncObject builds the desktop row from the revision's database info and row ID.
 * ToSyncObject then copies its fields into an Obj_CropPlantingHydrology_V9, setting only the ID
 * when either the row or the revision is marked deleted.
 */
using CropRecordsClientDB;

namespace CropRecordsClientDB
{
    [Attribute_SyncObjectName_Revision("cropplantinghydrologies")]
    public class CropPlantingHydrology_Sync : IObj_Sync
    {
        /// <summary>
        /// Names this object type uses in sync: singular, plural, and the newest object version, 9,
        /// which matches the V9 sync type produced below.
        /// </summary>
        public CropPlantingHydrology_Sync()
        {
            this.ObjectName = "cropplantinghydrology";
            this.ObjectNamePlural = "cropplantinghydrologies";
            this.LatestVersion = 9;  
        }
        protected override object GetSyncObject(Revision revision)
        {
            CropPlantingHydrology_Desktop cropplantinghydrology = new CropPlantingHydrology_Desktop(revision.DBInfo, revision.RowID);
            // The ID is set again from the revision, so the outgoing object always carries the
            // revision's row ID.
            cropplantinghydrology.CropPlantingID = revision.RowID;
            return ToSyncObject(cropplantinghydrology, revision);
        }
        /// <summary>
        /// Any exception during the copy is swallowed, and the method then returns null instead of
        /// a partial object, so callers must handle a null result.
        /// </summary>
        public object ToSyncObject(CropPlantingHydrology_Desktop cropplantinghydrology, Revision revision)
        {
            object result = null;
            try
            {
                var sync = new CropRecordsPCL.Sync.Obj_CropPlantingHydrology_V9();
                sync.CropPlantingID = cropplantinghydrology.CropPlantingID;
                // A deletion on either side sends just the ID. Every other V9 field keeps the
                // default the V9 type gives it, so a deleted row travels as its ID alone.
                if (cropplantinghydrology.Deleted == false && revision.Deleted == false)
                {
                    sync.CropSeedType = cropplantinghydrology.CropSeedType;
                    sync.CropSeedDate = cropplantinghydrology.CropSeedDate;
                    sync.EtcPM = cropplantinghydrology.EtcPM;
                    sync.Dei = cropplantinghydrology.Dei;
                    sync.DS = cropplantinghydrology.DS;
                    sync.VMC = cropplantinghydrology.VMC;
                    sync.ECe_Assumed_EC_of_soil_water_dS_per_m = cropplantinghydrology.ECe_Assumed_EC_of_soil_water_dS_per_m;
                    sync.ECe_Threshold_dS_per_m = cropplantinghydrology.ECe_Threshold_dS_per_m;
                    sync.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre = cropplantinghydrology.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre;
                    sync.CurrentSoilMoistureContent_Guess_fraction = cropplantinghydrology.CurrentSoilMoistureContent_Guess_fraction;
                    sync.RootZoneDepthOnFirstDay_m = cropplantinghydrology.RootZoneDepthOnFirstDay_m;
                    sync.ETScalingFactor__unitless = cropplantinghydrology.ETScalingFactor__unitless;
                    sync.GridScalingFactor__unitless = cropplantinghydrology.GridScalingFactor__unitless;
                    sync.MapSupplementaryText = cropplantinghydrology.MapSupplementaryText;
                    sync.Layer12ETMultiplier = cropplantinghydrology.Layer12ETMultiplier;
                    sync.Layer24ETMultiplier = cropplantinghydrology.Layer24ETMultiplier;
                    sync.Layer36ETMultiplier = cropplantinghydrology.Layer36ETMultiplier;
                    sync.Layer48ETMultiplier = cropplantinghydrology.Layer48ETMultiplier;
                    sync.Layer12AvailableWaterMultiplier = cropplantinghydrology.Layer12AvailableWaterMultiplier;
                    sync.Layer24AvailableWaterMultiplier = cropplantinghydrology.Layer24AvailableWaterMultiplier;
                    sync.Layer36AvailableWaterMultiplier = cropplantinghydrology.Layer36AvailableWaterMultiplier;
                    sync.Layer48AvailableWaterMultiplier = cropplantinghydrology.Layer48AvailableWaterMultiplier;
                    sync.TopLayerETOnly = cropplantinghydrology.TopLayerETOnly;
                    sync.TopLayerAvailableWaterOnly = cropplantinghydrology.TopLayerAvailableWaterOnly;
                    sync.SchedulerSettings = cropplantinghydrology.SchedulerSettings;
                    sync.AutoGenerateWaterMaps = cropplantinghydrology.AutoGenerateWaterMaps;
                    sync.CroppingSystem = cropplantinghydrology.CroppingSystem;
                    sync.SurfaceManagement = cropplantinghydrology.SurfaceManagement;
                    sync.HydrologicCondition = cropplantinghydrology.HydrologicCondition;
                    sync.ZoneFactor = cropplantinghydrology.ZoneFactor;
                }
                result = sync;
            }
            catch { }
            return result;
        }
    }
}
