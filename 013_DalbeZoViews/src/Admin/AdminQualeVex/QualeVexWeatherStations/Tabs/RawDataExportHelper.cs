/*
 * Turns device report data into CSV rows laid out to match Headings. Data points are sorted by
 * their parsed UTC date, and within each one the measurement sets are sorted by device id. Each
 * measurement set becomes one row, and the data point's date, serial, position and rainfall are
 * repeated on every row it produces.
 */
namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs;

public static class RawDataExportHelper
{
    /// <summary>
    /// AddRowsToCsv writes values in this order: six identity columns, 8 moisture, 10 temperature
    /// and then rainfall, giving 25 columns in all.
    /// </summary>
    public static readonly List<string> Headings = new()
    {
        "UTC Date",
        "Serial",
        "Lat",
        "Long",
        "Position Accuracy",
        "Device Id",
        "Moisture 0.375",
        "Moisture 0.525",
        "Moisture 0.675",
        "Moisture 0.825",
        "Moisture 0.975",
        "Moisture 1.125",
        "Moisture 1.275",
        "Moisture 1.425",
        "Temperature 0.335",
        "Temperature 0.4",
        "Temperature 0.5",
        "Temperature 0.6",
        "Temperature 0.75",
        "Temperature 0.9",
        "Temperature 1.05",
        "Temperature 1.2",
        "Temperature 1.35",
        "Temperature 1.5",
        "Rainfall"
    };

    public static void AddRowsToCsv(RenraTec.CSV.CRCSV csv, CropRecordsPCL.ServerConnection.QualeVexAdminGetIOTDeviceReportDataResultDTO data)
    {
        // DateUTC is parsed with DateTime.Parse under the current culture so the sort is by time,
        // not by string order; a string that cannot be parsed throws.
        foreach (var dataPoint in data.DataPoints.OrderBy(x => DateTime.Parse(x.DateUTC)))
        {
            foreach (var deviceValues in dataPoint.Measurements.OrderBy(x => x.DevId))
            {
                List<string> values = new();

                values.Add(dataPoint.DateUTC);
                values.Add(dataPoint.Serial);
                values.Add(dataPoint.Lat.ToString(System.Globalization.CultureInfo.InvariantCulture));
                values.Add(dataPoint.Long.ToString(System.Globalization.CultureInfo.InvariantCulture));
                values.Add(dataPoint.PositionAccuracy.ToString(System.Globalization.CultureInfo.InvariantCulture));
                values.Add(deviceValues.DevId);

                // Only an array of exactly 8 values is written out; any other length, such as 7 or
                // 9, gives eight "n/a" cells so the row still has 25 columns.
                values.AddRange(deviceValues.MoistureMeasurements.Length == 8 ? deviceValues.MoistureMeasurements[..8].Select(x => x.ToString(System.Globalization.CultureInfo.InvariantCulture)) : Enumerable.Repeat("n/a", 8));
                // The same rule applies to temperature with 10 values.
                values.AddRange(deviceValues.TemperatureMeasurements.Length == 10 ? deviceValues.TemperatureMeasurements[..10].Select(x => x.ToString(System.Globalization.CultureInfo.InvariantCulture)) : Enumerable.Repeat("n/a", 10));
                values.Add(dataPoint.Rainfall.ToString(System.Globalization.CultureInfo.InvariantCulture));

                csv.AddRow(values);
            }
        }
    }
}
