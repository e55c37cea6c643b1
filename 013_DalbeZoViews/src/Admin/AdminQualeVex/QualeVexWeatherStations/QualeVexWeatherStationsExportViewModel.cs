/*
 * Exports the readings of the listed weather stations for a chosen date range, either as a ZIP
 * holding four combined CSV files or as a single raw CSV. The owning stations view model supplies
 * serial numbers through AddSerialNumbers, and each command then loops over that list, asking the
 * server for each station's data between the UTC-converted start and end dates. Both paths have
 * the same shape: a re-entry guard on IsLoading, a call to Validate, per-station fetches where a
 * failing station is recorded and passed over, a save dialog, and finally a ValidationText message
 * naming any skipped stations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Windows.Input;
using DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.QualeVexIOTDeviceReport;
using CropRecordsPCL.ServerConnection.QualeVexIOTExport;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;

namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations;

public class QualeVexWeatherStationsExportViewModel : ViewModelBase
{
    private readonly MELLAREXServerConnection _srServerConnection;
    private readonly ILogger<QualeVexWeatherStationsViewModel> _logger;
    /// <summary>
    /// Serial numbers of every station to export; the list only grows, since AddSerialNumbers
    /// appends and nothing here clears it.
    /// </summary>
    private readonly List<int> _weatherStationSerialNumbers = [];

    private string _validationText = string.Empty;

    private bool _isLoading;
    private ICommand? _exportCommand;
    private ICommand? _exportLegacyCommand;

    public QualeVexWeatherStationsExportViewModel(
        CropRecordsApp app,
        MELLAREXServerConnection srServerConnection,
        ILogger<QualeVexWeatherStationsViewModel> logger)
    {
        App = app;
        _srServerConnection = srServerConnection;
        _logger = logger;
    }

    public ICommand ExportCommand => _exportCommand ??= new DelegateCommand(async () => await Export());
    public ICommand ExportLegacyCommand => _exportLegacyCommand ??= new DelegateCommand(async () => await ExportLegacy());

    /// <summary>
    /// The defaults span the current calendar year, from 1 January to 31 December, both at midnight
    /// local time.
    /// </summary>
    private DateTime? _exportStartDate = new DateTime(DateTime.Now.Year, 1, 1);

    public DateTime? ExportStartDate
    {
        get => _exportStartDate;
        set => SetProperty(ref _exportStartDate, value);
    }

    private DateTime? _exportEndDate = new DateTime(DateTime.Now.Year, 12, 31);

    public DateTime? ExportEndDate
    {
        get => _exportEndDate;
        set => SetProperty(ref _exportEndDate, value);
    }

    public string ValidationText
    {
        get => _validationText;
        set => SetProperty(ref _validationText, value);
    }

    public bool IsLoading
    {
        get => _isLoading;
        set => SetProperty(ref _isLoading, value);
    }

    public override Type WPFViewType()
    {
        return typeof(QualeVexWeatherStationsExportView);
    }

    /// <summary>
    /// Appends to the stored list, so numbers added by an earlier call are kept alongside these.
    /// </summary>
    public void AddSerialNumbers(List<int> serialNumbrs)
    {
        _weatherStationSerialNumbers.AddRange(serialNumbrs);
    }

    private async Task Export()
    {
        // Re-entry guard: running the command again while an export is in progress returns at once
        // instead of fetching everything twice.
        if (IsLoading)
        {
            return;
        }

        IsLoading = true;

        try
        {
            if (!Validate())
            {
                return;
            }

            var skippedStations = new List<string>();
            var allSoilData = new List<(int serialNumber, QualeVexIOTExportData data)>();

            foreach (var serialNumber in _weatherStationSerialNumbers)
            {
                try
                {
                    // ToUniversalTime treats dates of unspecified kind as local time, so the range
                    // sent to the server is shifted by the local UTC offset.
                    var result = await QualeVexIOTGetExportData.GetQualeVexIOTExportDataAsync(_srServerConnection,
                        serialNumber, _exportStartDate!.Value.ToUniversalTime(), _exportEndDate!.Value.ToUniversalTime());
                    // A failed response and a thrown exception both just add the station to the
                    // skipped list, so one bad station does not stop the others from being
                    // exported.
                    if (!result.Success)
                    {
                        skippedStations.Add(serialNumber.ToString());
                        continue;
                    }

                    allSoilData.Add((serialNumber, result.Data));
                }
                catch (Exception)
                {
                    skippedStations.Add(serialNumber.ToString());
                }
            }

            var saveFileDialog = new System.Windows.Forms.SaveFileDialog
            {
                FileName = $"DigitalMatter_Processed_Export_{_exportEndDate!.Value.Year}.zip",
                DefaultExt = ".zip",
                Filter = "ZIP files (*.zip)|*.zip|All files (*.*)|*.*"
            };

            // If the dialog is cancelled, nothing is written and the fetched data is dropped, but
            // skipped stations are still reported below.
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Using declarations are disposed in reverse order, so the archive closes first
                // and writes its central directory before the file stream is flushed and closed;
                // reversing them would leave an unreadable ZIP.
                await using var fileStream = new FileStream(saveFileDialog.FileName, FileMode.Create);
                using var archive = new ZipArchive(fileStream, ZipArchiveMode.Create);

                // All four CSVs are built from the same list of per-station results, so each file
                // combines every station that succeeded.
                var soilCsv = QualeVexIOTExportCsvHelper.BuildCombinedSoilDataCsv(allSoilData);
                var weatherCsv = QualeVexIOTExportCsvHelper.BuildCombinedWeatherDataCsv(allSoilData);
                var profilesCsv = QualeVexIOTExportCsvHelper.BuildCombinedSoilProfilesCsv(allSoilData);
                var devicesCsv = QualeVexIOTExportCsvHelper.BuildCombinedDeviceDataCsv(allSoilData);

                AddCsvToZip(archive, "SoilData.csv", soilCsv);
                AddCsvToZip(archive, "WeatherData.csv", weatherCsv);
                AddCsvToZip(archive, "SoilProfiles.csv", profilesCsv);
                AddCsvToZip(archive, "DeviceData.csv", devicesCsv);
            }

            if (skippedStations.Count != 0)
            {
                ValidationText = "The following stations were skipped due to errors: " + string.Join(", ", skippedStations);
            }
        }
        catch (Exception ex)
        {
            // Any other failure, such as the dialog or the file write throwing, is only logged,
            // and ValidationText is left unchanged.
            _logger.LogWarning(ex, "Failed to export QualeVex Weather Station data");
        }
        finally
        {
            IsLoading = false;
        }
    }

    /// <summary>
    /// Writes one CSV as a new named entry in the archive. The writer is disposed before the entry
    /// stream, which flushes the text into the entry, and a StreamWriter created without an
    /// encoding writes UTF-8.
    /// </summary>
    private static void AddCsvToZip(ZipArchive archive, string fileName, RenraTec.CSV.CRCSV csv)
    {
        var entry = archive.CreateEntry(fileName);
        using var entryStream = entry.Open();
        using var writer = new StreamWriter(entryStream);
        writer.Write(csv.ToString());
    }

    private async Task ExportLegacy()
    {
        if (IsLoading)
        {
            return;
        }

        IsLoading = true;
        try
        {
            var csv = new RenraTec.CSV.CRCSV();
            // The headings are added before validation, so a failed validation simply drops this
            // csv object.
            csv.AddHeadings(RawDataExportHelper.Headings);

            var skippedStations = new List<string>();


            if (!Validate())
            {
                return;
            }

            foreach (var serialNumber in _weatherStationSerialNumbers)
            {
                // This fetch is outside the inner try, so a server exception here leaves the loop
                // and reaches the outer handler, which ends the whole export; only failures while
                // adding rows mark a station as skipped.
                var result = await QualeVexAdminGetDeviceReportData.GetQualeVexIOTDeviceReportData(_srServerConnection,
                    serialNumber.ToString(), _exportStartDate!.Value.ToUniversalTime(),
                    _exportEndDate!.Value.ToUniversalTime());
                try
                {
                    RawDataExportHelper.AddRowsToCsv(csv, result);
                }
                catch (Exception)
                {
                    skippedStations.Add(serialNumber.ToString());
                }
            }


            var saveFileDialog = new System.Windows.Forms.SaveFileDialog
            {
                FileName = $"DigitalMatter_Raw_Export_{_exportEndDate!.Value.Year}.csv",
                DefaultExt = ".csv",
                Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*"
            };

            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Every station's rows go into this single CSV, which is saved only if the user
                // confirms a path.
                csv.Save(saveFileDialog.FileName);
            }

            if (skippedStations.Count != 0)
            {
                ValidationText = "The following stations were skipped due to errors: " + string.Join(", ", skippedStations);
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to export QualeVex Weather Station data");
        }
        finally
        {
            IsLoading = false;
        }
    }

    private bool Validate()
    {
        // Both dates must be set, and the start may not be after the end; equal dates pass. A
        // successful check clears any earlier message, including a previous skipped-stations list.
        if (_exportStartDate == null || _exportEndDate == null)
        {
            ValidationText = "Please select a valid date";
            return false;
        }

        if (_exportStartDate > _exportEndDate)
        {
            ValidationText = "Please select a valid date range";
            return false;
        }

        ValidationText = string.Empty;
        return true;
    }
}
