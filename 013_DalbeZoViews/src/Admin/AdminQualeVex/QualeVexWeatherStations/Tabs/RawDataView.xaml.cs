/*
 * Shows the raw data tab for one weather station. RawDataViewModel fetches queued IoT messages for
 * a serial page by page and wraps each one in RawDataViewMessages. A message can toggle its own
 * visibility, flatten its JSON into indented key/value lines and save its raw JSON to a file. Over
 * the chosen date range the view model also exports a zip of four processed CSVs, or a single raw
 * CSV built by RawDataExportHelper. SetAsync sets Serial and resets paging, and it has to run
 * before the loads and exports that use Serial.
 */
using Newtonsoft.Json.Linq;
using DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs;
using CropRecordsPCL.Helper;
using CropRecordsPCL.QualeVexSoilTexture;
using DynamicData;
using Microsoft.Extensions.Logging;
using CropRecordsWPF;
using CropRecordsWPF.Helper;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.Admin.AdminQualeVex.QualeVexWeatherStations.Tabs;

public partial class RawDataView : UserControl
{
    public RawDataView()
    {
        InitializeComponent();
        InterfaceColourHelper.EnsureAccentColorInitialized();
        Wpf.Ui.Appearance.ApplicationThemeManager.Apply(this);
    }
}

public class RawDataViewMessages : ViewModelBase
{
    private bool _isVisible;
    private ICommand? _viewCommand;
    private ICommand? _exportCommand;
    /// <summary>
    /// Each command is created on first access and then reused.
    /// </summary>
    public ICommand ExportCommand => _exportCommand ??= new DelegateCommand(ExportJson);
    public ICommand ViewCommand => _viewCommand ??= new DelegateCommand(() => { IsVisible = !IsVisible; });
    public Guid QualeVexIOTQueueMessageId { get; set; }
    public string SerialNumber { get; set; } = string.Empty;
    public string Message { get; set; }
    public long RetrievedTicks { get; set; }
    /// <summary>
    /// The stored ticks are read as UTC and turned into local time, which is used for display and
    /// in the export file name.
    /// </summary>
    public DateTime Retrieved => new DateTime(RetrievedTicks, DateTimeKind.Utc).ToLocalTime();
    public string ShowHideText => IsVisible == false ? "Show" : "Hide";

    public bool IsVisible
    {
        get => _isVisible;
        set
        {
            // SetProperty returns true only when the value really changes, and ShowHideText is
            // derived from IsVisible, so its notification goes out with it.
            if (SetProperty(ref _isVisible, value))
            {
                RaisePropertyChanged(nameof(ShowHideText));
            }
        }
    }

    /// <summary>
    /// SerialNumber is not taken from the DTO; LoadNextPage sets it through an object initializer.
    /// </summary>
    public RawDataViewMessages(CropRecordsPCL.ServerConnection.QualeVexIOTQueueMessageDTO dto)
    {
        QualeVexIOTQueueMessageId = dto.QualeVexIOTQueueMessageId;
        Message = dto.Message;
        RetrievedTicks = dto.RetrievedTicks;
    }

    /// <summary>
    /// Message is parsed again on every get; JObject.Parse throws if Message is not a JSON object.
    /// </summary>
    public List<RawDataMessageItem> MessageValues
    {
        get
        {
            List<RawDataMessageItem> formattedText = new();
            JObject jsonObject = JObject.Parse(Message);
            ProcessJObjectToIndentedLines(jsonObject, formattedText, 0);
            return formattedText;
        }
    }

