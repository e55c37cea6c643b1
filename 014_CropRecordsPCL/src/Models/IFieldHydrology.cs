/*
 * Per-field hydrology and water-model settings keyed by FieldID. They cover location, bulk density
 * and field capacity, divergence limits, capillary-rise and flow switches, temporal-depression
 * factors, publishing flags, scheduler text and weather-station strings. Load takes the field's ID
 * rather than a row ID. ExistsInDatabase is get-only, so its value comes from the implementation.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldHydrology
    {
        double BulkDensity { get; set; }
        Guid FieldID { get; set; }
        string IrrigationMethod { get; set; }
        double Lat { get; set; }
        double Lon { get; set; }
        double Ze { get; set; }
        string PrimaryWeatherDataSource { get; set; }
        bool CalculateTexturesUsingSaxton { get; set; }
        Guid AutoGenerateWaterMapsCompanyID { get; set; }
        double DefinedMaxFieldCapacity__mm_per_m { get; set; }
        double MaxAllowableDivergenceGreaterThanProbeReading__percent { get; set; }
        double MaxAllowableDivergenceLessThanProbeReading__percent { get; set; }
        string CapillaryRiseMethod { get; set; }
        double WaterTableDepth { get; set; }
        double MinGradientForInducingFlow { get; set; }
        bool SaturatedFlowCondition { get; set; }
        bool PartialDerivativeFlow { get; set; }
        bool UseExcessCellOverflow { get; set; }
        bool ModelCapillaryRise { get; set; }
        bool ModelOverlandFlow { get; set; }
        bool IncorporateTemporalDepressions { get; set; }
        double TemporalDepressionEvaporationFactor { get; set; }
        double TemporalDepressionInfiltrationFactor { get; set; }
        bool ReintroduceStreamLines { get; set; }
        /// <summary>
        /// This is an int pixel count that goes with the ReintroduceStreamLines switch above it.
        /// </summary>
        int ReintroduceStreamLinesPixelBuffer { get; set; }
        bool TrackSoilMoisture { get; set; }
        bool PublishTrackedSoilMoisture { get; set; }
        bool PublishStandardGrid { get; set; }
        string SchedulerSettings { get; set; }
        string PesslStationID { get; set; }
        string PesslStationKey { get; set; }
        int FlowAccumulationMainMinimumPixelCount { get; set; }

        bool Delete();
        bool Delete(bool AddRevision);
        bool Load(Guid FieldIDToLoad);
        bool Reload();
        bool Save();
        /// <summary>
        /// This flag is get-only, unlike the settable ExistsInDatabase on IField, so callers can
        /// read it but cannot set it.
        /// </summary>
        bool ExistsInDatabase { get; }
    }
}
