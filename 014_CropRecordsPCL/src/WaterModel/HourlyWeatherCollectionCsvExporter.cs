/*
 * Writes the hourly weather to a CSV file: a header of HourlyWeather's public property names, read
 * by reflection, then one row per hour in the same property order. Any existing file at the path
 * is overwritten.
 */
using System.Globalization;
using System.Text;

namespace CropRecordsPCL.WaterModel
{
    /// <summary>
    /// Writes an hourly weather collection to a CSV file, one row per hour.
    /// </summary>
    [SRDISingleton]
    public class HourlyWeatherCollectionCsvExporter
    {
        public void ExportToCsv(HourlyWeatherCollection hourlyWeatherCollection, string filePath)
        {
            var properties = typeof(HourlyWeather).GetProperties();
            var csv = new StringBuilder();
            csv.AppendLine(string.Join(",", properties.Select(p => p.Name)));
            foreach (var hour in hourlyWeatherCollection)
            {
                // Invariant culture keeps the decimal separator a dot, clear of the comma
                // delimiter. Missing readings are written as NaN.
                csv.AppendLine(string.Join(",", properties.Select(p => Convert.ToString(p.GetValue(hour), CultureInfo.InvariantCulture))));
            }
            File.WriteAllText(filePath, csv.ToString());
        }
    }
}
