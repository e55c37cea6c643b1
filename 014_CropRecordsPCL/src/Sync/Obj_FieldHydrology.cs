/*
 * Defines four JSON shapes, V6 through V9, for per-field hydrology settings, keyed by FieldID.
 * Each later class keeps every property of the one before and adds more: V7 adds capillary-rise,
 * water-table and flow settings, V8 adds IncorporateTemporalDepressions, and V9 adds two
 * temporal-depression factors. Only JsonProperty members take part in JSON, so RowID, which
 * aliases FieldID, is never written. Defaults matter when an older payload is read into a newer
 * class. The added switches default to true, so those features come out on, while the doubles
 * without initializers come out as 0.
 */
using Newtonsoft.Json;
using System;

namespace CropRecordsPCL.Sync
{
    /// <summary>
    /// The lowest-numbered hydrology shape here; its doubles have no initializers, so any key
    /// missing from a payload leaves 0.0.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldHydrology_V6 : ISyncObject
    {
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        /// <summary>
        /// RowID sits among the JSON properties but has no attribute, so it is skipped by
        /// serialization and only mirrors FieldID.
        /// </summary>
        public Guid RowID { get => FieldID; set => FieldID = value; }
        [JsonProperty]
        public double Ze { get; set; }
        [JsonProperty]
        public double BulkDensity { get; set; }
        [JsonProperty]
        public double Lat { get; set; }
        [JsonProperty]
        public double Lon { get; set; }
        /// <summary>
        /// CalculateTexturesUsingSaxton has no initializer and reads as false when absent, unlike
        /// the flow switches added in V7.
        /// </summary>
        [JsonProperty]
        public bool CalculateTexturesUsingSaxton { get; set; }
        [JsonProperty]
        public double DefinedMaxFieldCapacity__mm_per_m { get; set; }
        [JsonProperty]
        public double MaxAllowableDivergenceGreaterThanProbeReading__percent { get; set; }
        [JsonProperty]
        public double MaxAllowableDivergenceLessThanProbeReading__percent { get; set; }
		[JsonProperty]
		public string IrrigationMethod { get; set; } = "";
		[JsonProperty]
		public string PrimaryWeatherDataSource { get; set; } = "";
		/// <summary>
		/// AutoGenerateWaterMapsCompanyID falls back to Guid.Empty when the payload omits it.
		/// </summary>
		[JsonProperty]
		public Guid AutoGenerateWaterMapsCompanyID { get; set; } = Guid.Empty;
	}

    /// <summary>
    /// Same properties as V6 plus eight more: a method string, two doubles, and five booleans that
    /// all default to true.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class Obj_FieldHydrology_V7 : ISyncObject
    {
        [JsonProperty]
        public Guid FieldID { get; set; } = Guid.Empty;
        public Guid RowID { get => FieldID; set => FieldID = value; }
        [JsonProperty]
        public double Ze { get; set; }
        [JsonProperty]
        public double BulkDensity { get; set; }
        [JsonProperty]
        public double Lat { get; set; }
        [JsonProperty]
        public double Lon { get; set; }
        [JsonProperty]
        public bool CalculateTexturesUsingSaxton { get; set; }
        [JsonProperty]
        public double DefinedMaxFieldCapacity__mm_per_m { get; set; }
        [JsonProperty]
        public double MaxAllowableDivergenceGreaterThanProbeReading__percent { get; set; }
        [JsonProperty]
        public double MaxAllowableDivergenceLessThanProbeReading__percent { get; set; }
        [JsonProperty]
        public string IrrigationMethod { get; set; } = "";
        [JsonProperty]
        public string PrimaryWeatherDataSource { get; set; } = "";
        [JsonProperty]
        public Guid AutoGenerateWaterMapsCompanyID { get; set; } = Guid.Empty;
        [JsonProperty]
        public string CapillaryRiseMethod { get; set; } = "";
        [JsonProperty]
        public double WaterTableDepth { get; set; }
        [JsonProperty]
        public double MinGradientForInducingFlow { get; set; }
        /// <summary>
        /// The five switches from here on start as true, so a V6 payload deserialized into V7 turns
        /// them all on rather than off.
        /// </summary>
        [JsonProperty]
        public bool SaturatedFlowCondition { get; set; } = true;
        [JsonProperty]
        public bool PartialDerivativeFlow { get; set; } = true;
        [JsonProperty]
        public bool UseExcessCellOverflow { get; set; } = true;
        [JsonProperty]
        public bool ModelCapillaryRise { get; set; } = true;
        [JsonProperty]
        public bool ModelOverlandFlow { get; set; } = true;
    }

