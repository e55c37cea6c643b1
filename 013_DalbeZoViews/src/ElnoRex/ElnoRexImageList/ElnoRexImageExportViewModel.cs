/*
 * Runs the image export screen: it loads pages of image records from the server under a farm,
 * field, crop, name and date filter, shows them as rows, tracks which rows are checked, and
 * exports images, mask images or a detection CSV. SetApp fetches the farms and calls
 * SetupFilterViewModel, which fills the filter lists, wires the two change handlers and then runs
 * the farm handler once. The farm handler rebuilds the field and crop lists and then calls the
 * filter handler, which clears the rows and loads the first page. LoadMoreImages appends later
 * pages, using the current row count as the start index. Every page loaded since the last reset
 * collects in _filteredElnoRexImages, and the row check callbacks keep
 * SelectedElnoRexImageRowViewModels up to date; the downloads and CSV export read both.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using DalbeZo.Helper;
using DalbeZo.Views.FarmAndFieldPicker;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.ElnoRex.ElnoRexConnect;
using DalbeZo.Views.ElnoRexFarmFieldList;
using DalbeZo.Views.ElnoRexImageList;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.ElnoRex;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Helper.ElnoRex;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects;
using CropRecordsPCL.ServerConnection.ElnoRexImageProcessingRequests;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using CsvHelper;
using DynamicData;
using GeoLibrary.Model;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sentry.Protocol;
using SkiaSharp;
using ListHelper = CropRecordsPCL.Helper.ListHelper;

namespace DalbeZo.Views.ElnoRex.ElnoRexImageList
{
    /// <summary>
    /// One instance holds the filter, paging, selection and export state for one open export
    /// screen, and no rows are loaded until SetApp has run.
    /// </summary>
    [SRDITransient]
    public class ElnoRexImageExportViewModel : ViewModelBase
    {
        #region private fields

        /// <summary>
        /// Only its IsAdministrator flag is read, and that flag is copied into every image request
        /// filter.
        /// </summary>
        private ClientDeviceUser ept;
        /// <summary>
        /// Passed to every direct server request and to each image fetch in ExportImage.
        /// </summary>
        private MELLAREXServerConnection epu;
        /// <summary>
        /// Used only by DisplayElnoRexImageCommand to open the single image a row points to.
        /// </summary>
        private ElnoRexImage_TabNavigator epv;
        /// <summary>
        /// Page size. SetApp copies it into NumberOfImages, so each filter load or load-more asks
        /// for up to 100 records, starting at the current row count.
        /// </summary>
        private const int LoadMoreAmount = 100;
        private ILogger<ElnoRexImageExportViewModel> _logger;
        private DBInfo _dbInfo;
        /// <summary>
        /// Cleared on every filter change and appended to one page at a time by PopulateImageRows,
        /// so its Count doubles as the paging offset.
        /// </summary>
        private ObservableCollection<ElnoRexImageExportRowViewModel> _elnoRexImageRowViewModels;
        private IElnoRexServerRequestRepository _elnoRexServerRequestRepository;
        private IElnoRexImageServerRequest _elnoRexImageServerRequest;
        /// <summary>
        /// Raw server records from every page loaded since the last reset. The first page replaces
        /// the list and later pages are concatenated onto it. The downloads look up bucket names
        /// and image paths here by image ID.
        /// </summary>
        private List<ServerSync_ElnoRex_Image_Result_V1> _filteredElnoRexImages;

        private bool _filterToggle;
        private bool _selectAllToggle;
        private bool _includeMaskImages;
        private bool _isAdministratorMode;
        private bool _isLoading;
        private bool _showElnoRexName;
        private bool _isChangingFilterSettings;

        private string _elnoRexName;

        private string _exportSelectedImagesText;
        private string _exportDisplayedImagesText;
        private string _numberOfImagesLoadedText;
        private string _exportAsCsvText;
        private string _exportAllAsCsvText;
        private string _downloadSelectedImagesNumberText;

        /// <summary>
        /// Placed first in the name, field and crop lists. Wherever a selection equals it, the
        /// request filter gets an empty list, Guid.Empty or an empty string in place of a concrete
        /// value.
        /// </summary>
        private const string AllSelection = "All";

        private ElnoRexRowViewModel? _elnoRexRowViewModel;
        private ElnoRexFarmFieldRowViewModel _elnoRexFarmFieldRowViewModel;
        /// <summary>
        /// The filter last sent for a page load or a CSV export. GetImagesForExportAll copies its
        /// criteria, so it must have been built first.
        /// </summary>
        private ServerSync_ElnoRex_GetImages_RequestFilter_V1 _imageFilter;
        /// <summary>
        /// Filled and emptied by the row check callbacks. Lookups against the rows and loaded
        /// records match its entries by image ID.
        /// </summary>
        public List<ElnoRexImageExportRowViewModel> SelectedElnoRexImageRowViewModels;

        /// <summary>
        /// Set as a side effect of GetSelectedYearImageProcessingResultsList.
        /// </summary>
        private ElnorexBaseData? _consolidatedData; // storing this to use in the row view models
        
        #endregion

        #region constructors

        /// <summary>
        /// Only stores the dependencies and sets up empty collections, default button texts and a
        /// fresh filter view model; nothing is fetched from the server until SetApp.
        /// </summary>
        public ElnoRexImageExportViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection,
            IElnoRexImageServerRequest elnoRexImageServerRequest, ILogger<ElnoRexImageExportViewModel> logger,
            IElnoRexServerRequestRepository elnoRexServerRequestRepository,
            ElnoRexImage_TabNavigator elnoRexImageTabNavigator) : base()
        {
            ept = clientDeviceUser;
            epu = serverConnection;
            epv = elnoRexImageTabNavigator;
            _logger = logger;

            _elnoRexImageRowViewModels = new ObservableCollection<ElnoRexImageExportRowViewModel>();
            _elnoRexServerRequestRepository = elnoRexServerRequestRepository;
            _elnoRexImageServerRequest = elnoRexImageServerRequest;

            _exportSelectedImagesText = "Export Selected Images";
            _exportDisplayedImagesText = "Export Displayed Images";
            // Replaced by the loaded count text the first time PopulateImageRows runs.
            _numberOfImagesLoadedText = "Export All Images";
            _exportAsCsvText = "Export Selected As CSV";
            _exportAllAsCsvText = "Export All As CSV";
            // The zero matches the empty selection list, and UpdateSelectedElnoRexImageList
            // rewrites the text on every check change.
            _downloadSelectedImagesNumberText = "Download Selected Images (0)";
            SelectedElnoRexImageRowViewModels = new List<ElnoRexImageExportRowViewModel>();

            FilterViewModel = new ElnoRexSelectionFilterViewModel();
        }

        #endregion

        /// <summary>
        /// Worked out on each read from the two flags, with no change notification of its own.
        /// </summary>
        public bool IsProcessing => IsChangingFilterSettings || IsLoading;
        /// <summary>
        /// Also used as ResultStartIndex for the next page request. When it is zero, the next load
        /// replaces _filteredElnoRexImages instead of adding to it.
        /// </summary>
        public int NumberOfDisplayedImages => ElnoRexImageRowViewModels.Count;
        /// <summary>
        /// Number of records asked for per page request. SetApp sets it to LoadMoreAmount.
        /// </summary>
        public int NumberOfImages { get; set; }
        public List<ServerSync_ElnoRex_FarmFields_Result_V1>? FarmFieldList { get; set; }
        public List<string> ElnoRexNames { get; set; }
        /// <summary>
        /// Farm ID to farm name, built in SetApp from farm IDs that are known to be unique. Rows
        /// resolve farm names through it, and ExportAllAsCsv looks it up in reverse by name.
        /// </summary>
        public Dictionary<Guid, string> ElnoRexFarms { get; set; }
        /// <summary>
        /// Field name to field ID, rebuilt by every farm change. When two fields share a name, only
        /// the first one's ID is kept.
        /// </summary>
        public Dictionary<string, Guid> ElnoRexFarmFields { get; set; }
        public List<string> ElnoRexFarmCrops { get; set; }
        public ElnoRexSelectionFilterViewModel FilterViewModel { get; set; }

        #region properties

        public bool IsChangingFilterSettings
        {
            get => _isChangingFilterSettings;
            set => SetProperty(ref _isChangingFilterSettings, value);
        }

        public string DownLoadSelectedImagesNumberText
        {
            get => _downloadSelectedImagesNumberText;
            set => SetProperty(ref _downloadSelectedImagesNumberText, value);
        }

        public string NumberOfImagesLoadedText
        {
            get => _numberOfImagesLoadedText;
            set => SetProperty(ref _numberOfImagesLoadedText, value);
        }

        public string ExportAsCsvText
        {
            get => _exportAsCsvText;
            set => SetProperty(ref _exportAsCsvText, value);
        }

        public string ExportAllAsCsvText
        {
            get => _exportAllAsCsvText;
            set => SetProperty(ref _exportAllAsCsvText, value);
        }

        public ObservableCollection<ElnoRexImageExportRowViewModel> ElnoRexImageRowViewModels
        {
            get => _elnoRexImageRowViewModels;
            set => SetProperty(ref _elnoRexImageRowViewModels, value);
        }

        public bool FilterToggle
        {
            get => _filterToggle;
            set => SetProperty(ref _filterToggle, value);
        }

        public bool IncludeMaskImages
        {
            get => _includeMaskImages;
            set => SetProperty(ref _includeMaskImages, value);
        }

        /// <summary>
        /// The setter stores the value and then copies it to each row shown at that moment. Rows
        /// loaded later keep their own state.
        /// </summary>
        public bool SelectAllToggle
        {
            get => _selectAllToggle;
            set
            {
                SetProperty(ref _selectAllToggle, value);
                ToggleAllRowSelection(value);
            }
        }

        public bool IsAdministratorMode
        {
            get => _isAdministratorMode;
            set => SetProperty(ref _isAdministratorMode, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        public string ElnoRexName
        {
            get => _elnoRexName;
            set => SetProperty(ref _elnoRexName, value);
        }

        public bool ShowElnoRexName
        {
            get => _showElnoRexName;
            set => SetProperty(ref _showElnoRexName, value);
        }

        /// <summary>
        /// SetApp writes the backing fields of these two directly, so setting them there raises no
        /// change notification.
        /// </summary>
        private ElnoRexRowViewModel? ElnoRexRowViewModel
        {
            get => _elnoRexRowViewModel;
            set => SetProperty(ref _elnoRexRowViewModel, value);
        }

        private ElnoRexFarmFieldRowViewModel ElnoRexFarmFieldRowViewModel
        {
            get => _elnoRexFarmFieldRowViewModel;
            set => SetProperty(ref _elnoRexFarmFieldRowViewModel, value);
        }

        #endregion

        #region delegate commands

        /// <summary>
        /// Each read of one of these properties builds a new command that wraps an awaited call to
        /// the matching private method.
        /// </summary>
        public DelegateCommand LoadMoreImagesCommand
        {
            get { return new DelegateCommand(async () => { await LoadMoreImages(); }); }
        }

        /// <summary>
        /// Only flips the panel flag, and no data is reloaded.
        /// </summary>
        public DelegateCommand OpenFilterSettingsCommand
        {
            get { return new DelegateCommand(() => { FilterToggle = !FilterToggle; }); }
        }

        public DelegateCommand ExportSelectedImagesCommand
        {
            get { return new DelegateCommand(async () => { await ExportSelectedImages(); }); }
        }
        
        public DelegateCommand ExportAllImagesCommand
        {
            get { return new DelegateCommand(async () => { await ExportAllImages(); }); }
        }

        public DelegateCommand ExportAsCsvCommand
        {
            get { return new DelegateCommand(async () => { await ExportAsCsv(); }); }
        }
        
        public DelegateCommand ExportAllAsCsvCommand
        {
            get { return new DelegateCommand(async () => { await ExportAllAsCsv(); }); }
        }

        #endregion

        #region relay commands

        /// <summary>
        /// Passes the clicked row's IDs, position, accuracy, name, bucket, path, size and zone,
        /// together with TabbedView and a true flag, to epv so it can show the image.
        /// </summary>
        public RelayCommand<ElnoRexImageExportRowViewModel> DisplayElnoRexImageCommand
        {
            get
            {
                return new RelayCommand<ElnoRexImageExportRowViewModel>(async (viewModel) =>
                {
                    await epv.DisplayElnoRexImage(TabbedView, viewModel.FarmID, viewModel.FieldID, viewModel.ElnoRexImageID
                        , viewModel.Latitude, viewModel.Longitude, viewModel.GpsAccuracy, viewModel.ElnoRexName,
                        viewModel.BucketName, viewModel.ImagePath, viewModel.FileSize, viewModel.SwatZone, true);
                });
            }
        }

        public RelayCommand<ElnoRexImageExportRowViewModel> DownloadImageFromRowCommand
        {
            get
            {
                return new RelayCommand<ElnoRexImageExportRowViewModel>(async (viewModel) =>
                {
                    await DownloadElnoRexImageFromRow(viewModel);
                });
            }
        }

        #endregion

        /// <summary>
        /// Links this view model to the view that renders it.
        /// </summary>
        public override Type WPFViewType() => typeof(ElnoRexImageExportView);

        /// <summary>
        /// Sets up the screen. A single name is also shown as a label. Farms are fetched once per
        /// name, all at the same time. Null reports or reports with null data are dropped, a farm
        /// returned for several names is kept once (first occurrence wins), and the list is sorted
        /// by farm name. For example, names B and A that both report farm F give one entry for F.
        /// The "All" entry goes in front, and the filter is then built from the names sorted
        /// alphanumerically.
        /// </summary>
        public async Task SetApp(CropRecordsApp app, List<string> elnoRexNames,
            ElnoRexFarmFieldRowViewModel elnoRexFarmFieldRowViewModel, ElnoRexRowViewModel? elnoRexRowViewModel,
            bool isAdministratorMode)
        {
            IsLoading = true;
            IsAdministratorMode = isAdministratorMode;
            App = app;
            _dbInfo = app.NavigationState.dbinfo;
            HeaderText = "SWAT CAM Image Export";
            // The first page and every load-more page request this many records.
            NumberOfImages = LoadMoreAmount;
            _elnoRexFarmFieldRowViewModel = elnoRexFarmFieldRowViewModel;
            _elnoRexRowViewModel = elnoRexRowViewModel;

            if (elnoRexNames.Count == 1)
            {
                ElnoRexName = elnoRexNames[0];
                ShowElnoRexName = true;
            }

            var elnoRexFilterNames = elnoRexNames.OrderByAlphaNumeric(elnoRexName => elnoRexName).ToList();
            var elnoRexReports = await Task.WhenAll(elnoRexNames.Select(name => _elnoRexServerRequestRepository.GetFarmsBySingleElnoRexNameAsync(name)).ToList());
            // DistinctBy on the farm ID ensures that the ToDictionary call below never meets a
            // duplicate key.
            var allElnoRexFarms = elnoRexReports.Where(r => r?.Data != null).SelectMany(r => r.Data!)
                .DistinctBy(f => f.Item1).OrderByAlphaNumeric(f => f.Item2).ToList();

            // The "All" entry carries Guid.Empty and stays at index 0, ahead of the sorted farms.
            var allFarms = new List<FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID>
            {
                new(AllSelection, Guid.Empty)
            };
            allFarms.AddRange(allElnoRexFarms.Select(f => new FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID(f.Item2, f.Item1)));
            ElnoRexFarms = allElnoRexFarms.ToDictionary(f => f.Item1, f => f.Item2);

            await SetupFilterViewModel(allFarms, elnoRexFilterNames);

            IsLoading = false;
        }
        /// <summary>
        /// Fills the filter lists and preselects values from whichever context row was given. A
        /// farm-field row is applied second, so its farm match overrides one made from the name
        /// row. With that row, the dates run from 30 days before its operation date to one day
        /// after it. Without it, they run from the first day of the current UTC year to one day
        /// past the current UTC time. The change handlers are wired last, and the farm handler is
        /// then invoked once.
        /// </summary>
        public async Task SetupFilterViewModel(List<FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID> allFarms, List<string> elnoRexFilterNames)
        {
            IsLoading = true;
            FilterViewModel.Farms = new ObservableCollection<FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID>(allFarms);
            FilterViewModel.ElnoRexs = new ObservableCollection<string>(elnoRexFilterNames);
            FilterViewModel.Fields = new ObservableCollection<string>();
            FilterViewModel.Crops = new ObservableCollection<string>();

            if (_elnoRexRowViewModel != null)
            {
                // The farm is matched on its trimmed name against the owner's company name,
                // ignoring case. If nothing matches, Farm is null.
                FilterViewModel.Farm = FilterViewModel.Farm = FilterViewModel.Farms.FirstOrDefault(f =>
                    string.Equals(f.FarmName?.Trim(), _elnoRexRowViewModel.SelectedOwner.CompanyName?.Trim(),
                        StringComparison.OrdinalIgnoreCase));
                // Takes the first name in the alphanumerically sorted list.
                FilterViewModel.ElnoRex = FilterViewModel.ElnoRexs.FirstOrDefault();
            }

            if (_elnoRexFarmFieldRowViewModel != null)
            {
                // The farm is matched by ID, and the field and crop lists are narrowed to this
                // row's single field and crop.
                FilterViewModel.Farm =
                    FilterViewModel.Farms.FirstOrDefault(farm => farm.FarmID == _elnoRexFarmFieldRowViewModel.FarmID);
                FilterViewModel.Crop = _elnoRexFarmFieldRowViewModel.CropName;
                FilterViewModel.Crops = new ObservableCollection<string> { _elnoRexFarmFieldRowViewModel.CropName };
                FilterViewModel.FieldId = _elnoRexFarmFieldRowViewModel.FieldID;
                FilterViewModel.Field = _elnoRexFarmFieldRowViewModel.FieldName;
                FilterViewModel.Fields = new ObservableCollection<string> { _elnoRexFarmFieldRowViewModel.FieldName };
                FilterViewModel.StartDate = _elnoRexFarmFieldRowViewModel.OperationDate.AddDays(-30);
                FilterViewModel.EndDate = _elnoRexFarmFieldRowViewModel.OperationDate.AddDays(1);
                FilterViewModel.ElnoRex = FilterViewModel.ElnoRexs.FirstOrDefault();
            }
            else
            {
                FilterViewModel.StartDate = new DateTime(DateTime.UtcNow.Year, 1, 1);
                FilterViewModel.EndDate = DateTime.UtcNow.AddDays(1);
            }

            // When there are two or more names, "All" is put first and selected, which overrides
            // any earlier preselection. A single name is left as it was.
            if (FilterViewModel.ElnoRexs.Count > 1)
            {
                FilterViewModel.ElnoRex = AllSelection;
                FilterViewModel.ElnoRexs.Insert(0, AllSelection);
            }

            // Fields and crops get "All" only when no concrete farm is selected. With a field row
            // whose farm matched, they hold just that field and crop.
            if (FilterViewModel.Farm == null || FilterViewModel.Farm.FarmName == AllSelection)
            {
                FilterViewModel.Fields.Add(AllSelection);
                FilterViewModel.Crops.Add(AllSelection);
            }
            
            // Assigned after all the initial values have been set. The explicit call below then
            // runs the farm handler, and that handler ends by running the filter handler, which
            // loads the first page.
            FilterViewModel.OnFarmPropertyChanged = OnFarmFilterPropertyChanged;
            FilterViewModel.OnFilterPropertyChanged = OnFilterPropertyChanged;
            
            // Cleared before the await because each handler sets and clears IsLoading itself.
            IsLoading = false;
            await FilterViewModel.OnFarmPropertyChanged();
        }

        /// <summary>
        /// Rebuilds the field and crop lists for the selected farm, keeps the current field and
        /// crop if they are still listed, and then reloads the images. The IsFiltering flag makes
        /// it return at once while a handler is already running.
        /// </summary>
        private async Task OnFarmFilterPropertyChanged()
        {
            IsLoading = true;
            if (FilterViewModel.IsFiltering) return;

            // While this flag is set, a nested call into either handler returns at its guard, so
            // setting the filter values below cannot start a second fetch.
            FilterViewModel.IsFiltering = true;

            try
            {
                ObservableCollection<string> newFields = new ObservableCollection<string>();
                ObservableCollection<string> newCrops = new ObservableCollection<string>();

                newFields.Add(AllSelection);
                newCrops.Add(AllSelection);

                // With a field row, the lists hold only "All" plus that field and its crop, and no
                // server call is made.
                if (_elnoRexFarmFieldRowViewModel != null)
                {
                    ElnoRexFarmFields = new Dictionary<string, Guid>()
                    {
                        { _elnoRexFarmFieldRowViewModel.FieldName, _elnoRexFarmFieldRowViewModel.FieldID }
                    };
                    newFields.Add(_elnoRexFarmFieldRowViewModel.FieldName);
                    newCrops.Add(_elnoRexFarmFieldRowViewModel.CropName);
                }
                else
                {
                    // Sends one request per concrete name, leaving out the "All" entry, with
                    // Guid.Empty as the farm when none is selected. The requests run at the same
                    // time.
                    var elnoRexFields = await Task.WhenAll(FilterViewModel.ElnoRexs.Where(name => name != AllSelection)
                        .Select(name => _elnoRexServerRequestRepository
                            .GetElnoRexFarmFieldsBySingleFarm(name, FilterViewModel.Farm?.FarmID ?? Guid.Empty,
                                true))
                        .ToList());

                    // Responses that are null or not successful are skipped. A field reported for
                    // several names is kept once by its ID, so no two entries share an ID.
                    var allFields = elnoRexFields
                        .Where(r => r?.Success ?? false)
                        .SelectMany(r => r.Data)
                        .DistinctBy(f => f.FieldID)
                        .ToList();

                    // Grouping by name keeps one ID per name. For example, two fields both named
                    // North with IDs X and Y map to X only. Because the IDs are unique,
                    // PopulateImageRows can safely invert this map.
                    ElnoRexFarmFields = allFields.GroupBy(field => field.FieldName)
                        .ToDictionary(group => group.Key, group => group.First().FieldID);

                    // Blank names are dropped, and the rest are sorted and made distinct before
                    // being added after "All".
                    var allFieldNames = allFields
                        .Where(x => !string.IsNullOrWhiteSpace(x.FieldName))
                        .OrderByAlphaNumeric(x => x.FieldName)
                        .Select(x => x.FieldName)
                        .Distinct()
                        .ToList();
                
                    // Adds all the names at once, after the leading "All".
                    newFields.Add(allFieldNames);
                
                    var allCropNames = allFields
                        .Where(x => !string.IsNullOrWhiteSpace(x.CropName))
                        .Select(x => x.CropName)
                        .Distinct()
                        .OrderByAlphaNumeric(x => x)
                        .ToList() ?? new List<string>();
                
                    newCrops.Add(allCropNames);
                }

                // An empty selection becomes "All". A selection that is not in the new list
                // becomes null. For example, field East with a farm that lacks East gives a null
                // Field, which the filter handler maps to Guid.Empty and the loader treats like
                // "All".
                var newField = string.IsNullOrEmpty(FilterViewModel.Field)
                    ? AllSelection
                    : newFields.FirstOrDefault(x => x == FilterViewModel.Field);
                var newCrop = string.IsNullOrEmpty(FilterViewModel.Crop)
                    ? AllSelection
                    : newCrops.FirstOrDefault(x => x == FilterViewModel.Crop);

                // The lists are replaced before the selections, so each selection is an item of
                // the list that is current when it is set.
                FilterViewModel.Fields = newFields;
                FilterViewModel.Crops = newCrops;
                FilterViewModel.Field = newField;
                FilterViewModel.Crop = newCrop;

                // The guard has to be cleared before the call, or the filter handler would return
                // straight away at its own check.
                FilterViewModel.IsFiltering = false;
                IsLoading = false;
                await FilterViewModel.OnFilterPropertyChanged();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                _logger.LogError($"Error fetching fields for farm: {e}");
                FilterViewModel.IsFiltering = false;
                IsLoading = false;
            }
        }

        /// <summary>
        /// Reloads the first page for the current filter. Clearing the rows brings
        /// NumberOfDisplayedImages to zero, so the request starts at index zero and the
        /// loaded-record list is replaced. The existing selection list is left as it is.
        /// </summary>
        private async Task OnFilterPropertyChanged()
        {
            IsLoading = true;
            if (FilterViewModel.IsFiltering) return;

            FilterViewModel.IsFiltering = true;
            ElnoRexImageRowViewModels.Clear();
            // An unknown or missing field name, including "All", maps to Guid.Empty.
            FilterViewModel.FieldId =
                FilterViewModel.Field != null && ElnoRexFarmFields.TryGetValue(FilterViewModel.Field, out var fieldId) ? fieldId : Guid.Empty;

            await LoadImageRowsFromFilterSettings(FilterViewModel, NumberOfImages);
            FilterViewModel.IsFiltering = false;
            IsLoading = false;
        }

        /// <summary>
        /// Turns the filter selections into a server request for one page, starting at the current
        /// row count. For example, with 100 rows shown and a page size of 100, it asks for records
        /// 100 to 199. It then records the results and adds them as rows.
        /// </summary>
        private async Task LoadImageRowsFromFilterSettings(ElnoRexSelectionFilterViewModel filterViewModel, int numberOfImages)
        {
            List<Guid> farmFields = filterViewModel.Field is null or "" or AllSelection
                ? new List<Guid>()
                : new List<Guid>(1) { filterViewModel.FieldId };

            // An empty name or "All" sends every entry of the name list.
            List<string> elnoRexNames = filterViewModel.ElnoRex is "" or AllSelection
                ? filterViewModel.ElnoRexs.ToList()
                : new List<string>(1) {filterViewModel.ElnoRex};

            Guid farmGuid = filterViewModel.Farm?.FarmName is null or "" or AllSelection ? Guid.Empty : FilterViewModel.Farm.FarmID;
            var crop = filterViewModel.Crop is "" or AllSelection
                ? string.Empty
                : filterViewModel.Crop;

            // The filter is kept in _imageFilter so that the export-all download can reuse its
            // criteria.
            _imageFilter = new ServerSync_ElnoRex_GetImages_RequestFilter_V1
            {
                Crop = crop,
                FarmID = farmGuid,
                FieldIDs = farmFields,
                ElnoRexNames = elnoRexNames,
                StartDate = filterViewModel.StartDate,
                EndDate = filterViewModel.EndDate,
                ResultCount = numberOfImages,
                ResultStartIndex = NumberOfDisplayedImages,
                IsAdministratorMode = ept.IsAdministrator
            };

            var elnoRexImagesResult = await GetElnoRexImagesRequest.GetElnoRexImages(epu, _imageFilter);

            // Only a response marked successful and without errors is used. Otherwise the rows and
            // loaded records stay as they were, and no message is shown.
            if (elnoRexImagesResult is { Success: true, Errors: false })
            {
                // Replaces the list on the first page, or when there is no list yet. Otherwise the
                // new page is appended.
                _filteredElnoRexImages = NumberOfDisplayedImages == 0 || _filteredElnoRexImages == null
                    ? elnoRexImagesResult.ElnoRexImages
                    : _filteredElnoRexImages.Concat(elnoRexImagesResult.ElnoRexImages).ToList();

                await PopulateImageRows(elnoRexImagesResult.ElnoRexImages);
            }
        }

        /// <summary>
        /// Turns one page of server records into row view models and appends them. Farm names come
        /// from ElnoRexFarms and field names from the inverted field map; an unknown ID gives an
        /// empty name. Each row's check callback is wired to the selection list. The page is sorted
        /// newest first before it is appended, so the order holds within a page but not across
        /// pages. Any exception is written to the console and rethrown.
        /// </summary>
        private async Task PopulateImageRows(List<ServerSync_ElnoRex_Image_Result_V1> images)
        {
            var viewModels = new List<ElnoRexImageExportRowViewModel>();

            try
            {
                var farmDict = ElnoRexFarms;

                // Create a dictionary of field IDs to field names for easy lookup
                var fieldDictionary = ElnoRexFarmFields?.ToDictionary(x => x.Value, x => x.Key)
                                      ?? new Dictionary<Guid, string>();

                foreach (var image in images)
                {
                    // Null entries in the page are skipped.
                    if (image is null)
                        continue;

                    // Resolve names using the dictionaries
                    var farmName = farmDict.TryGetValue(image.FarmID, out var fName) ? fName : string.Empty;
                    var fieldName = fieldDictionary.TryGetValue(image.FieldID, out var fieldNameTemp)
                        ? fieldNameTemp
                        : string.Empty;
                    
                    // A file size of zero is shown as "Unknown", which MapToElnoRexImageModels
                    // later turns back into 0. The local time ticks are kept as a string, and
                    // ImageDate wraps the same ticks with UTC kind without converting them.
                    ElnoRexImageExportRowViewModel imageRow = new ElnoRexImageExportRowViewModel
                    {
                        ElnoRexImageID = image.ElnoRexImageID,
                        Latitude = image.Latitude,
                        Longitude = image.Longitude,
                        FarmID = image.FarmID,
                        FieldID = image.FieldID,
                        BucketName = image.BucketName,
                        ImagePath = image.ImagePath,
                        SwatZone = image.SwatZone,
                        Crop = image.Crop,
                        ImageSpacing = image.ImageSpacing,
                        FileSize = image.FileSize == 0 ? "Unknown" : image.FileSize.ToString(),
                        GpsAccuracy = image.GPSAccuracy,
                        SystemTimeRaw = image.SystemTimeRaw,
                        ExtraJson = image.ExtraJSON,
                        HighResolution = image.HighResolution,
                        ImageWidth = image.ImageWidth,
                        ImageHeight = image.ImageHeight,
                        FarmName = farmName,
                        FieldName = fieldName,
                        CropPlantingID = image.CropPlantingID,
                        CropGroup = image.CropGroup,
                        ElnoRexName = image.ElnoRexName,
                        LocalTime = image.LocalTimeTicks.ToString(),
                        ImageDate = new DateTime(image.LocalTimeTicks, DateTimeKind.Utc)
                    };

                    // The lambda captures this row, so a check change adds or removes exactly this
                    // row.
                    imageRow.OnRowChecked = () => UpdateSelectedElnoRexImageList(imageRow);

                    viewModels.Add(imageRow);
                }
                
                viewModels = viewModels.OrderByDescending(x => x.ImageDate).ToList();
                
                ElnoRexImageRowViewModels.AddRange(viewModels);
                // Overwrites the initial button text with the running total of rows shown.
                NumberOfImagesLoadedText = $"Number Of Images Loaded: {ElnoRexImageRowViewModels.Count}";
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
        
        

        /// <summary>
        /// Writes a CSV of detection results for the checked rows that are shown. It does nothing
        /// if the dialog is cancelled or nothing is selected. Processing results are fetched for
        /// the selected IDs and parsed into map points. Each selected image without any point then
        /// gets one "None" point, so every image appears in the file. After the CSV is written, a
        /// column named "None" is removed if the file has one.
        /// </summary>
        private async Task ExportAsCsv()
        {
            if (!TryPickCsvFile(out var outputPath)) return;

            var selectedSourceImages = GetSelectedSourceImages();
            if (!selectedSourceImages.Any()) return;

            var imageModels = MapToElnoRexImageModels(selectedSourceImages);
            var processingRequests = await FetchProcessingRequestsAsync(imageModels.Select(m => m.ElnoRexImageId).ToList());
            var mapPoints = new ConcurrentBag<ElnoRexMapPoint>();
            // An index by image ID, so that each parsed result can be matched to its image model.
            var modelIndex = imageModels.ToDictionary(m => m.ElnoRexImageId);
            PopulateMapPoints(processingRequests, modelIndex, mapPoints);
            // This has to follow PopulateMapPoints, because it checks which images already have
            // points.
            InjectNoneRows(imageModels, mapPoints);
            ElnoRexCsvExportHelper.ExportToCsvWithCustomMap(mapPoints.ToList(), outputPath);
            StripCsvColumnWithCsvHelper(outputPath, "None");
        }
        
        /// <summary>
        /// Shows a save dialog for a CSV file. ChangeExtension forces a .csv extension, so "report"
        /// becomes "report.csv" and "report.txt" becomes "report.csv". When the dialog is
        /// cancelled, the path is null and the result is false.
        /// </summary>
        private bool TryPickCsvFile(out string outputPath)
        {
            var dialog = new System.Windows.Forms.SaveFileDialog
            {
                DefaultExt = ".csv",
                Filter = "CSV files (*.csv)|*.csv",
                Title = "Save CSV File"
            };

            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                outputPath = null;
                return false;
            }

            outputPath = Path.ChangeExtension(dialog.FileName, ".csv");
            return true;
        }
        
        /// <summary>
        /// Keeps the displayed rows whose ID is among the checked rows, in display order. Checked
        /// rows that are no longer displayed are left out.
        /// </summary>
        private List<ElnoRexImageExportRowViewModel> GetSelectedSourceImages()
        {
            return ElnoRexImageRowViewModels
                .Where(img => SelectedElnoRexImageRowViewModels.Any(vm => vm.ElnoRexImageID == img.ElnoRexImageID))
                .ToList();
        }
        
        /// <summary>
        /// Fetches the processing requests for the given image IDs in a single call. Null data
        /// becomes an empty list.
        /// </summary>
        private async Task<List<ElnoRexImageProcessingRequestsDto>> FetchProcessingRequestsAsync(
            List<Guid> imageIds)
        {
            var result = await GetElnoRexImageProcessingRequestsByElnoRexImageIdRequest
                .GetElnoRexImageProcessingRequestsByElnoRexImageId(epu, imageIds);

            return result.Data ?? new List<ElnoRexImageProcessingRequestsDto>();
        }
        
        /// <summary>
        /// Parses each processing result in parallel and adds detection points for it to the shared
        /// bag. A result is skipped when its JSON does not parse, its image ID is not a GUID, or
        /// the image is not among the selected models. A ConcurrentBag is needed because the loop
        /// bodies add to it at the same time, while the index is only read.
        /// </summary>
        private void PopulateMapPoints(IEnumerable<ElnoRexImageProcessingRequestsDto> rawResults,
            Dictionary<Guid, ElnoRexImageModel> modelIndex, ConcurrentBag<ElnoRexMapPoint> mapPoints)
        {
            Parallel.ForEach(rawResults, pr =>
            {
                var parsed = ElnoRexDeserializeHelper.DeserializeResultJson(pr.ResultJson);
                if (parsed is null) return;
                if (!Guid.TryParse(parsed.ElnoRexImageID, out var elnoRexImageId)) return;
                if (!modelIndex.TryGetValue(elnoRexImageId, out var image)) return;
                ZoneStatisticsHelper.GroupDetectionTypes(parsed.AIModels, image, mapPoints);
            });
        }

        /// <summary>
        /// For example, with selected images A, B and C and detections for A only, B and C each get
        /// one point with detection type "None", zero plant counts and the plant stand data marked
        /// invalid.
        /// </summary>
        private void InjectNoneRows(IEnumerable<ElnoRexImageModel> models, ConcurrentBag<ElnoRexMapPoint> mapPoints)
        {
            var imagesWithDetections = mapPoints.Select(mp => mp.ElnoRexImageId).Distinct().ToHashSet();
            foreach (var image in models)
            {
                if (imagesWithDetections.Contains(image.ElnoRexImageId)) continue;
                mapPoints.Add(new ElnoRexMapPoint
                {
                    ElnoRexImageId = image.ElnoRexImageId,
                    ElnoRexName = image.ElnoRexName,
                    SystemTimeTicks = image.SystemTimeTicks,
                    LocalTimeTicks = image.LocalTimeTicks,
                    PointLatLon = image.PointLatLon,
                    ImagePath = image.ImagePath,
                    FarmId = image.FarmId,
                    FieldId = image.FieldId,
                    CropPlantingId = image.CropPlantingId,
                    SwatZone = image.SwatZone,
                    Crop = image.Crop,
                    CropGroup = image.CropGroup,
                    BucketName = image.BucketName,
                    JunkImage = image.JunkImage,
                    FileSize = image.FileSize,
                    ImageSpacing = image.ImageSpacing,
                    ImageWidth = image.ImageWidth,
                    ImageHeight = image.ImageHeight,
                    GpsAccuracy = image.GpsAccuracy,
                    Latitude = image.Latitude,
                    Longitude = image.Longitude,
                    LatitudeUtm = image.LatitudeUtm,
                    LongitudeUtm = image.LongitudeUtm,
                    DetectionType = "None",
                    DetectionTypeValue = 0,
                    PlantInRow = 0,
                    TotalPlants = 0,
                    PlantSpacing = 0,
                    PlantsPerAcre = 0,
                    PlantStandDataInvalid = true
                });
            }
        }

        /// <summary>
        /// Reads the whole CSV into memory and removes the named column from every row. It then
        /// rewrites the file, using the remaining keys of the first row as the header order. The
        /// file is left untouched when it has no data rows or the first row lacks the column. The
        /// reader is disposed before the writer opens the same path with append false, which
        /// truncates the file.
        /// </summary>
        private void StripCsvColumnWithCsvHelper(string path, string columnName)
{
    // 1. Read all rows as dictionaries
    List<IDictionary<string, object>> rows;
    using (var sr = new StreamReader(path))
    using (var csv = new CsvReader(sr, System.Globalization.CultureInfo.InvariantCulture, leaveOpen: false))
    {
        // Dynamic records are cast to string-keyed dictionaries, so columns can be removed by
        // header name.
        rows = csv.GetRecords<dynamic>().Cast<IDictionary<string, object>>().ToList();
    }

    if (rows.Count == 0 || !rows[0].ContainsKey(columnName))
        return;

    // 2. Remove the target column from every row
    foreach (var row in rows)
        row.Remove(columnName);

    // 3. Write back using the remaining keys from the first row as headers
    var headers = rows[0].Keys.ToArray();

    using (var sw = new StreamWriter(path, append: false))
    using (var csv = new CsvWriter(sw, System.Globalization.CultureInfo.InvariantCulture, leaveOpen: false))
    {
        foreach (var header in headers)
            csv.WriteField(header);

        csv.NextRecord();

        foreach (var row in rows)
        {
            foreach (var header in headers)
                csv.WriteField(row[header]);

            csv.NextRecord();
        }
    }
}

        /// <summary>
        /// Converts rows into image models for the CSV export, and returns an empty list for null
        /// or empty input. A single UTM converter serves all rows, with northing stored as
        /// LatitudeUtm and easting as LongitudeUtm. Text fields that do not parse become 0:
        /// SystemTimeRaw, LocalTime, and a FileSize of "Unknown". Properties not taken from the row
        /// get fixed defaults.
        /// </summary>
        public List<ElnoRexImageModel> MapToElnoRexImageModels(List<ElnoRexImageExportRowViewModel> rows)
        {
            if (rows == null || !rows.Any())
                return new List<ElnoRexImageModel>();

            var utmConverter = new LatLngUTMConverter();

            return rows.Select(row =>
            {
                var utm = utmConverter.convertLatLngToUtm(row.Latitude, row.Longitude);

                return new ElnoRexImageModel
                {
                    ElnoRexImageId = row.ElnoRexImageID,
                    ElnoRexName = row.ElnoRexName,
                    SystemTimeRaw = row.SystemTimeRaw,
                    SystemTimeTicks = long.TryParse(row.SystemTimeRaw, out var st) ? st : 0,
                    LocalTimeTicks = long.TryParse(row.LocalTime, out var lt) ? lt : 0,

                    // Geolocation
                    Latitude = row.Latitude,
                    Longitude = row.Longitude,
                    GpsAccuracy = row.GpsAccuracy,
                    PointLatLon = $"{row.Latitude},{row.Longitude}",
                    LatitudeUtm = utm.Northing,
                    LongitudeUtm = utm.Easting,

                    // Photo Metadata
                    ImagePath = row.ImagePath,
                    FileSize = int.TryParse(row.FileSize, out var fs) ? fs : 0,
                    ImageSpacing = row.ImageSpacing,
                    ImageWidth = row.ImageWidth,
                    ImageHeight = row.ImageHeight,
                    HighResolution = row.HighResolution,

                    // Destination Identifications
                    FarmId = row.FarmID,
                    FieldId = row.FieldID,
                    CropPlantingId = row.CropPlantingID,
                    SwatZone = row.SwatZone,
                    Crop = row.Crop,
                    CropGroup = row.CropGroup,
                    BucketName = row.BucketName,

                    // Other Fields
                    ExtraJson = row.ExtraJson,

                    // Defaults for non-row-bound properties
                    JunkImage = false,
                    NewRequest = false,
                    NoModels = false,
                    Height = 0,
                    Color = SKColors.White,
                };
            }).ToList();
        }

        /// <summary>
        /// Builds detection points for a CSV of all matching images. Images are fetched by dates,
        /// farm ID and only the first field ID, so the filter must hold at least one field ID, and
        /// its name, crop and paging values are not read. The processing results for the same field
        /// and dates are parsed in parallel and matched to images by ID. Results that do not parse
        /// or have no matching image are skipped.
        /// </summary>
        private async Task<List<ElnoRexMapPoint>> GetMapPointData(
            ServerSync_ElnoRex_GetImages_RequestFilter_V1 imageFilter)
        {
            ConcurrentBag<ElnoRexMapPoint> elnoRexMapPoints = new ConcurrentBag<ElnoRexMapPoint>();
            IEnumerable<ElnoRexImageModel> allImages = await _elnoRexImageServerRequest.GetElnoRexImages(
                imageFilter.StartDate, imageFilter.EndDate, imageFilter.FarmID, imageFilter.FieldIDs[0]);
            List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1> selectionResults =
                await GetSelectedYearImageProcessingResultsList(imageFilter);
            // Image IDs must be unique, because ToDictionary throws on a duplicate key.
            var allImagesDict = allImages.ToDictionary(record => record.ElnoRexImageId);

            Parallel.ForEach(selectionResults, x =>
            {
                ElnorexProcessImageResultMessage? parsed =
                    ElnoRexDeserializeHelper.DeserializeElnoRexImageProcessingResult(x);

                if (parsed == null)
                    return;

                allImagesDict.TryGetValue(new Guid(parsed.ElnoRexImageID), out var image);

                if (image == null)
                    return;

                ZoneStatisticsHelper.GroupDetectionTypes(parsed.AIModels, image, elnoRexMapPoints);
            });

            return elnoRexMapPoints.ToList();
        }
        
        /// <summary>
        /// Fetches the processing requests for the first field ID, or Guid.Empty if there is none.
        /// The window runs from the start of the start date's day to the end of the end date's day.
        /// If the request fails, a warning is shown on the UI thread and the method still goes on
        /// with the returned list. As a side effect, it stores the consolidated results in
        /// _consolidatedData.
        /// </summary>
        private async Task<List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1>>
            GetSelectedYearImageProcessingResultsList(
                ServerSync_ElnoRex_GetImages_RequestFilter_V1 filter)
        {
            var elnoRexReportResults =
                await _elnoRexServerRequestRepository.GetRequestsForSelectedYearAndField(
                    filter.FieldIDs.FirstOrDefault(),
                    CRDateTimeHelper.StartOfDay(filter.StartDate), CRDateTimeHelper.EndOfDay(filter.EndDate));

            if (!elnoRexReportResults.Success)
                RunOnUIThread(() =>
                    MessageBox.Show("Information currently unavailable. Please re-try later.", "SWAT CAM",
                        MessageBoxButton.OK, MessageBoxImage.Warning));

            _consolidatedData =
                ElnoRexImageExporter.FetchAllImageResults(elnoRexReportResults.ElnoRexImageProcessingRequests);

            return elnoRexReportResults.ElnoRexImageProcessingRequests;
        }

        /// <summary>
        /// Writes a CSV for every image of the selected field within the filter dates. A concrete
        /// field must be selected, or a warning is shown and nothing happens. The default file name
        /// is the field name plus a UTC timestamp. The request filter is built like a page load,
        /// but with a result count of 100000. IsLoading is cleared in a finally block, so the
        /// loading state ends even when fetching or writing throws.
        /// </summary>
        private async Task ExportAllAsCsv()
        {
            if (FilterViewModel.Field is null or "" or AllSelection)
            {
                MessageBox.Show("Please select a field in the data filter before exporting.", "Export Error",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            var dialog = new System.Windows.Forms.SaveFileDialog
            {
                FileName = $"{FilterViewModel.Field}_{DateTime.UtcNow:yyyy-MM-dd_HH-mm-ss}",
                DefaultExt = ".csv",
                Filter = "CSV files (*.csv)|*.csv",
                Title = "Save CSV File"
            };

            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            var outputPath = Path.ChangeExtension(dialog.FileName, ".csv");
            // A field name missing from the field map gives an empty ID list.
            var found = ElnoRexFarmFields.TryGetValue(FilterViewModel.Field, out var fieldId);
            var farmFields = FilterViewModel.Field is "" or AllSelection
                ? new List<Guid>()
                : !found
                    ? new List<Guid>()
                    : new List<Guid>(1) { fieldId};
            
            List<string> elnoRexNames = FilterViewModel.ElnoRex is "" or AllSelection
                ? FilterViewModel.ElnoRexs.ToList()
                : new List<string>(1) {FilterViewModel.ElnoRex};
            
            // The farm ID is looked up by name in ElnoRexFarms. An unmatched name yields
            // Guid.Empty.
            Guid farmGuid = FilterViewModel.Farm?.FarmName is null or "" or AllSelection ? Guid.Empty : ElnoRexFarms.FirstOrDefault(x => x.Value == FilterViewModel.Farm.FarmName).Key;
            var crop = FilterViewModel.Crop is "" or AllSelection
                ? string.Empty
                : FilterViewModel.Crop;
            
            _imageFilter = new ServerSync_ElnoRex_GetImages_RequestFilter_V1
            {
                Crop = crop,
                FarmID = farmGuid,
                FieldIDs = farmFields,
                ElnoRexNames = elnoRexNames,
                StartDate = FilterViewModel.StartDate,
                EndDate = FilterViewModel.EndDate,
                ResultCount = 100000,
                ResultStartIndex = NumberOfDisplayedImages,
                IsAdministratorMode = ept.IsAdministrator
            };

            // Shows the loading state only while the data is fetched and the file is written, not
            // during the dialog.
            IsLoading = true;
            try
            {
                var mapPointData = await GetMapPointData(_imageFilter);
                ElnoRexCsvExportHelper.ExportToCsvWithCustomMap(mapPointData, dialog.FileName);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Copies the criteria of the last filter sent, but starts at index 0 with a result count
        /// of long.MaxValue, so paging does not limit the result. _imageFilter must already have
        /// been built by a page load or CSV export.
        /// </summary>
        private async Task<GetElnoRexImagesResultDTO> GetImagesForExportAll()
        {
            var imageFilter = new ServerSync_ElnoRex_GetImages_RequestFilter_V1
            {
                Crop = _imageFilter.Crop,
                FarmID = _imageFilter.FarmID,
                FieldIDs = _imageFilter.FieldIDs,
                ElnoRexNames = _imageFilter.ElnoRexNames,
                StartDate = _imageFilter.StartDate,
                EndDate = _imageFilter.EndDate,
                ResultCount = long.MaxValue,
                ResultStartIndex = 0,
                IsAdministratorMode = ept.IsAdministrator
            };

            return await GetElnoRexImagesRequest.GetElnoRexImages(epu, imageFilter);
        }

        /// <summary>
        /// Sets the checked state of each row shown at the moment; rows loaded later are not
        /// changed.
        /// </summary>
        private void ToggleAllRowSelection(bool select)
        {
            foreach (ElnoRexImageExportRowViewModel viewModel in ElnoRexImageRowViewModels)
                viewModel.IsChecked = select;
        }

        /// <summary>
        /// Appends the next page. Because the current row count is used as the start index, each
        /// call continues where the last one ended. Calls made while loading is in progress return
        /// at once.
        /// </summary>
        private async Task LoadMoreImages()
        {
            if (_isLoading) return;

            IsLoading = true;
            await LoadImageRowsFromFilterSettings(FilterViewModel, NumberOfImages); 
            IsLoading = false;
        }

        /// <summary>
        /// Asks for a folder and finds the row's server record among the loaded pages by image ID.
        /// The file is written under the folder at the row's image path, so subfolders in that path
        /// are kept.
        /// </summary>
        private async Task DownloadElnoRexImageFromRow(ElnoRexImageExportRowViewModel rowViewModel)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();

            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            string selectedFolderPath = dialog.SelectedPath;
            ServerSync_ElnoRex_Image_Result_V1? imageResult =
                _filteredElnoRexImages.FirstOrDefault(x => x.ElnoRexImageID == rowViewModel.ElnoRexImageID);

            // Nothing is written when the image is not in the loaded pages, or when its path would
            // resolve outside the chosen folder.
            if (imageResult != null && TryCombineWithinFolder(selectedFolderPath, rowViewModel.ImagePath, out var filePath))
                ExportImage(imageResult.BucketName, imageResult.ImagePath, filePath);
        }

        /// <summary>
        /// Both paths are made absolute, and the folder gets a trailing separator so that a sibling
        /// such as an "out2" folder cannot match an "out" folder. For example, folder C:\out with
        /// "a/b.jpg" gives C:\out\a\b.jpg and true, while "../x.jpg" gives C:\x.jpg and false. A
        /// rooted relative path replaces the folder in Combine and is accepted only if it still
        /// lies under the folder. The case of the letters is ignored.
        /// </summary>
        private static bool TryCombineWithinFolder(string folder, string relativePath, out string fullPath)
        {
            string baseFull = Path.GetFullPath(folder);
            string basePrefix = Path.EndsInDirectorySeparator(baseFull)
                ? baseFull
                : baseFull + Path.DirectorySeparatorChar;
            fullPath = Path.GetFullPath(Path.Combine(baseFull, relativePath));
            return fullPath.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Adds the row when it is checked and removes it when it is unchecked, then refreshes the
        /// count shown on the download button.
        /// </summary>
        private void UpdateSelectedElnoRexImageList(ElnoRexImageExportRowViewModel viewModel)
        {
            if (viewModel.IsChecked)
                SelectedElnoRexImageRowViewModels.Add(viewModel);
            else
                SelectedElnoRexImageRowViewModels.Remove(viewModel);
            
            DownLoadSelectedImagesNumberText = $"Download Selected Images ({SelectedElnoRexImageRowViewModels.Count})"; 
        }

        /// <summary>
        /// Asks for a folder, fetches every record that matches the last filter regardless of
        /// paging, and confirms the count with the user. It then downloads the images in parallel,
        /// each under its own relative path. Images whose path would resolve outside the folder are
        /// skipped. If mask images are included, the masks for the same IDs are exported
        /// afterwards.
        /// </summary>
        private async Task ExportAllImages()
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            string folderPath = dialog.SelectedPath;
            GetElnoRexImagesResultDTO imagesToExport = await GetImagesForExportAll();
            int imageExportCount = imagesToExport.ElnoRexImages.Count();

            bool okToProceed = await CheckExportCount(imageExportCount);
            if (!okToProceed) return;

            await Parallel.ForEachAsync(imagesToExport.ElnoRexImages,
                async (image, cancellationToken) =>
                {
                    if (!TryCombineWithinFolder(folderPath, image.ImagePath, out var imagePath))
                        return;
                    await ExportImage(image.BucketName, image.ImagePath, imagePath);
                });

            if (IncludeMaskImages)
            {
                List<Guid> elnoRexImageIds = imagesToExport.ElnoRexImages.Select(x => x.ElnoRexImageID).ToList();
                await ExportIncludedMaskImages(elnoRexImageIds, folderPath);
            }
        }
        

        /// <summary>
        /// Downloads the checked images, matched against the loaded pages.
        /// </summary>
        private async Task ExportSelectedImages()
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            string folderPath = dialog.SelectedPath;

            // Matches the checked IDs against every page loaded since the last filter reset, so
            // unchecked or unloaded images are left out.
            List<ServerSync_ElnoRex_Image_Result_V1> selectedImages = _filteredElnoRexImages.Where(image => SelectedElnoRexImageRowViewModels.Any(rowViewModel => image.ElnoRexImageID == rowViewModel.ElnoRexImageID)).ToList();

            bool okToProceed = await CheckExportCount(selectedImages.Count);
            if (!okToProceed) return;

            // Downloads run in parallel, and a path that would resolve outside the folder is
            // skipped without any message.
            await Parallel.ForEachAsync(selectedImages,
                async (image, cancellationToken) =>
                {
                    if (!TryCombineWithinFolder(folderPath, image.ImagePath, out var imagePath))
                        return;
                    await ExportImage(image.BucketName, image.ImagePath, imagePath);
                });
            
            if (IncludeMaskImages)
            {
                List<Guid> elnoRexImageIds = selectedImages.Select(x => x.ElnoRexImageID).ToList();
                await ExportIncludedMaskImages(elnoRexImageIds, folderPath);
            }
        }

        /// <summary>
        /// Exports the bucket of images from the S3 bucket to a user selected folder location.
        /// </summary>
        /// <param name="elnoRexImageIds">Image IDs that correspond to user selected images.</param>
        private async Task ExportIncludedMaskImages(List<Guid> elnoRexImageIds, string directory)
        {
            // One request covers all the IDs. When its data is null, nothing is exported.
            List<ElnoRexImageProcessingRequestsDto>? results =
                (await GetElnoRexImageProcessingRequestsByElnoRexImageIdRequest
                    .GetElnoRexImageProcessingRequestsByElnoRexImageId(epu, elnoRexImageIds)).Data;

            if (results is null)
                return;

            // Each processing result is parsed on its own. Malformed JSON is logged and only that
            // result is skipped. Any other exception is logged and rethrown, which faults the
            // whole parallel loop.
            await Parallel.ForEachAsync(results, async (processingResult, cancellationToken) =>
            {
                if (processingResult is null || string.IsNullOrWhiteSpace(processingResult.ResultJson))
                    return;
                
                try
                {
                    // Parsed as dynamic, so a missing property reads as null rather than throwing.
                    dynamic resultJsonObject = JObject.Parse(processingResult.ResultJson);

                    if (resultJsonObject?.AIModels == null || resultJsonObject?.BucketName == null)
                        return;

                    string bucketName = resultJsonObject.BucketName;

                    foreach (var aiModel in resultJsonObject.AIModels)
                    {
                        // Each AI model can name up to three mask images. Blank names are skipped,
                        // and each of the others is treated as a relative path under the chosen
                        // folder.
                        List<string> maskImages = new();

                        maskImages.Add((string)aiModel.MaskImage);
                        maskImages.Add((string)aiModel.MaskImageBox);
                        maskImages.Add((string)aiModel.MaskImageLines);

                        foreach (var mask in maskImages)
                        {
                            if (string.IsNullOrWhiteSpace(mask)) continue;

                            if (!TryCombineWithinFolder(directory, mask, out var filePath)) continue;

                            await ExportImage(bucketName, mask, filePath);
                        }
                    }
                }
                catch (JsonReaderException e)
                {
                    _logger.LogError($"Error at ElnoRexImageExportViewModel: {e}");
                }
                catch (Exception e)
                {
                    _logger.LogError($"Error at ElnoRexImageExportViewModel: {e}");
                    throw;
                }
            });
        }

        /// <summary>
        /// Code for actually exporting the file to the directory.
        /// </summary>
        /// <param name="bucketName">S3 Bucket name.</param>
        /// <param name="imagePath">S3 Image path.</param>
        /// <param name="directoryPath">Local directory path.</param>
        private async Task ExportImage(string bucketName, string imagePath, string directoryPath)
        {
            // Despite its name, directoryPath is the full destination file path: its parent folder
            // is created when missing, and the image is saved to that path.
            string? path = Path.GetDirectoryName(directoryPath);
            if (path is null)
                return;
            
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            
            // When the image cannot be fetched, nothing is written and no message is shown.
            Image? image = await S3ImageCache.TryGetRawImage(epu, bucketName, imagePath);

            if (image is null)
                return;

            image.Save(directoryPath);
        }

        /// <summary>
        /// Shows the export count check on the UI thread and hands the answer back through a
        /// TaskCompletionSource. Over 50,000 is refused with a warning. From 1 to 50,000 the user
        /// is asked to confirm, so 50,000 can go ahead while 50,001 cannot. Zero gives a warning,
        /// and any other value, which can only be negative, gives an unavailable message; both
        /// return false.
        /// </summary>
        private async Task<bool> CheckExportCount(int imageExportCount)
        {
            var tcs = new TaskCompletionSource<bool>();

            RunOnUIThread(() =>
            {
                if (imageExportCount is > 50000)
                {
                    MessageBox.Show(
                        "Please further filter your results. The maximum export is 50,000 images.",
                        "SWAT CAM Image Export",
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    tcs.TrySetResult(false);
                    return;
                }
                switch (imageExportCount)
                {
                    case > 0:
                        {
                            if (MessageBox.Show(
                                    $"Exporting {imageExportCount} images. Continue?",
                                    "SWAT CAM Image Export",
                                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                            {
                                tcs.TrySetResult(true);
                            }
                            else
                            {
                                tcs.TrySetResult(false);
                            }
                            break;
                        }
                    case 0:
                        MessageBox.Show(
                            "No images selected, please select some images or update the image filter.",
                            "SWAT CAM Image Export",
                            MessageBoxButton.OK,
                            MessageBoxImage.Warning);
                        tcs.TrySetResult(false);
                        break;
                    default:
                        MessageBox.Show("Image export currently unavailable. Please re-try later.", "SWAT CAM",
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                        tcs.TrySetResult(false);
                        break;
                }
            });

            // Completes only after the dialog on the UI thread has set a result.
            return await tcs.Task;
        }
    }
}
