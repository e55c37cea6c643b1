/*
 * Drives the LORBEBEX admin screen. It loads the device list and company list from the server,
 * tracks which devices are connected, filters the rows by company name, and lets the user export a
 * chosen device's data for a date range or upload CSV files for it. SetApp should run on the UI
 * thread. It sets App, starts the background load, and builds the filtered collection view, whose
 * throttled refresh uses the caller's synchronization context. The download and upload commands
 * read the selected device name, column choice and date range from shared fields when they run.
 * Each transfer adds a progress row to one of two binding lists, and Dispose clears both lists.
 */
using DalbeZo.Views.SWATMaps.ShapeFileExport;
using DalbeZo.Views.FileDownload;
using System.Windows;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using CCropRecordsPCL.CSV;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.LorbeBex.LorbeBexConnect;
using CropRecordsClientDB;
using CropRecordsClientDB.Models.LorbeBex;
using CropRecordsPCL;
using CropRecordsPCL.FileDownloads;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Sync.LorbeBex.GetLorbebexPoints;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using SRTransient = CropRecordsPCL.SRDITransient;
using Microsoft.Win32;
using NLog;
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;
using DalbeZo.Views.LorbeBex.LorbeBexMap;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Threading;
using CropRecordsPCL.Helper;
using static System.Net.WebRequestMethods;
using DalbeZo.Views.FileUpload;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect;

/// <summary>
/// Holds the screen's inputs as bindable properties and exposes its commands. Each device row it
/// creates gets this instance as its parent.
/// </summary>
[SRTransient]
public class LorbeBexConnect_View_ViewModel : ViewModelBase
{
    // Navigators
    private readonly LorbeBexesOnMapView_TabNavigator _lorbeBexesOnMapViewTabNavigator;
    private readonly LorbebexAreaMapped_TabNavigator _lorbebexAreaMappedTabNavigator;

    // Parameters
    private string _lorbeBexName = "Lorbebex1";
    /// <summary>
    /// DownloadAction compares this against the exact strings "EC - Standard", "EC - All TSM", "EC
    /// - Veris", "RTK" and "EC - Debug Data". Any other value exports as Standard.
    /// </summary>
    private string _lorbeBexColumns = "EC - Standard";
    /// <summary>
    /// These initial values are replaced in the constructor by the start and end of the current
    /// day.
    /// </summary>
    private DateTime _dateFrom = DateTime.Now;
    private DateTime _dateTo = DateTime.Now;
    /// <summary>
    /// Kept as raw text from the input box and parsed only when devices are added.
    /// </summary>
    private string _quantityToAdd = "1";
    /// <summary>
    /// Starts true so the screen shows loading until the first device fetch ends, whether it
    /// succeeds or not.
    /// </summary>
    private bool _isLoading = true;

    // Server Connection
    private MELLAREXServerConnection _serverConnection;

    // Exporters
    private readonly ECMapsECDebugShapeFileExporter _ecMapsEcDebugShapeFileExporter;

    // DI
    private readonly IServiceProvider _serviceProvider;

    /// <summary>
    /// Milliseconds the company filter text must stay unchanged before the device list refreshes.
    /// Typing "acme" quickly therefore triggers one refresh instead of four.
    /// </summary>
    private const int _filterDeviceListDelay = 500;
    /// <summary>
    /// Created in SetApp and disposed in Dispose.
    /// </summary>
    private IDisposable _companyFilterTextChangedSubscription;
    private ICollectionView _devicesCollectionView;
    private string _companyFilterText;

    public override Type WPFViewType() { return typeof(LorbeBexConnect_View); }