	/// <summary>
	/// Same properties as V7 plus IncorporateTemporalDepressions.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_FieldHydrology_V8 : ISyncObject
	{
		[JsonProperty]
		public Guid FieldID { get; set; } = Guid.Empty;
		public Guid RowID { get => FieldID; set => FieldID = value; }
		[JsonProperty]
		public double Ze { get; set; }
		[JsonProperty]
		public double BulkDensity { get; set; }
		[JsonProperty]
		public double Lat { get; set; }
		[JsonProperty]
		public double Lon { get; set; }
		[JsonProperty]
		public bool CalculateTexturesUsingSaxton { get; set; }
		[JsonProperty]
		public double DefinedMaxFieldCapacity__mm_per_m { get; set; }
		[JsonProperty]
		public double MaxAllowableDivergenceGreaterThanProbeReading__percent { get; set; }
		[JsonProperty]
		public double MaxAllowableDivergenceLessThanProbeReading__percent { get; set; }
		[JsonProperty]
		public string IrrigationMethod { get; set; } = "";
		[JsonProperty]
		public string PrimaryWeatherDataSource { get; set; } = "";
		[JsonProperty]
		public Guid AutoGenerateWaterMapsCompanyID { get; set; } = Guid.Empty;
		[JsonProperty]
		public string CapillaryRiseMethod { get; set; } = "";
		[JsonProperty]
		public double WaterTableDepth { get; set; }
		[JsonProperty]
		public double MinGradientForInducingFlow { get; set; }
		[JsonProperty]
		public bool SaturatedFlowCondition { get; set; } = true;
		[JsonProperty]
		public bool PartialDerivativeFlow { get; set; } = true;
		[JsonProperty]
		public bool UseExcessCellOverflow { get; set; } = true;
		[JsonProperty]
		public bool ModelCapillaryRise { get; set; } = true;
		[JsonProperty]
		public bool ModelOverlandFlow { get; set; } = true;
		/// <summary>
		/// Like the V7 switches, this defaults to true, so a payload that omits it enables it.
		/// </summary>
		[JsonProperty]
		public bool IncorporateTemporalDepressions { get; set; } = true;
	}

	/// <summary>
	/// Same properties as V8 plus two temporal-depression factors.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class Obj_FieldHydrology_V9 : ISyncObject
	{
		[JsonProperty]
		public Guid FieldID { get; set; } = Guid.Empty;
		public Guid RowID { get => FieldID; set => FieldID = value; }
		[JsonProperty]
		public double Ze { get; set; }
		[JsonProperty]
		public double BulkDensity { get; set; }
		[JsonProperty]
		public double Lat { get; set; }
		[JsonProperty]
		public double Lon { get; set; }
		[JsonProperty]
		public bool CalculateTexturesUsingSaxton { get; set; }
		[JsonProperty]
		public double DefinedMaxFieldCapacity__mm_per_m { get; set; }
		[JsonProperty]
		public double MaxAllowableDivergenceGreaterThanProbeReading__percent { get; set; }
		[JsonProperty]
		public double MaxAllowableDivergenceLessThanProbeReading__percent { get; set; }
		[JsonProperty]
		public string IrrigationMethod { get; set; } = "";
		[JsonProperty]
		public string PrimaryWeatherDataSource { get; set; } = "";
		[JsonProperty]
		public Guid AutoGenerateWaterMapsCompanyID { get; set; } = Guid.Empty;
		[JsonProperty]
		public string CapillaryRiseMethod { get; set; } = "";
		[JsonProperty]
		public double WaterTableDepth { get; set; }
		[JsonProperty]
		public double MinGradientForInducingFlow { get; set; }
		[JsonProperty]
		public bool SaturatedFlowCondition { get; set; } = true;
		[JsonProperty]
		public bool PartialDerivativeFlow { get; set; } = true;
		[JsonProperty]
		public bool UseExcessCellOverflow { get; set; } = true;
		[JsonProperty]
		public bool ModelCapillaryRise { get; set; } = true;
		[JsonProperty]
		public bool ModelOverlandFlow { get; set; } = true;
		[JsonProperty]
		public bool IncorporateTemporalDepressions { get; set; } = true;
		/// <summary>
		/// Both factors lack initializers, so a V8 payload read into V9 gives 0 for each.
		/// </summary>
		[JsonProperty]
		public double TemporalDepressionEvaporationFactor { get; set; }
		[JsonProperty]
		public double TemporalDepressionInfiltrationFactor { get; set; }
	}
}
