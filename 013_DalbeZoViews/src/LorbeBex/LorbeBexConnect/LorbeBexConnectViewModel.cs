/*
 * Drives an admin screen that lists boxes loaded from the server, filters them by owner company
 * name, and lets the user export data, upload CSV files, add boxes, open map tabs or open a box's
 * web page. SetApp must be awaited first. It sets the defaults, subscribes to FilesDownloading,
 * loads the rows through GetLorbeBexes, wraps LorbeBexConnectRowViewModels in a filtered view and
 * then loads Companies. Each row is built from two server replies, one with box details and
 * companies and one with connected box names, and rows are sorted by name text, then by number.
 * Exports read the selected row, the date range and the selected data type, while uploads take the
 * box name from the file name or fall back to the selected row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using CCropRecordsPCL.CSV;
using DalbeZo.Views.FileDownload;
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.LorbeBex.LorbeBexMap;
using DalbeZo.Views.SWATMaps.ShapeFileExport;
using CropRecordsClientDB;
using CropRecordsClientDB.Models.LorbeBex;
using CropRecordsPCL;
using CropRecordsPCL.FileDownloads;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.ElnoRex.AdminGetCompaniesRequest;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Sync.LorbeBex.GetLorbebexPoints;
using CropRecordsWPF;
using DynamicData;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using DalbeZo.Views.FileUpload;
using RenraTec.CSV;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
    /// <summary>
    /// Every dependency comes in through the constructor; the rows, the filtered view and the
    /// companies exist only once SetApp has been awaited.
    /// </summary>
    [SRDITransient]
    public class LorbeBexConnectViewModel : ViewModelBase
    {
        // Server Connection
        readonly MELLAREXServerConnection _serverConnection;

        /// <summary>
        /// Read only in ExportDataDownloadAction, where it is cast to ClientDeviceUser to reach the
        /// daily temp directory.
        /// </summary>
        readonly IClientDeviceUser _clientDeviceUser;

        // Crop Records Server 
        readonly CropRecordsServer _cropRecordsServer;

        // SHP file exporter
        private readonly ECMapsECDebugShapeFileExporter _ecMapsECDebugShapeFileExporter;

        /// <summary>
        /// Used to resolve the edit flyout once in the constructor and a new CSV_To_SHP_Processor
        /// on each export.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Each navigator opens its own kind of tab in TabbedView: one map of boxes, the area
        /// mapped by boxes, or a single box's view.
        /// </summary>
        private readonly LorbeBexesOnMapView_TabNavigator _lorbeBexesOnMapViewTabNavigator;
        private readonly LorbebexAreaMapped_TabNavigator _lorbebexAreaMappedTabNavigator;
        private readonly UserLorbeBexView_TabNavigator _userLorbeBexViewTabNavigator;

        /// <summary>
        /// Stores the dependencies and sets empty starting values. No server call happens here, so
        /// every list stays empty until SetApp runs.
        /// </summary>
        public LorbeBexConnectViewModel(MELLAREXServerConnection serverConnection, IClientDeviceUser clientDeviceUser, CropRecordsServer cropRecordsServer,
                                            ECMapsECDebugShapeFileExporter ecMapsECDebugShapeFileExporter, IServiceProvider serviceProvider,
                                                LorbeBexesOnMapView_TabNavigator lorbeBexesOnMapViewTabNavigator, LorbebexAreaMapped_TabNavigator lorbebexAreaMappedTabNavigator,
                                                    UserLorbeBexView_TabNavigator userLorbeBexViewTabNavigator)
        {
            _serverConnection = serverConnection;
            _clientDeviceUser = clientDeviceUser;
            _cropRecordsServer = cropRecordsServer;
            _ecMapsECDebugShapeFileExporter = ecMapsECDebugShapeFileExporter;
            _serviceProvider = serviceProvider;
            _lorbeBexesOnMapViewTabNavigator = lorbeBexesOnMapViewTabNavigator;
            _lorbebexAreaMappedTabNavigator = lorbebexAreaMappedTabNavigator;
            _userLorbeBexViewTabNavigator = userLorbeBexViewTabNavigator;

            // These start as empty strings rather than null, so FilterRowViewModels sees no search
            // text and lets every row pass.
            _selectedLorbeBexDataType = "";
            _companySearchText = "";

            // This instance is created once. SetApp builds the filtered view over it, and
            // GetLorbeBexes clears and refills it later.
            _lorbeBexConnectRowViewModels = new();

            _filesDownloading = new();
            _filesUploading = new();
            _companies = new();

            // Edit Flyout
            LorbeBexConnectEditFlyout = _serviceProvider.GetRequiredService<LorbeBexConnectEditFlyoutViewModel>();
            

            // Each entry is one of the constants below, which ExportDataDownloadAction compares
            // against SelectedLorbeBexDataType to pick the CSV type and the export branch.
            LorbeBexDataTypes = new()
            {
                EcStandard,
                EcAllTsm,
                EcVeris,
                EcDebugData,
                Rtk
            };

            // Choices for how many boxes one AddLorbeBexes call asks the server to create.
            NumberOfLorbeBexesToAddList = [1, 2, 3, 4, 5, 6, 7, 8, 9, 10];

        }

        #region Names
        /// <summary>
        /// Throws when no row is selected, e.g. when the server returned no boxes and SetApp set
        /// SelectedExportDataLorbeBex to null.
        /// </summary>
        private string LorbeBexName => SelectedExportDataLorbeBex.LorbeBexName;

        #endregion

        #region Data Types

        /// <summary>
        /// Type names passed to DownloadLorbeBexCSV. The switch in ExportDataDownloadAction maps
        /// each display type to one of these and falls back to Standard.
        /// </summary>
        private const string CsvStandard = "Standard";
        private const string CsvAllTsm = "AllTSM";
        private const string CsvAllVeris = "AllVeris";
        private const string CsvRtk = "RTK";

        /// <summary>
        /// Display names offered in LorbeBexDataTypes. EcDebugData takes its own export branch,
        /// which calls GetLorbebexPoints instead of the CSV download.
        /// </summary>
        private const string EcStandard = "EC - Standard";
        private const string EcAllTsm = "EC - All TSM";
        private const string EcVeris = "EC - Veris";
        private const string EcDebugData = "EC - Debug Data";
        private const string Rtk = "RTK";
        #endregion

        /// <summary>
        /// Resolved once in the constructor, opened for a row by EditToggleCommand and disposed in
        /// Dispose.
        /// </summary>
        public LorbeBexConnectEditFlyoutViewModel LorbeBexConnectEditFlyout { get; }

        /// <summary>
        /// GetLorbeBexes and ExportDataDownloadAction set this to true while they await the server,
        /// and clear it before they return.
        /// </summary>
        private bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        /// <summary>
        /// Has no backing field, so OnFilesDownloadingCollectionChanged raises its change notice
        /// each time downloads are added or removed.
        /// </summary>
        public bool HasDownloadedFile => FilesDownloading.Any();

        /// <summary>
        /// Starts at 0 until the user picks a value from NumberOfLorbeBexesToAddList. AddLorbeBexes
        /// sends the value to the server as it stands.
        /// </summary>
        private int _numberOfLorbebexesToAdd;
        public int NumberOfLorbebexesToAdd
        {
            get => _numberOfLorbebexesToAdd;
            set => SetProperty(ref _numberOfLorbebexesToAdd, value);
        }

        private string _selectedLorbeBexDataType;
        public string SelectedLorbeBexDataType
        {
            get => _selectedLorbeBexDataType;
            set => SetProperty(ref _selectedLorbeBexDataType, value);
        }

        private string _companySearchText;
        public string CompanySearchText
        {
            get => _companySearchText;
            set
            {
                SetProperty(ref _companySearchText, value);
                // Refresh re-runs FilterRowViewModels over every row; FilteredElnoRexRowViewModels
                // is null until SetApp has run, so setting this earlier throws.
                FilteredElnoRexRowViewModels.Refresh();
            }
        }

        /// <summary>
        /// ExportDataDownloadAction uses the start of the start date and the end of the end date,
        /// each as UTC ticks, and their yyyyMMdd forms in the suggested file name.
        /// </summary>
        private DateTime _exportStartDate;
        public DateTime ExportStartDate
        {
            get => _exportStartDate;
            set => SetProperty(ref _exportStartDate, value);
        }

        private DateTime _exportEndDate;
        public DateTime ExportEndDate
        {
            get => _exportEndDate;
            set => SetProperty(ref _exportEndDate, value);
        }

        /// <summary>
        /// Gives LorbeBexName for exports and is the fallback box name for uploads. The export
        /// returns early when this is null.
        /// </summary>
        private LorbeBexConnectRowViewModel _selectedExportDataLorbeBex;
        public LorbeBexConnectRowViewModel SelectedExportDataLorbeBex
        {
            get => _selectedExportDataLorbeBex;
            set => SetProperty(ref _selectedExportDataLorbeBex, value);
        }

        private CompanySummary _selectedCompany;
        public CompanySummary SelectedCompany
        {
            get => _selectedCompany;
            set => SetProperty(ref _selectedCompany, value);
        }

        /// <summary>
        /// Null until SetApp creates it. Its Filter is FilterRowViewModels, and ExportLorbeBexesCsv
        /// walks this view rather than the full list.
        /// </summary>
        private ICollectionView _filteredElnoRexRowViewModels;
        public ICollectionView FilteredElnoRexRowViewModels
        {
            get => _filteredElnoRexRowViewModels;
            set => SetProperty(ref _filteredElnoRexRowViewModels, value);
        }

        /// <summary>
        /// The filtered view tracks this exact instance, so replacing it through the setter would
        /// leave FilteredElnoRexRowViewModels on the old collection.
        /// </summary>
        private ObservableCollection<LorbeBexConnectRowViewModel> _lorbeBexConnectRowViewModels;

        public ObservableCollection<LorbeBexConnectRowViewModel> LorbeBexConnectRowViewModels
        {
            get => _lorbeBexConnectRowViewModels;
            set => SetProperty(ref _lorbeBexConnectRowViewModels, value);
        }

        /// <summary>
        /// Each completed call to the CSV download adds one entry here. Dispose disposes every
        /// entry.
        /// </summary>
        private ObservableCollection<FileDownloadingViewModel> _filesDownloading;
        public ObservableCollection<FileDownloadingViewModel> FilesDownloading
        {
            get => _filesDownloading;
            set => SetProperty(ref _filesDownloading, value);
        }

        /// <summary>
        /// Each single-file upload adds one status entry here, and a folder upload adds one per
        /// file.
        /// </summary>
        private ObservableCollection<FileUpload_View_ViewModel> _filesUploading;
        public ObservableCollection<FileUpload_View_ViewModel> FilesUploading
        {
            get => _filesUploading;
            set => SetProperty(ref _filesUploading, value);
        }

        /// <summary>
        /// GetCompanies replaces the whole collection through the setter, so bindings are told of
        /// the new instance.
        /// </summary>
        private ObservableCollection<CompanySummary> _companies;
        public ObservableCollection<CompanySummary> Companies
        {
            get => _companies;
            set => SetProperty(ref _companies, value);
        }
        
        public ObservableCollection<string> LorbeBexDataTypes { get; }

        /// <summary>
        /// Fixed choices from 1 to 10 for NumberOfLorbebexesToAdd.
        /// </summary>
        public List<int> NumberOfLorbeBexesToAddList { get; }

        // Commands

        public DelegateCommand ExportDataDownloadCommand =>
        new(async () => await ExportDataDownloadAction());

        /// <summary>
        /// These expression-bodied properties build a new DelegateCommand on every read, unlike the
        /// RelayCommands below, which are created once and cached.
        /// </summary>
        public DelegateCommand UploadCsvOrGzCommand => new(UploadCsvOrGz);

        public DelegateCommand UploadDirectoryOfCSVOrGZIPCommand => new(UploadDirectoryOfCSVOrGZIP);

        public DelegateCommand AddLorbeBexesCommand => new(AddLorbeBexes);
        public DelegateCommand ViewAllLorbeBexesOnMapCommand => new(ViewAllLorbeBexesOnMap);
        public DelegateCommand ViewAreaMappedByLorbeBexesCommand => new(ViewAreaMappedByLorbeBexes);
        public DelegateCommand ExportLorbeBexesCsvCommand => new(ExportLorbeBexesCsv);

        /// <summary>
        /// Created on first read and reused after that; the command parameter is the row the action
        /// applies to.
        /// </summary>
        private RelayCommand<LorbeBexConnectRowViewModel> _launchWebCommand;
        public RelayCommand<LorbeBexConnectRowViewModel> LaunchWebCommand =>
        _launchWebCommand ?? (_launchWebCommand = new RelayCommand<LorbeBexConnectRowViewModel>(LaunchWebConnection));

        /// <summary>
        /// Opens the single-box view tab named after the row; no file download happens in this
        /// handler.
        /// </summary>
        private RelayCommand<LorbeBexConnectRowViewModel> _downloadLorbeBexDataCommand;
        public RelayCommand<LorbeBexConnectRowViewModel> DownloadLorbeBexDataCommand =>
        _downloadLorbeBexDataCommand ?? (_downloadLorbeBexDataCommand = new RelayCommand<LorbeBexConnectRowViewModel>(async lorbeBex =>
        {
            _userLorbeBexViewTabNavigator.DisplayUserLorbeBexView(TabbedView, lorbeBex.LorbeBexName);
        }));

        private RelayCommand<LorbeBexConnectRowViewModel> _viewLorbeBexLocationCommand;
        public RelayCommand<LorbeBexConnectRowViewModel> ViewLorbeBexLocationCommand =>
            _viewLorbeBexLocationCommand ?? (_viewLorbeBexLocationCommand = new RelayCommand<LorbeBexConnectRowViewModel>(async lorbeBex =>
            {
                // A latitude or longitude of exactly zero counts as no known position, so no map
                // tab opens for that row.
                if (lorbeBex.Latitude == 0.0 || lorbeBex.Longitude == 0.0)
                    return;

                // Wraps the one box in a list so the same map view used for all boxes can show it
                // alone.
                List<LorbeBexMap_LorbeBex> lorbeBexes =
                [
                    new LorbeBexMap_LorbeBex(lorbeBex.LorbeBexName, lorbeBex.Latitude, lorbeBex.Longitude)
                ];

                _lorbeBexesOnMapViewTabNavigator.DisplayLorbeBexesOnMapView(TabbedView, lorbeBexes);
            }));

        private RelayCommand<LorbeBexConnectRowViewModel> _editToggleCommand;
        public RelayCommand<LorbeBexConnectRowViewModel> EditToggleCommand =>
            _editToggleCommand ?? (_editToggleCommand = new RelayCommand<LorbeBexConnectRowViewModel>(async lorbeBex =>
            {
                // Opens the flyout for the row, then flips the row's EditToggle flag, so a second
                // use flips it back.
                LorbeBexConnectEditFlyout.OpenFlyout(lorbeBex);
                lorbeBex.EditToggle = !lorbeBex.EditToggle;
            }));

        /// <summary>
        /// Pairs this view model with LorbeBexConnectView.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(LorbeBexConnectView);
        }

        /// <summary>
        /// The steps run in order: defaults and the subscription first, then the row load, then the
        /// selection and the filtered view over the loaded rows, then the companies.
        /// </summary>
        public async Task SetApp()
        {
            HeaderText = "LORBEBEX";

            // Default export type; SelectedLorbeBexDataType must hold one of the LorbeBexDataTypes
            // strings for the switch in ExportDataDownloadAction to map correctly.
            SelectedLorbeBexDataType = EcStandard; // default to EC - Standard

            // Subscribed here rather than in the constructor; Dispose removes this handler.
            FilesDownloading.CollectionChanged += OnFilesDownloadingCollectionChanged;

            // Both dates default to today in local time, the start at 00:00:00 and the end at
            // 23:59:59.
            var date = DateTime.Now;
            var year = date.Year;
            var month = date.Month;
            var day = date.Day;
            ExportStartDate = new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Local);
            ExportEndDate = new DateTime(year, month, day, 23, 59, 59, DateTimeKind.Local);
            await GetLorbeBexes();


            // Runs after GetLorbeBexes so the first sorted row is selected; this is null when
            // loading failed or returned no boxes.
            SelectedExportDataLorbeBex = LorbeBexConnectRowViewModels.FirstOrDefault();

            // The default view wraps the collection instance itself; GetLorbeBexes clears and
            // refills that same instance, so the view keeps tracking it.
            FilteredElnoRexRowViewModels = CollectionViewSource.GetDefaultView(LorbeBexConnectRowViewModels);
            // Setting Filter re-evaluates the rows at once. The search text is still empty here,
            // so every row stays visible.
            FilteredElnoRexRowViewModels.Filter = FilterRowViewModels;

            // A failed company request leaves Companies as the empty collection made in the
            // constructor.
            await GetCompanies();

        }

        /// <summary>
        /// Hides any item that is not a row. With search text, a row stays only when its owner's
        /// company name contains that text, ignoring case, so "ra" keeps an owner named "Prairie".
        /// </summary>
        private bool FilterRowViewModels(object obj)
        {
            if (obj is not LorbeBexConnectRowViewModel rowViewModel)
                return false;

            return string.IsNullOrEmpty(CompanySearchText) || rowViewModel.LorbeBexOwner.CompanyName.Contains(CompanySearchText, StringComparison.OrdinalIgnoreCase);
        }

        #region Rows / Companies

        /// <summary>
        /// Rebuilds the rows from two server requests, awaited one after the other. It is used by
        /// SetApp and again after AddLorbeBexes.
        /// </summary>
        private async Task GetLorbeBexes()
        {
            // Every early return below leaves the list empty and clears IsLoading, as the end does.
            IsLoading = true;

            // Clears the rows first, so the visible list empties while the requests are awaited.
            LorbeBexConnectRowViewModels.Clear();

            var lorbeBexResults = await AdminGetLorbeBexesRequest.AdminGetLorbeBexes(_serverConnection);
            var connectionResults = await AdminGetLorbeBexesConnectedRequest.AdminGetLorbeBexesConnected(_serverConnection);

            if (lorbeBexResults == null || connectionResults == null || lorbeBexResults.Errors || connectionResults.Errors)
            {
                IsLoading = false;
                return;
            }

            // The owner candidates come from the companies in the box reply, sorted by name. Each
            // row gets its own copy of this list.
            var companies = lorbeBexResults.Companies
                .Select((ServerSync_Admin_GetLorbeBexes_Company_Result_V1 company) => new CompanySummary(company.CompanyID, company.CompanyName))
                .OrderBy(x => x.CompanyName)
                .ToList();

            // Rows are collected here first, so the shared collection receives them only once they
            // are sorted.
            var lorbeBexRowViewModels = new ObservableCollection<LorbeBexConnectRowViewModel>();

            foreach (var lorbeBex in lorbeBexResults.LorbeBexes)
            {
                var lorbeBexRow = CreateLorbeBexRowFromServerResults(lorbeBex, companies);

                // A box counts as connected only when its exact name, compared case-sensitively,
                // appears among the connected names.
                var hasNameMatch = connectionResults.LorbeBexes.Any(sb2 => sb2 == lorbeBexRow.LorbeBexName);

                lorbeBexRow.ConnectionStatus = hasNameMatch ? "Connected" : "";

                lorbeBexRowViewModels.Add(lorbeBexRow);

            }

            // Sorts by the first letter run, then numerically by the first digit run, so
            // "Lorbebex2" comes before "Lorbebex10". int.Parse throws for a name with no digits, or
            // with digits beyond int range.
            var sortedLorbeBexes = lorbeBexRowViewModels
                                .OrderBy(item => Regex.Match(item.LorbeBexName, @"[a-zA-Z]+").Value)
                                .ThenBy(item => int.Parse(Regex.Match(item.LorbeBexName, @"\d+").Value));

            // AddRange comes from DynamicData and adds the sorted rows to the existing instance
            // that the filtered view wraps.
            LorbeBexConnectRowViewModels.AddRange(sortedLorbeBexes);

            IsLoading = false;
        }

        /// <summary>
        /// Fills the Companies list from a separate request. A null reply or an error reply returns
        /// without changing Companies.
        /// </summary>
        private async Task GetCompanies()
        {

            var response = await AdminGetAllCompaniesRequest.AdminGetAllCompanies(_serverConnection);

            if (response == null)
                return;

            if (response.Errors)
                return;

            // The collection expression copies the reply data into a new ObservableCollection.
            Companies = [.. response.Data];
        }

        /// <summary>
        /// Copies one server box into a new row, resolving its owner against the sorted company
        /// list and formatting its date, location and position text.
        /// </summary>
        private LorbeBexConnectRowViewModel CreateLorbeBexRowFromServerResults(ServerSync_Admin_GetLorbeBexes_LorbeBex_Result_V1 lorbeBex, List<CompanySummary> companies)
        {
            var rowViewModel = new LorbeBexConnectRowViewModel();

            // When no company matches OwnedByCompanyID, the owner becomes a new CompanySummary
            // rather than null.
            var owner = companies.FirstOrDefault(x => x.CompanyID == lorbeBex.OwnedByCompanyID, new CompanySummary());

            // Viewers is sorted by the first letter run of each name.
            var viewers = ConvertServerCompanyToCompanySummary(lorbeBex.LorbeBexViewers);

            rowViewModel.LorbeBexName = lorbeBex.LorbeBexName;
            rowViewModel.LorbeBexOwner = owner;
            rowViewModel.Companies = new ObservableCollection<CompanySummary>(companies);
            rowViewModel.Latitude = lorbeBex.Latitude;
            rowViewModel.Longitude = lorbeBex.Longitude;
            rowViewModel.Notes = lorbeBex.Notes;
            rowViewModel.Viewers = viewers;
            // ViewersText keeps the server's order of viewers, so it can differ from the sorted
            // Viewers list.
            rowViewModel.ViewersText = string.Join(", ", lorbeBex.LorbeBexViewers.Select(x => x.CompanyName));

            // Takes the first digit run: "Lorbebex12" gives 12. int.Parse throws when the name has
            // no digits.
            string numberPart = Regex.Match(lorbeBex.LorbeBexName, @"\d+").Value;
            rowViewModel.LorbeBexNumber = int.Parse(numberPart);

            // Zero ticks means no known date. Otherwise the ticks are read as UTC and shown in
            // local time as the month abbreviation, day, year and 12-hour time with AM or PM.
            if (lorbeBex.LastKnownDateTicks != 0L)
            {
                var date = new DateTime(lorbeBex.LastKnownDateTicks, DateTimeKind.Utc).ToLocalTime();

                rowViewModel.LastKnownDate = date.ToString("MMM d, yyyy h:mm tt");
            }

            // take the server LastKnownPos and turn it into a coordinate and readable state and land location
            if (lorbeBex.State != "" && lorbeBex.LandLocation != "")
            {
                // The location is built only when both State and LandLocation are non-empty. For
                // example, State "AB", LandLocation "X" and City "Y" give "AB - X near Y ", with a
                // trailing space.
                rowViewModel.LastKnownLocation += lorbeBex.State + " - " + lorbeBex.LandLocation;

                if (lorbeBex.City != "")
                    rowViewModel.LastKnownLocation += " near " + lorbeBex.City + " ";
            }

            // A zero coordinate leaves LastKnownPosition unset, matching the zero check used by
            // the map commands.
            if (lorbeBex.Latitude == 0 || lorbeBex.Longitude == 0)
                return rowViewModel;

            // Rounds to six decimals, so 52.12345678 becomes 52.123457 and the position reads
            // "(52.123457 -106.5)".
            var latitude = Math.Round(lorbeBex.Latitude, 6);
            var longitude = Math.Round(lorbeBex.Longitude, 6);

            rowViewModel.LastKnownPosition += $"({latitude} {longitude})";

            return rowViewModel;
        }

        /// <summary>
        /// Sorts only by the first letter run of each name. LINQ OrderBy is stable, so names with
        /// the same leading letters keep the server's order.
        /// </summary>
        private List<CompanySummary> ConvertServerCompanyToCompanySummary(List<ServerSync_Admin_GetLorbeBexes_Company_LorbeBexViewer_Result_V1> serverCompanies)
        {
            return serverCompanies
                    .Select((ServerSync_Admin_GetLorbeBexes_Company_LorbeBexViewer_Result_V1 company) => new CompanySummary(company.CompanyID, company.CompanyName))
                    .OrderBy(item => Regex.Match(item.CompanyName, @"[a-zA-Z]+").Value)
                    .ToList();
        }

        #endregion

        #region Delegate Commands

        /// <summary>
        /// Exports the selected box's data for the date range to a file that the user chooses.
        /// Debug data goes straight to a shape file, while the other types download a CSV that
        /// CSV_To_SHP_Processor turns into the chosen file.
        /// </summary>
        private async Task ExportDataDownloadAction()
        {
            if (SelectedExportDataLorbeBex == null)
                return;

            IsLoading = true;

            // get the filename using the date range and lorbebex name
            var shpExtension = ".shp.zip";
            var dateRange = "";
            // DateTime.Equals compares the full time of day. SetApp's defaults share a day but
            // differ in time, so they produce the range form with the same day written twice.
            if (!ExportStartDate.Equals(ExportEndDate))
                dateRange = $"{ExportStartDate:yyyyMMdd}-{ExportEndDate:yyyyMMdd}";
            else
                dateRange = ExportStartDate.ToString("yyyyMMdd");

            // Example: "Lorbebex7_20240105RTK.shp.zip". The RTK suffix is added only for the RTK
            // type.
            var fileName = $"{LorbeBexName}_{dateRange}{(SelectedLorbeBexDataType == Rtk ? "RTK" : "")}{shpExtension}";


            // DefaultExt is only added when the user types a name without an extension; the
            // suggested name already ends in .shp.zip.
            var saveSHPDialog = new SaveFileDialog();
            saveSHPDialog.DefaultExt = ".gz";
            saveSHPDialog.FileName = fileName;

            // give the user a chance to rename / pick location
            if (saveSHPDialog.ShowDialog() == false)
            {
                IsLoading = false;
                return;
            }


            // Set our temp directory 
            var tempOutputFolderPath = (_clientDeviceUser as ClientDeviceUser)?.dbinfo.TempDirectoryDaily;

            if (!string.IsNullOrEmpty(tempOutputFolderPath) && !Directory.Exists(tempOutputFolderPath))
            {
                Directory.CreateDirectory(tempOutputFolderPath);
            }

            // Each export gets a new GUID subfolder, so downloaded files from separate exports
            // never share a path.
            var uniqueDirectory = Path.Combine(tempOutputFolderPath, Guid.NewGuid().ToString());

            Directory.CreateDirectory(uniqueDirectory);

            // Setup the file path / save location
            var rawFilePath = saveSHPDialog.FileName;
            // The download path swaps .shp.zip for .csv.gz inside the GUID folder, so
            // "Lorbebex7_X.shp.zip" becomes "Lorbebex7_X.csv.gz". A chosen name without .shp.zip
            // is kept as it is.
            var fileDownloadUrl = Path.Combine(uniqueDirectory, Path.GetFileName(rawFilePath).Replace(".shp.zip", ".csv.gz"));

            // A new processor is made for each export; it reads the downloaded CSV from
            // SourceFilePath and writes to the path the user chose.
            var processor = _serviceProvider.GetRequiredService<CSV_To_SHP_Processor>();

            processor.DestinationFilePath = new FilePathApp(rawFilePath);
            processor.SourceFilePath = new FilePathApp(fileDownloadUrl);
            // Set to true for every type except RTK.
            processor.Add_EC_GKTVAF = SelectedLorbeBexDataType != Rtk;

            // The start is widened to the start of its day and the end to the end of its day
            // before the conversion to UTC ticks.
            var startOfDay = ExportStartDate.StartOfDay().ToUniversalTime().Ticks;
            var endOfDay = ExportEndDate.EndOfDay().ToUniversalTime().Ticks;

            var csvDataType = SelectedLorbeBexDataType switch
            {
                EcAllTsm => CsvAllTsm,
                EcVeris => CsvAllVeris,
                Rtk => CsvRtk,
                _ => CsvStandard,
            };

            // This branch fetches the points directly and writes them with the shape file exporter
            // to the chosen path; no CSV download or processor is involved.
            if (SelectedLorbeBexDataType == EcDebugData)
            {
                var serverResult = await GetLorbebexPointsCall.GetLorbebexPoints(_serverConnection, LorbeBexName, startOfDay, endOfDay);

                if (serverResult == null || !serverResult.Success)
                {
                    MessageBox.Show("Failed to export Debug Data. Check date range.");
                }
                else
                {
                    _ecMapsECDebugShapeFileExporter.ExportDebugData(saveSHPDialog.FileName, serverResult.LorbebexPoints);
                }

                IsLoading = false;
            }
            else
            {
                // The returned status is wrapped in a row. Update runs once before the row is
                // added, and adding it raises HasDownloadedFile.
                var status = await DownloadLorbeBexCSVRequest.DownloadLorbeBexCSV(_serverConnection, LorbeBexName, startOfDay, endOfDay, fileDownloadUrl, processor, csvDataType);

                var downloadingViewModel = new FileDownloadingViewModel()
                {
                    CRFileDownloadStatus = status
                };

                downloadingViewModel.Update();

                FilesDownloading.Add(downloadingViewModel);

                IsLoading = false;
            }
        }

        /// <summary>
        /// Uploads one chosen .csv or .gz file. Any exception from the dialog or the upload is
        /// shown in a message box, with a specific text when the message reports that the file is
        /// in use.
        /// </summary>
        private void UploadCsvOrGz()
        {
            try
            {
                var openFileDialog = new OpenFileDialog()
                {
                    Filter = "LORBEBEX data|*.csv;*.gz"
                };

                if (openFileDialog.ShowDialog() != true)
                    return;

                var selectedFile = openFileDialog.FileName;

                UploadSingleLorbeBexCsv(selectedFile);
            }
            catch (Exception e)
            {
                string message = e.Message;

                if (message.Contains("The process cannot access the file") && message.Contains("because it is being used by another process"))
                    MessageBox.Show("Could not upload file: the file is being used by another process", "Error");
                else
                    MessageBox.Show("Could not upload file", "Error");
            }
        }

        /// <summary>
        /// The using statement disposes the WinForms folder dialog. Files upload one after another,
        /// and an exception stops the remaining files and shows a single message.
        /// </summary>
        private void UploadDirectoryOfCSVOrGZIP()
        {
            try
            {
                using var fbd = new System.Windows.Forms.FolderBrowserDialog();

                if (fbd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;

                string folderSourcePath = fbd.SelectedPath;

                if (!Directory.Exists(folderSourcePath))
                    return;

                var fileList = GetListOfFilesToUpload(folderSourcePath);

                foreach (var file in fileList)
                    UploadSingleLorbeBexCsv(file);
            }
            catch(Exception e)
            {
                MessageBox.Show($"Could not upload files {e}", "Error");
            }
        }

        /// <summary>
        /// Matching is by ending and is case-sensitive, so "a.CSV" is skipped. Only .gz files
        /// ending in .csv.gz are kept, while the single-file dialog accepts any .gz file.
        /// </summary>
        private static List<string> GetListOfFilesToUpload(string directoryPath)
        {
            var fileList = new List<string>();

            foreach (var file in DirectoryIterators.DirectoryAllFilesIterator(directoryPath, true))
            {
                if (file.EndsWith(".csv") || file.EndsWith(".csv.gz"))
                    fileList.Add(file);
            }

            return fileList;
        }

        /// <summary>
        /// Asks the server to add NumberOfLorbebexesToAdd boxes. Only on success does it reload the
        /// rows so the new boxes appear; a failure leaves the list as it was.
        /// </summary>
        private async Task AddLorbeBexes()
        {
            var results = await AdminAddLorbeBexesRequest.AdminAddLorbeBexes(_serverConnection, NumberOfLorbebexesToAdd);

            if (results == null)
                return;

            if (results.Errors)
                return;

            await GetLorbeBexes();
        }

        /// <summary>
        /// Uses the box name taken from the file name. When that name is empty, it falls back to
        /// the selected row's LorbeBexName.
        /// </summary>
        private void UploadSingleLorbeBexCsv(string sourceFilePath)
        {
            var lorbeBexName = LorbeBex_Helper.GetLorbeBexNameFromFileName(sourceFilePath);

            var lorbeBexesToUpload = lorbeBexName != "" ? lorbeBexName : LorbeBexName;

            // The upload call returns a status right away. That status is wrapped and listed in
            // FilesUploading.
            var status = _cropRecordsServer.UploadLorbeBexCSV(lorbeBexesToUpload, new FilePathApp(sourceFilePath));

            var vm = new FileUpload_View_ViewModel();

            vm.SetCRFileUploadStatus(App, status);

            FilesUploading.Add(vm);
        }

        /// <summary>
        /// Opens one map tab with every plottable box.
        /// </summary>
        private void ViewAllLorbeBexesOnMap()
        {
            // Reads the full row list rather than the filtered view, so the company search does
            // not limit the map.
            var lorbeBexes = new List<LorbeBexMap_LorbeBex>();

            foreach (var row in LorbeBexConnectRowViewModels)
            {
                // "Lorbebex0" is never plotted, nor is any box with a zero coordinate. The map
                // opens only if at least one box remains.
                if (row.LorbeBexName == "Lorbebex0" || (row.Latitude == 0.0 || row.Longitude == 0.0))
                    continue;

                lorbeBexes.Add(new LorbeBexMap_LorbeBex(row.LorbeBexName, row.Latitude, row.Longitude));
            }

            if (lorbeBexes.Count <= 0)
                return;

            _lorbeBexesOnMapViewTabNavigator.DisplayLorbeBexesOnMapView(TabbedView, lorbeBexes);
        }

        private void ViewAreaMappedByLorbeBexes()
        {
            _lorbebexAreaMappedTabNavigator.DisplayLorbebexAreaMapped(TabbedView);
        }

        /// <summary>
        /// Writes the rows that currently pass the company filter, in view order, to a CSV with
        /// five columns.
        /// </summary>
        private void ExportLorbeBexesCsv()
        {
            try
            {
                var csv = new CRCSV();

                var columns = new List<string>() { "LORBEBEX", "Status", "Owner", "Notes", "Viewers" };
                csv.AddHeadings(columns);

                // Iterating the view applies the filter, so rows hidden by the search text are
                // left out.
                foreach (var item in FilteredElnoRexRowViewModels)
                {
                    if (item is not LorbeBexConnectRowViewModel vm)
                        continue;

                    var row = new List<string>
                        {
                            vm.LorbeBexName,
                            vm.ConnectionStatus,
                            vm.LorbeBexOwner.CompanyName,
                            vm.Notes,
                            vm.ViewersText
                        };

                    csv.AddRow(row);
                }

                // The suggested name carries today's month_day_year stamp, and the dialog starts
                // on the Desktop folder.
                var saveFileDialog = new SaveFileDialog();
                var dateStamp = DateTime.Now.ToString("MM_dd_yyyy");
                var fileName = "LORBEBEXES_" + dateStamp + ".csv";
                saveFileDialog.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), fileName);

                if (saveFileDialog.ShowDialog() == true)
                {
                    var filePath = saveFileDialog.FileName;

                    // The CSV is built before the dialog opens; cancelling the dialog discards it
                    // without writing anything.
                    csv.Save(filePath);
                }
            }
            catch (Exception e)
            {
                // After the message is shown, the exception is rethrown to the command's caller.
                _ = MessageBox.Show($"Could Not export csv file {e}");
                throw;
            }
        }

        /// <summary>
        /// Base address for each box's web page; LaunchWebConnection appends the lowercased box
        /// name.
        /// </summary>
        private const string CropRecordsTunnelUrl = "https://tunnel.fieldlink.example/";

        /// <summary>
        /// UseShellExecute hands the address to the shell's default handler, so "Lorbebex7" opens
        /// the base address followed by "lorbebex7". A null row does nothing.
        /// </summary>
        private async Task LaunchWebConnection(LorbeBexConnectRowViewModel row)
        {
            if (row == null) 
                return;

            System.Diagnostics.Process.Start(new ProcessStartInfo
            {
                FileName = CropRecordsTunnelUrl + row.LorbeBexName.ToLower(),
                UseShellExecute = true
            });

        }
        #endregion

        /// <summary>
        /// Raised for every add or remove in FilesDownloading, so the computed HasDownloadedFile is
        /// re-read.
        /// </summary>
        private void OnFilesDownloadingCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(nameof(HasDownloadedFile));
        }

        /// <summary>
        /// Removes the handler first, then disposes each download entry and the flyout, and calls
        /// base.Dispose last.
        /// </summary>
        public override void Dispose()
        {
            FilesDownloading.CollectionChanged -= OnFilesDownloadingCollectionChanged;

            foreach (var fd in FilesDownloading)
                fd.Dispose();
            
            LorbeBexConnectEditFlyout.Dispose();

            base.Dispose();
        }
    }
}