    /// <summary>
    /// Filtered view over Devices that the list binds to. It is built in SetApp.
    /// </summary>
    public ICollectionView DevicesCollectionView
    {
        get => _devicesCollectionView;
        set => SetProperty(ref _devicesCollectionView, value);
    }
    public ObservableCollection<LorbeBexConnect_Device_View_ViewModel> Devices { get; set; } = new();
    public string LorbeBexName
    {
        get => _lorbeBexName;
        set { _lorbeBexName = value; RaisePropertyChanged(nameof(LorbeBexName)); }
    }
    public string LorbeBexColumns
    {
        get => _lorbeBexColumns;
        set { _lorbeBexColumns = value; RaisePropertyChanged(nameof(LorbeBexColumns)); }
    }
    public DateTime DateFrom
    {
        get => _dateFrom;
        set { _dateFrom = value; RaisePropertyChanged(nameof(DateFrom)); }
    }
    public DateTime DateTo
    {
        get => _dateTo;
        set { _dateTo = value; RaisePropertyChanged(nameof(DateTo)); }
    }
    public string QuantityToAdd
    {
        get => _quantityToAdd;
        set { _quantityToAdd = value; RaisePropertyChanged(nameof(QuantityToAdd)); }
    }
    /// <summary>
    /// The setter only stores the value. The view refresh comes from the throttled subscription
    /// made in SetApp.
    /// </summary>
    public string CompanyFilterText
    {
        get => _companyFilterText;
        set => SetProperty(ref _companyFilterText, value);
    }
    public bool IsLoading
    {
        get => _isLoading;
        set => SetProperty(ref _isLoading, value);
    }

    /// <summary>
    /// Each download started by DownloadAction adds one progress row here, and Dispose clears the
    /// list.
    /// </summary>
    public BindingList<FileDownload_View_ViewModel> FilesDownloading { get; set; } = new BindingList<FileDownload_View_ViewModel>();
    /// <summary>
    /// Each uploaded file adds one progress row here.
    /// </summary>
    public BindingList<FileUpload_View_ViewModel> FilesUploading { get; set; } = new BindingList<FileUpload_View_ViewModel>();

    // Helpers and Connections
    private readonly ClientDeviceUser _clientDeviceUser;
    private readonly CropRecordsPCL.Sync.CropRecordsServer _cropRecordsServer;

