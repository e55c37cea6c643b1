using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace CropRecordsPCL.Helper.Daymet
{
    /// <summary>
    /// A single day of Daymet values. Measured fields are null when their source array is missing
    /// or shorter than the year/yday arrays.
    /// </summary>
    public sealed class DaymetRow
    {
        [JsonPropertyName("year")]
        public double Year { get; set; }
        [JsonPropertyName("yday")]
        public double Yday { get; set; }

        [JsonPropertyName("prcp")]
        public double? Precipitation { get; set; }
        [JsonPropertyName("tmax")]
        public double? TemperatureMax { get; set; }
        [JsonPropertyName("tmin")]
        public double? TemperatureMin { get; set; }
        [JsonPropertyName("dayl")]
        public double? DayLength { get; set; }
        [JsonPropertyName("srad")]
        public double? ShortWaveRadiation { get; set; }

        [JsonPropertyName("swe")]
        public double? SnowWaterEquivalent { get; set; }
        [JsonPropertyName("vp")]
        public double? VapourPressure { get; set; }

        // Convenient derived field: real calendar date
        [JsonIgnore]
        public DateTime Date => new DateTime((int)Year, 1, 1).AddDays(Yday - 1);
    }

    /// <summary>
    /// Represents the full JSON returned from Daymet.
    /// </summary>
    public sealed class DaymetPointResponse
    {
        [JsonPropertyName("loc")]
        public double[] Location { get; set; }

        [JsonPropertyName("Tile")]
        public string Tile { get; set; }

        [JsonPropertyName("Elevation")]
        public string ElevationString { get; set; }

        [JsonPropertyName("LCC")]
        public double[] LCC { get; set; }

        [JsonPropertyName("citation")]
        public string Citation { get; set; }

        [JsonPropertyName("data")]
        public DaymetDataArrays Data { get; set; }

        // Convenience properties to extract lat/long from location array
        [JsonIgnore]
        public double? Latitude => Location?.Length > 1 ? Location[0] : null;

        [JsonIgnore]
        public double? Longitude => Location?.Length > 1 ? Location[1] : null;

        // Parse elevation from "317 m" format
        [JsonIgnore]
        public double? Elevation => ParseElevation(ElevationString);

        /// <summary>
        /// For "317 m" this gives 317. TryParse uses the current culture, so a decimal point can be
        /// misread under cultures that use a comma.
        /// </summary>
        private static double? ParseElevation(string elevationStr)
        {
            if (string.IsNullOrWhiteSpace(elevationStr))
                return null;

            // Extract the numeric part from strings like "317 m"
            string[] parts = elevationStr.Split(' ');
            if (parts.Length > 0 && double.TryParse(parts[0], out double elevation))
                return elevation;

            return null;
        }
    }

    /// <summary>
    /// Represents the daily arrays contained under the "data" key.
    /// Properties are mapped to the JSON keys by their JsonPropertyName.
    /// </summary>
    public sealed class DaymetDataArrays
    {



        [JsonPropertyName("year")]
        public double[] Year { get; set; }
        [JsonPropertyName("yday")]
        public double[] Yday { get; set; }

        /// <summary>
        /// Day length (s): Duration of time from sunrise to sunset for a 
        /// flat location, including corrections for the curvature of light 
        /// rays due to atmospheric refraction, but ignoring effects of 
        /// elevation.
        /// </summary>
        [JsonPropertyName("dayl (s)")]
        public double[] DayLength { get; set; }
        /// <summary>
        /// Daily total precipitation (mm/day): Sum of liquid, frozen, all 
        /// forms of water, except cloud water or fog. Effective air humidity 
        /// is modeled from day minimum temperature and vapor pressure.
        /// </summary>
        [JsonPropertyName("prcp (mm/day)")]
        public double[] Precipitation { get; set; }
        /// <summary>
        /// Daily total shortwave radiation (W/m^2): Incident shortwave 
        /// radiation flux density, taken as an average over the daylight 
        /// period of the day. NOTE: Daily total radiation (MJ/m^2/day) can be 
        /// calculated as follows: ((srad (W/m2) * dayl (s)) / 1,000,000)
        /// </summary>
        [JsonPropertyName("srad (W/m^2)")]
        public double[] ShortWaveRadiation { get; set; }
        /// <summary>
        /// Maximum daily temperature (°C): Maximum near-surface air temperature 
        /// at 2m averaged over the daily (24-hr day) time step.
        /// </summary>
        [JsonPropertyName("tmax (deg c)")]
        public double[] TemperatureMax { get; set; }
        /// <summary>
        /// Minimum daily temperature (°C): Minimum near-surface air temperature 
        /// at 2m averaged over the daily (24-hr day) time step.
        /// </summary>
        [JsonPropertyName("tmin (deg c)")]
        public double[] TemperatureMin { get; set; }
        /// <summary>
        /// Daily average partial pressure of water vapor (Pa): Daily average 
        /// vapor pressure.
        /// </summary>
        [JsonPropertyName("vp (Pa)")]
        public double[] VapourPressure { get; set; }

        /// <summary>
        /// Snow water equivalent (kg/m^2): Snow water equivalent on the ground.
        /// </summary>
        [JsonPropertyName("swe (kg/m^2)")]
        public double[] SnowWaterEquivalent { get; set; }

        /// <summary>
        /// Rows are produced only up to the shorter of the Year and Yday arrays. Longer measurement
        /// arrays are truncated to that count.
        /// </summary>
        public List<DaymetRow> ToRowList()
        {
            if (Year == null || Yday == null || Year.Length == 0 || Yday.Length == 0)
            {
                return [];
            }

            List<DaymetRow> rows = [];
            int rowCount = Math.Min(Year.Length, Yday.Length);

            for (int i = 0; i < rowCount; i++)
            {
                DaymetRow row = new DaymetRow
                {
                    Year = Year[i],
                    Yday = Yday[i],
                    Precipitation = GetValueAt(Precipitation, i),
                    TemperatureMax = GetValueAt(TemperatureMax, i),
                    TemperatureMin = GetValueAt(TemperatureMin, i),
                    DayLength = GetValueAt(DayLength, i),
                    ShortWaveRadiation = GetValueAt(ShortWaveRadiation, i),
                    VapourPressure = GetValueAt(VapourPressure, i),
                    SnowWaterEquivalent = GetValueAt(SnowWaterEquivalent, i)
                };

                rows.Add(row);
            }

            return rows;
        }

        /// <summary>
        /// A null or short array yields null for that index instead of throwing.
        /// </summary>
        private static double? GetValueAt(double[] array, int index)
        {
            return array == null || index >= array.Length ? null : array[index];
        }
    }
#nullable restore
    public readonly record struct DaymetPrecip(DateTime Date, double PrcpMmPerDay);
}
