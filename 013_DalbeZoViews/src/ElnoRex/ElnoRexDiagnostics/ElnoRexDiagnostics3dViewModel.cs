/*
 * Drives a 3D diagnostics view of one field's camera images. LoadViewModel stores the farm, field
 * and operation days, then LoadData runs a fixed sequence: it loads the elevation grid, builds the
 * 3D scene from it, loads the swat-map KMZ as the base layer, fetches every image for the listed
 * days and converts each to UTM, and creates the overlay selector. Picking an operation day or
 * toggling zones narrows AllImages into CurrentImages, which RefreshLayers paints onto the base
 * layer's bitmap. Clicking the scene hit-tests CurrentImages, opens the chosen image in its own
 * tab and highlights it on a second layer. The Layers setter refreshes per-zone statistics read
 * from a KMZ, and RerunAiCommand submits CurrentImages for reprocessing with the selected AI
 * models.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Blazor3D.Maths;
using DalbeZo.Helper;
using DalbeZo.Views.Admin.ElnoRexAdmin;
using DalbeZo.Views.CRUrho3D;
using DalbeZo.Views.FieldFileSelector;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.ElnoRexImage;
using DalbeZo.Views.ElnoRex;
using DalbeZo.Views.ElnoRex.ElnoRexImagesBlazor3DMap;
using DalbeZo.Views.ElnoRexImagesBlazor3DMap;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.GIS.ElnoRex;
using CropRecordsPCL.Helper.ElnoRex;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.ElnoRex;
using CropRecordsPCL.Sync;
using CropRecordsPCL.TD;
using CropRecordsWPF;
using DynamicData;
using Microsoft.Extensions.Logging;
using SkiaSharp;
using JalmeDor.Core.Blazor.ValueObjects;
using JalmeDor.Core.Blazor.ViewModels;

namespace DalbeZo.Views.ElnoRex.ElnoRexDiagnostics
{
    /// <summary>
    /// Holds per-field view state. Nothing is loaded at construction; LoadViewModel must run before
    /// the scene, layers or image lists are usable.
    /// </summary>
    [SRDITransient]
    public class ElnoRexDiagnostics3dViewModel : ViewModelBase
    {
        private readonly MainWPF.TabbedView.ElnoRexImage_TabNavigator _elnoRexImageTabNavigator;
        private ElnoRexDiagnosticsImageViewModel _elnoRexDiagnosticsImageViewModel;
        private readonly ILogger<ElnoRexDiagnostics3dViewModel> _logger;
        private readonly ICRIO _crIO;
        private readonly ITempDirectoryPaths _tempDirectoryPaths;
        
        /// <summary>
        /// Pick tolerance passed to TryGetImageAtLocation2 when a scene click is tested; drawing in
        /// DisplayImagePoints uses its own local size of 2.0 instead.
        /// </summary>
        private const double HotSpotPixelSize = 6d;

        private DBInfo _dbinfo;
        /// <summary>
        /// Emptied through ViewModelBase_Manager.ClearList in Dispose.
        /// </summary>
        private readonly List<IDisposable> _disposables = new();
        private readonly MELLAREXServerConnection _serverConnection;
        private CRGIS_Image _activeImage;
        private Crop _crop;
        private string _dataHeader;
        /// <summary>
        /// Set from LoadElevation during LoadData; SetFieldScene and DisplayImagePoints read its
        /// UTM zone and hemisphere.
        /// </summary>
        private CRElevationGrid _elevationGrid;
        private string _elevationGridFileName;
        private string _elevationGridPath;
        private LayerSet _fieldLayers;
        private FieldViewer3DScene _fieldScene;
        private int _imageExportCount;
        private List<CRGIS_Image> _imagePoints;
        private int _imagesExported;
        private ElnoRexImage_ViewModel _imageViewModel;
        private bool _isCancelled;
        private bool _isExporting;
        private bool _isLoaded;
        private bool _isSelectingAiRerun;
        private bool _isSelectingOverlays;
        private bool _isStatisticsAvailable;
        /// <summary>
        /// Replaced with a new empty dictionary on every RefreshLayers call.
        /// </summary>
        private ConcurrentDictionary<string, Layer> _layerCache;
        /// <summary>
        /// Entries pair a file with its draw order; only the first entry's file is used, as the
        /// base layer in RefreshLayers and as the statistics source in the Layers setter.
        /// </summary>
        private List<(string FileName, uint DrawOrder)> _layers;
        private ICommand _mouseClickedOnSceneCommand;
        private FieldFileSelector_ViewModel _overlaySelectorViewModel;
        private Farm_Desktop _selectedFarm;
        private Field _selectedField;
        private bool _showSidesModel;
        private int _smoothingLevel;
        /// <summary>
        /// Bitmap read from the swat-map KMZ by LoadSwatMapLayer; OnFieldSelectionChanged resets it
        /// to null before a reload.
        /// </summary>
        private GeoSKBitmap _swatMap;
        private string _swatMapPath;
        /// <summary>
        /// Written by GetElevationGrid with the TD folder it creates under the app temp directory.
        /// </summary>
        private string _tempDirectory;
        private int _textSize;
        private TextStyle _textStyle;
        private ViewportSettings _viewportSettings;
        private FieldViewer3DViewModel _sceneFieldViewer3DViewModel;
        private bool _isHoveringOverImage;
        private readonly IElnoRexHelperRepository _elnoRexHelperRepository;
        private readonly IElnoRexServerRequestRepository _elnoRexServerRequestRepository;
        private readonly IElnoRexAiModelsServerRequest _elnoRexAiModelsServerRequest;

        public BindingList<ElnoRexSwatzoneViewModel> SwatZones { get; set; } = new();
        public BindingList<ElnoRexAIModelViewModel> AiModels { get; set; } = new();
        public BindingList<ElnoRexZoneStatisticsViewModel> Statistics { get; set; } = new();

        public ObservableCollection<Field> FieldList { get; set; } = new();

        public ObservableCollection<ElnoRexOperationDayViewModel> ElnoRexOperationDays { get; set; } = new();

        public ObservableCollection<ElnoRexAiModelViewModelBase> AiModelList { get; set; } = new();

        public BindingList<string> ElnoRexList { get; set; } = new();

        private ObservableCollection<ElnoRexDetectionType> ElnoRexDetectionTypes { get; set; } = new();

        private readonly List<string> UsedDetctionTypes = new();
        private readonly List<string> UsedShapeKeys = new();
        /// <summary>
        /// Every image for all listed operation days, filled once per LoadData by LoadPoints;
        /// CurrentImages is always a filtered subset of it.
        /// </summary>
        public List<ElnoRexImageBase> AllImages;
        private string _backgroundColor = "#000000";
        private CancellationTokenSource _cancellationTokenSource = new();
        /// <summary>
        /// Starts true so that setting SelectedField inside the first LoadViewModel only stores the
        /// field instead of starting a second load; ToggleLoadingState(true) clears it when loading
        /// ends.
        /// </summary>
        private bool _isLoading = true;
        private Vector3 _sceneMouseCoordinatesModel = new();
        private Vector3 _sceneMouseCoordinatesWorld = new();
        private Vector3 _sceneMouseCoordinatesWorldUtm = new();
        private bool _isMapLoaded = false;
        /// <summary>
        /// Updated only from the SceneMouseCoordinatesWorldUtm setter and raises no change
        /// notification of its own.
        /// </summary>
        public SRVectorD3 MousePosition { get; private set; }


        /// <summary>
        /// Only stores the injected services; the layer list and image-point list start empty.
        /// </summary>
        public ElnoRexDiagnostics3dViewModel(CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            MELLAREXServerConnection serverConnection,
            IElnoRexHelperRepository elnoRexHelperRepository,
            IElnoRexServerRequestRepository elnoRexServerRequestRepository,
            IElnoRexAiModelsServerRequest elnoRexAiModelsServerRequest,
            ElnoRexDiagnosticsImageViewModel elnoRexDiagnosticsImageViewModel,
            ILogger<ElnoRexDiagnostics3dViewModel> logger,
            ICRIO crIO,
            ITempDirectoryPaths tempDirectoryPaths,
            ElnoRexImage_TabNavigator elnoRexImageTabNavigator)
        {
            _elnoRexImageTabNavigator = elnoRexImageTabNavigator;
            ClientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _elnoRexHelperRepository = elnoRexHelperRepository;
            _elnoRexServerRequestRepository = elnoRexServerRequestRepository;
            _elnoRexDiagnosticsImageViewModel = elnoRexDiagnosticsImageViewModel;
            _logger = logger;
            _crIO = crIO;
            _tempDirectoryPaths = tempDirectoryPaths;
            App = app;
            _layers = new();
            _imagePoints = new();
            _elnoRexAiModelsServerRequest = elnoRexAiModelsServerRequest;
        }

        /// <summary>
        /// Raises a change only when the new farm differs from the stored one.
        /// </summary>
        public Farm_Desktop SelectedFarm
        {
            get => _selectedFarm;
            set
            {
                if (_selectedFarm != value)
                {
                    _selectedFarm = value;
                    RaisePropertyChanged("SelectedFarm");
                }
            }
        }

        /// <summary>
        /// Set by HandleIsSelectedChanged; DisplayImagePoints compares only its Date part with each
        /// image's OperationDay.
        /// </summary>
        public DateTime CurrentOperationDay { get; set; }
        
        /// <summary>
        /// Raises on every set, even with an unchanged value. While true, the SelectedField setter
        /// does not start a reload.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                RaisePropertyChanged("IsLoading");
            }
        }

        public bool IsHoveringOverImage
        {
            get => _isHoveringOverImage;
            set
            {
                if (value == _isHoveringOverImage) return;
                _isHoveringOverImage = value;
                RaisePropertyChanged("IsHoveringOverImage");
            }
        }

        /// <summary>
        /// Assigned on the UI thread from GetSwatZoneStatistics with the title for the overlay
        /// file.
        /// </summary>
        public string DataHeader
        {
            get => _dataHeader;
            private set
            {
                _dataHeader = value;
                RaisePropertyChanged("DataHeader");
            }
        }

        private Crop Crop
        {
            get => _crop;
            set
            {
                _crop = value;
                RaisePropertyChanged("Crop");
            }
        }

        /// <summary>
        /// Recomputed in the Layers setter from the row count of Statistics.
        /// </summary>
        public bool IsStatisticsAvailable
        {
            get => _isStatisticsAvailable;
            set
            {
                _isStatisticsAvailable = value;
                RaisePropertyChanged("IsStatisticsAvailable");
            }
        }

        /// <summary>
        /// After a load has finished, choosing a non-null field reloads everything for that field;
        /// null or mid-load assignments only store the value.
        /// </summary>
        public Field SelectedField
        {
            get => _selectedField;
            set
            {
                _selectedField = value;
                RaisePropertyChanged("SelectedField");
                if (_isLoading)
                    return;
                if (_selectedField is null)
                    return;

                // The reload runs on a thread-pool task that is not awaited, so the setter returns
                // before the new field's data arrives.
                Task.Run(async () => { await OnFieldSelectionChanged(); });
            }
        }

        public bool IsLoaded
        {
            get => _isLoaded;
            set
            {
                _isLoaded = value;
                RaisePropertyChanged("IsLoaded");
            }
        }

        /// <summary>
        /// LoadData assigns a fresh default instance on each load.
        /// </summary>
        public ViewportSettings ViewportSettings
        {
            get => _viewportSettings;
            set
            {
                _viewportSettings = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Exposed as unnamed tuples; the first item is the file path and the second the draw
        /// order.
        /// </summary>
        public List<(string, uint)> Layers
        {
            get => _layers;
            set
            {
                RunOnUIThread(() =>
                {
                    // Statistics come only from a first entry whose extension is ".kmz" in any
                    // case, so "zones.KMZ" fills the table, while "zones.tif", an empty list or
                    // null clears it.
                    if (value != null && value.Count > 0 &&
                        Path.GetExtension(value[0].Item1)?.ToLowerInvariant() == ".kmz")
                    {
                        GetSwatZoneStatistics( Statistics, value[0].Item1);
                    }
                    else
                    {
                        ViewModelBase_Manager.ClearBindingList(Statistics);
                    }
                    // The flag follows the row count, so a KMZ without swat statistics leaves it
                    // false.
                    IsStatisticsAvailable = Statistics.Count > 0;
                });
                
                _layers = value;
                RaisePropertyChanged();
            }
        }

        public FieldViewer3DScene FieldScene
        {
            get => _fieldScene;
            set
            {
                _fieldScene = value;
                RaisePropertyChanged();
            }
        }


        public FieldFileSelector_ViewModel OverlaySelectorViewModel
        {
            get => _overlaySelectorViewModel;
            private set
            {
                _overlaySelectorViewModel = value;
                RaisePropertyChanged();
            }
        }
        
        /// <summary>
        /// The value must be non-null because its Path is read to derive the file name.
        /// </summary>
        public CRElevationGrid ElevationGrid
        {
            get => _elevationGrid;
            set
            {
                _elevationGrid = value;
                // A path such as "C:\data\field.grd" yields "field.grd".
                ElevationGridFileName = Path.GetFileName(_elevationGrid.Path);
                RaisePropertyChanged();
            }
        }

        private string ElevationGridFileName
        {
            get => _elevationGridFileName;
            set
            {
                _elevationGridFileName = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// RefreshLayers swaps in a new empty instance each time rather than clearing the old one.
        /// </summary>
        public ConcurrentDictionary<string, Layer> LayerCache
        {
            get => _layerCache;
            set
            {
                _layerCache = value;
                RaisePropertyChanged();
            }
        }

        private ClientDeviceUser ClientDeviceUser { get; }

        /// <summary>
        /// Setting an image opens the diagnostics image tab with the image's own Latitude and
        /// Longitude, in degrees. Assigning null clears ImageViewModel and opens
        /// nothing. SetImage is not awaited, so its failures do not reach this setter.
        /// </summary>
        public CRGIS_Image ActiveImage
        {
            get => _activeImage;
            set
            {
                _activeImage = value;
                RaisePropertyChanged();

                if (_activeImage is null)
                {
                    ImageViewModel = null;
                    return;
                }

                // Converted to the image subtype because the tab needs the ID, bucket, path, size
                // and swat zone fields.
                var activeImage = _activeImage as ElnoRexImageBase;
                // The close button is hidden on the image view model before the tab window is
                // shown with it.
                _elnoRexDiagnosticsImageViewModel.ShowTabCloseButton = false;
                // Opens or reuses the "elnoreximage" tabbed window at 800 by 600 with a resize
                // grip.
                App.DisplayWPFTabbedWindow(false, "elnoreximage", ResizeMode.CanResizeWithGrip,
                    _elnoRexDiagnosticsImageViewModel, 800, 600);

                // Reads _selectedFarm and _selectedField, so both must be set before an image is
                // activated.
                _elnoRexDiagnosticsImageViewModel.SetImage(App, ClientDeviceUser, _selectedFarm.FarmID, _selectedField.FieldID, activeImage.ElnoRexImageID, activeImage.Latitude,
                    activeImage.Longitude, activeImage.GPSAccuracy, activeImage.ElnoRexName, activeImage.BucketName, activeImage.ImagePath, activeImage.FileSize.ToString(),
                    activeImage.SwatZone).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Each refresh assigns a new LayerSet instead of changing the existing one, so the binding
        /// sees a new instance.
        /// </summary>
        public LayerSet FieldLayers
        {
            get => _fieldLayers;
            set
            {
                _fieldLayers = value;
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Raises no change. The current scene is handed to the 3D viewer only when both exist at
        /// assignment; a FieldScene set later is not pushed to it.
        /// </summary>
        public FieldViewer3DViewModel SceneFieldViewer3DViewModel
        {
            get => _sceneFieldViewer3DViewModel;
            set
            {
                _sceneFieldViewer3DViewModel = value;
                if (value != null && _fieldScene != null)
                {
                    _sceneFieldViewer3DViewModel.FieldViewer3DScene = _fieldScene;
                }
            }
        }

        /// <summary>
        /// Raises only when the model-space coordinate actually changes.
        /// </summary>
        public Vector3 SceneMouseCoordinatesModel
        {
            get => _sceneMouseCoordinatesModel;
            set
            {
                if (_sceneMouseCoordinatesModel != value)
                {
                    _sceneMouseCoordinatesModel = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Raises only when the world-space coordinate actually changes.
        /// </summary>
        public Vector3 SceneMouseCoordinatesWorld
        {
            get => _sceneMouseCoordinatesWorld;
            set
            {
                if (_sceneMouseCoordinatesWorld != value)
                {
                    _sceneMouseCoordinatesWorld = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Besides raising, copies the new X, Y and Z into MousePosition as an SRVectorD3.
        /// </summary>
        public Vector3 SceneMouseCoordinatesWorldUtm
        {
            get => _sceneMouseCoordinatesWorldUtm;
            set
            {
                if (_sceneMouseCoordinatesWorldUtm != value)
                {
                    _sceneMouseCoordinatesWorldUtm = value;
                    MousePosition = new SRVectorD3(value.X, value.Y, value.Z);
                    RaisePropertyChanged();
                }
            }
        }

        public ElnoRexImage_ViewModel ImageViewModel
        {
            get => _imageViewModel;
            set
            {
                _imageViewModel = value;
                RaisePropertyChanged();
            }
        }


        public bool IsExporting
        {
            get => _isExporting;
            set
            {
                _isExporting = value;
                RaisePropertyChanged();
            }
        }

        public bool IsSelectingOverlays
        {
            get => _isSelectingOverlays;
            set
            {
                _isSelectingOverlays = value;
                RaisePropertyChanged();
            }
        }

        public bool IsSelectingAiRerun
        {
            get => _isSelectingAiRerun;
            set
            {
                _isSelectingAiRerun = value;
                RaisePropertyChanged();
            }
        }

        public int ImagesExported
        {
            get => _imagesExported;
            private set
            {
                _imagesExported = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// HandleIsSelectedChanged sets this from the size of CurrentImages after each day toggle.
        /// </summary>
        public int ImageExportCount
        {
            get => _imageExportCount;
            private set
            {
                _imageExportCount = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Each read creates a new command; running it only sets the _isCancelled flag.
        /// </summary>
        public ICommand CancelExportCommand =>
            new DelegateCommand(() => { _isCancelled = true; });


        /// <summary>
        /// Built once and cached in the backing field by the ??= assignment.
        /// </summary>
        public ICommand MouseClickedOnSceneCommand =>
            _mouseClickedOnSceneCommand ??= new RelayCommand<Vector3>(async mouseCoordinates =>
            {
                // The clicked scene coordinate is copied as is into an SRVectorD3 and treated as
                // UTM for the hit test.
                var utm = new SRVectorD3{ X = mouseCoordinates.X, Y = mouseCoordinates.Y,  Z = mouseCoordinates.Z };
                // Only images in CurrentImages can be hit; a miss leaves ActiveImage and the
                // highlight unchanged.
                if (ElnoRex3DHelper.TryGetImageAtLocation2(CurrentImages, utm, HotSpotPixelSize, out ElnoRexImageBase selectedImage))
                {
                    // The ActiveImage setter opens the image tab first, then RefreshSelectedPoint
                    // draws the highlight for it.
                    ActiveImage = selectedImage;
                    RefreshSelectedPoint();
                }
            });

        public override Type WPFViewType()
        {
            return typeof(ElnoRexDiagnostics3dView);
        }

        /// <summary>
        /// Ensures the TD folder under the app temp directory exists and records its path before
        /// building the grid for the given UTM zone and hemisphere.
        /// </summary>
        private CRElevationGrid GetElevationGrid(string elevationGridPath, int farmUtmZone,
            bool farmIsNorthernHemisphere)
        {
            var tempDataFolder = _crIO.Path.Combine(_tempDirectoryPaths.TempDirectory, new FilePathApp("TD"));
            if (!_crIO.Directory.Exists(tempDataFolder))
                _crIO.Directory.CreateDirectory(tempDataFolder);
            _tempDirectory = tempDataFolder.ToString();
            return new CRElevationGrid(elevationGridPath, farmUtmZone, farmIsNorthernHemisphere);
        }

        /// <summary>
        /// An empty or whitespace path gives null. Otherwise the farm's UTM zone number is used,
        /// and the hemisphere counts as northern only when GetUTMZoneNS returns "N".
        /// </summary>
        private async Task<CRElevationGrid> LoadElevation()
        {
            _elevationGridPath = await GetElevationGridPath();
            return string.IsNullOrWhiteSpace(_elevationGridPath)
                ? null
                : (GetElevationGrid(_elevationGridPath, Farm_Manager.GetUTMZoneNumber(_selectedFarm),
                    Farm_Manager.GetUTMZoneNS(_selectedFarm) == "N"));
        }

        /// <summary>
        /// Wraps the grid's file path in a GrdFile, passing true as the second argument.
        /// </summary>
        private static GrdFile CreateGrdFromElevation(CRElevationGrid eg)
        {
            return new GrdFile(eg.Path, true);
        }

        /// <summary>
        /// Reads _elevationGrid, so LoadElevation must have produced a grid first; the scene copies
        /// the grid's UTM zone and hemisphere.
        /// </summary>
        private void SetFieldScene()
        {
            var grdFile = CreateGrdFromElevation(_elevationGrid);
             
            FieldScene = new FieldViewer3DScene
            {
                FarmUtmZone = _elevationGrid.FarmUtmZone, FarmIsNorthernHemisphere = _elevationGrid.FarmIsNorthernHemisphere,
                ElevationGrid = grdFile
            };
        }

        /// <summary>
        /// Returns false and leaves Layers unchanged when the repository gives no path or the file
        /// is missing. On success the KMZ is read into _swatMap, and LoadSwatMap makes it the only
        /// entry in Layers.
        /// </summary>
        private async Task<bool> LoadSwatMapLayer()
        {
            _swatMapPath = await _elnoRexHelperRepository.GetSwatMapPath(_selectedField, _selectedFarm.FarmID, ClientDeviceUser);
            bool b = false;
            if ((string.IsNullOrWhiteSpace(_swatMapPath) || !File.Exists(_swatMapPath)))
            {
                return b;
            }
            
            _swatMap = GeoSKBitmap.CreateFromKMZ(_swatMapPath);
            LoadSwatMap();
            return true;
        }

        /// <summary>
        /// Makes the day list behave like a single choice: every other day is deselected and the
        /// zone list cleared on the UI thread, the AI models are reloaded, and then the map is
        /// redrawn for this day.
        /// </summary>
        private async Task HandleIsSelectedChanged(ElnoRexOperationDayViewModel viewModel)
        {
            RunOnUIThread(() =>
            {
                SwatZones.Clear();
                ElnoRexOperationDays.Where(x=> x != viewModel).ToList().ForEach(x => x.IsSelected = false);
            });
            await LoadCropAiModels();

            // Set even when the day is being deselected.
            CurrentOperationDay = viewModel.OperationDay;
            
            if (viewModel.IsSelected)
            {
                // Must run before LoadSwatZones, because DisplayImagePoints inside it rebuilds
                // CurrentImages, which LoadSwatZones reads to build the zone list.
                RefreshLayers(true);
                await LoadSwatZones(); 
            }
            else
            {
                // Redraws only the base layer; CurrentImages keeps its previous contents, so the
                // export count below still reflects the last drawn filter.
                RefreshLayers();
            }
            ImageExportCount = CurrentImages.Count;
        }

        /// <summary>
        /// Neither argument is used; the redraw passes initialLoad false so the selected zones
        /// filter the current day's images.
        /// </summary>
        public void HandleZoneIsSelectedChanged(ElnoRexSwatzoneViewModel viewModel, bool isSelected)
        {
            RefreshLayers(true, false);
        }

        /// <summary>
        /// Entry point: the farm and field are stored before LoadData reads them. Each incoming day
        /// is deselected and appended on the UI thread, so days from an earlier call remain in the
        /// list.
        /// </summary>
        public async Task LoadViewModel(Farm_Desktop farm, Field field, DBInfo dbInfo, List<ElnoRexOperationDayViewModel> operationDayViewModels)
        {
            SelectedFarm = farm;
            SelectedField = field;
            _dbinfo = dbInfo;
            Crop = new Crop(_dbinfo);
            operationDayViewModels.ToList().ForEach(operationDay =>
            {
                operationDay.IsSelected = false;
            });
            RunOnUIThread(() =>

            {
                ElnoRexOperationDays.AddRange(operationDayViewModels);
            });

            await LoadData();
        }

        /// <summary>
        /// LoadData returns early, with loading switched off, when there is no field, the farm ID
        /// is empty or there is no user.
        /// </summary>
        private async Task LoadData()
        {
            IsLoading = true;
            if (_selectedField is null || _selectedFarm.FarmID == Guid.Empty ||
                ClientDeviceUser is null)
            {
                IsLoading = false;
                return;
            }

            FieldLayers = new LayerSet();
            ViewportSettings = new ViewportSettings();
                // The order matters: the scene needs the elevation grid, RefreshLayers needs the
                // swat-map path and the base layer, and points must be in AllImages before a day
                // can be drawn.
                try
                {
                    ElevationGrid = await LoadElevation();
                    SetFieldScene();
                    var mapLoaded = await LoadSwatMapLayer();
                    AllImages = await LoadPoints();
                    await LoadView();
                    // Draws the base layer without points; images appear only once an operation
                    // day is selected.
                    RefreshLayers();
                    // IsMapLoaded is set only on the success path.
                    IsMapLoaded = true;
                    ToggleLoadingState(true);
                }
                catch (Exception e)
                {
                    // Any failure in the sequence is logged, and the loading state still ends so
                    // the view is not left showing the loading state.
                    _logger?.LogError(e.ToString());
                    ToggleLoadingState(true);
                }
        }

        public bool IsMapLoaded
        {
            get => _isMapLoaded;
            set
            {
                _isMapLoaded = value;
                RaisePropertyChanged();
            }
        }
        
        /// <summary>
        /// Builds a new overlay selector on every load and subscribes to its FocusChanged; nothing
        /// in the method is awaited, so it completes synchronously.
        /// </summary>
        private async Task LoadView()
        {
            OverlaySelectorViewModel =
                new FieldFileSelector_ViewModel(App, ClientDeviceUser, TDExtensionHelper.GetSupportedFileTypes(), false,
                    _selectedFarm, _selectedField, false, false, false);
            OverlaySelectorViewModel.FocusChanged += OverlaySelection_FocusChanged;
            HeaderText = $"SWAT CAM Images Debug - {_selectedField.FieldName}";
        }

        /// <summary>
        /// Setting ActiveImage to null also clears ImageViewModel, and the overlay picker is closed
        /// before the reload.
        /// </summary>
        private async Task OnFieldSelectionChanged()
        {
            ToggleLoadingState(false);
            //unsubscribe from the OnFocusChanged to avoid duplicate layers being added to the set
            if (OverlaySelectorViewModel != null)
                OverlaySelectorViewModel.FocusChanged -= OverlaySelection_FocusChanged;
            _swatMap = null;
            ActiveImage = null;
            IsSelectingOverlays = false;
            // LoadData ends the loading state itself; the toggle afterwards repeats it.
            await LoadData();
            ToggleLoadingState(true);
        }

        /// <summary>
        /// Copies the five stored style fields into a new ViewportSettings.
        /// </summary>
        private ViewportSettings CreateViewportSettings()
        {
            return new ViewportSettings
            {
                BackgroundColor = _backgroundColor,
                SmoothingLevel = _smoothingLevel,
                ShowSidesModel = _showSidesModel,
                TextSize = _textSize,
                TextStyle = _textStyle
            };
        }

        /// <summary>
        /// Keeps IsLoading and IsLoaded as opposites of each other.
        /// </summary>
        private void ToggleLoadingState(bool done)
        {
            IsLoading = !done;
            IsLoaded = done;
        }

        /// <summary>
        /// Appends each type returned by the server to ElnoRexDetectionTypes without clearing it
        /// first.
        /// </summary>
        private async Task GetDetectionTypes()
        {
            var detections = await _elnoRexServerRequestRepository.GetElnoRexDetectionTypes();
            foreach (var detectionType in detections)
            {
                ElnoRexDetectionTypes.Add(detectionType);
            }
        }

        /// <summary>
        /// Active models only, ordered by model type and then by path, each wrapped unselected. A
        /// model whose detection type ID is not in the loaded types gets default IsCrop and name
        /// values, which RerunAiCommand does not count as crop.
        /// </summary>
        private async Task LoadCropAiModels()
        {
            RunOnUIThread(() => { AiModelList.Clear(); });

            await GetDetectionTypes();

            var cropAiModels = await _elnoRexAiModelsServerRequest.GetElnoRexAiModels();

            foreach (ElnoRexAiModel model in cropAiModels.Where(a => a.Active)
                         .OrderBy(x => x.AiModelType)
                         .ThenBy(x => x.ModelPath)
                         .ToList())
            {
                AiModelList.Add(new ElnoRexAiModelViewModelBase(_elnoRexAiModelsServerRequest, this)
                {
                    ModelPath = model.ModelPath, DisplayPath = model.ModelPath,
                               ElnoRexDetectionTypeId = model.ElnoRexDetectionTypeId,
                    IsCrop = ElnoRexDetectionTypes
                        .Where(a => a.ElnoRexDetectionTypeId == model.ElnoRexDetectionTypeId)
                        .Select(a => a.IsCrop).FirstOrDefault(),
                    DetectionTypeName = ElnoRexDetectionTypes
                        .Where(a => a.ElnoRexDetectionTypeId == model.ElnoRexDetectionTypeId)
                        .Select(a => a.DetectionTypeName)
                        .FirstOrDefault(),
                    IsSelected = false, AiModelType = model.AiModelType
                                
                });
            }
        }

        /// <summary>
        /// A trailing digit run is parsed and incremented, so "Plot7" gives "Plot8" and "Plot09"
        /// gives "Plot10"; a digit run beyond int range makes int.Parse throw.
        /// </summary>
        private string AppendNumber(string valueStr)
        {
            string prefix = "";
            int number = 0;
            Regex regex = new Regex(@"(\d+)$");
            Match match = regex.Match(valueStr);
            if (match.Success)
            {
                number = int.Parse(match.Value);
                prefix = valueStr.Substring(0, match.Index);
                number += 1;
            }
            else
            {
                int numberLength =  number.ToString().Length;
                prefix = valueStr.Substring(0, valueStr.Length - numberLength);
            }

            return prefix + number.ToString();
        }
        
         /// <summary>
         /// "12" gives 12; "A", "" or null give null.
         /// </summary>
         private int? TryParseNullableInt(string value)
        {
            return int.TryParse(value, out int result) ? result : null;
        }

        /// <summary>
        /// Zones are ordered numerically, with non-numeric ones placed last through int.MaxValue in
        /// first-seen order, so "10", "2", "X", "1" becomes "1", "2", "10", "X" instead of string
        /// order. Nothing is awaited.
        /// </summary>
        private async Task LoadSwatZones()
        {
            var swatZones = CurrentImages.Select(x=> x.SwatZone).Distinct()
                    .Select(x => new { Original = x, Parsed = TryParseNullableInt(x) }).OrderBy(x => x.Parsed ?? int.MaxValue)
                    .Select(x => x.Original).ToList();
            
            RunOnUIThread(() =>
            {
                ViewModelBase_Manager.ClearBindingList(SwatZones);
                foreach (var zone in swatZones)
                {
                    var count =CurrentImages.Count(item => item.SwatZone == zone);
                    // Every zone starts selected and carries the number of current images in that
                    // zone.
                    SwatZones.Add(new ElnoRexSwatzoneViewModel(zone, true, count, this));
                }
            });
        }

        /// <summary>
        /// Only the first selected file becomes the overlay; the Layers setter recomputes the
        /// statistics before the redraw. An empty selection returns without touching the loading
        /// state.
        /// </summary>
        private void OverlaySelection_FocusChanged(object sender, EventArgs e)
        {
            // The event arguments are assumed to be FileSelectionEventArgs.
            var files = ((FileSelectionEventArgs)e).SelectedFiles;

            if (files.Count <= 0) return;
            ToggleLoadingState(false);
            var newList = new List<(string, uint)>
                        {
                            files[0]
                        };
                        Layers = newList;

            //load selected file into layerset
            RefreshLayers();
            ToggleLoadingState(true);
        }


        private async Task<FileSyncTopicDesktop> GetGkFieldTopic()
        {
            return await FieldManager.GKFieldTopic(_selectedField, _selectedFarm, ClientDeviceUser);
        }

        /// <summary>
        /// Empty when no topic exists or the topic is not folder owner; otherwise the "MobileApp"
        /// elevation path is tried before "MapsData".
        /// </summary>
        private async Task<string> GetElevationGridPath()
        {
            var elevationGridPath = string.Empty;
            var topic = await GetGkFieldTopic();
            if (topic == null || !topic.FolderPathOwner)
                return elevationGridPath;
            elevationGridPath = _elnoRexHelperRepository.GetElevationPath(topic, "MobileApp");
            if (string.IsNullOrWhiteSpace(elevationGridPath))
            {
                elevationGridPath = _elnoRexHelperRepository.GetElevationPath(topic, "MapsData");
            }
            return elevationGridPath;
        }

        /// <summary>
        /// Gives one entry with draw order 100 when the swat-map file exists, else an empty list,
        /// which the Layers setter treats as clearing the statistics.
        /// </summary>
        private List<(string, uint)> GetLayersFromSwatMap()
        {
            var layers = new List<(string, uint)>();

            if (!string.IsNullOrWhiteSpace(_swatMapPath) && File.Exists(_swatMapPath))
                layers.Add((_swatMapPath, 100));

            return layers;
        }

        private void LoadSwatMap()
        {
            Layers = GetLayersFromSwatMap();
        }

        /// <summary>
        /// One request covers every listed day. A missing or failed result shows a warning and
        /// returns null instead of a list.
        /// </summary>
        private async Task<List<ElnoRexImageBase>> LoadPoints()
        {
            List<DateTime> operationDays = ElnoRexOperationDays.ToList().Select(day => day.OperationDay).ToList();
            var result = await _elnoRexServerRequestRepository.GetElnoRexImagesForDates(operationDays, _selectedField.FieldID, _selectedFarm.FarmID, true);
            var elnoRexImages = new List<ElnoRexImageBase>();

            if (result is null || (!result.Success))
            {
                MessageBox.Show("Cannot load points. " + "Please " + "re-try later.", "SWAT CAM", MessageBoxButton.OK,
                    MessageBoxImage.Warning);
                return null;
            }

            // UTM converter, zone and override flag are resolved once for the whole batch from the
            // farm and the result.
            var d = ElnoRexUtmHelper.GetUtmDetails(_selectedFarm, result);
            (LatLngUTMConverter utmConverter, int utmZoneNumber, bool isUtmZoneOverride) = d;

            // Images are converted one by one, keeping the server's order.
            foreach (ServerSync_ElnoRex_Image_Result_V1 elnoRexImage in result.ElnoRexImages)
            {
                ElnoRexImageBase image = await CreateImageFromImageResult(elnoRexImage, utmConverter, utmZoneNumber, isUtmZoneOverride);
                elnoRexImages.Add(image);
            }
            return elnoRexImages;
        }

        /// <summary>
        /// Zone 0 is passed to the converter unless the batch reported a zone override. Northing
        /// goes to LatitudeUtm and Easting to LongitudeUtm, and OperationDay is the date part of
        /// LocalTimeTicks.
        /// </summary>
        private async Task<ElnoRexImageBase> CreateImageFromImageResult(ServerSync_ElnoRex_Image_Result_V1 elnoRexImage, LatLngUTMConverter utmConverter, int utmZoneNumber, bool isUtmZoneOverride)
        {
            int zoneNumber = 0;
            if (isUtmZoneOverride)
            {
                zoneNumber = utmZoneNumber;
            }

            var utm = utmConverter.convertLatLngToUtm(elnoRexImage.Latitude, elnoRexImage.Longitude, zoneNumber);
            
            var image = new ElnoRexImageBase
            {
                LatitudeUtm = utm.Northing,
                LongitudeUtm = utm.Easting,
                Longitude = elnoRexImage.Longitude,
                Latitude = elnoRexImage.Latitude,
                GPSAccuracy = elnoRexImage.GPSAccuracy,
                ElnoRexImageID = elnoRexImage.ElnoRexImageID,
                LocationTaken = elnoRexImage.Latitude + ", " + elnoRexImage.Longitude,
                BucketName = elnoRexImage.BucketName,
                ImagePath = elnoRexImage.ImagePath,
                ElnoRexName = elnoRexImage.ElnoRexName,
                SwatZone = elnoRexImage.SwatZone,
                FileSize = elnoRexImage.FileSize,
                LocalTimeTicks = elnoRexImage.LocalTimeTicks,
                CropGroup = elnoRexImage.CropGroup,
                Crop = elnoRexImage.Crop,
                DisplayImage = DisplayImage,
                ImageSpacing = elnoRexImage.ImageSpacing,
                OperationDay = new DateTime(elnoRexImage.LocalTimeTicks).Date,
            };

            // A spacing of 0 is replaced with ElnoRexMapGeneration.StandardImageSpacingInFeet.
            if (image.ImageSpacing == 0)
            {
                image.ImageSpacing = ElnoRexMapGeneration.StandardImageSpacingInFeet;
            }
            return image;
        }

        /// <summary>
        /// Stored on each image as its display callback; waits synchronously on the navigator's
        /// task, so the tab has been opened when the call returns.
        /// </summary>
        private void DisplayImage(CRGIS_Image  image)
        {
            var elnoRexImage = (ElnoRexImageBase)image;
            _elnoRexImageTabNavigator.DisplayElnoRexImage(TabbedView, _selectedFarm.FarmID, _selectedField.FieldID, elnoRexImage.ElnoRexImageID,
                elnoRexImage.Latitude, elnoRexImage.Longitude, elnoRexImage.GPSAccuracy, 
                elnoRexImage.ElnoRexName, elnoRexImage.BucketName,
                elnoRexImage.ImagePath, elnoRexImage.FileSize.ToString(), elnoRexImage.SwatZone, true).GetAwaiter().GetResult();
        }
        
        /// <summary>
        /// The statistics list is cleared first, so a KMZ without swat statistics leaves it empty.
        /// Only the first statistic's overlay file name sets the header and the format: N0 when it
        /// contains "plantspera" in any case, else N1.
        /// </summary>
        private void GetSwatZoneStatistics(BindingList<ElnoRexZoneStatisticsViewModel> swatZoneStatistics, string kmzPath)
        {
            CRKmz kmz = _elnoRexHelperRepository.CreateKmzFromPath(kmzPath);

            ViewModelBase_Manager.ClearBindingList(swatZoneStatistics);

            if (kmz.GroundOverlaySWATStatistics is null || !kmz.GroundOverlaySWATStatistics.Any())
                return;
            var overlayFileName = kmz.GroundOverlaySWATStatistics.First().OverlayFileName;

            var roundingFormat = "N1";
            if (overlayFileName.Contains("plantspera", StringComparison.InvariantCultureIgnoreCase))
                roundingFormat = "N0";
            
            RunOnUIThread(()=> DataHeader = ZoneStatisticsHelper.GetOverlayDataTitle(overlayFileName));
            
            // Zone 0 is excluded here and zones are listed in ascending order; the last column is
            // standard deviation divided by average, so an average of 20 and a deviation of 5 give
            // "0.25".
            foreach (var zoneStat in kmz.GroundOverlaySWATStatistics.Where(x=>x.Zone!=0).OrderBy(x=>x.Zone))
            {
                swatZoneStatistics.Add(new ElnoRexZoneStatisticsViewModel(
                    zoneStat.Zone.ToString(),
                    zoneStat.ImageCount.ToString(),
                    zoneStat.Average.ToString(roundingFormat),
                    (zoneStat.StandardDeviation / zoneStat.Average).ToString(@"N2")));
            }

            // Find returns null when there is no zone-0 entry, so the "All" row is added only when
            // that entry is present.
            var allZoneStat = kmz.GroundOverlaySWATStatistics.Find(x => x.Zone == 0);
            if (allZoneStat is null)
                return;
            swatZoneStatistics.Add(new ElnoRexZoneStatisticsViewModel(
                "All",
                allZoneStat.ImageCount.ToString(),
                allZoneStat.Average.ToString(roundingFormat),
                (allZoneStat.StandardDeviation / allZoneStat.Average).ToString(@"N2")));
        }

        /// <summary>
        /// Rebuilds the whole layer set. The base layer is redrawn from its file each time, so
        /// points from earlier refreshes do not accumulate.
        /// </summary>
        private void RefreshLayers(bool displayPoints = false, bool initialLoad = true)
        {
            //get the new file and set it as the first layer
            var defaultLayer = new Layer(Layers.FirstOrDefault().Item1 ?? _swatMapPath, 100, SKColors.Black,
                double.MinValue, double.MaxValue, double.MaxValue, double.MinValue);

            //add it to a new layerset
            var newSet = new LayerSet();
            LayerCache = new ConcurrentDictionary<string, Layer>();
            var layers = new List<Layer> { defaultLayer };

            // Points are painted into the base layer's bitmap, not added as a separate layer.
            if (displayPoints)
                DisplayImagePoints(layers, initialLoad);

            newSet.SetLayers(layers, Farm_Manager.GetUTMZoneNumber(_selectedFarm),
                Farm_Manager.GetUTMZoneNS(_selectedFarm) == "N");

            // The new set is published on the UI thread because FieldLayers is bound to the view.
            RunOnUIThread(() => { FieldLayers = newSet; });
        }

        /// <summary>
        /// Does nothing without an active image. The highlight is a one-image UTM layer kept at
        /// index 1, replacing an earlier highlight or being appended when only the base layer
        /// exists.
        /// </summary>
        private void RefreshSelectedPoint()
        {
            if (ActiveImage is null)
                return;
            var layers = FieldLayers.Layers;

            // Height and color are set on the image object itself, which the highlight layer
            // reuses.
            ActiveImage.Height = 2.0f;
            ActiveImage.Color = SKColors.Cyan;
            
            var newLayer = new Layer(new List<CRGIS_Image>() { ActiveImage});
            newLayer.IsUTM = true;

            if (layers.Count > 1)
                layers[1] = newLayer;
            else
                layers.Add(newLayer);

            var newSet = new LayerSet();
            // The existing layer list is changed in place, then wrapped in a new LayerSet so the
            // binding notices the change.
            newSet.SetLayers(FieldLayers.Layers, Farm_Manager.GetUTMZoneNumber(_selectedFarm),
                Farm_Manager.GetUTMZoneNS(_selectedFarm) == "N");

            FieldLayers = newSet;
        }


        /// <summary>
        /// Each read creates a new command that runs HandleIsSelectedChanged.
        /// </summary>
        public RelayCommand<ElnoRexOperationDayViewModel> IsSelectedChangedCommand
        {
            get { return new RelayCommand<ElnoRexOperationDayViewModel>(HandleIsSelectedChanged); }
        }
        
        public ICommand RerunAiCommand => new DelegateCommand(async () =>
        {
            // CurrentImages reflects the selected day and zones, so an empty filter stops here
            // with a message.
            if(CurrentImages is null || CurrentImages.Count <= 0)
            {
                MessageBox.Show("Please change your filter to select images to process.", "SWAT CAM", MessageBoxButton.OK,
                                        MessageBoxImage.Information);
                 return;
            }
            var selectedModels = AiModelList.Where(x=>x.IsSelected).ToList();
            if (selectedModels.Count > 0)
            {
                var elnoRexImageIds = new List<Guid>();
                foreach (ElnoRexImageBase image in CurrentImages)
                {
                    elnoRexImageIds.Add(image.ElnoRexImageID);
                }

                var models = new List<ServerSync_ElnoRex_AIModel_Request_V1>();
                var cropModelCount = 0;
                foreach (ElnoRexAiModelViewModelBase selectedModel in selectedModels)
                {
                    // The comparison with true means a missing IsCrop value does not count.
                    if (selectedModel.IsCrop == true)
                        cropModelCount++;
                    models.Add(new ServerSync_ElnoRex_AIModel_Request_V1
                    {
                        Key = selectedModel.ModelPath,
                        DetectionType = selectedModel.DetectionTypeName
                    });
                }
                // At least one selected model must have a crop detection type; otherwise nothing
                // is sent.
                if (cropModelCount == 0)
                {
                    MessageBox.Show("At least one model must have a detection type that has Crop Type checked", "SWAT CAM", MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    return;
                }

                // Every current image ID is sent with each selected model's path as Key and its
                // detection type name.
                ProcessElnoRexImagesResultDTO result =
                    await _elnoRexHelperRepository.ProcessElnoRexImages(elnoRexImageIds, models);
                if (result is not null && result.Success)
                {
                    MessageBox.Show("Processing is scheduled. Results should be available within 24 hours.",
                        "SWAT CAM", MessageBoxButton.OK,
                        MessageBoxImage.Information);
                }
                else
                {
                    MessageBox.Show("Unable to schedule processing. Please re-try later.",
                                            "SWAT CAM", MessageBoxButton.OK,
                                            MessageBoxImage.Warning);
                }
            }
            else
            {
                MessageBox.Show("Please select one or more models.",
                    "SWAT CAM", MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }
        });

        /// <summary>
        /// Set only by DisplayImagePoints; stays null until a day has been drawn with points.
        /// </summary>
        public List<ElnoRexImageBase> CurrentImages { get; set; }

        /// <summary>
        /// With initialLoad true, CurrentImages is every image of the current day. With false it is
        /// further limited to the selected zones: if a day has images in zones "1", "2" and "3" and
        /// "2" is unticked, only zones 1 and 3 remain.
        /// </summary>
        private void DisplayImagePoints(List<Layer> layers, bool initialLoad = true)
        {
            if (initialLoad)
            {
                CurrentImages = AllImages.Where(x => x.OperationDay.Date == CurrentOperationDay.Date).ToList();
            }
            else
            {
                var activeZones = SwatZones.Where(x => x.IsSelected)
                    .Select(x => x.SwatZone).ToList();
                var allImagesForDate = AllImages.Where(x=>x.OperationDay.Date == CurrentOperationDay.Date).ToList();
                var currentImages = allImagesForDate
                    .Where(image => activeZones.Contains(image.SwatZone)).ToList();
                CurrentImages = currentImages;
            }
            // An empty selection returns without drawing, leaving the base layer untouched.
            if (CurrentImages.Count <= 0)
                return;


            if (layers.Count <= 0)
            {
                return;
            }

            var layer = layers[0]; 

            double hotSpotPixelSize = 2.0;

            // Reads ElevationGrid for the zone and hemisphere, passes ActiveImage for
            // highlighting, and hands a local size of 2.0 by reference, which the helper may
            // change.
            ElnoRex3DHelper.DrawElnoRexImageLocations3(layer.Bitmap, layer, CurrentImages, ActiveImage,
                ElevationGrid.FarmUtmZone, ElevationGrid.FarmIsNorthernHemisphere, ref hotSpotPixelSize);
            // The texture is rebuilt from the painted bitmap so the 3D view shows the new points.
            layer.TextureImage = new ImageBuffer(layer.Bitmap);
        }

        /// <summary>
        /// As an async void method it returns to its caller at the first await; base.Dispose runs
        /// only after the 3D viewer has been disposed on the UI thread.
        /// </summary>
        public override async void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(ElnoRexList);
            ViewModelBase_Manager.ClearObservableCollection(FieldList);
            ViewModelBase_Manager.ClearList(_disposables);
            if (SceneFieldViewer3DViewModel != null)
            {
                await RunOnUIThreadAsync(async () =>
                {
                    await SceneFieldViewer3DViewModel.DisposeAsync();
                });
            }
            
            base.Dispose();
        }
    }
}