    /// <summary>
    /// Stores the injected services and sets the default date range. No server call happens until
    /// SetApp.
    /// </summary>
    public LorbeBexConnect_View_ViewModel(ClientDeviceUser clientDeviceUser,
                                         CropRecordsServer cropRecordsServer,
                                         MELLAREXServerConnection serverConnection,
                                         ECMapsECDebugShapeFileExporter ecMapsECDebugShapeFileExporter,
                                         IServiceProvider serviceProvider,
                                        LorbeBexesOnMapView_TabNavigator lorbeBexesOnMapViewTabNavigator,
                                        LorbebexAreaMapped_TabNavigator lorbebexAreaMappedTabNavigator)
    {
        _lorbeBexesOnMapViewTabNavigator = lorbeBexesOnMapViewTabNavigator;
        _lorbebexAreaMappedTabNavigator = lorbebexAreaMappedTabNavigator;

        _clientDeviceUser = clientDeviceUser;
        _cropRecordsServer = cropRecordsServer;
        _serverConnection = serverConnection;
        _ecMapsEcDebugShapeFileExporter = ecMapsECDebugShapeFileExporter;

        _serviceProvider = serviceProvider;

        // Set default start and end dates
        DateTime now = DateTime.Now;
        int year = now.Year;
        int month = now.Month;
        int day = now.Day;
        // Example: at 14:30 the range becomes 00:00:00 to 23:59:59 of that same local day, so a
        // default download covers the whole day.
        _dateFrom = new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Local);
        _dateTo = new DateTime(year, month, day, 23, 59, 59, DateTimeKind.Local);
    }

    public void SetApp(CropRecordsApp app)
    {
        // Clears the base loading flag. IsLoading is a separate flag and stays true until
        // GetLorbeBexes finishes.
        LoadingData = false;
        App = app;

        HeaderText = "LORBEBEX";

        // Starts the device fetch on a background task and returns at once. The view below may
        // therefore be built while Devices is still empty, and rows added later show up through
        // it.
        GetLorbeBexes();

        DevicesCollectionView = CollectionViewSource.GetDefaultView(Devices);
        // The filter reads the field, not the property, and runs on every Refresh. Empty or
        // whitespace text shows every device, otherwise a case-insensitive substring match on the
        // owner's company name decides. It assumes every row has a non-null LorbeBexOwner.
        DevicesCollectionView.Filter = device =>
        {
            if (device is not LorbeBexConnect_Device_View_ViewModel lorbeBex)
                return false;

            return string.IsNullOrWhiteSpace(_companyFilterText) ||
                lorbeBex.LorbeBexOwner.CompanyName.ContainsIgnoreCase(_companyFilterText);
        };

        // Each change of CompanyFilterText restarts the 500 ms wait. Refresh runs once the text
        // settles, on the context captured here.
        _companyFilterTextChangedSubscription = this.SubscribeToPropertyChange(
            nameof(CompanyFilterText),
            handleChangeLogic: DevicesCollectionView.Refresh,
            throttleDuration: TimeSpan.FromMilliseconds(_filterDeviceListDelay),
            observeOnContext: new SynchronizationContextScheduler(SynchronizationContext.Current));
    }

    #region Commands

    private RelayCommand<ViewModelBaseWPF> chooseLorbeBexCommand;
    public RelayCommand<ViewModelBaseWPF> ChooseLorbeBexCommand
    {
        get
        {
            // Built on first read and reused afterwards.
            chooseLorbeBexCommand ??= new RelayCommand<ViewModelBaseWPF>(ChooseLorbeBexAction);
            return chooseLorbeBexCommand;
        }
    }

    /// <summary>
    /// Copies the clicked row's name into LorbeBexName, which the download and upload commands then
    /// use. A null argument or any other view model type does nothing.
    /// </summary>
    private async Task ChooseLorbeBexAction(ViewModelBaseWPF lorbeBexVM)
    {
        if (lorbeBexVM == null) return;
        if (lorbeBexVM is LorbeBexConnect_Device_View_ViewModel)
        {
            LorbeBexConnect_Device_View_ViewModel row = (LorbeBexConnect_Device_View_ViewModel)lorbeBexVM;

            LorbeBexName = row.LorbeBexName;
        }
    }

    /// <summary>
    /// Each row is resolved from the service provider and given this view model as its parent plus
    /// the shared company list. It also takes the current TabbedView so it can open tabs.
    /// </summary>
    private void AddLorbeBex(ServerSync_Admin_GetLorbeBexes_LorbeBex_Result_V1 lorbeBex, List<CompanySummary> companies)
    {
        LorbeBexConnect_Device_View_ViewModel deviceVM = _serviceProvider.GetRequiredService<LorbeBexConnect_Device_View_ViewModel>();
        deviceVM.SetLorbeBex(App, lorbeBex, companies, this);
        deviceVM.TabbedView = TabbedView;
        Devices.Add(deviceVM);
    }

    /// <summary>
    /// Pushes the current TabbedView down to every device row, so rows created earlier open tabs in
    /// the same host.
    /// </summary>
    public override void RefreshChildTabbedViews()
    {
        // Refresh child tabbed views
        foreach (LorbeBexConnect_Device_View_ViewModel lorbeBex in Devices)
        {
            lorbeBex.TabbedView = TabbedView;
        }
    }

    /// <summary>
    /// Loads the devices off the UI thread: it fetches the devices and companies, rebuilds Devices
    /// on the UI thread, then fetches connection status. A null or error result ends the task early
    /// and leaves Devices unchanged. The continuation clears IsLoading whether the task finished,
    /// returned early or threw.
    /// </summary>
    public void GetLorbeBexes()
    {
        Task.Run(async () =>
        {
            AdminGetLorbeBexesResultDTO result = await AdminGetLorbeBexesRequest.AdminGetLorbeBexes(_serverConnection);
            if (result == null)
            {
                return;
            }
            if (result.Errors)
            {
                return;
            }

            // Companies are sorted by name first, so the entry inserted at index 0 below stays
            // first whatever its name.
            List<CompanySummary> companies = result.Companies
                .Select(company => new CompanySummary(
                        company.CompanyID,
                        company.CompanyName
                    )
                ).OrderBy(x => x.CompanyName).ToList();

            // Guid.Empty paired with "<Unlinked>" is the first choice every row receives.
            companies.Insert(0, new CompanySummary(Guid.Empty, "<Unlinked>"));

            RunOnUIThread(() =>
            {
                // Clearing first means a reload replaces the rows instead of appending duplicates.
                Devices.Clear();

                foreach (ServerSync_Admin_GetLorbeBexes_LorbeBex_Result_V1 lorbeBex in result.LorbeBexes)
                    AddLorbeBex(lorbeBex, companies);

                // A natural sort puts "Lorbebex2" before "Lorbebex10", where a plain string sort
                // would not.
                ListHelper.SortObservableCollectionByNaturalOrder(Devices, x => x.LorbeBexName);
            });

            // Status is applied by name to whatever rows Devices holds when its own UI-thread
            // update runs.
            await GetLorbeBexesConnected();
        }).ContinueWith(t => IsLoading = false);
    }

    /// <summary>
    /// Asks the server which devices are connected and sets each row's Connected flag. A null
    /// result, Errors, or a result that is not Success leaves every flag unchanged.
    /// </summary>
    private async Task GetLorbeBexesConnected()
    {
        AdminGetLorbeBexesConnectedResultDTO result = await AdminGetLorbeBexesConnectedRequest.AdminGetLorbeBexesConnected(_serverConnection);

        if (result == null)
            return;
        if (result.Errors)
            return;
        if (!result.Success)
            return;

        RunOnUIThread(() =>
        {
            foreach (LorbeBexConnect_Device_View_ViewModel sbrow in Devices)
            {
                // Uses an exact, case-sensitive name match. A row named "Lorbebex3" is connected
                // only if the server list contains "Lorbebex3", and rows missing from the list
                // become false.
                sbrow.Connected = result.LorbeBexes.Any(sb2 => sb2 == sbrow.LorbeBexName);
            }
        });
    }


    public ICommand DownloadCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                await DownloadAction();
            });
        }
    }

    /// <summary>
    /// Asks for a target file, then takes one of two paths. Debug data is fetched and written
    /// directly. Every other choice starts a CSV download into a fresh temp folder and hands it to
    /// the processor, which targets the chosen shapefile zip. LoadingData is raised for the whole
    /// method, including when the dialog is cancelled.
    /// </summary>
    private async Task DownloadAction()
    {
        LoadingData = true;
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        saveFileDialog.DefaultExt = ".gz";
        DateTime now = DateTime.Now;

        // For example "Lorbebex1_20240105.shp.zip". The date is the day of export, not the chosen
        // date range.
        string defaultFileName = $"{_lorbeBexName}_{now:yyyyMMdd}.shp.zip";

        // RTK exports get an "_rtk" marker in the default name, for example
        // "Lorbebex1_rtk_yyyyMMdd.shp.zip".
        if (LorbeBexColumns == "RTK")
            defaultFileName = $"{_lorbeBexName}_rtk_{now:yyyyMMdd}.shp.zip";

        saveFileDialog.FileName = defaultFileName;
        if (saveFileDialog.ShowDialog() == true)
        {
            // Create temp directory, if non existing
            string tempDir = App.NavigationState.dbinfo.TempDirectoryDaily;
            if (!Directory.Exists(tempDir))
            {
                Directory.CreateDirectory(tempDir);
            }

            // Create GUID directory in temp directory
            string guidDir = Path.Combine(tempDir, Guid.NewGuid().ToString());
            if (!Directory.Exists(guidDir))
            {
                Directory.CreateDirectory(guidDir);
            }

            // Set up file paths
            string SHPZipFP = saveFileDialog.FileName;
            // Example: choosing "Lorbebex1_x.shp.zip" gives "Lorbebex1_x.csv.gz" in the GUID
            // folder. A name without ".shp.zip" is kept unchanged, so the CSV then has the
            // target's file name but sits in the temp folder.
            string SHPCSVGZFP = Path.GetFileName(SHPZipFP).Replace(".shp.zip", ".csv.gz");
            string SHPCSVGZPath = Path.Combine(guidDir, SHPCSVGZFP);

            // Start downloading the file
            CSV_To_SHP_Processor csv_to_shp_processor = _serviceProvider.GetRequiredService<CSV_To_SHP_Processor>();
            csv_to_shp_processor.DestinationFilePath = new FilePathApp(SHPZipFP);
            csv_to_shp_processor.SourceFilePath = new FilePathApp(SHPCSVGZPath);

            // The local range is sent as UTC ticks, so the server gets the same instants whatever
            // the PC's time zone.
            long dateFromTicks = _dateFrom.ToUniversalTime().Ticks;
            long dateToTicks = _dateTo.ToUniversalTime().Ticks;

            // Every export type except RTK keeps Add_EC_GKTVAF true.
            bool add_EC_GKTVAF = true;
            string exportType = "Standard";
            if (LorbeBexColumns == "EC - All TSM")
                exportType = "AllTSM";
            if (LorbeBexColumns == "EC - Veris")
                exportType = "AllVeris";
            if (LorbeBexColumns == "RTK")
            {
                exportType = "RTK";
                add_EC_GKTVAF = false;
            }
            // Debug data skips the CSV download and the processor. The points come back in one
            // call, the exporter writes them straight to the chosen file, and no progress row is
            // added.
            if (LorbeBexColumns == "EC - Debug Data")
            {
                GetLorbebexPoints_Result? result = await GetLorbebexPointsCall.GetLorbebexPoints(_serverConnection, _lorbeBexName, dateFromTicks, dateToTicks);
                if (result == null || !result.Success)
                {
                    // A null or unsuccessful reply only shows this message, and no file is
                    // written.
                    MessageBox.Show("Failed to export Debug Data. Check date range.");
                }
                else
                {
                    _ecMapsEcDebugShapeFileExporter.ExportDebugData(saveFileDialog.FileName, result.LorbebexPoints);
                }
            }
            else
            {
                csv_to_shp_processor.Add_EC_GKTVAF = add_EC_GKTVAF;

                // The awaited call returns a status object, and the progress row below is bound to
                // it.
                CRFileDownloadStatus crFileDownloadStatus = await DownloadLorbeBexCSVRequest
                    .DownloadLorbeBexCSV(
                        _serverConnection,
                        _lorbeBexName,
                        dateFromTicks,
                        dateToTicks,
                        SHPCSVGZPath,
                        csv_to_shp_processor,
                        exportType);

                FileDownload_View_ViewModel fileDownloadVM = new FileDownload_View_ViewModel();
                fileDownloadVM.SetCRFileDownloadStatus(App, crFileDownloadStatus);
                FilesDownloading.Add(fileDownloadVM);
            }
        }
        LoadingData = false;
    }

    /// <summary>
    /// Uploads each .csv and .csv.gz file the iterator yields for the chosen folder, one by one,
    /// through the same path as a single upload. Any exception stops the loop and shows the full
    /// exception text.
    /// </summary>
    public ICommand UploadFromDirectoryCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                try
                {
                    // Upload CSV to application
                    using System.Windows.Forms.FolderBrowserDialog openFolderDialog = new System.Windows.Forms.FolderBrowserDialog();

                    if (openFolderDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return;

                    string directory = openFolderDialog.SelectedPath;
                    if (!Directory.Exists(directory))
                        return;

                    var files = GetListOfFilesToUpload(directory);
                    foreach (var file in files)
                    {
                        UploadSingleLorbeBexCSV(file);
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show($"Could not upload files {exception}", "Error");
                }
            });
        }
    }

    private static List<string> GetListOfFilesToUpload(string directoryPath)
    {
        List<string> files = new List<string>();
        foreach (var file in DirectoryIterators.DirectoryAllFilesIterator(directoryPath, true))
        {
            // EndsWith is case-sensitive here, so "DATA.CSV" is not picked up.
            if (file.EndsWith(".csv") || file.EndsWith(".csv.gz"))
            {
                files.Add(file);
            }
        }
        return files;
    }

    private ICommand uploadCommand;
    public ICommand UploadCommand
    {
        get
        {
            uploadCommand ??= new DelegateCommand(UploadAction);
            return uploadCommand;
        }
    }

    /// <summary>
    /// Uploads one file chosen by the user. Errors are told apart only by their message text, so a
    /// locked file gets its own message.
    /// </summary>
    private void UploadAction()
    {
        try
        {
            // Upload CSV to application
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // The filter accepts any .gz file, not only .csv.gz.
            openFileDialog.Filter = "LORBEBEX data|*.csv;*.gz";
            if (openFileDialog.ShowDialog() == true)
            {
                string fileUploadPath = openFileDialog.FileName;
                UploadSingleLorbeBexCSV(fileUploadPath);
            }
        }
        catch (Exception exception)
        {
            string exceptionMessage = exception.Message;
            if (exceptionMessage.Contains("The process cannot access the file") &&
                exceptionMessage.Contains("because it is being used by another process"))
            {
                MessageBox.Show(
                    "Could not upload file: the file is being used by another process",
                    "Error");
            }
            else
            {
                MessageBox.Show(
                    "Could not upload file",
                    "Error");
            }
        }
    }

    /// <summary>
    /// The device name comes from the file name when the helper finds one. Otherwise the name
    /// currently chosen on screen is used. Every call adds one progress row bound to the returned
    /// status.
    /// </summary>
    private void UploadSingleLorbeBexCSV(string sourceFilePath)
    {
        string lorbeBexName = LorbeBex_Helper.GetLorbeBexNameFromFileName(sourceFilePath);
        // Example: if the helper returns "" for "export.csv" while "Lorbebex4" is chosen, the file
        // is uploaded as "Lorbebex4".
        string lorbeBexNameForUpload = (lorbeBexName != "") ? lorbeBexName : _lorbeBexName;
        CRFileUploadStatus crFileUploadStatus = _cropRecordsServer.UploadLorbeBexCSV(lorbeBexNameForUpload, new FilePathApp(sourceFilePath));

        FileUpload_View_ViewModel fileUploadVM = new FileUpload_View_ViewModel();
        fileUploadVM.SetCRFileUploadStatus(App, crFileUploadStatus);
        FilesUploading.Add(fileUploadVM);
    }

    public ICommand AddLorbeBexesCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                AdminAddLorbeBexesResultDTO result = null;
                // The result is captured in the closure and read in the continuation, which runs
                // on the UI context so GetLorbeBexes starts from there. Input that does not parse
                // as a number sends nothing and leaves result null, so no reload happens.
                Task.Run(async () =>
                {
                    int quantity;
                    // Example: "5" asks the server to add five devices.
                    bool parsed = int.TryParse(_quantityToAdd, out quantity);
                    if (parsed)
                    {
                        result = await AdminAddLorbeBexesRequest.AdminAddLorbeBexes(_serverConnection, quantity);
                    }
                }).ContinueWith(t =>
                {
                    // Also reached when the task threw, since result then stays null.
                    if (result == null)
                    {
                        return;
                    }
                    if (result.Errors)
                    {
                        return;
                    }
                    GetLorbeBexes();
                }, TaskScheduler.FromCurrentSynchronizationContext());
            });
        }
    }

    public ICommand RefreshLorbeBexStatusCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                // With no rows loaded there is nothing to match, so no request is sent.
                if (Devices.Count <= 0) return;
                await GetLorbeBexesConnected();
            });
        }
    }

    public ICommand ViewAllLorbeBexesOnMapCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                List<LorbeBexMap_LorbeBex> lorbeBexes = new List<LorbeBexMap_LorbeBex>();
                foreach (LorbeBexConnect_Device_View_ViewModel device in Devices)
                {
                    // "Lorbebex0" and devices with a zero latitude or longitude are left off the
                    // map. Zero is treated as "no position". If nothing is left, no map tab is
                    // opened.
                    if ((device.LorbeBexName == "Lorbebex0") ||
                        device.Latitude == 0 || device.Longitude == 0)
                    {
                        continue;
                    }
                    lorbeBexes.Add(new LorbeBexMap_LorbeBex(device.LorbeBexName, device.Latitude, device.Longitude));
                }

                if (lorbeBexes.Count <= 0) return;

                // Opens a map tab in TabbedView showing only the devices that passed the filter
                // above.
                _lorbeBexesOnMapViewTabNavigator.DisplayLorbeBexesOnMapView(TabbedView, lorbeBexes);
            });
        }
    }

    public ICommand ViewAreaMappedByLorbeBexesCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                DisplayAreaMappedByLorbeBexes();
            });
        }
    }

    /// <summary>
    /// Opens the mapped-area tab. Any exception is written to the console and then rethrown to the
    /// caller.
    /// </summary>
    private void DisplayAreaMappedByLorbeBexes()
    {
        try {
            _lorbebexAreaMappedTabNavigator.DisplayLorbebexAreaMapped(TabbedView);
        } catch (Exception e) {
            Console.WriteLine(e);
            throw;
        }
    }

    #endregion

    /// <summary>
    /// Clears the three lists through the manager, then disposes the filter subscription before the
    /// base cleanup.
    /// </summary>
    public override void Dispose()
    {
        ViewModelBase_Manager.ClearObservableCollection(Devices);
        ViewModelBase_Manager.ClearBindingList<FileDownload_View_ViewModel>(FilesDownloading);
        ViewModelBase_Manager.ClearBindingList<FileUpload_View_ViewModel>(FilesUploading);

        _companyFilterTextChangedSubscription.Dispose();
        base.Dispose();
    }
}
