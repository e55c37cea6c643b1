/*
 * Shapes one data export. QualeVexIOTExportData bundles devices, moisture and temperature depth
 * lists, soil profiles, soil data rows and weather rows. Each soil row holds one device's
 * moisture, filtered and temperature values at one retrieval time. Each weather row holds one
 * record's rainfall, air, wind, pressure, light and UV readings.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT
{
    public class QualeVexIOTExportData
    {
        /// <summary>
        /// Properties are init-only, so an export is filled in one object initializer and not
        /// changed afterwards, and every collection left unset stays an empty array rather than
        /// null, so consumers can enumerate it without checks.
        /// </summary>
        public IEnumerable<QualeVexIOTDeviceDto> Devices { get; init; } = Array.Empty<QualeVexIOTDeviceDto>();
        public IEnumerable<double> MoistureDepths { get; init; } = Array.Empty<double>();
        public IEnumerable<double> TemperatureDepths { get; init; } = Array.Empty<double>();
        public IEnumerable<QualeVexIOTSoilProfileDto> Profiles { get; init; } = Array.Empty<QualeVexIOTSoilProfileDto>();
        public IEnumerable<QualeVexIOTSoilDataExportRow> SoilData { get; init; } = Array.Empty<QualeVexIOTSoilDataExportRow>();
        public IEnumerable<QualeVexIOTWeatherExportRow> WeatherData { get; init; } = Array.Empty<QualeVexIOTWeatherExportRow>();
    }

    public class QualeVexIOTSoilDataExportRow
    {
        /// <summary>
        /// Empty string rather than null when no device id is given, and the value arrays likewise
        /// start empty.
        /// </summary>
        public string DeviceId { get; init; } = string.Empty;
        public DateTime RetrievedDate { get; init; }

        public double[] MoistureValues { get; init; } = Array.Empty<double>();

        public double[] FilteredValues { get; init; } = Array.Empty<double>();

        public double[] TemperatureValues { get; init; } = Array.Empty<double>();
    }

    public class QualeVexIOTWeatherExportRow
    {
        public Guid RecordId { get; init; }
        public DateTime RetrievedDate { get; init; }
        /// <summary>
        /// Rainfall is kept as two separate figures, a bucket reading and a sensor reading, and the
        /// row does not combine them.
        /// </summary>
        public double BucketRainfall { get; init; }
        public double SensorRainfall { get; init; }
        public double AirTemperature { get; init; }
        public double RelativeHumidity { get; init; }
        public double WindSpeed { get; init; }
        public double WindGust { get; init; }
        public double WindDirection { get; init; }
        public double AirPressure { get; init; }
        public double LightIntensity { get; init; }
        public double UVI { get; init; }
    }
}