    /// <summary>
    /// Walks depth first. A property holding an object or array gets a key-only line, and its
    /// contents follow one level deeper. For example, {"a":1,"b":{"c":2}} gives a=1 at indent 0, b
    /// at indent 0 and c=2 at indent 1.
    /// </summary>
    private void ProcessJObjectToIndentedLines(JObject jsonObject, List<RawDataMessageItem> lines, int indentationLevel)
    {
        foreach (var property in jsonObject)
        {
            var rawDataMessageItem = new RawDataMessageItem { Indent = indentationLevel, Key = property.Key};
            if (property.Value is JObject nestedObject)
            {
                lines.Add(rawDataMessageItem);
                ProcessJObjectToIndentedLines(nestedObject, lines, indentationLevel + 1);
            }
            else if (property.Value is JArray jsonArray)
            {
                lines.Add(rawDataMessageItem);
                ProcessJArrayToIndentedLines(jsonArray, lines, indentationLevel + 1);
            }
            else
            {
                // Scalars, JSON null among them, are turned into strings.
                rawDataMessageItem.Value = property.Value?.ToString();
                lines.Add(rawDataMessageItem);
            }
        }
    }

    /// <summary>
    /// Array items have no Key. Scalars sit at the level passed in, while an object or array inside
    /// the array goes one level further in. So "x":[1,{"y":2}] at level 0 gives x at 0, 1 at 1 and
    /// y=2 at 2.
    /// </summary>
    private void ProcessJArrayToIndentedLines(JArray jsonArray, List<RawDataMessageItem> lines, int indentationLevel)
    {
        foreach (var item in jsonArray)
        {
            switch (item)
            {
                case JObject jsonObject:
                    ProcessJObjectToIndentedLines(jsonObject, lines, indentationLevel + 1);
                    break;
                case JArray nestedArray:
                    ProcessJArrayToIndentedLines(nestedArray, lines, indentationLevel + 1);
                    break;
                default:
                    lines.Add(new RawDataMessageItem { Indent = indentationLevel, Value = item.ToString() });
                    break;
            }
        }
    }

    private void ExportJson()
    {
        var saveDialog = new Microsoft.Win32.SaveFileDialog();
        // The suggested name combines the serial and the local retrieval time, and the dialog
        // opens on the Desktop.
        var fileName = $"{SerialNumber}_{Retrieved:yyyy_MM_dd hh_mm_ss}.json";
        saveDialog.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);
        var result = saveDialog.ShowDialog();
        // ShowDialog returns null or false when the user cancels, and then nothing is written.
        if (result != true) return;
        fileName = saveDialog.FileName;
        CropRecordsPCL.Helper.FilePaths_Helper.MakeFoldersIfTheyDontExist(fileName);
        // The raw message text is written unchanged.
        File.WriteAllText(fileName, Message);
    }
}

public class RawDataMessageItem()
{
    public string Key { get; set; }
    public string? Value { get; set; }
    public int Indent { get; set; } = 0;
    /// <summary>
    /// Four spaces per level, so Indent 2 gives eight spaces.
    /// </summary>
    public string IndentString => string.Empty.PadLeft(Indent * 4, ' ');
}

public class RawDataViewModel : ViewModelBase
{
    private readonly CropRecordsPCL.ServerConnection.MELLAREXServerConnection _srServerConnection;
    private readonly Microsoft.Extensions.Logging.ILogger<QualeVexWeatherStationsViewModel> _logger;
    public ICommand LoadMoreCommand => _loadMoreCommand ??= new DelegateCommand(async () => { await LoadNextPage(); });
    public ICommand GenerateCsvReportCommand => _generateCsvReportCommand ??= new DelegateCommand(async () =>
    {
        await GenerateZipExport();
    });
    public ICommand GenerateCsvReportLegacyCommand => _generateCsvReportLegacyCommand ??= new DelegateCommand(async () =>
    {
        await GenerateCsvReportLegacy();
    });
    public string Serial { get; set; }
    /// <summary>
    /// 0 means nothing has been loaded yet; LoadNextPage increments the page before asking, so the
    /// first request is for page 1.
    /// </summary>
    public int CurrentPage { get; set; } = 0;
    public int NumPerPage { get; set; } = 25;

