/*
 * Models a field's hydrology configuration for sync as opt-in JSON, keyed by FieldID through the
 * RowID alias. Only properties tagged JsonProperty are serialized, so RowID itself never appears
 * in the payload. String settings, including SchedulerSettings, start as empty strings rather than
 * null. Boolean model switches with initializers start true, and a payload that omits these keys
 * leaves those values in place.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldHydrology_V12 : ISyncObject
    {
        /// <summary>
        /// Getter and setter both go through FieldID, so the two keys can never differ on one
        /// instance.
        /// </summary>
        public Guid RowID { get { return FieldID; } set { FieldID = value; } }

        /// <summary>
        /// Starts as Guid.Empty until it is set directly, through RowID, or from the FieldID key in
        /// the JSON.
        /// </summary>
        [JsonProperty] public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty] public double Ze { get; set; }
        [JsonProperty] public double BulkDensity { get; set; }
        [JsonProperty] public double Lat { get; set; }
        [JsonProperty] public double Lon { get; set; }
        [JsonProperty] public bool CalculateTexturesUsingSaxton { get; set; }
        [JsonProperty] public double DefinedMaxFieldCapacity__mm_per_m { get; set; }
        [JsonProperty] public double MaxAllowableDivergenceGreaterThanProbeReading__percent { get; set; }
        [JsonProperty] public double MaxAllowableDivergenceLessThanProbeReading__percent { get; set; }
        [JsonProperty] public double WaterTableDepth { get; set; }
        [JsonProperty] public double MinGradientForInducingFlow { get; set; }
        [JsonProperty] public double TemporalDepressionEvaporationFactor { get; set; }
        [JsonProperty] public double TemporalDepressionInfiltrationFactor { get; set; }
        [JsonProperty] public bool TrackSoilMoisture { get; set; }
        [JsonProperty] public bool PublishTrackedSoilMoisture { get; set; }
        [JsonProperty] public string IrrigationMethod { get; set; } = "";
        [JsonProperty] public string PrimaryWeatherDataSource { get; set; } = "";
        [JsonProperty] public Guid AutoGenerateWaterMapsCompanyID { get; set; } = Guid.Empty;
        [JsonProperty] public string CapillaryRiseMethod { get; set; } = "";
        [JsonProperty] public bool SaturatedFlowCondition { get; set; } = true;
        [JsonProperty] public bool PartialDerivativeFlow { get; set; } = true;
        [JsonProperty] public bool UseExcessCellOverflow { get; set; } = true;
        [JsonProperty] public bool ModelCapillaryRise { get; set; } = true;
        [JsonProperty] public bool ModelOverlandFlow { get; set; } = true;
        [JsonProperty] public bool IncorporateTemporalDepressions { get; set; } = true;
        [JsonProperty] public bool ReintroduceStreamLines { get; set; } = true;
        [JsonProperty] public int ReintroduceStreamLinesPixelBuffer { get; set; } = 5;
        [JsonProperty] public bool PublishStandardGrid { get; set; } = true;
        /// <summary>
        /// Held as a single opaque string that defaults to empty; nothing in this type reads or
        /// validates its contents.
        /// </summary>
        [JsonProperty] public string SchedulerSettings { get; set; } = "";
    }
}
