/*
 * Carries a field's hydrology model settings as an opt-in JSON sync record. Only members tagged
 * JsonProperty are written or read, and RowID maps onto FieldID, so the row key and the field key
 * are the same value. Flags and counts with initializers keep those defaults when incoming JSON
 * omits their keys. A payload without them therefore deserializes with every initialized model
 * flag true and a pixel buffer of 5.
 */
using System;
using Newtonsoft.Json;

namespace CropRecordsPCL.Sync
{
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldHydrology_V10 : ISyncObject
    {
        /// <summary>
        /// RowID has no JsonProperty tag, so under opt-in serialization it never appears in the
        /// JSON; setting it overwrites FieldID.
        /// </summary>
        public Guid RowID { get { return FieldID; } set { FieldID = value; } }

        [JsonProperty] public Guid FieldID { get; set; } = Guid.Empty;
        [JsonProperty] public double Ze { get; set; }
        [JsonProperty] public double BulkDensity { get; set; }
        [JsonProperty] public double Lat { get; set; }
        [JsonProperty] public double Lon { get; set; }
        [JsonProperty] public bool CalculateTexturesUsingSaxton { get; set; }
        /// <summary>
        /// Numeric settings without initializers, like this one, fall back to 0 when their key is
        /// missing from the JSON.
        /// </summary>
        [JsonProperty] public double DefinedMaxFieldCapacity__mm_per_m { get; set; }
        [JsonProperty] public double MaxAllowableDivergenceGreaterThanProbeReading__percent { get; set; }
        [JsonProperty] public double MaxAllowableDivergenceLessThanProbeReading__percent { get; set; }
        [JsonProperty] public double WaterTableDepth { get; set; }
        [JsonProperty] public double MinGradientForInducingFlow { get; set; }
        [JsonProperty] public double TemporalDepressionEvaporationFactor { get; set; }
        [JsonProperty] public double TemporalDepressionInfiltrationFactor { get; set; }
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
    }
}