    private bool _isLoading;
    /// <summary>
    /// By default the range runs from the start of the day 30 days ago to the end of today, in
    /// local time.
    /// </summary>
    private DateTime _startDateTime = CropRecordsPCL.Helper.CRDateTimeHelper.StartOfDay(DateTime.Today.AddDays(-30));
    private DateTime _endDateTime = CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(DateTime.Today);
    private bool _canLoadMore;
    private ObservableCollection<RawDataViewMessages> _messages = new();
    private ICommand? _loadMoreCommand;
    private ICommand? _generateCsvReportCommand;
    private ICommand? _generateCsvReportLegacyCommand;

    public bool IsLoading
    {
        get => _isLoading;
        set => SetProperty(ref _isLoading, value);
    }

    public ObservableCollection<RawDataViewMessages> Messages
    {
        get => _messages;
        set => SetProperty(ref _messages, value);
    }

    public bool CanLoadMore
    {
        get => _canLoadMore;
        set => SetProperty(ref _canLoadMore, value);
    }

    public RawDataViewModel(CropRecordsApp app, CropRecordsPCL.ServerConnection.MELLAREXServerConnection srServerConnection, Microsoft.Extensions.Logging.ILogger<QualeVexWeatherStationsViewModel> logger)
    {
        App = app;
        _srServerConnection = srServerConnection;
        _logger = logger;
    }

    public DateTime StartDateTime
    {
        get => _startDateTime;
        // The setter moves any chosen value to the start of its day, and EndDateTime moves its
        // value to the end of its day, so the time part is dropped.
        set => SetProperty(ref _startDateTime, CropRecordsPCL.Helper.CRDateTimeHelper.StartOfDay(value));
    }

    public DateTime EndDateTime
    {
        get => _endDateTime;
        set => SetProperty(ref _endDateTime, CropRecordsPCL.Helper.CRDateTimeHelper.EndOfDay(value));
    }

    /// <summary>
    /// The backing fields are reset directly, so no notifications go out here; LoadNextPage raises
    /// Messages and CanLoadMore afterwards, and bindings then see the new collection.
    /// </summary>
    public async Task SetAsync(int serialNumber)
    {
        Serial = serialNumber.ToString();
        CurrentPage = 0;
        _messages = new ObservableCollection<RawDataViewMessages>();
        _canLoadMore = false;
        await LoadNextPage();
    }

    public async Task LoadNextPage()
    {
        IsLoading = true;
        // ++CurrentPage advances the page before the request is made.
        var parameters = new CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTQueueMessageRepositorySearchParams { Page = ++CurrentPage, NumPerPage = NumPerPage };
        var newData = (await CropRecordsPCL.ServerConnection.QualeVexAdminGetIOTMessages.GetQualeVexIOTDeviceMessages(_srServerConnection, Serial, parameters)).Messages.Select(x => new RawDataViewMessages(x) { SerialNumber = Serial }).ToList();
        _messages.AddRange(newData);
        // A full page suggests more may follow. With NumPerPage 25, a page of 25 sets true and a
        // page of 10 sets false.
        _canLoadMore = newData.Count >= NumPerPage;
        // These backing fields were changed without SetProperty, so the notifications are raised
        // here by hand.
        RaisePropertyChanged(nameof(Messages));
        RaisePropertyChanged(nameof(CanLoadMore));
        IsLoading = false;
    }


