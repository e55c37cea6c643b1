/*
 * Drives a 3D field-map screen: once a farm and field are picked, it fetches the field's operation
 * dates, images, elevation grid and map overlays, then binds them as layers, zone statistics,
 * detection groups and AI model choices. Setup must run first, because it resolves the
 * repositories and database info that later steps use. Farm selection fills the field list, field
 * selection runs the full LoadViewModelData, and a later date change runs the lighter
 * OnOperationDateChanged. _startDate and _endDate, taken from the current operation date, bound
 * the server queries for maps, images and processing results. AllImages feeds dot drawing, click
 * hit-testing, export, map-point grouping and AI reruns. Much background work hands property
 * writes back through RunOnUIThread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Blazor3D.Maths;
using DalbeZo.Helper;
using DalbeZo.Views.CRUrho3D;
using DalbeZo.Views.ElnoRexImage;
using DalbeZo.Views.ElnoRex.ElnoRexImagesBlazor3DMap;
using DalbeZo.Views.ElnoRex.UserElnoRexs;
using DalbeZo.Views.FarmAndFieldPicker;
using DalbeZo.Views.FieldFileSelector;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.GIS.ElnoRex;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Helper.FileSync;
using CropRecordsPCL.Helper.ElnoRex;
using CropRecordsPCL.Models.Farm;
using CropRecordsPCL.Models.Farm.Farm;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.Sync;
using CropRecordsPCL.ElnoRex;
using CropRecordsPCL.TD;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.ServerConnection.FileSync;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsWPF;
using DynamicData;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using Microsoft.WindowsAPICodePack.Dialogs;
using Newtonsoft.Json;
using Microsoft.Extensions.Logging;
using SkiaSharp;
using JalmeDor.Core.Blazor.ValueObjects;
using JalmeDor.Core.Blazor.ViewModels;

namespace DalbeZo.Views.ElnoRexImagesBlazor3DMap;

/// <summary>
/// Holds one screen's selection state (farm, field, operation date) together with everything loaded
/// for it. Loads start from property setters as well as from awaited calls, so several tasks can
/// touch the same fields; the IsLoading flag is what keeps a date change from starting a second
/// reload while a field load is running.
/// </summary>
[SRDITransient]
public class ElnoRexImagesBlazor3DMapViewModel : ViewModelBase
{
    #region class-level variables

    /// <summary>
    /// Services passed in through the constructor stay fixed for the view model's life. By
    /// contrast, the three repositories further down are fetched in Setup from the current user's
    /// service provider.
    /// </summary>
    private readonly ClientDeviceUser _clientDeviceUser;
    private readonly MELLAREXServerConnection _serverConnection;
    private readonly FileSyncUtils _fileSyncUtils;
    private readonly IElnoRexImageServerRequest _elnoRexImageServerRequest;
    private readonly ILogger<ElnoRexImagesBlazor3DMapViewModel> _logger;
    private readonly IServiceProvider _serviceProvider;
    private readonly ICRIO _crio;
    private readonly ITempDirectoryPaths _tempDirectoryPaths;
    private readonly CRHttpWrapper _httpWrapper;

    /// <summary>
    /// Images for the current field and date range. It is null until the first load assigns it and
    /// is replaced on every field or date reload. Dot drawing, click hit-testing, export, map-point
    /// grouping and AI reruns all read it.
    /// </summary>
    public List<ElnoRexImageModel> AllImages;
    
    /// <summary>
    /// Maps each overlay key to where its file can be had. Normalized statistic keys map to the
    /// download URI returned by file sync, while the base-map key maps to the local _swatMapPath.
    /// </summary>
    private Dictionary<string, string> _filePathDictionary = new();
    private KeyValuePair<string, string> _selectedFile;
    
    private DBInfo _dbInfo;
    private string _cropGroup;
    
    /// <summary>
    /// Used both as the dot size handed by ref to the drawing helper and as the hit-test size for
    /// mouse clicks. This keeps the clickable area in step with what is drawn.
    /// </summary>
    private const double HotSpotPixelSize = 6;
    
    /// <summary>
    /// The farm's file-sync folder combined with the field's. An overlay picked in the file
    /// selector is accepted only when its path contains this folder.
    /// </summary>
    private string _fieldFileSyncFolder;
    
    /// <summary>
    /// Emptied in Dispose.
    /// </summary>
    private readonly List<IDisposable> _disposables = [];
    private IElnoRexHelperRepository _elnoRexHelperRepository;
    private IElnoRexServerRequestRepository _elnoRexServerRequestRepository;
    private ICropRepository _cropRepository;
    
    private ElnoRexImageModel _activeImage;
    private string _backgroundColor = "#000000";
    /// <summary>
    /// Shared by image export and the grid generator. Export makes a fresh source whenever the old
    /// one has already been cancelled, so one cancelled export does not block the next.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource = new();
    /// <summary>
    /// Filled as a side effect of GetSelectedYearImageProcessingResultsList. GetMapPointData
    /// returns nothing while its result set is null, and the grid generator only attaches its view
    /// model when this is set.
    /// </summary>
    private ElnorexBaseData _consolidatedData;
    private ElnoRexOperationDate _currentOperationDate;
    private string _dataHeader;
    private DateTime _endDate;
    private LayerSet _fieldLayers;
    private FieldViewer3DScene _fieldScene;
    private int _imagesExported;
    private ElnoRexImage_ViewModel _imageViewModel;
    /// <summary>
    /// Raised by CancelExportCommand and cleared at the start of each export or map-point build.
    /// The parallel export loop turns it into a token cancellation.
    /// </summary>
    private bool _isCancelled;
    private bool _isExporting;
    private bool _isSelectingAiRerun;
    private bool _isSelectingOverlays;
    private bool _isStatisticsAvailable;
    /// <summary>
    /// Overlay layers as path and colour pairs. Only the first entry's path is used, as the base
    /// layer in RefreshLayers and for statistics in the Layers setter.
    /// </summary>
    private List<(string path, uint color)> _layers = [];
    private ICommand _mouseClickedOnSceneCommand;
    /// <summary>
    /// One inner list per operation, each holding the two dates of one server tuple. The earliest
    /// of the two becomes _startDate and the latest becomes _endDate.
    /// </summary>
    private List<List<DateTime>> _operationDatesForField;
    private FieldFileSelector.FieldFileSelector_ViewModel _overlaySelectorViewModel;
    private Vector3 _sceneMouseCoordinatesModel = new();
    private Vector3 _sceneMouseCoordinatesWorld = new();
    private Vector3 _sceneMouseCoordinatesWorldUtm = new();
    private Farm_Desktop _selectedFarmDesktop;
    private Field _selectedFieldDesktop;
    private FieldDto _selectedField;
    private bool _showSidesModel;
    private int _smoothingLevel;
    private DateTime _startDate;
    private string _swatMapPath;
    private int _textSize;
    private CropRecordsPCL.TD.TextStyle _textStyle;
    private ViewportSettings _viewportSettings;
    private FieldViewer3DViewModel _sceneFieldViewer3DViewModel;
    /// <summary>
    /// Starts as the planting of the first loaded image. When the field's crop info lists
    /// plantings, the field load overwrites it with the first of those. LoadCropAiModels uses it to
    /// find the crop.
    /// </summary>
    public Guid SelectedCropPlantingId { get; set; }
    /// <summary>
    /// Day requested through InitializeWithFarmAndField. It picks the matching operation date when
    /// one exists, drives the missing-date error message, and is cleared when LoadViewModelData
    /// finishes, so only the first load honours it.
    /// </summary>
    private DateTime? _wantedDateTime;
    
    public Dictionary<string, string> FilePathDictionary
    {
        get => _filePathDictionary;
        set
        {
            _filePathDictionary = value;
            OnPropertyChanged(nameof(FilePathDictionary));
        }
    }

    /// <summary>
    /// Setting this starts LoadMap at once. LoadMap is async void, so the assignment returns before
    /// any download or layer refresh has finished.
    /// </summary>
    public KeyValuePair<string, string> SelectedFile
    {
        get => _selectedFile;
        set
        {
            _selectedFile = value;
            OnPropertyChanged(nameof(SelectedFile));
            LoadMap(_selectedFile);
        }
    }
    
    public string CropGroup
    {
        get => _cropGroup;
        set
        {
            _cropGroup = value;
            OnPropertyChanged(nameof(CropGroup));
        }
    }

    public UserElnoRexs_MapGeneration_View_ViewModel MapGenerationViewModel { get; set; }
    public SRVectorD3 MousePosition { get; private set; }
    
    /// <summary>
    /// True only when a local farm-and-field record for the selected field exists in the database.
    /// </summary>
    public bool IsFieldSynced => _selectedFieldDesktop is { ExistsInDatabase: true };

    #endregion class-level variables

    public ElnoRexImagesBlazor3DMapViewModel(ClientDeviceUser clientDeviceUser,
        MELLAREXServerConnection serverConnection,
        FileSyncUtils fileSyncUtils,
        IElnoRexImageServerRequest elnoRexImageServerRequest,
        ILogger<ElnoRexImagesBlazor3DMapViewModel> logger,
        IServiceProvider serviceProvider,
        ICRIO crio,
        ITempDirectoryPaths tempDirectoryPaths,
        CRHttpWrapper httpWrapper)
    {
        _clientDeviceUser = clientDeviceUser;
        _serverConnection = serverConnection;
        _fileSyncUtils = fileSyncUtils;
        _elnoRexImageServerRequest = elnoRexImageServerRequest;
        _logger = logger;
        _serviceProvider = serviceProvider;
        _crio = crio;
        _tempDirectoryPaths = tempDirectoryPaths;
        _httpWrapper = httpWrapper;
        // ClientDeviceUser mirrors the injected user. The null check in GetListOfFarms and the
        // repository lookups in Setup go through this property.
        ClientDeviceUser = _clientDeviceUser;
    }

    public ObservableCollection<FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID> FarmList { get; set; } = [];
    public ObservableCollection<string> ErrorMessages { get; set; } = [];

    /// <summary>
    /// Opens the screen on a given farm and field. It writes the backing fields directly rather
    /// than the properties, because those setters would start the change handlers without waiting
    /// for them. The handlers are then awaited in order, since the field list only exists after the
    /// farm handler has run. If the farm or field id is not found, loading stops at that step.
    /// </summary>
    public async Task InitializeWithFarmAndField(Guid farmId, Guid fieldId, DateTime? operationDate)
    {
        _wantedDateTime = operationDate;
        // The farm list has to be fetched before the lookup by id below can match anything.
        await GetListOfFarms();

        _selectedFarm = FarmList.FirstOrDefault(x => x.FarmID == farmId);
        if (_selectedFarm != null)
        {
            _selectedFarmDto = _farms.FirstOrDefault(x => x.FarmID == farmId);
            RaisePropertyChanged(nameof(SelectedFarm));
            await OnFarmSelectionChanged();
            _selectedField = FieldList.FirstOrDefault(x => x.FieldID == fieldId);
            if (_selectedField != null)
            {
                RaisePropertyChanged(nameof(SelectedField));
                await OnFieldSelectionChanged();
            }
        }
    }
    
    /// <summary>
    /// Must run before any selection. The repositories, the viewport settings (built from the saved
    /// display settings loaded first) and the database info taken from the app's navigation state
    /// are all used by the later loads.
    /// </summary>
    public async Task Setup(CropRecordsApp app, bool getFarmsOnSetup = false)
    {
        HeaderText = "SWAT Cam Images";
        _elnoRexHelperRepository = ClientDeviceUser.CurrentUser.ServiceProvider.GetService<IElnoRexHelperRepository>();
        _elnoRexServerRequestRepository = ClientDeviceUser.CurrentUser.ServiceProvider.GetService<IElnoRexServerRequestRepository>();
        _cropRepository = ClientDeviceUser.CurrentUser.ServiceProvider.GetService<ICropRepository>();
        // Loading the settings has to come before CreateViewportSettings, which copies the fields
        // this fills.
        LoadProperties();
        ViewportSettings = CreateViewportSettings();
        App = app;
        _dbInfo = app.NavigationState.dbinfo;
        _layers = [];
        
        if (getFarmsOnSetup)
            await GetListOfFarms();

        // The backing field is written directly, so no change notification is raised here.
        _isMapLoaded = false;
    }

    /// <summary>
    /// Rebuilds the working farm list. It starts with a blank entry carrying Guid.Empty, then adds
    /// the farms the server returns for the user's contact. The list is then appended to the bound
    /// FarmList.
    /// </summary>
    private async Task GetListOfFarms()
    {
        _farmNameAndIdList.Clear();
        _farmNameAndIdList.Add(new FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID("", Guid.Empty));

        if (ClientDeviceUser != null)
        {
            var result = await GetElnoRex3dViewerFarmsForUserRequest.GetElnoRex3dViewerFarmsForUser(
                _serverConnection, ClientDeviceUser.ContactID);

            // A null result makes the comparison false, just as an error flag does, so in either
            // case only the blank entry is added.
            if (result?.Errors == false && result.Farms is { Count: > 0 })
                foreach (var farm in result.Farms)
                {
                    _farmNameAndIdList.Add(new FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID(farm.FarmName, farm.FarmID));
                    _farms.Add(farm);
                }
        }

        FarmList.AddRange(_farmNameAndIdList);
    }
    
    public List<FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID> _farmNameAndIdList = [];
    private FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID _selectedFarm;
    
    /// <summary>
    /// The setter looks up the matching farm DTO, then starts OnFarmSelectionChanged without
    /// waiting. The field list therefore fills in after the setter has returned.
    /// </summary>
    public FarmAndFieldPicker.FarmAndFieldPicker.FarmNameAndID SelectedFarm
    {
        get => _selectedFarm;
        set
        {
            _selectedFarm = value;
            _selectedFarmDto = _farms.FirstOrDefault(x => x.FarmID == _selectedFarm.FarmID);
            RaisePropertyChanged(nameof(SelectedFarm));
            OnFarmSelectionChanged();
        }
    }

    /// <summary>
    /// The setter starts OnFieldSelectionChanged without waiting. Assigning null, as a farm change
    /// does, still runs that handler, which then returns early from LoadViewModelData because no
    /// field is set.
    /// </summary>
    public FieldDto SelectedField
    {
        get => _selectedField;

        set
        {
            _selectedField = value;
            RaisePropertyChanged(nameof(SelectedField));
            OnFieldSelectionChanged();
        }
    }

    public bool IsFieldListPopulated => FieldList is { Count: > 0 };

    private List<FarmDto> _farms = [];
    private FarmDto _selectedFarmDto;
    private string _sourceCropDetectionType;
    /// <summary>
    /// Map points keyed by detection type. After grouping, the crop stages are collapsed into one
    /// "crop" key and weed statistic groups are added under their own keys.
    /// </summary>
    private Dictionary<string, List<ElnoRexMapPoint>> _groupedMapPoints = new();
    
    public bool IsFieldSelected => SelectedField is not null;
    public string CurrentFarm => _selectedFarm?.FarmName ?? "";
    public BindingList<ElnoRexAIModelViewModel> AiModels { get; set; } = [];
    public BindingList<ElnoRexZoneStatisticsViewModel> Statistics { get; set; } = [];

    public ObservableCollection<FieldDto> FieldList { get; set; } = [];

    public ObservableCollection<ElnoRexOperationDate> ElnoRexOperationDates { get; set; } = [];

    private bool _isLoading;
    
    /// <summary>
    /// IsLoaded is always the inverse of IsLoading, and both notifications are raised on every
    /// write, even when the value does not change.
    /// </summary>
    public bool IsLoading
    {
        get => _isLoading;
        set
        {
            _isLoading = value;
            IsLoaded = value == false;
            OnPropertyChanged(nameof(IsLoading));
            OnPropertyChanged(nameof(IsLoaded));
        }
    }

    public bool IsLoaded { get; private set; }
    
    
    private bool _isMapLoaded;
    
    public bool IsMapLoaded
    {
        get => _isMapLoaded;
        set
        {
            _isMapLoaded = value;
            RaisePropertyChanged(nameof(IsMapLoaded));
        }
    }

    public string DataHeader
    {
        get => _dataHeader;
        private set
        {
            _dataHeader = value;
            RaisePropertyChanged(nameof(DataHeader));
        }
    }

    public string SourceCropDetectionType
    {
        get => _sourceCropDetectionType;
        set
        {
            _sourceCropDetectionType = value;
            RaisePropertyChanged(nameof(SourceCropDetectionType));
        }
    }

    public Dictionary<string, List<ElnoRexMapPoint>> GroupedMapPoints
    {
        get => _groupedMapPoints;
        set
        {
            _groupedMapPoints = value;
            RaisePropertyChanged(nameof(GroupedMapPoints));
        }
    }

    /// <summary>
    /// Builds the local farm record, then clears the field, which triggers a field-change pass with
    /// no field. It closes any open map generator and then refills the field list for the new farm.
    /// </summary>
    private async Task OnFarmSelectionChanged()
    {
        _selectedFarmDesktop = new Farm_Desktop(_dbInfo, SelectedFarm.FarmID);
        SelectedField = null;
        CloseMapGenerator();
        OnPropertyChanged(nameof(IsFieldSelected));
        await GetFieldList();
        OnPropertyChanged(nameof(IsFieldListPopulated));
        RaisePropertyChanged(nameof(IsFieldSynced));
    }

    /// <summary>
    /// Does nothing when no farm is selected. Otherwise it clears the bound list and adds every
    /// field the server returns for the farm.
    /// </summary>
    private async Task GetFieldList()
    {
        if (_selectedFarm == null)
            return;

        FieldList.Clear();
        foreach (var field in (await GetFieldsForFarmRequest.GetFieldsForFarm(_serverConnection, _selectedFarm.FarmID)).Fields)
            FieldList.Add(field);
    }

    /// <summary>
    /// Reloads the data for a new operation date while keeping the field's scene and elevation.
    /// Images and map downloads are fetched side by side. Detection points and AI models start only
    /// after AllImages is assigned, because both read it. The overlay list and base map are bound
    /// on the UI thread before those two tasks are awaited, and layers are redrawn last so the dots
    /// use the new images.
    /// </summary>
    private async Task OnOperationDateChanged()
    {
        try
        {
            ActiveImage = null;
            // The previous layer set is disposed, and an empty one is bound in its place while the
            // new data loads.
            FieldLayers?.Dispose();
            FieldLayers = new LayerSet(true);

            var loadImagesTask = LoadElnoRexPoints();
            var mapDownloadsTask = GetMapDownloads();

            await Task.WhenAll(loadImagesTask, mapDownloadsTask);
            
            // The task has already completed, so this await only takes its result.
            AllImages = await loadImagesTask;
            var detectionPointsTask = LoadGroupedDetectionPoints();
            var cropAiTask = LoadCropAiModels();
            
            var filePathDictionaryEntries = await mapDownloadsTask;
            RunOnUIThread(() =>
            {
                CloseMapGenerator();
                FilePathDictionary = filePathDictionaryEntries;
                // _swatMapPath is not reloaded here, so the base map stays the file fetched by the
                // last field load.
                SelectedFile = new KeyValuePair<string, string>("SWAT MAP", _swatMapPath);
            });

            await Task.WhenAll(cropAiTask, detectionPointsTask);
            
            RunOnUIThread(RefreshLayers);
            
        }
        catch (Exception ex)
        {
            IsLoading = false;
            _logger.LogError($"Error in OnOperationDateChanged: {ex}");
        }
        finally
        {
            IsLoading = false;
        }
    }

    /// <summary>
    /// Full load for a newly selected field. It fetches the operation dates first, because
    /// selecting a date sets _startDate and _endDate for every request after it. It then starts the
    /// map, image, crop-info, base-map and elevation requests so they overlap. A missing operation
    /// date or elevation grid ends the load early, and the finally block still refreshes the error
    /// messages and clears the loading flag.
    /// </summary>
    public async Task LoadViewModelData()
    {
        try
        {
            if (SelectedField == null)
                return;

            base.HeaderText = "SWAT Cam Images - " + SelectedField.FieldName;
            RunOnUIThread(() =>
            {
                IsLoading = true;
            });
            
            _fieldFileSyncFolder = Path.Combine(
                _selectedFarmDesktop.FileSyncDirectoryName,
                _selectedFieldDesktop.FileSyncDirectoryName
            );

            _operationDatesForField = await GetOperationDatesForField();
            // The date chosen here reaches the CurrentOperationDate setter, which sets the date
            // range. IsLoading is already true at this point, so that setter does not start its
            // own reload.
            LoadElnoRexOperationDates();

            // With no dates, the method returns with IsMapLoaded still false. The finally block
            // then adds the no-dates message.
            if (ElnoRexOperationDates.Count == 0)
                return;

            var getElnoRexMapTask = GetMapForDateAndField();
            var loadElnoRexPointsTask = LoadElnoRexPoints().ConfigureAwait(false);
            // Crop details are requested for the calendar year of the latest date in the chosen
            // operation.
            var cropInfo = await FarmAdminGetFieldCropDetailsRequestDTO_ServerRequest
                .GetElnorexFieldStatus(_serverConnection, SelectedField.FieldID,
                    _selectedFarm.FarmID, _endDate.Year);

            // The base-map file is downloaded by its lower-cased name for this field. _swatMapPath
            // receives the result once the elevation grid has loaded.
            var swatMapFileName = cropInfo.SwatMapFileName.ToLower();
            var swatMapFileTask = _fileSyncUtils.DownloadFromFileSyncByFileNameAndFieldId(
                swatMapFileName, SelectedField.FieldID).ConfigureAwait(false);

            var elevationGrdFile = await LoadElevation();
            // Without an elevation grid there is no scene to draw on, so the map is left unloaded.
            if (elevationGrdFile == null)
                return;

            _swatMapPath = await swatMapFileTask;
            var elnoRexMap = await getElnoRexMapTask;
            AllImages = await loadElnoRexPointsTask;
            
            var loadGroupedDetectionPointsTask = LoadGroupedDetectionPoints();
            
            var filePathDictionaryEntries = new Dictionary<string, string>();
            // With no map record for the range, the overlay dictionary stays empty. The base map
            // is still selected below.
            if (elnoRexMap != null)
            {
                filePathDictionaryEntries = await GetValidMapFiles(elnoRexMap.Statistics);
            }
            
            // Load crop AI models
            var loadAiModelsTask = LoadCropAiModels();

            await loadGroupedDetectionPointsTask;
            
            // All bound state for the new field is applied in one UI-thread pass: the crop
            // planting, the scene with the farm's UTM zone and hemisphere, the overlays, the base
            // map and the layers. The loading flags are switched last.
            RunOnUIThread(() =>
            {
                if (cropInfo.CropPlantingDetails.Count > 0)
                  SelectedCropPlantingId = cropInfo.CropPlantingDetails.First().CropPlantingID;
                
                SetFieldScene(
                    _selectedFarmDto.UtmZoneNumber(),
                    _selectedFarmDto.InNorthernHemisphere(),
                    elevationGrdFile);
                FilePathDictionary = filePathDictionaryEntries;
                SelectedFile = new KeyValuePair<string, string>("SWAT MAP", _swatMapPath);
                RefreshLayers();
                UpdateSelectedFarmAndField();
                IsLoading = false;
                IsMapLoaded = true;
                
            });
            
            // The file selector is built after the map, from the same local farm and field
            // records.
            RunOnUIThread(LoadFileSelectorView);
            await loadAiModelsTask;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex.ToString());
        }
        finally
        {
            // Clearing the requested day here means later date changes fall back to normal
            // selection and stop producing the missing-date message.
            RunOnUIThread(() =>
            {
                UpdateErrorMessages();
                IsLoading = false;
                _wantedDateTime = null;
            });
        }
    }

    /// <summary>
    /// Rebuilds the warning list from the current state. With no field selected, the list is left
    /// empty. Otherwise it reports a field with no dates, a field with no local database record,
    /// and a requested day that the current operation does not match. For example, when the
    /// requested day matched no operation, the latest operation is used instead, its day differs,
    /// and the message is added.
    /// </summary>
    private void UpdateErrorMessages()
    {
        ErrorMessages.Clear();
        
        if (SelectedField == null)
        {
            RaisePropertyChanged(nameof(ErrorMessages));
            return;
        }

        if (ElnoRexOperationDates.Count == 0)
        {
            ErrorMessages.Add("No operation dates found for this field.");
        }

        if (_selectedFieldDesktop == null || !_selectedFieldDesktop.ExistsInDatabase)
        {
            ErrorMessages.Add("Selected field is not synced. Features may be limited.");
        }

        if (_wantedDateTime != null)
        {     
            if (CurrentOperationDate == null || _wantedDateTime.Value.Date != CurrentOperationDate.Date.Date)
                ErrorMessages.Add(
                    $"Could not find a completed operation for date {_wantedDateTime.Value:yyyy-MM-dd}. Operation may be in progress. Please try again later.");
        }
        
        RaisePropertyChanged(nameof(ErrorMessages));
    }

    /// <summary>
    /// Creates the local field record, or clears it for a null field. It then closes the generator,
    /// marks the view as loading, resets the view state and runs the full field load. The finally
    /// block refreshes the synced and selected flags whether the load succeeded or not.
    /// </summary>
    private async Task OnFieldSelectionChanged()
    {
        _selectedFieldDesktop = null;

        if (SelectedField != null)
            _selectedFieldDesktop = new Field(_dbInfo, SelectedField.FieldID);

        try
        {
            CloseMapGenerator();
            IsLoading = true;

            UnloadView();
            await LoadViewModelData();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex.ToString());
        }
        finally
        {
            RaisePropertyChanged(nameof(IsFieldSynced));
            OnPropertyChanged(nameof(IsFieldSelected));
            IsLoading = false;
        }
    }

    /// <summary>
    /// Replaces the whole scene object. The viewer's view model receives the scene only when that
    /// view model is itself assigned, through its setter.
    /// </summary>
    private void SetFieldScene(int utmZone, bool isNorthernHemisphere, GrdFile elevationGridFile)
    {
        FieldScene = new FieldViewer3DScene
        {
            FarmUtmZone = utmZone,
            FarmIsNorthernHemisphere = isNorthernHemisphere,
            ElevationGrid = elevationGridFile
        };
    }

    /// <summary>
    /// Copies the display fields that LoadProperties filled, so it gives defaults if called before
    /// them.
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
    /// A null value is stored but raises no notification and leaves the old date range in place.
    /// Any other value resets the range and notifies. It then starts OnOperationDateChanged on a
    /// pool thread, but only when no load is in progress and a field is selected, so the date
    /// picked during a field load does not trigger a second fetch.
    /// </summary>
    public ElnoRexOperationDate CurrentOperationDate
    {
        get => _currentOperationDate;
        set
        {
            _currentOperationDate = value;

            if (_currentOperationDate == null)
                return;

            InitializeDateRange();

            RaisePropertyChanged(nameof(CurrentOperationDate));
            
            if (_isLoading || _selectedField == null)
                return;
            
            Task.Run(async () => await OnOperationDateChanged());
        }
    }

    public bool IsStatisticsAvailable
    {
        get => _isStatisticsAvailable;
        set
        {
            _isStatisticsAvailable = value;
            RaisePropertyChanged(nameof(IsStatisticsAvailable));
        }
    }

    /// <summary>
    /// Groups all map points by detection type. It then asks the helper for the best crop stage,
    /// and when one is found that stage's points replace the mid and early stage groups under a
    /// single "crop" key. For example, groups cropmidstage and cropearlystage end up as one crop
    /// group holding the chosen stage's points. Weed statistic points are added last, and a group
    /// with the same key as an existing one replaces it.
    /// </summary>
    private async Task LoadGroupedDetectionPoints()
    {
        var mapPointData = await GetMapPointData();
        // The setter raises its notification once, on this assignment. The key changes below edit
        // the same dictionary in place and raise nothing.
        GroupedMapPoints = mapPointData
            .GroupBy(i => i.DetectionType)
            .ToDictionary(g => g.Key, g => g.ToList());
        
        var (cropDetectionType, selectedCropMapPoints) = ZoneStatisticsHelper.GetBestCropStage(GroupedMapPoints);
        if (selectedCropMapPoints != null)
        {
            SourceCropDetectionType = cropDetectionType;
            GroupedMapPoints["crop"] = selectedCropMapPoints;
            GroupedMapPoints.Remove("cropmidstage");
            GroupedMapPoints.Remove("cropearlystage");
        }

        var weedsPoints = ZoneStatisticsHelper.GenerateWeedsStatistics(GroupedMapPoints);
        if (weedsPoints is null || weedsPoints.Count == 0)
            return;

        foreach (var groupedWeedsMapPoint in weedsPoints
                     .GroupBy(i => i.DetectionType)
                     .ToDictionary(g => g.Key, g => g.ToList()))
            GroupedMapPoints[groupedWeedsMapPoint.Key] = groupedWeedsMapPoint.Value;
    }

    /// <summary>
    /// Turns each date pair into an operation whose date is the later of the two. It then fills the
    /// bound list and selects the last operation, or the one on the requested day when there is
    /// one. Assigning CurrentOperationDate is what sets the date range used by every later request.
    /// </summary>
    private void LoadElnoRexOperationDates()
    {
        List<ElnoRexOperationDate> elnoRexOperationDates = [];

        if (_operationDatesForField != null)
            foreach (var datesForField in _operationDatesForField)
            {
                var dates = datesForField.ToList();
                var operationDate = new ElnoRexOperationDate(datesForField.Max(), dates);
                elnoRexOperationDates.Add(operationDate);
            }

        RunOnUIThread(() =>
        {
            ElnoRexOperationDates.ClearObservableCollection();
            ElnoRexOperationDates.AddRange(elnoRexOperationDates);

            if (ElnoRexOperationDates.Count > 0)
            {
                var lastOperation = ElnoRexOperationDates[^1];
                // FirstOrDefault returns null when no operation falls on the requested day, and
                // the ?? then falls back to the last operation.
                var operationDate = _wantedDateTime == null
                    ? lastOperation
                    : ElnoRexOperationDates.FirstOrDefault(x => x.Date.Date == _wantedDateTime.Value.Date)
                      ?? lastOperation;

                operationDate.IsSelected = true;
                CurrentOperationDate = operationDate;
            }
            else
            {
                CurrentOperationDate = null;
            }
        });
    }
    
    public ViewportSettings ViewportSettings
    {
        get => _viewportSettings;
        set
        {
            _viewportSettings = value;
            RaisePropertyChanged(nameof(ViewportSettings));
        }
    }

    /// <summary>
    /// Recomputes zone statistics before storing the list. When the first path ends in .kmz
    /// (compared in lower case, so .KMZ matches too) the statistics are read from that file; any
    /// other extension, or an empty list, clears them. IsStatisticsAvailable follows the resulting
    /// row count.
    /// </summary>
    public List<(string path, uint color)> Layers
    {
        get => _layers;
        set
        {
            if (value is { Count: > 0 } &&
                Path.GetExtension(value[0].path)?.ToLowerInvariant() == ".kmz")
            {
                GetSwatZoneStatistics(Statistics, value[0].path);
            }
            else
            {
                Statistics.ClearBindingList();
            }

            IsStatisticsAvailable = Statistics.Count > 0;
            _layers = value;

            RaisePropertyChanged(nameof(Layers));
        }
    }

    public FieldViewer3DScene FieldScene
    {
        get => _fieldScene;
        set
        {
            _fieldScene = value;
            RaisePropertyChanged(nameof(FieldScene));
        }
    }

    /// <summary>
    ///     Gets the overlay file navigator view model.
    /// </summary>
    /// <value>The overlay file navigator view model.</value>
    public FieldFileSelector.FieldFileSelector_ViewModel OverlaySelectorViewModel
    {
        // Replaced by LoadFileSelectorView on each field load and disposed by UnloadView and
        // Dispose.
        get => _overlaySelectorViewModel;
        private set
        {
            _overlaySelectorViewModel = value;
            RaisePropertyChanged(nameof(OverlaySelectorViewModel));
        }
    }
    public ClientDeviceUser ClientDeviceUser { get; }
    /// <summary>
    /// A non-null image gets a fresh image view model from the container. It is filled on a pool
    /// thread with the image's location, storage details, zone and the current crop detection type.
    /// The image is copied into a local first, so a later selection cannot change what this call
    /// loads. Null clears the image view model.
    /// </summary>
    public ElnoRexImageModel ActiveImage
    {
        get => _activeImage;
        set
        {
            _activeImage = value;
            RaisePropertyChanged(nameof(ActiveImage));

            if (_activeImage != null)
            {
                var image = ActiveImage;
                Task.Run(async () =>
                {
                    ImageViewModel = _serviceProvider.GetRequiredService<ElnoRexImage_ViewModel>();
                    ImageViewModel.TabbedView = TabbedView;

                    await ImageViewModel.SetImage(
                        App,
                        _selectedFarm.FarmID,
                        SelectedField.FieldID,
                        image.ElnoRexImageId,
                        image.LatitudeUtm,
                        image.LongitudeUtm,
                        image.GpsAccuracy,
                        image.ElnoRexName,
                        image.BucketName,
                        image.ImagePath,
                        image.FileSize.ToString(),
                        image.SwatZone,
                        SourceCropDetectionType
                    ).ConfigureAwait(false);
                });
            }
            else
            {
                ImageViewModel = null;
            }
        }
    }

    public LayerSet FieldLayers
    {
        get => _fieldLayers;
        set
        {
            _fieldLayers = value;
            RaisePropertyChanged(nameof(FieldLayers));
        }
    }

    /// <summary>
    /// Attaches the current scene when a viewer is assigned and a scene already exists. No change
    /// notification is raised.
    /// </summary>
    public FieldViewer3DViewModel SceneFieldViewer3DViewModel
    {
        get => _sceneFieldViewer3DViewModel;
        set
        {
            _sceneFieldViewer3DViewModel = value;

            if (value != null && _fieldScene != null)
                _sceneFieldViewer3DViewModel.FieldViewer3DScene = _fieldScene;
        }
    }

    public Vector3 SceneMouseCoordinatesModel
    {
        get => _sceneMouseCoordinatesModel;
        set
        {
            // The equality check skips repeated notifications while the mouse sits still over the
            // scene.
            if (_sceneMouseCoordinatesModel == value)
                return;

            _sceneMouseCoordinatesModel = value;
            RaisePropertyChanged(nameof(SceneMouseCoordinatesModel));
        }
    }

    public Vector3 SceneMouseCoordinatesWorld
    {
        get => _sceneMouseCoordinatesWorld;
        set
        {
            if (_sceneMouseCoordinatesWorld == value)
                return;

            _sceneMouseCoordinatesWorld = value;
            RaisePropertyChanged(nameof(SceneMouseCoordinatesWorld));
        }
    }

    public Vector3 SceneMouseCoordinatesWorldUtm
    {
        get => _sceneMouseCoordinatesWorldUtm;
        set
        {
            if (_sceneMouseCoordinatesWorldUtm == value)
                return;

            _sceneMouseCoordinatesWorldUtm = value;
            // MousePosition is updated together with the UTM coordinate but raises no notification
            // of its own.
            MousePosition = new SRVectorD3(value.X, value.Y, value.Z);
            RaisePropertyChanged(nameof(SceneMouseCoordinatesWorldUtm));
        }
    }

    public ElnoRexImage_ViewModel ImageViewModel
    {
        get => _imageViewModel;
        set
        {
            _imageViewModel = value;
            RaisePropertyChanged(nameof(ImageViewModel));
        }
    }

    public bool IsExporting
    {
        get => _isExporting;
        set
        {
            _isExporting = value;
            RaisePropertyChanged(nameof(IsExporting));
        }
    }

    public bool IsSelectingOverlays
    {
        get => _isSelectingOverlays;
        set
        {
            _isSelectingOverlays = value;
            RaisePropertyChanged(nameof(IsSelectingOverlays));
        }
    }

    public bool IsSelectingAiRerun
    {
        get => _isSelectingAiRerun;
        set
        {
            _isSelectingAiRerun = value;
            RaisePropertyChanged(nameof(IsSelectingAiRerun));
        }
    }

    public int ImagesExported
    {
        get => _imagesExported;
        private set
        {
            _imagesExported = value;
            RaisePropertyChanged(nameof(ImagesExported));
        }
    }

    /// <summary>
    /// Reads the saved 3D display settings into fields. The stored text style is cast to the enum
    /// without a range check.
    /// </summary>
    private void LoadProperties()
    {
        _showSidesModel = Properties.Settings.Default.TDMapsShowSidesModel;
        _backgroundColor = Properties.Settings.Default.TDMapsBackgroundColor;
        _smoothingLevel = Properties.Settings.Default.TDMapsSmoothingLevel;
        _textSize = Properties.Settings.Default.TDMapsTextSize;
        _textStyle = (CropRecordsPCL.TD.TextStyle)Properties.Settings.Default.TDMapsTextStyle;
    }

    public override Type WPFViewType()
    {
        return typeof(ElnoRexImagesBlazor3DMapView);
    }

    private async Task<List<List<DateTime>>> GetOperationDatesForField()
    {
        // Each server tuple becomes a two-element list, which LoadElnoRexOperationDates later
        // reduces to its latest date and InitializeDateRange to its earliest and latest.
        return (await _elnoRexServerRequestRepository.GetElnoRexMapDates(_selectedField.FieldID).ConfigureAwait(false))
            .Data.Select(tuple => new List<DateTime> { tuple.Item1, tuple.Item2 }).ToList();
    }

    private void LoadFileSelectorView()
    {
        // The selector is limited to the supported 3D file types and scoped to the current farm
        // and field. Its focus event is the only way an overlay picked there reaches the map.
        OverlaySelectorViewModel = new FieldFileSelector.FieldFileSelector_ViewModel(App,
            ClientDeviceUser,
            CropRecordsPCL.TD.TDExtensionHelper.GetSupportedFileTypes(),
            false,
            _selectedFarmDesktop,
            _selectedFieldDesktop,
            false,
            false,
            false,
            _selectedFarmDesktop.OwnedByCompanyID,
            null);

        OverlaySelectorViewModel.FocusChanged += OverlaySelection_FocusChanged;
    }
    
    /// <summary>
    /// Prefers the local elevation grid when both the farm and field exist in the local database
    /// and a grid path is found. An empty path, or a field with no local record, falls through to
    /// the server copy, using the farm DTO's UTM zone.
    /// </summary>
    private async Task<GrdFile> LoadElevation()
    {
        if (_selectedFarmDesktop is { ExistsInDatabase: true } && _selectedFieldDesktop is { ExistsInDatabase: true })
        {
            var elevationGridPath = await GetElevationGridPath();
            if (elevationGridPath != string.Empty)
            {
                var cRElevationGrid = new CRElevationGrid(elevationGridPath,
                    _selectedFarmDesktop.UtmZoneNumber(),
                    _selectedFarmDesktop.InNorthernHemisphere());
                var grdFile = CreateGrdFromElevation(cRElevationGrid);
                return grdFile;
            }
        }

        return await GetElevationGridFromServer(_selectedFarmDto.UtmZoneNumber(),
            _selectedFarmDto.InNorthernHemisphere());
    }

    /// <summary>
    /// Keeps one elevation grid per field in a temporary folder and reuses it for a day. For
    /// example, a file written 20 hours ago gives a last-write time plus one day that lies 4 hours
    /// ahead of now, so it is reused; one written 30 hours ago is downloaded again. It returns null
    /// only when the server gives no grid URL.
    /// </summary>
    private async Task<GrdFile> GetElevationGridFromServer(int farmUtmZone,
        bool farmIsNorthernHemisphere)
    {
        // Ensure temp directory exists
        var tempDir = _crio.Path.Combine(_tempDirectoryPaths.TempDirectory, new FilePathApp("TD"));
        if (!_crio.Directory.Exists(tempDir))
            _crio.Directory.CreateDirectory(tempDir);

        // File name based on field ID
        var fileName = $"{SelectedField.FieldID}_elevation.grd";
        var localPath = _crio.Path.Combine(tempDir, new FilePathApp(fileName));

        // Check if file exists and is new enough
        var isFileRecent = _crio.File.Exists(localPath) &&
                           _crio.File.GetFileInfo(localPath).LastWriteTimeUtc.AddDays(1) >= DateTime.UtcNow;

        // The grid file is written before its colour table and world file. Each of those two is
        // fetched only when its URL is not empty and is saved beside the grid under the grid's
        // name with its own extension.
        if (!isFileRecent)
        {
            // Get URLs
            var urls = await GetFieldElevationGridUrlRequest.GetFieldElevationGridUrl(
                _serverConnection, _clientDeviceUser.Contact.CompanyID,
                SelectedFarm.FarmID, SelectedField.FieldID);

            var grdUrl = urls.GrdUrl;
            if (string.IsNullOrEmpty(grdUrl))
                return null;

            // Download GRD
            var bytes = await _httpWrapper.DownloadFileAsByteArray(grdUrl);
            await File.WriteAllBytesAsync(localPath.ToString(), bytes);

            // Download COL_TAB
            if (urls.ColTabUrl != string.Empty)
            {
                bytes = await _httpWrapper.DownloadFileAsByteArray(urls.ColTabUrl);
                await File.WriteAllBytesAsync(localPath.ToString().Replace(".grd", ".COL_TAB"), bytes);
            }

            // Download GDW
            if (urls.GdwUrl != string.Empty)
            {
                bytes = await _httpWrapper.DownloadFileAsByteArray(urls.GdwUrl);
                await File.WriteAllBytesAsync(localPath.ToString().Replace(".grd", ".gdw"), bytes);
            }
        }

        // The same path is returned whether the file was just downloaded or reused from the cache.
        return new GrdFile(localPath.ToString(), true, "COL_TAB");
    }

    private static GrdFile CreateGrdFromElevation(CRElevationGrid eg)
    {
        return new GrdFile(eg.Path, true, "COL_TAB");
    }
    
    /// <summary>
    /// Shows the chosen overlay. The base-map key always uses _swatMapPath. Any other entry whose
    /// value is an absolute https URI is downloaded by its key and the end date; for example, key
    /// plantspera becomes plantspera_ plus the yyyyMMdd end date plus .kmz. Other values, such as a
    /// path from the file selector, are used as local paths. Nothing changes when the file cannot
    /// be found on disk.
    /// </summary>
    private async void LoadMap(KeyValuePair<string, string> file)
    {
        if (file.Key == "SWAT MAP")
        {
            RunOnUIThread(() =>
            {
                Layers = [(_swatMapPath, 100)];
                RefreshLayers();
            });
        }
        else
        {
            // A local Windows path parses with the file scheme, not https, so it is treated as a
            // path rather than downloaded.
            var isUrl = Uri.TryCreate(file.Value, UriKind.Absolute, out var uri) && uri.Scheme == Uri.UriSchemeHttps;
            var filePath = isUrl
                ? await _fileSyncUtils
                    .DownloadFromFileSyncByFileNameAndFieldId(
                        $"{file.Key}_{_endDate:yyyyMMdd}.kmz", SelectedField.FieldID)
                    .ConfigureAwait(false)
                : file.Value;

            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                RunOnUIThread(() =>
                {
                    Layers = [(filePath, 100)];
                    RefreshLayers();
                });
        }
    }

    private async Task<ServerSync_ElnoRex_Map_V1> GetMapForDateAndField()
    {
        // Only the first map returned for the date range is used; no map gives null.
        var getElnoRexMaps = await _elnoRexServerRequestRepository.GetElnoRexMaps(_startDate,
            _endDate,
            SelectedField.FieldID);

        return getElnoRexMaps.Maps.Count == 0 ? null : getElnoRexMaps.Maps.First();
    }

    private async Task<Dictionary<string, string>> GetValidMapFiles(string statistics)
    {
        // Statistic keys are normalized by lower-casing and removing spaces and underscores; for
        // example, "Plants Per_A" becomes plantspera. Each key is looked up in file sync as its
        // key plus the end date in yyyyMMdd plus .kmz, and entries without a download URI are
        // dropped. Two keys that normalize to the same text make ToDictionary throw.
        var keys = JsonConvert.DeserializeObject<Dictionary<string, List<ZoneStatistics>>>(statistics).Keys.ToList();
        
        var loadMapTasks = keys.Select(async key =>
        {
            var normalizedKey = key.ToLowerInvariant().Replace(" ", "").Replace("_", "");
            var processedFileName = $"{normalizedKey}_{_endDate:yyyyMMdd}.kmz";
            var path = await _fileSyncUtils.GetFileSyncChecksum(processedFileName, SelectedField.FieldID);
            return new KeyValuePair<string, string>(normalizedKey, path.DownloadUri);
        }).ToList();

        var downloadedFiles = await Task.WhenAll(loadMapTasks).ConfigureAwait(false);

        // Add null filtering
        var filePathDictionaryEntries = downloadedFiles
            .Where(kvp => !string.IsNullOrWhiteSpace(kvp.Value))
            .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

        // The base map is always offered, even when no statistic file was found.
        filePathDictionaryEntries["SWAT MAP"] = _swatMapPath;

        return filePathDictionaryEntries;
    }

    /// <summary>
    /// Get map downloads for current operation dates
    /// </summary>
    /// <returns>Dictionary of available map files</returns>
    private async Task<Dictionary<string, string>> GetMapDownloads()
    {
        // Fetches the map itself for the current range and then builds the same key-to-URI
        // dictionary as GetValidMapFiles. Unlike that method, it returns an empty dictionary,
        // without the base-map key, when the range has no map.
        var getElnoRexMaps =
            await _elnoRexServerRequestRepository.GetElnoRexMaps(_startDate, _endDate, SelectedField.FieldID);

        if (getElnoRexMaps.Maps.Count == 0)
        {
            return new Dictionary<string, string>();
        }

        var keys = JsonConvert.DeserializeObject<Dictionary<string, List<ZoneStatistics>>>(getElnoRexMaps.Maps.First()
            .Statistics).Keys.ToList();
        
        var loadMapTasks = keys.Select(async key =>
        {
            var normalizedKey = key.ToLowerInvariant().Replace(" ", "").Replace("_", "");
            var processedFileName = $"{normalizedKey}_{_endDate:yyyyMMdd}.kmz";
            
            var path = await _fileSyncUtils.GetFileSyncChecksum(processedFileName, SelectedField.FieldID);
            return new KeyValuePair<string, string>(normalizedKey, path.DownloadUri);
        }).ToList();

        var downloadedFiles = await Task.WhenAll(loadMapTasks).ConfigureAwait(false);

        var filePathDictionaryEntries = downloadedFiles
            .Where(kvp => !string.IsNullOrWhiteSpace(kvp.Value))
            .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

        filePathDictionaryEntries["SWAT MAP"] = _swatMapPath;

        return filePathDictionaryEntries;
    }
    
    /// <summary>
    /// Clears what the previous field showed before a field load. Layers is emptied in place, so no
    /// layer notification is raised and the statistics keep their old rows until the next Layers
    /// assignment.
    /// </summary>
    void UnloadView()
    {
        IsMapLoaded = false;
        ActiveImage = null;
        FilePathDictionary.Clear();
        IsSelectingOverlays = false;
        OverlaySelectorViewModel?.Dispose();
        Layers.Clear();
        FieldLayers = new LayerSet(true);
    }
    
    /// <summary>
    /// Reacts to a file picked in the overlay selector. Only the first selected file is used, and
    /// only when its path contains the field's sync folder, compared trimmed and
    /// case-insensitively. The "selected map" key sends LoadMap down its non-base branch, where the
    /// local path is used directly. The event args are cast without checking their type, so any
    /// failure, including a bad cast, is logged, and the loading flag is cleared in every case.
    /// </summary>
    private void OverlaySelection_FocusChanged(object sender, EventArgs e)
    {
        try
        {
            IsLoading = true;
            var eventArgs = (FileSelectionEventArgs)e;

            if (eventArgs.SelectedFiles.Count > 0)
            {
                var selectedFile = eventArgs.SelectedFiles[0];

                // Guard against null/empty file name
                if (!string.IsNullOrWhiteSpace(selectedFile.Item1) &&
                    selectedFile.Item1.Trim().ToLowerInvariant().Contains(_fieldFileSyncFolder.Trim().ToLowerInvariant()))
                {
                    RunOnUIThread(() =>
                    {
                        SelectedFile = new KeyValuePair<string, string>("selected map", selectedFile.Item1);
                    });
                }
            }
        }
        catch (Exception exception)
        {
            _logger.LogError(exception.ToString());
        }
        finally
        {
            IsLoading = false;
        }
    }
    
    /// <summary>
    /// Builds a fresh layer set from the first overlay path, or from _swatMapPath when there is
    /// none. The image dots are drawn onto that base layer, and the set is placed in the farm's UTM
    /// zone and hemisphere before being bound.
    /// </summary>
    private void RefreshLayers()
    {
        // On an empty list, FirstOrDefault gives a default tuple whose path is null, which
        // triggers the fallback below.
        var firstLayer = Layers.FirstOrDefault();
    
        // Create the first grid layer
        var layer = new Layer(firstLayer.path ?? _swatMapPath, 
            100, 
            SKColors.Black, 
            double.MinValue, 
            double.MaxValue, 
            double.MaxValue, 
            double.MinValue);
    
        // Create a layer set for field layers
        var layerSet = new LayerSet(true);
        var layers = new List<Layer> { layer };
    
        // Add image points to the layers list
        DisplayImagePoints(layers);
        
        // Set layers in the layer set
        layerSet.SetLayers(layers, _selectedFarmDto.UtmZoneNumber(), _selectedFarmDto.InNorthernHemisphere());

        // Update UI with the new layer set
        RunOnUIThread(() => { FieldLayers = layerSet; });
    }

    private async Task<List<ElnoRexImageModel>> LoadElnoRexPoints()
    {
        // Requests the images for the current range, farm and field. When any are returned, the
        // first image's crop planting becomes the selected planting.
        var allImages = (await _elnoRexImageServerRequest.GetElnoRexImages(_startDate, _endDate,
            _selectedFarm.FarmID, SelectedField.FieldID)).ToList();

        if (allImages.Count != 0)
            SelectedCropPlantingId = allImages.First().CropPlantingId;
        
        return allImages;
    }
    
    /// <summary>
    /// Fills the picker's farm only when a DTO is set but the picker entry is missing, looking it
    /// up by the local farm record's id.
    /// </summary>
    private void UpdateSelectedFarmAndField()
    {
        if (_selectedFarmDto != null && _selectedFarm == null)
            _selectedFarm = FarmList.FirstOrDefault(x => x.FarmID == _selectedFarmDesktop.FarmID);
    }

    /// <summary>
    /// Returns nothing when no operation date is chosen. Otherwise it requests processing results
    /// for whole days, from the start of the first date to the end of the last. A failed request
    /// shows a warning but still goes on to consolidate whatever list came back, and the
    /// consolidated data is stored for GetMapPointData and the grid generator.
    /// </summary>
    async Task<List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1>> GetSelectedYearImageProcessingResultsList()
    {
        if (CurrentOperationDate == null)
            return new List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1>();

        var getRequestsForSelectedYearAndFieldResult = await _elnoRexServerRequestRepository
            .GetRequestsForSelectedYearAndField(SelectedField.FieldID, _startDate.StartOfDay(),
                _endDate.EndOfDay());

        if (getRequestsForSelectedYearAndFieldResult.Success == false)
            RunOnUIThread(() =>
            {
                MessageBox.Show("Information currently unavailable. Please re-try later.", "SWAT CAM",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            });

        _consolidatedData = ElnoRexImageExporter.FetchAllImageResults(getRequestsForSelectedYearAndFieldResult
            .ElnoRexImageProcessingRequests);
        return getRequestsForSelectedYearAndFieldResult.ElnoRexImageProcessingRequests;
    }

    /// <summary>
    /// Reads per-zone statistics from a KMZ and fills the given list: one row per zone above zero,
    /// sorted by zone, then an "All" row from zone 0. Each row shows the image count, the average
    /// and the standard deviation divided by the average. For example, an average of 12.34 with
    /// deviation 3.1 shows 12.3 and 0.25. The list stays empty when the file has no statistics.
    /// </summary>
    private void GetSwatZoneStatistics(BindingList<ElnoRexZoneStatisticsViewModel> swatZoneStatistics,
        string kmzPath)
    {
        var kmz = _elnoRexHelperRepository.CreateKmzFromPath(kmzPath);

        swatZoneStatistics.ClearBindingList();

        if (kmz.GroundOverlaySWATStatistics == null || !kmz.GroundOverlaySWATStatistics.Any()) return;

        var overlayName = kmz.GroundOverlaySWATStatistics.First().OverlayFileName;

        var averageStringFormatter = "N1";
        // Overlays whose name contains plantspera show averages as whole numbers, so the example
        // average would show as 12.
        if (overlayName.Contains("plantspera", StringComparison.InvariantCultureIgnoreCase))
            averageStringFormatter = "N0";

        RunOnUIThread(() => { DataHeader = ZoneStatisticsHelper.GetOverlayDataTitle(overlayName); });

        foreach (var data in kmz.GroundOverlaySWATStatistics.Where(x => x.Zone != 0).OrderBy(x => x.Zone))
            swatZoneStatistics.Add(
                new ElnoRexZoneStatisticsViewModel(data.Zone.ToString(),
                    data.ImageCount.ToString(),
                    data.Average.ToString(averageStringFormatter),
                    (data.StandardDeviation / data.Average).ToString("N2")
                ));

        // Zone 0 holds the totals for the whole field and is always added last.
        var zoneStatisticsAll = kmz.GroundOverlaySWATStatistics.Find(x => x.Zone == 0);
        swatZoneStatistics.Add(
            new ElnoRexZoneStatisticsViewModel("All",
                zoneStatisticsAll.ImageCount.ToString(),
                zoneStatisticsAll.Average.ToString(averageStringFormatter),
                (zoneStatisticsAll.StandardDeviation / zoneStatisticsAll.Average).ToString("N2")
            ));
    }

    /// <summary>
    /// Highlights the clicked image. It raises the image marker and colours it cyan on a layer kept
    /// at index 1, replacing any earlier highlight. It then redraws all dots on the base layer with
    /// the active image passed in. The layers are wrapped in a new set so the binding sees a new
    /// instance.
    /// </summary>
    private void RefreshSelectedPoint()
    {
        if (ActiveImage == null)
            return;

        var layers = FieldLayers.Layers;
        ActiveImage.Height = 2f;
        ActiveImage.Color = SKColors.Cyan;
        
        var layer = new Layer([ActiveImage], true);
        layer.IsUTM = true;

        if (layers.Count > 1)
            layers[1] = layer;
        else
            layers.Add(layer);

        var size = HotSpotPixelSize;
        var operationLayer = layers[0];
        ElnoRex3DHelper.DrawElnoRexImageDots(operationLayer.Bitmap, operationLayer, AllImages,
            ActiveImage, _selectedFarmDto.UtmZoneNumber(),
            _selectedFarmDto.InNorthernHemisphere(), ref size);
        operationLayer.TextureImage = new ImageBuffer(operationLayer.Bitmap);

        // Create new layer set with updated layers
        var fieldLayers = new LayerSet(true);
        fieldLayers.SetLayers(FieldLayers.Layers, _selectedFarmDto.UtmZoneNumber(),
            _selectedFarmDto.InNorthernHemisphere());
        FieldLayers = fieldLayers;
    }

    /// <summary>
    /// Draws every image as a dot on the first layer's bitmap, in the farm's UTM zone. It then
    /// rebuilds that layer's texture from the bitmap so the scene shows the dots. It does nothing
    /// when there are no images or no layers.
    /// </summary>
    private void DisplayImagePoints(List<Layer> layers)
    {
        if (AllImages is not { Count: > 0 })
            return;
        
        if (layers.Count <= 0)
            return;

        var firstLayer = layers[0];
        var size = HotSpotPixelSize;
        ElnoRex3DHelper.DrawElnoRexImageDots(firstLayer.Bitmap, firstLayer, AllImages,
            ActiveImage, _selectedFarmDto.UtmZoneNumber(),
            _selectedFarmDto.InNorthernHemisphere(), ref size);
        firstLayer.TextureImage = new ImageBuffer(firstLayer.Bitmap);
    }

    private void OnCloseGenerateMaps(object sender, EventArgs e)
    {
        CloseMapGenerator();
    }

    /// <summary>
    /// The close handler is removed before the view model is disposed, so a late close request
    /// cannot call back into this view model.
    /// </summary>
    private void CloseMapGenerator()
    {
        if (MapGenerationViewModel != null)
        {
            MapGenerationViewModel.CloseRequest -= OnCloseGenerateMaps;
            MapGenerationViewModel.Dispose();
            MapGenerationViewModel = null;
            OnPropertyChanged(nameof(MapGenerationViewModel));
        }
    }

    private async Task<FileSyncTopicDesktop> GetGkFieldTopic()
    {
        return await FieldManager.GKFieldTopic(_selectedFieldDesktop, _selectedFarmDesktop, ClientDeviceUser);
    }

    /// <summary>
    /// Returns an empty path when the field's file-sync topic is missing or the folder is not
    /// owned. The caller treats the empty path as meaning no local grid.
    /// </summary>
    private async Task<string> GetElevationGridPath()
    {
        var elevationGridPath = string.Empty;
        var fileSyncTopic = await GetGkFieldTopic();

        // Return early if file sync topic not found or check file path owner
        if (fileSyncTopic == null || fileSyncTopic.FolderPathOwner == false)
            return elevationGridPath;

        elevationGridPath = _elnoRexHelperRepository.GetElevationPath(fileSyncTopic, "MobileApp");
        return elevationGridPath;
    }
    
    #region Commands

    /// <summary>
    /// A new command object is built on every read. It refuses to run while a map-generation tab is
    /// already open. Otherwise it builds zone statistics for every detection group and fills a new
    /// generator view model with the points, the latest operation date, the elevation grid and the
    /// farm's UTM details. The generator is bound only when consolidated processing data exists.
    /// </summary>
    public ICommand LoadGridGenerator
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                _cancellationTokenSource = new CancellationTokenSource();

                var allZoneStats = new Dictionary<string, List<ZoneStatistics>>();
                var fieldName = string.Empty;
                if (TabbedView.ScreenStartsWithAlreadyExists("SWAT CAM Maps"))
                    MessageBox.Show(
                        "It looks like there is already a map generator tab open. Please close it before opening another one. We do this so we don't make swat cam maps in the wrong field by mistake.",
                        "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                else
                {
                    foreach (var item in GroupedMapPoints)
                    {
                        var key = item.Key;
                        // These detection keys are treated as plant counts when the zone
                        // statistics are generated.
                        var isPlantCount = key == "plantspera" ||
                                           key == "plantsperf" ||
                                           key == "plantspers" ||
                                           key == "totalplants" ||
                                           key == "plantspace" ||
                                           key == "imagescale"
                            ? true
                            : false;
                        var zoneStatistics = ZoneStatisticsHelper.GenerateZoneStatisticsFromPoints(
                            item.Value, 0.95,
                            true, isPlantCount);
                        allZoneStats[item.Key.ToLowerInvariant()] = zoneStatistics;
                    }

                    var elevationDirectory = await GetElevationGridPath();
                    // FieldPath is taken from the parent of the grid file's folder; for example,
                    // a/b/c.grd gives folder a/b, whose parent is a.
                    var elevationDirectoryPath = Path.GetDirectoryName(elevationDirectory);
                    RunOnUIThread(() =>
                    {
                        var mapGenerationViewModel = _serviceProvider.GetRequiredService<UserElnoRexs_MapGeneration_View_ViewModel>();
                        mapGenerationViewModel.SetZoneStatistics(allZoneStats);
                        OnPropertyChanged(nameof(MapGenerationViewModel));
                        mapGenerationViewModel.SetApp(TabbedView.App, fieldName);
                        mapGenerationViewModel.ElnoRexMapPoints = GroupedMapPoints;
                        mapGenerationViewModel.OperationDate = _currentOperationDate.ActivityDates.Max();
                        
                        mapGenerationViewModel.ElevationGridFile = elevationDirectory;
                        mapGenerationViewModel.ElevationGridUtmZoneNumber =
                            Farm_Manager.GetUTMZoneNumber(_selectedFarmDesktop);
                        mapGenerationViewModel.ElevationGridIsNorthernHemisphere =
                            _selectedFarmDesktop.InNorthernHemisphere();

                        mapGenerationViewModel.FarmIsNortherHemisphere = Farm_Manager.GetUTMZoneNS(_selectedFarmDesktop) == "N";
                        mapGenerationViewModel.FarmUtmZoneNumber =
                            Farm_Manager.GetUTMZoneNumber(_selectedFarmDesktop);
                        mapGenerationViewModel.CloseRequest += OnCloseGenerateMaps;

                        if (elevationDirectoryPath != null)
                            mapGenerationViewModel.FieldPath =
                                Directory.GetParent(elevationDirectoryPath)?.FullName;

                        mapGenerationViewModel.SWATStatistics = allZoneStats;
                        mapGenerationViewModel.CreateGenerationRows();
                        // When no consolidated data has been loaded, the generator has been fully
                        // set up but is never assigned, so nothing is shown.
                        if (_consolidatedData == null)
                            return;

                        MapGenerationViewModel = mapGenerationViewModel;
                        OnPropertyChanged(nameof(MapGenerationViewModel));
                    });
                }
            });
        }
    }

    public ICommand RerunAiCommand
    {
        get
        {
            return new DelegateCommand(async () =>
            {
                // Every loaded image is sent for reprocessing with each model ticked in the list.
                // The server result decides which message is shown.
                if (AllImages.Count <= 0)
                {
                    MessageBox.Show("Please change your filter to select images to process.", "SWAT CAM",
                        MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // Get the selected AI models
                var selectedAiModels = AiModels.Where(x => x.IsSelected).ToList();
                if (selectedAiModels.Count > 0)
                {
                    var imageList = AllImages.Select(image => image.ElnoRexImageId).ToList();
                    var aiModels = new List<ServerSync_ElnoRex_AIModel_Request_V1>();

                    foreach (var aiModelViewModel in selectedAiModels)
                        aiModels.Add(new ServerSync_ElnoRex_AIModel_Request_V1
                        {
                            Key = aiModelViewModel.AIModelPath,
                            DetectionType = aiModelViewModel.DetectionType
                        });

                    var result = await _elnoRexHelperRepository.ProcessElnoRexImages(imageList, aiModels);
                    if (result != null && result.Success)
                        MessageBox.Show("Processing is scheduled. Results should be available within 24 hours.",
                            "SWAT CAM", MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                        MessageBox.Show("Unable to schedule processing. Please re-try later.", "SWAT CAM",
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    MessageBox.Show("No models loaded into the list - defaults may not be set for crop group",
                        "SWAT CAM", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            });
        }
    }

    /// <summary>
    /// Both side panels are closed on the UI thread. Escape and a scene click both call this.
    /// </summary>
    public void CloseAllSideModules()
    {
        RunOnUIThread(() =>
        {
            IsSelectingAiRerun = false;
            IsSelectingOverlays = false;
        });
    }

    public ICommand CloseRerunAiCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                RunOnUIThread(() => { IsSelectingAiRerun = false; });
            });
        }
    }

    public ICommand EscapeKeyCommand => new DelegateCommand(CloseAllSideModules);

    public ICommand ElnoRexReportsCommand
    {
        get
        {
            // The report view model is fetched from the current user's service provider, loaded,
            // and opened in a new tab with its close button hidden.
            return new DelegateCommand(() =>
            {
                var viewModel = ClientDeviceUser.CurrentUser.ServiceProvider
                    .GetRequiredService<ElnoRex.ElnoRexReportViewModel>();
                viewModel.Load();
                viewModel.ShowTabCloseButton = false;
                App.DisplayWPFTabbedWindow(false, "SWAT CAM Reports", ResizeMode.CanResizeWithGrip,
                    viewModel, 1000,
                    1000);
            });
        }
    }

    public ICommand ExportImagesCommand
    {
        get
        {
            // Lets the user pick a folder, then downloads every image that has a storage path into
            // it in parallel, naming each file after the last part of that path, so equal names
            // overwrite. The count is raised with Interlocked, and ImagesExported is refreshed
            // after each image. A cancel request is turned into a token cancellation, and the
            // resulting OperationCanceledException is caught and ignored before the exporting flag
            // is cleared.
            return new DelegateCommand(async () =>
            {
                string exportFolderPath;
                using (var dialog = new CommonOpenFileDialog())
                {
                    dialog.IsFolderPicker = true;
                    dialog.Title = "Select an Export Folder";

                    if (dialog.ShowDialog(ParentWindow) != CommonFileDialogResult.Ok ||
                        string.IsNullOrWhiteSpace(dialog.FileName))
                        return;
                    exportFolderPath = dialog.FileName;
                }

                IsExporting = true;
                ImagesExported = 0;
                _isCancelled = false;

                if (_cancellationTokenSource.IsCancellationRequested)
                    _cancellationTokenSource = new CancellationTokenSource();

                if (AllImages.Count != 0)
                {
                    _imagesExported = 0;

                    try
                    {
                        await Parallel.ForEachAsync(AllImages.Where(image =>
                                !string.IsNullOrEmpty(image.ImagePath)),
                            _cancellationTokenSource.Token,
                            async (image, token) =>
                            {
                                if (_isCancelled || token.IsCancellationRequested)
                                    return;

                                if (string.IsNullOrEmpty(image.ImagePath))
                                    return;

                                if (await TryExportImage(image,
                                        Path.Combine(exportFolderPath, Path.GetFileName(image.ImagePath))))
                                    Interlocked.Increment(ref _imagesExported);

                                ImagesExported = _imagesExported;

                                if (_isCancelled)
                                    _cancellationTokenSource.Cancel();
                            });
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }

                IsExporting = false;
            });
        }
    }

    public ICommand ExportCsvCommand
    {
        get
        {
            // Suggests a file name built from the farm, field and end date. It then recomputes the
            // map points, because GetMapPointData fetches fresh processing results, and writes
            // them to the chosen CSV. Cancelling the dialog only clears the exporting flag.
            return new DelegateCommand(async () =>
            {
                IsExporting = true;
                var endDate = _endDate.ToString("yyyy_MM_dd");
                var exportFileName = $"{_selectedFarm.FarmName}_{SelectedField.FieldName}_{endDate}.csv";

                var dialog = new SaveFileDialog
                {
                    Filter = "csv|*.csv",
                    FileName = exportFileName
                };

                if (dialog.ShowDialog() != true)
                {
                    IsExporting = false;
                    return;
                }

                ElnoRexCsvExportHelper.ExportToCsvWithCustomMap(await GetMapPointData(), dialog.FileName);
                IsExporting = false;
            });
        }
    }

    public ICommand CancelExportCommand
    {
        get
        {
            // Only sets the flag; the running export checks it before each image and after each
            // download.
            return new DelegateCommand(() => { _isCancelled = true; });
        }
    }

    public ICommand MouseClickedOnSceneCommand
    {
        // The command is created once and cached.
        get { return _mouseClickedOnSceneCommand ??= new RelayCommand<Vector3>(MouseClickedOnSceneCommand_func); }
    }

    /// <summary>
    /// Hit-tests the click against the image dots using the same hotspot size they were drawn with.
    /// A hit selects that image, closes the side panels and redraws the highlight; a miss changes
    /// nothing.
    /// </summary>
    private async Task MouseClickedOnSceneCommand_func(Vector3 mouseCoordinates)
    {
        var mousePosition = new SRVectorD3 { X = mouseCoordinates.X, Y = mouseCoordinates.Y, Z = mouseCoordinates.Z };

        if (ElnoRex3DHelper.TryGetImageAtLocation3(AllImages, mousePosition,
                HotSpotPixelSize,
                out var image))
        {
            ActiveImage = image;
            CloseAllSideModules();
            RefreshSelectedPoint();
        }
    }

    #endregion Commands

    #region Map Point Generation

    /// <summary>
    ///     Generates map point data for all based off of current data
    /// </summary>
    /// <returns>Task of map point data</returns>
    private async Task<List<ElnoRexMapPoint>> GetMapPointData()
    {
        // Resets the export counter and the cancel flag, then fetches the processing results for
        // the range. Each result is decoded in parallel, matched to a loaded image by its id, and
        // its AI detections are grouped into map points. Results that fail to decode or that name
        // an unknown image are skipped. A concurrent bag collects the points, so their order
        // varies from run to run.
        ImagesExported = 0;
        _isCancelled = false;
        var elnoRexMapPoints = new System.Collections.Concurrent.ConcurrentBag<ElnoRexMapPoint>();

        var imageProcessingResults =
            await GetSelectedYearImageProcessingResultsList();

        // Create dictionary directly from AllImages
        var allImagesDict = AllImages
            .ToDictionary(record => record.ElnoRexImageId);

        // Early return if cancelled or no data
        if (_isCancelled || _consolidatedData.ElnoRexResult == null)
            return [.. elnoRexMapPoints];

        Parallel.ForEach(imageProcessingResults, x =>
        {
            var processResult = ElnoRexDeserializeHelper.DeserializeElnoRexImageProcessingResult(x);
            if (processResult == null) return;

            allImagesDict.TryGetValue(new Guid(processResult.ElnoRexImageID), out var image);
            if (image == null) return;

            // Process detection types
            ZoneStatisticsHelper.GroupDetectionTypes(processResult.AIModels, image, elnoRexMapPoints);
        });

        return [.. elnoRexMapPoints];
    }

    /// <summary>
    /// A failed URL lookup, download or write is logged and returns false, so one bad image does
    /// not stop the rest of a parallel export.
    /// </summary>
    private async Task<bool> TryExportImage(ElnoRexImageModel image, string path)
    {
        try
        {
            var results = await _elnoRexServerRequestRepository.SyncGetFileDownloadUrl(image.BucketName,
                image.ImagePath);
            var bytes = await _httpWrapper.DownloadFileAsByteArray(results.Result.FileDownloadURL);
            await File.WriteAllBytesAsync(path, bytes);
            return true;
        }
        catch (Exception ex)
        {
            _logger.LogError($"Error exporting image {image.ImagePath}: {ex}");
            return false;
        }
    }

    #endregion Map Point Generation

    #region AI Models

    /// <summary>
    /// Clears the model list and crop group, then, when images are loaded, resolves the selected
    /// planting to its crop. It reads that crop's group and fetches the AI models configured for
    /// it. Every model is added already selected, so a rerun uses all of them unless the user
    /// unticks some.
    /// </summary>
    private async Task LoadCropAiModels()
    {
        RunOnUIThread(() =>
        {
             AiModels.ClearBindingList();
             CropGroup = string.Empty;
        });
            
        var cropAiModelsDO = new List<ElnoRexCropAIModel_DO>();

        if (AllImages.Count > 0)
        {
            var cropPlantingId = SelectedCropPlantingId;
            
            var cropId = await _elnoRexServerRequestRepository.GetCropIdFromCropPlanting(cropPlantingId);
            var cropCredentialsResult = _cropRepository.GetByID(cropId);
            CropGroup = cropCredentialsResult.CropGroup;

            var many_m_data = await _elnoRexServerRequestRepository.GetElnoRexCropAiModelByCropId(cropId);
            cropAiModelsDO = many_m_data;
        }

        RunOnUIThread(() =>
        {
            foreach (var elnoRexCropAIModel in cropAiModelsDO)
                AiModels.Add(new ElnoRexAIModelViewModel(elnoRexCropAIModel.AIModelPath,
                    elnoRexCropAIModel.DetectionType, elnoRexCropAIModel.ShapeKey,
                    elnoRexCropAIModel.IsCropType, true));
        });
    }

    #endregion AI Models

    #region Date

    /// <summary>
    /// Assumes the operation has at least one activity date, because Min and Max throw on an empty
    /// list.
    /// </summary>
    private void InitializeDateRange()
    {
        _startDate = _currentOperationDate.ActivityDates.Min();
        _endDate = _currentOperationDate.ActivityDates.Max();
    }

    #endregion Date

    #region Commands

    /// <inheritdoc />
    public override async void Dispose()
    {
        // Dispose is async void, so callers return at the first await. base.Dispose still runs
        // only after the 3D viewer has finished disposing.
        AiModels.ClearBindingList();
        FieldList.ClearObservableCollection();
        _disposables.ClearList();
        OverlaySelectorViewModel?.Dispose();

        if (SceneFieldViewer3DViewModel is not null)
            await SceneFieldViewer3DViewModel.DisposeAsync();

        GC.SuppressFinalize(this);
        base.Dispose();
    }
    #endregion Commands
}
