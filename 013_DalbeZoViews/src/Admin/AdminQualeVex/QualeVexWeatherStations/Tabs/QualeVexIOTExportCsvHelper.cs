/*
 * Turns QualeVex IOT export data into CRCSV tables of soil readings, weather readings, soil
 * profiles and devices. Each table has a Build method for one station and a BuildCombined method
 * for several. Both call the same pair of private helpers: one adds a header row, the other adds
 * one row per record. Every data row starts with the station serial passed in, so rows from
 * several stations in one combined table can still be told apart. Numbers and dates go through the
 * two invariant-culture helpers at the end, so the output does not depend on the machine's
 * regional settings.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using System.Collections.Generic;
using System.Globalization;
using RenraTec.CSV;

namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs
{
    /// <summary>
    /// Helper class for exporting QualeVex IOT data to CSV format.
    /// Separates CSV export logic from UI code.
    /// </summary>
    public static class QualeVexIOTExportCsvHelper
    {
        #region Combined CSV Export Methods

        /// <summary>
        /// The soil table's columns depend on the depths in the data, so the header row is built
        /// from the first item only. Every later item's rows are then appended under those same
        /// columns without checking its own depths.
        /// </summary>
        public static CRCSV BuildCombinedSoilDataCsv(IEnumerable<(int serial, QualeVexIOTExportData data)> allData)
        {
            CRCSV csv = new();
            // With no items there is no data to take depths from, so an empty CSV with no header
            // row is returned. The other combined builders still write their fixed headers when
            // given no items.
            if (!allData.Any())
                return csv;
            var firstItem = allData.FirstOrDefault();

            AddSoilDataHeaders(csv, firstItem.data);
            foreach (var (serial, data) in allData)
                AddSoilDataRows(csv, data, serial);

            return csv;
        }
        public static CRCSV BuildCombinedWeatherDataCsv(IEnumerable<(int serial, QualeVexIOTExportData data)> allData)
        {
            CRCSV csv = new();
            AddWeatherDataHeaders(csv);
            foreach (var (serial, data) in allData)
                AddWeatherDataRows(csv, data, serial);
            return csv;
        }

        public static CRCSV BuildCombinedSoilProfilesCsv(IEnumerable<(int serial, QualeVexIOTExportData data)> allData)
        {
            CRCSV csv = new();
            AddSoilProfilesHeaders(csv);
            foreach (var (serial, data) in allData)
                AddSoilProfilesRows(csv, data, serial);
            return csv;
        }

        public static CRCSV BuildCombinedDeviceDataCsv(IEnumerable<(int serial, QualeVexIOTExportData data)> allData)
        {
            CRCSV csv = new();
            AddDeviceDataHeaders(csv);
            foreach (var (serial, data) in allData)
                AddDeviceDataRows(csv, data, serial);
            return csv;
        }

        #endregion

        #region Soil Data Export

        /// <summary>
        /// The header is written first and the rows after it, and the header's depth columns come
        /// from the same data object as the rows.
        /// </summary>
        public static CRCSV BuildSoilDataCsv(QualeVexIOTExportData data, int serial)
        {
            CRCSV csv = new();
            AddSoilDataHeaders(csv, data);
            AddSoilDataRows(csv, data, serial);
            return csv;
        }

        /// <summary>
        /// Example: moisture depths 10 and 20 with temperature depth 10 give Serial, UTC Date,
        /// Device Id, Moisture 10, Moisture Filtered 10, Moisture 20, Moisture Filtered 20,
        /// Temperature 10.
        /// </summary>
        private static void AddSoilDataHeaders(CRCSV csv, QualeVexIOTExportData data)
        {
            // Build dynamic headers based on soil depths in the data
            List<string> headers = ["Serial", "UTC Date", "Device Id"];

            // Add moisture depth headers (both raw and filtered)
            foreach (double depth in data.MoistureDepths)
            {
                headers.Add($"Moisture {depth}");
                headers.Add($"Moisture Filtered {depth}");
            }

            // Add temperature depth headers
            foreach (double depth in data.TemperatureDepths)
            {
                headers.Add($"Temperature {depth}");
            }

            csv.AddRow(headers);
        }

        /// <summary>
        /// Writes one row per soil record in the same order as AddSoilDataHeaders: raw and filtered
        /// moisture interleaved per depth, then temperatures. Each value array needs one entry per
        /// header depth for the cells to line up with their columns.
        /// </summary>
        private static void AddSoilDataRows(CRCSV csv, QualeVexIOTExportData data, int serial)
        {
            foreach (QualeVexIOTSoilDataExportRow row in data.SoilData)
            {
                List<string> values = [
                    serial.ToString(),
                    ToDateInvariant(row.RetrievedDate),
                    row.DeviceId
                ];

                // Add moisture values (raw and filtered)
                for (int i = 0; i < row.MoistureValues.Length; i++)
                {
                    // FilteredValues is read at the same index as MoistureValues, so it needs at
                    // least as many entries. A raw NaN is written as the text NaN, while a
                    // filtered NaN becomes an empty cell.
                    values.Add(ToInvariant(row.MoistureValues[i]));

                    // Add filtered value (or empty string if NaN)
                    if (double.IsNaN(row.FilteredValues[i]))
                        values.Add("");
                    else
                        values.Add(ToInvariant(row.FilteredValues[i]));
                }

                // Add temperature values
                foreach (double temp in row.TemperatureValues)
                {
                    values.Add(ToInvariant(temp));
                }

                csv.AddRow(values);
            }
        }

        #endregion

        #region Weather Data Export

        public static CRCSV BuildWeatherDataCsv(QualeVexIOTExportData data, int serial)
        {
            CRCSV csv = new();
            AddWeatherDataHeaders(csv);
            AddWeatherDataRows(csv, data, serial);
            return csv;
        }

        /// <summary>
        /// The column order is fixed, and AddWeatherDataRows writes its values in exactly this
        /// order. Any column added here must be added there at the same position.
        /// </summary>
        private static void AddWeatherDataHeaders(CRCSV csv)
        {
            csv.AddRow([
                "Serial",
                "UTC Date",
                "BucketRainfall",
                "SensorRainfall",
                "AirTemperature",
                "RelativeHumidity",
                "WindSpeed",
                "WindGust",
                "WindDirection",
                "AirPressure",
                "LightIntensity",
                "UVI"
            ]);
        }

        /// <summary>
        /// Writes one row per weather record, with every measurement in invariant culture, so 12.5
        /// stays 12.5 rather than becoming 12,5.
        /// </summary>
        private static void AddWeatherDataRows(CRCSV csv, QualeVexIOTExportData data, int serial)
        {
            foreach (QualeVexIOTWeatherExportRow row in data.WeatherData)
            {
                List<string> values = [
                    serial.ToString(),
                    ToDateInvariant(row.RetrievedDate),
                    ToInvariant(row.BucketRainfall),
                    ToInvariant(row.SensorRainfall),
                    ToInvariant(row.AirTemperature),
                    ToInvariant(row.RelativeHumidity),
                    ToInvariant(row.WindSpeed),
                    ToInvariant(row.WindGust),
                    ToInvariant(row.WindDirection),
                    ToInvariant(row.AirPressure),
                    ToInvariant(row.LightIntensity),
                    ToInvariant(row.UVI)
                ];
                csv.AddRow(values);
            }
        }

        #endregion

        #region Soil Profiles Export

        public static CRCSV BuildSoilProfilesCsv(QualeVexIOTExportData data, int serial)
        {
            CRCSV csv = new();
            AddSoilProfilesHeaders(csv);
            AddSoilProfilesRows(csv, data, serial);
            return csv;
        }

        /// <summary>
        /// The column order matches the value list in AddSoilProfilesRows.
        /// </summary>
        private static void AddSoilProfilesHeaders(CRCSV csv)
        {
            csv.AddRow([
                "Serial",
                "QualeVexIOTSoilProfileId",
                "QualeVexIOTDeviceId",
                "Depth",
                "WiltingPoint",
                "FieldCapacity",
                "Porosity",
                "Tau"
            ]);
        }

        /// <summary>
        /// Writes one row per profile. The profile id goes through ToString and the device id is
        /// written as it is.
        /// </summary>
        private static void AddSoilProfilesRows(CRCSV csv, QualeVexIOTExportData data, int serial)
        {
            foreach (QualeVexIOTSoilProfileDto profile in data.Profiles)
            {
                List<string> values = [
                    serial.ToString(),
                    profile.QualeVexIOTSoilProfileId.ToString(),
                    profile.QualeVexIOTDeviceId,
                    ToInvariant(profile.Depth),
                    ToInvariant(profile.WiltingPoint),
                    ToInvariant(profile.FieldCapacity),
                    ToInvariant(profile.Porosity),
                    ToInvariant(profile.Tau)
                ];
                csv.AddRow(values);
            }
        }

        #endregion

        #region Device Data Export

        public static CRCSV BuildDeviceDataCsv(QualeVexIOTExportData data, int serial)
        {
            CRCSV csv = new();
            AddDeviceDataHeaders(csv);
            AddDeviceDataRows(csv, data, serial);
            return csv;
        }

        /// <summary>
        /// The column order matches AddDeviceDataRows.
        /// </summary>
        private static void AddDeviceDataHeaders(CRCSV csv)
        {
            csv.AddRow([
                "Serial",
                "QualeVexIOTDeviceId",
                "DeviceAddress",
                "Zone",
                "Latitude",
                "Longitude",
                "DepthOffsetCM"
            ]);
        }

        /// <summary>
        /// Writes one row per device. Address and zone use their own ToString, while coordinates
        /// and depth offset use invariant culture.
        /// </summary>
        private static void AddDeviceDataRows(CRCSV csv, QualeVexIOTExportData data, int serial)
        {
            foreach (QualeVexIOTDeviceDto device in data.Devices)
            {
                List<string> values = [
                    serial.ToString(),
                    device.QualeVexIOTDeviceId,
                    device.DeviceAddress.ToString(),
                    device.Zone.ToString(),
                    ToInvariant(device.Latitude),
                    ToInvariant(device.Longitude),
                    ToInvariant(device.DepthOffsetCM)
                ];
                csv.AddRow(values);
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Converts a double to an invariant culture string.
        /// </summary>
        static string ToInvariant(double value) =>
            value.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Uses the invariant culture's general format, month/day/year followed by 24-hour time. No
        /// time-zone conversion is done, so the value is written exactly as stored.
        /// </summary>
        static string ToDateInvariant(DateTime date) =>
            date.ToString(CultureInfo.InvariantCulture);
        #endregion
    }
}
