/*
 * Turns weather rows into CSV text and writes it to one file, reporting the outcome as a
 * WeatherDetailsCSVExporterResult rather than throwing. ExportCSV writes a heading row, then one
 * row of seven columns per WeatherDetailsRow, creates any missing folders in the path and writes
 * the whole text at once.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Helper.CSVReadWrite;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    [CropRecordsPCL.SRDITransient]
    public class WeatherDetailsCSVExporter
    {
        private ILogger<WeatherDetailsCSVExporter> _logger;

        public WeatherDetailsCSVExporter(ILogger<WeatherDetailsCSVExporter> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Values are written with float.ToString in the current culture; Temp__degC and the soil
        /// moisture fields are not written.
        /// </summary>
        public WeatherDetailsCSVExporterResult ExportCSV(IEnumerable<WeatherDetailsRow> weatherDetailsRows, string csvFileName)
        {
            try
            {
                CsvWriter temp = new CsvWriter();
                // Heading order must match the order of the values added for each row below.
                List<string> columnHeadings = new List<string>(){"Time", "High Temp degC", "Low Temp degC", "Humidity RH%", "Precipitation mm", "Solar Radiation w/m2", "Wind km/h"};
                temp.AddRow(columnHeadings);
                foreach (WeatherDetailsRow row in weatherDetailsRows)
                {
                    temp.AddRow(new List<string>() {
                        row.DT,
                        row.HighTemp__degC.ToString(),
                        row.LowTemp__degC.ToString(),
                        row.Humidity__percentage.ToString(),
                        row.Precipitation__mm.ToString(),
                        row.SolarRadiation__w_per_m2.ToString(),
                        row.Wind__km_per_h.ToString()
                    });
                }

                // Missing folders of the target path are created first so the write does not fail
                // on them.
                TemporaryFilesFolders.MakeSubFoldersIfTheyDontExistOfThisFile(csvFileName);
                var tempTxt = temp.Write();
                File.WriteAllText(csvFileName, tempTxt);
                return WeatherDetailsCSVExporterResult.Success;
            }
            catch (Exception e)
            {
                // A locked file is recognised only by this text in the exception message; every
                // other exception is logged and reported as Error.
                if (e.Message.Contains("The process cannot access the file"))
                {
                    return WeatherDetailsCSVExporterResult.CantAccessFile;
                }

                _logger?.LogError($"Error Exporting csv {e}");
                return WeatherDetailsCSVExporterResult.Error;
            }

        }
    }
}