    public async Task GenerateZipExport()
    {
        try
        {
            // int.Parse throws if Serial is null or not a number; the catch below shows that to
            // the user.
            int serial = int.Parse(Serial);

            var dataResult = await CropRecordsPCL.ServerConnection.QualeVexIOTExport
                .QualeVexIOTGetExportData
                .GetQualeVexIOTExportDataAsync(
                    _srServerConnection,
                    serial,
                    _startDateTime.ToUniversalTime(),
                    _endDateTime.ToUniversalTime());

            if (!dataResult.Success)
            {
                MessageBox.Show("Could not retrieve export data");
                return;
            }

            // A successful result is taken to carry Data.
            var exportData = dataResult.Data!;

            // All four CSVs are built before the dialog opens, so cancelling throws that work
            // away.
            var soilDataCsv = QualeVexIOTExportCsvHelper.BuildSoilDataCsv(exportData, serial);
            var weatherDataCsv = QualeVexIOTExportCsvHelper.BuildWeatherDataCsv(exportData, serial);
            var soilProfilesCsv = QualeVexIOTExportCsvHelper.BuildSoilProfilesCsv(exportData, serial);
            var deviceDataCsv = QualeVexIOTExportCsvHelper.BuildDeviceDataCsv(exportData, serial);

            var saveFileDialog = new Microsoft.Win32.SaveFileDialog
            {
                FileName = $"Device_Processed_{Serial}_{StartDateTime:yyyy_MM_dd}_{EndDateTime:yyyy_MM_dd}.zip",
                DefaultExt = ".zip",
                Filter = "ZIP files (*.zip)|*.zip|All files (*.*)|*.*"
            };

            var dialogResult = saveFileDialog.ShowDialog();
            if (dialogResult == true)
            {
                // The using declarations last until the end of the if block, and the archive is
                // disposed before the stream, so the zip is completed before the file is closed.
                using var zipStream = new FileStream(saveFileDialog.FileName, FileMode.Create);
                using var archive = new System.IO.Compression.ZipArchive(zipStream, System.IO.Compression.ZipArchiveMode.Create);

                AddCsvToZip(archive, "SoilData.csv", soilDataCsv);
                AddCsvToZip(archive, "WeatherData.csv", weatherDataCsv);
                AddCsvToZip(archive, "SoilProfiles.csv", soilProfilesCsv);
                AddCsvToZip(archive, "DeviceData.csv", deviceDataCsv);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show("Could not export zip file: " + ex.Message);
            _logger.LogError("QualeVex IOT Raw Data - Could not export zip file {Exception}", ex);
        }
    }

    /// <summary>
    /// ZipArchive in Create mode allows only one open entry at a time; the writer and entry stream
    /// are disposed when this method returns, which flushes the text before the next entry is
    /// created.
    /// </summary>
    private static void AddCsvToZip(System.IO.Compression.ZipArchive archive, string fileName, RenraTec.CSV.CRCSV csv)
    {
        var entry = archive.CreateEntry(fileName);
        using var stream = entry.Open();
        using var writer = new StreamWriter(stream);
        writer.Write(csv.ToString());
    }

    public async Task GenerateCsvReportLegacy()
    {
        // This fetch sits outside the try, so its errors reach the command without a message box.
        var data = await CropRecordsPCL.ServerConnection.QualeVexIOTDeviceReport
            .QualeVexAdminGetDeviceReportData.GetQualeVexIOTDeviceReportData(_srServerConnection, Serial, _startDateTime.ToUniversalTime(), _endDateTime.ToUniversalTime());
        try
        {
            RenraTec.CSV.CRCSV csv = new();
            csv.AddHeadings(RawDataExportHelper.Headings);
            RawDataExportHelper.AddRowsToCsv(csv, data);
            var saveFileDialog = new Microsoft.Win32.SaveFileDialog
            {
                FileName = $"Device_Raw_{Serial}_{StartDateTime:yyyy_MM_dd}_{EndDateTime:yyyy_MM_dd}.csv",
                DefaultExt = ".csv",
                Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*"
            };
            var result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                csv.Save(saveFileDialog.FileName);
            }
        }
        catch (Exception e)
        {
            MessageBox.Show($"Could Not export csv file {e}");
            _logger.LogError("QualeVex IOT Raw Data - Could Not export csv file {Exception}", e);
            // After showing and logging the error, the exception is rethrown, whereas
            // GenerateZipExport swallows its errors.
            throw;
        }
    }
    
    /// <summary>
    /// Links this view model to RawDataView as its view.
    /// </summary>
    public override Type WPFViewType() => typeof(RawDataView);
}

public class SoilTextureTypeItem
{
    public CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTSoilTextureType Value { get; set; }
    public string DisplayName => Value.ToName();
}
