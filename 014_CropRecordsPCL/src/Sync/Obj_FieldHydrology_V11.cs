/*
 * Describes a field's hydrology settings as an opt-in JSON sync record, where only JsonProperty
 * members travel and RowID is an alias of FieldID. Besides soil, location and flow-model
 * parameters, it holds two soil-moisture tracking switches and a PublishStandardGrid flag.
 * Newtonsoft leaves unmatched members at their initialized values. So JSON lacking these keys
 * yields true for the initialized flags, false for TrackSoilMoisture and
 * PublishTrackedSoilMoisture, and 5 for ReintroduceStreamLinesPixelBuffer.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldHydrology_V11 : ISyncObject
    {
        /// <summary>
        /// Not serialized, since it lacks JsonProperty under OptIn; reading returns FieldID and
        /// writing replaces it.
        /// </summary>
        public Guid RowID { get { return FieldID; } set { FieldID = value; } }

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
        /// <summary>
        /// These two switches have no initializer, so a payload missing them leaves both false.
        /// </summary>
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
        /// <summary>
        /// Defaults to true, so JSON without this key deserializes with it set to true.
        /// </summary>
        [JsonProperty] public bool PublishStandardGrid { get; set; } = true;
    }
}
