/*
 * Holds one logged field-operation record, with the position, machine, status and sensor values of
 * a point, plus per-section values in FieldOperationDataSection. Records are written to and read
 * from JSON with DefaultValueHandling.IgnoreAndPopulate. Members equal to their default are left
 * out on write and filled back in on read. After each serialization, OnSerializedMethod can push
 * the record's ProcessingData onto a static queue keyed by OperationConfigurationID. It compares
 * against the last ID it saw in a static field shared by all instances, so the order in which
 * records are serialized decides what gets queued.
 */
using CropRecordsPCL.GIS;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace CropRecordsPCL.ADAPT
{
    public class FieldOperationData
    {

        /// <summary>
        /// Shared by every instance and filled only by OnSerializedMethod, so it grows each time a
        /// record with a new configuration ID is serialized, including serializations done inside
        /// Clone.
        /// </summary>
        public static ConcurrentQueue<(Guid, object)> OperationConfigurations = new ConcurrentQueue<(Guid, object)>();
        /// <summary>
        /// Tracks the configuration ID of the most recently serialized record, across all
        /// instances, so runs of records with the same ID queue their ProcessingData once.
        /// </summary>
        private static Guid lastOperationConfigurationID = Guid.Empty;

        /// <summary>
        /// Public fields are serialized by Json.NET like the properties, so these offsets travel
        /// through JSONSerializeObject and Clone.
        /// </summary>
        public CRPointD3 machineOffset;
        public CRPointD3 implementOffset;

        public FieldOperationData()
        {

            // Set before JSON values are applied, so a stored version overrides it. JSON with no
            // "version" key is populated with the float default 0, not 1.14.
            version = 1.14f;
        }

        public FieldOperationData Clone()
        {
            // Deep copy by a JSON round trip. ProcessingData is JsonIgnore, so the copy's is null.
            // Serializing here also runs OnSerializedMethod and may enqueue this record's
            // ProcessingData.
            return JsonConvert.DeserializeObject<FieldOperationData>(JSONSerializeObject(), new JsonSerializerSettings()
            {
                DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate
            })!;
        }

        public string JSONSerializeObject()
        {
            // IgnoreAndPopulate drops members equal to their default (null strings, false, 0 and
            // the DefaultValue(0.0) doubles), which keeps sparse records short.
            return JsonConvert.SerializeObject(this, new JsonSerializerSettings()
            {
                DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate
            });
        }

        /// <summary>
        /// Json.NET calls this after it writes the object, so enqueueing happens as a side effect
        /// of JSONSerializeObject.
        /// </summary>
        [OnSerialized]
        internal void OnSerializedMethod(StreamingContext context)
        {
            // An empty ID never queues anything. Example: serializing records with IDs A, A, B, A
            // queues A, B, A, because only a change from the previous ID counts.
            if (this.OperationConfigurationID != Guid.Empty && this.OperationConfigurationID != lastOperationConfigurationID)
            {
                OperationConfigurations.Enqueue((this.OperationConfigurationID, ProcessingData));
            }

            // Updated even when the ID is empty, so the sequence A, empty, A queues A twice.
            lastOperationConfigurationID = OperationConfigurationID;
        }

        /// <summary>
        /// Guid.Empty marks a record with no configuration; such records never add to
        /// OperationConfigurations.
        /// </summary>
        public Guid OperationConfigurationID { get; set; } = Guid.Empty;

        public string fileID { get; set; }

        // csv_file columns 
        public DateTime dt { get; set; }
        /// <summary>
        /// Not marked with DefaultValue, so under IgnoreAndPopulate a value of 0 is omitted from
        /// JSON and read back as 0.
        /// </summary>
        public float version { get; set; }
        public string adaptSource { get; set; }
        public double controllerLatitude { get; set; }
        public double controllerLongitude { get; set; }
        public double headerLatitude { get; set; }
        public double headerLongitude { get; set; }
        public double altitude { get; set; }
        public string operationType { get; set; }
        public string seedType { get; set; }

        public string MachineSerialNumber { get; set; }
        public string ImplementSerialNumber { get; set; }

        public string MachineUUID { get; set; }
        public string ImplementUUID { get; set; }
        public string CropName { get; set; }
        public string dtHeaderStatusName { get; set; }
        public string dtHeaderStatusNameDescription { get; set; }
        public bool dtHeaderIsDownAndHarvesting { get; set; }
        public string dtRecordingStatusName { get; set; }
        public string dtRecordingStatusNameDescription { get; set; }
        public bool dtIsRecordingStatus { get; set; }
        public int sectionNumber { get; set; }
        public int totalSections { get; set; }

        /// <summary>
        /// A placeholder for algorithm specific data that might be added
        /// at runtime, ideally all association with parameters and weights
        /// </summary>
        [JsonIgnore] public object ProcessingData { get; set; }

        /// <summary>
        /// With IgnoreAndPopulate, a 0.0 here is left out of the JSON and restored as 0.0 when a
        /// record lacking the key is read. The same holds for every DefaultValue member below.
        /// </summary>
        [DefaultValue(0.0)]
        public double totalSectionWidthInMeters { get; set; }

        [DefaultValue(0.0)]
        public double vrRelativeHumidity_percent { get; set; }

        [DefaultValue(0.0)]
        public double vrAirTemperature_degC { get; set; }

        [DefaultValue(0.0)]
        public double vrWindSpeed_degC { get; set; }

        [DefaultValue(0.0)]
        public double vrVehicleSpeed_km_per_h { get; set; }

        [DefaultValue(0.0)]
        public double vrHeading_arcdeg { get; set; }

        [DefaultValue(0.0)]
        public double vrHarvestMoisture_percent { get; set; }

        [DefaultValue(0.0)]
        public double vrYieldWetVolumePerArea_bu_per_ac { get; set; }

        [DefaultValue(0.0)]
        public double vrYieldWetMassFlow_mg_per_sec { get; set; }

        [DefaultValue(0.0)]
        public double vrYieldVolumePerArea_bu_per_ac { get; set; }

        [DefaultValue(0.0)]
        public double vrYieldCalibration1_unitless { get; set; }

        [DefaultValue(0.0)]
        public double vrYieldCalibration2_unitless { get; set; }

        [DefaultValue(0.0)]
        public double vrYieldCalibration3_unitless { get; set; }

        [DefaultValue(0.0)]
        public double vrYieldCalibration4_unitless { get; set; }

        [DefaultValue(0.0)]
        public double vrYieldCalibration5_unitless { get; set; }

        [DefaultValue(0.0)]
        public double vrYieldCalibration6_unitless { get; set; }

        [DefaultValue(0.0)]
        public double vrYieldCalibration7_unitless { get; set; }

        [DefaultValue(0.0)]
        public double vrYieldCalibration8_unitless { get; set; }

        [DefaultValue(0.0)]
        public double vrYieldCalibration9_unitless { get; set; }

        [DefaultValue(0.0)]
        public double vrYieldCalibration10_unitless { get; set; }

        [DefaultValue(0.0)]
        public double vrYieldCalibration11_unitless { get; set; }

        [DefaultValue(0.0)]
        public double vrWheelSpeed_km_per_hr { get; set; }

        [DefaultValue(0.0)]
        public double vrRadarSpeed_km_per_hr { get; set; }

        [DefaultValue(0.0)]
        public double vrYieldWetMass_kg { get; set; }

        [DefaultValue(0.0)]
        public double vrSoilTemperature_degC { get; set; }

        [DefaultValue(0.0)]
        public double vrHeaderHoursActual_hr { get; set; }

        [DefaultValue(0.0)]
        public double vrSeparatorHoursActual_hr { get; set; }

        [DefaultValue(0.0)]
        public double vrProductIndex_count { get; set; }

        [DefaultValue(0.0)]
        public double vrAppRateVolumeActual_ml_per_ha { get; set; }

        [DefaultValue(0.0)]
        public double vrAppRateVolumeTarget_ml_per_ha { get; set; }

        [DefaultValue(0.0)]
        public double vrAppRateMassTarget_g_per_ha { get; set; }

        [DefaultValue(0.0)]
        public double vrAppRateMassSetPoint_g_per_ha { get; set; }

        [DefaultValue(0.0)]
        public double vrAppRateMassActual_g_per_ha { get; set; }

        /// <summary>
        /// Integer counterpart of the DefaultValue(0.0) members: 0 is omitted on write and
        /// populated on read.
        /// </summary>
        [DefaultValue(0)]
        public int dtApplicationMethod { get; set; }

        [DefaultValue(0)]
        public int dtSeedingApplicationMethod { get; set; }

        /// <summary>
        /// A string, unlike the numeric readings around it; null is omitted from JSON and read back
        /// as null.
        /// </summary>
        public string dtSoilMoisture { get; set; }

        [DefaultValue(0.0)]
        public double vrAppHeightTarget_cm { get; set; }

        [DefaultValue(0.0)]
        public double vrFuelRatePerHour { get; set; }

        [DefaultValue(0.0)]
        public double vrDistanceTraveled_m { get; set; }

        [DefaultValue(0.0)]
        public double vrDeltaT { get; set; }

        [DefaultValue(0.0)]
        public double vrSeedRateMassTarget_g_per_ha { get; set; }

        [DefaultValue(0.0)]
        public double vrSeedRateMassActual_g_per_ha { get; set; }

        [DefaultValue(0.0)]
        public double vrSeedDepthTarget_cm { get; set; }

        [DefaultValue(0.0)]
        public double vrTillageDepthTarget_cm { get; set; }

        [DefaultValue(0.0)]
        public double AppliedLatency { get; set; }

        [DefaultValue(0.0)]
        public double vrSeedRateSeedsTarget_seeds_per_acre { get; set; }

        [DefaultValue(0.0)]
        public double vrSeedRateSeedsActual_seeds_per_acre { get; set; }

        [DefaultValue(0.0)]
        public double vrSeedRateSeedsSetPoint_seeds_per_acre { get; set; }


        [DefaultValue(0.0)]
        public double sectionWidthInM { get; set; }

        [DefaultValue(0.0)]
        public double offsetXInM { get; set; }

        [DefaultValue(0.0)]
        public double offsetYInM { get; set; }

        [DefaultValue(0.0)]
        public double offsetZInM { get; set; }

        [DefaultValue(0.0)]
        public double vrElevation_m { get; set; }

        [DefaultValue(0.0)]
        public double vrEquipmentLogFrequency_points_per_sec { get; set; }

        [DefaultValue(0.0)]
        public double vrDeltaArea_m2 { get; set; }

        [DefaultValue(0.0)]
        public double vrYieldVolume_bu_per_ac { get; set; }

        [DefaultValue(0.0)]
        public double vrDownForceApplied_kg { get; set; }

        [DefaultValue(0.0)]
        public double vrDownForceMargin_kg { get; set; }

        [DefaultValue(0.0)]
        public double vrGroundContact_pct { get; set; }

        [DefaultValue(0.0)]
        public double vrRideQuality_pct { get; set; }

        [DefaultValue(0.0)]
        public double vrPlantingSkips_pct { get; set; }

        [DefaultValue(0.0)]
        public double vrPlantingDoubles_pct { get; set; }

        [DefaultValue(0.0)]
        public double vrPlantingSingulation_pct { get; set; }

        /// <summary>
        /// Starts as an empty list rather than null, so it is always written, even as an empty
        /// array, and callers can add without a null check.
        /// </summary>
        public List<FieldOperationDataSection> sections = new List<FieldOperationDataSection>();


    }

    /// <summary>
    /// Per-section values of a record, serialized inside the sections list with the same default
    /// handling as the parent. Zero-valued doubles, Id 0 and a false recording flag are left out of
    /// the JSON.
    /// </summary>
    public class FieldOperationDataSection
    {
        /// <summary>
        /// Has no DefaultValue attribute, but 0 is still the int default, so a section with Id 0 is
        /// written without an Id key.
        /// </summary>
        public int Id;
        [DefaultValue(0.0)]
        public double WidthInM;
        [DefaultValue(0.0)]
        public double offsetXInM;
        [DefaultValue(0.0)]
        public double offsetYInM;
        [DefaultValue(0.0)]
        public double offsetZInM;
        [DefaultValue(0.0)]
        public double vrDeltaArea_m2;
        [DefaultValue(0.0)]
        public double vrAppRateVolumeActual_ml_per_ha;
        [DefaultValue(0.0)]
        public double vrAppRateMassActual_g_per_ha;
        [DefaultValue(0.0)]
        public double vrSeedRateSeedsTarget_seeds_per_acre;
        [DefaultValue(0.0)]
        public double vrSeedRateSeedsActual_seeds_per_acre;
        [DefaultValue(0.0)]
        public double vrSeedRateMassTarget_g_per_ha;
        [DefaultValue(0.0)]
        public double vrSeedRateMassActual_g_per_ha;
        [DefaultValue(0.0)]
        public double vrDownForceApplied_kg;
        [DefaultValue(0.0)]
        public double vrDownForceMargin_kg;
        [DefaultValue(0.0)]
        public double vrPlantingSkips_pct;
        [DefaultValue(0.0)]
        public double vrPlantingDoubles_pct;
        [DefaultValue(0.0)]
        public double vrPlantingSingulation_pct;
        [DefaultValue(0.0)]
        public double FurrowMoisture_pct;
        [DefaultValue(0.0)]
        public double UniformFurrow_pct;
        [DefaultValue(0.0)]
        public double CleanFurrow_pct;
        [DefaultValue(0.0)]
        public double OrganicMatter_pct;
        [DefaultValue(0.0)]
        public double CEC_pct;
        [DefaultValue(0.0)]
        public double vrSoilTemperature_degC;
        /// <summary>
        /// False is the bool default, so only sections that are recording write this key.
        /// </summary>
        public bool dtIsRecordingStatus;
    }

    /// <summary>
    /// The offset of a section relative to the implement
    /// </summary>
    public class SectionOffset
    {
        /// <summary>
        /// Offsets are plain public fields and start at 0.0 like any double field.
        /// </summary>
        public double vrInlineOffset;
        public double vrLateralOffset;
        public double vrZOffset;

        public double sectionWidthInM;

        /// <summary>
        /// The explicit zeros match what the fields would hold anyway, so this constructor changes
        /// no values.
        /// </summary>
        public SectionOffset()
        {
            vrInlineOffset = 0.0;
            vrLateralOffset = 0.0;
            vrZOffset = 0.0;
            sectionWidthInM = 0.0;
        }

    }
}
