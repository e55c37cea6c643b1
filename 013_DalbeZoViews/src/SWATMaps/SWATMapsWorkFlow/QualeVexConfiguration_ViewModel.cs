/*
 * Holds the state for configuring, sending, listing and exporting zone-based soil-water model
 * requests for one field's crop planting. SetField must run before anything else: it fetches the
 * season's soil-moisture observation range, derives default model start and end dates from that
 * range and the seeding date, picks default elevation and zone grid files from the field folder,
 * and loads the existing requests. SendRequestCommand builds request arguments from that state,
 * optionally expands them into one request per day, posts them in order and reloads the list.
 * ExportCommand writes a completed row's results and its diagnostic inputs to CSV files, and the
 * IDataErrorInfo indexer checks the start date against the seeding date.
 */
using CropRecordsClientDB;
using CropRecordsClientDB.Models.FileSync;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.QualeVex;
using CropRecordsPCL.ServerConnection.QualeVex;
using CropRecordsPCL.Sync;
using CropRecordsPCL.WaterModel.QualeVex2;
using CropRecordsWPF;
using DynamicData;
using Microsoft.Extensions.Logging;
using NodaTime;
using NodaTime.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Win32;
using NLog;
using Sentry;
using System.Collections.Concurrent;
using System.Windows.Input;
using Newtonsoft.Json;
using System.ComponentModel;
using RenraTec.CSV;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;


/// <summary>
/// Implements IDataErrorInfo so that WPF bindings can show the start-date rule from the indexer at
/// the end of the class.
/// </summary>
[SRDITransient]
public class QualeVexConfiguration_ViewModel : ViewModelBase, IQualeVexStatusUpdater, IDataErrorInfo
{
    #region Dependency Injections

    private readonly IFieldRepository _fieldRepository;
    private readonly WeatherSummaryRetriever _weatherSummaryRetriever;
    private readonly QualeVexServerRequestRepository _qualeVexServerRequestRepository;
    private readonly QualeVexRequestGenerator _qualeVexRequestGenerator;

    #endregion
    
    /// <summary>
    /// Created once per instance. SetField hands it to both grid selectors, so the status passed to
    /// Load reaches them through this shared object.
    /// </summary>
    private readonly SWATMapsWorkFlowStatusUpdater _statusUpdater;
    private Guid _fieldId;
    private Guid _qualeVexConfigId;
    private Farm_Desktop _farm;
    private Field _field;
    private ICropPlanting _cropPlanting;
    private IFieldHydrology _fieldHydrology;
    private ICropPlantingHydrology _cropPlantingHydrology;
    private IFieldSoilProperties _fieldSoilProperties;
    private FieldSoilPropertiesTable _fieldSoilPropertiesTable;
    private IFileSyncTopic _gkFieldTopic;
    private string _gkFieldFolderPath;
    private DateTime _seedingDate;
    private DateTime _modelStartDate;
    private DateTime _modelEndDate;
    private DateTime? _firstSoilMoistureObservationDate;
    private DateTime? _lastSoilMoistureObservationDate;
    /// <summary>
    /// Set only by changes to ModelStartDate made outside SetField. Until it is set, the indexer
    /// reports no error for the start date, so defaults derived during setup never show a
    /// validation message.
    /// </summary>
    private bool _modelStartDateTouched;
    /// <summary>
    /// True for the whole of SetField, so the start and end dates assigned there are not treated as
    /// user edits.
    /// </summary>
    private bool _isInitializing;
    private SWATMapsWorkFlowFileSelectionWithoutState _elevationGrid;
    private SWATMapsWorkFlowFileSelectionWithoutState _zoneMap;
    private double _zoneFactor;
    /// <summary>
    /// Holds the zone grid path relative to the field folder, or "NOT_FOUND" when
    /// TryToFillInDefaultGrid finds no match.
    /// </summary>
    private string _defaultGridName;
    /// <summary>
    /// When false, sending produces a single request for the model end date. When true, it produces
    /// one request per day from the start date through the end date.
    /// </summary>
    private bool _runForFullDateRange = false;

    public QualeVexConfiguration_ViewModel(
        IFieldRepository fieldRepository,
        WeatherSummaryRetriever weatherSummaryRetriever,
        QualeVexServerRequestRepository qualeVexServerRequestRepository,
        QualeVexRequestGenerator qualeVexRequestGenerator)
    {
        _fieldRepository = fieldRepository;
        _weatherSummaryRetriever = weatherSummaryRetriever;
        _qualeVexServerRequestRepository = qualeVexServerRequestRepository;
        _qualeVexRequestGenerator = qualeVexRequestGenerator;
        _statusUpdater = new SWATMapsWorkFlowStatusUpdater();
        // The collection is created once here. UpdateQualeVexRequests later clears and refills
        // this same instance, so bound lists keep one source.
        QualeVexRequestGroups = new ObservableCollection<QualeVexProcessingRequestRow>();
    }
    
    public Guid FieldID
    {
        get => _fieldId;
        set
        {
            _fieldId = value;
            RaisePropertyChanged(nameof(FieldID));
        }
    }

    public Guid QualeVexConfigId
    {
        get => _qualeVexConfigId;
        set
        {
            _qualeVexConfigId = value;
            RaisePropertyChanged(nameof(QualeVexConfigId));
        }
    }
    
    public Farm_Desktop Farm
    {
        get => _farm;
        set
        {
            _farm = value;
            RaisePropertyChanged(nameof(Farm));
        }
    }

    public Field Field
    {
        get => _field;
        set
        {
            _field = value;
            RaisePropertyChanged(nameof(Field));
        }
    }

    public ICropPlanting CropPlanting
    {
        get => _cropPlanting;
        set
        {
            _cropPlanting = value;
            RaisePropertyChanged(nameof(CropPlanting));
        }
    }

    public IFieldHydrology FieldHydrology
    {
        get => _fieldHydrology;
        set
        {
            _fieldHydrology = value;
            RaisePropertyChanged(nameof(FieldHydrology));
        }
    }

    public ICropPlantingHydrology CropPlantingHydrology
    {
        get => _cropPlantingHydrology;
        set
        {
            _cropPlantingHydrology = value;
            RaisePropertyChanged(nameof(CropPlantingHydrology));
        }
    }

    public DateTime SeedingDate
    {
        get => _seedingDate;
        set
        {
            _seedingDate = value;
            RaisePropertyChanged(nameof(SeedingDate));
            // Also raises ModelStartDate, because the validation rule compares the two dates. The
            // start-date binding then queries the indexer again when the seeding date changes.
            RaisePropertyChanged(nameof(FormattedSeedingDate));
            RaisePropertyChanged(nameof(ModelStartDate));
        }
    }

    public string FormattedSeedingDate => SeedingDate.ToString("MMMM d, yyyy");

    public DateTime ModelStartDate
    {
        get => _modelStartDate;
        set
        {
            _modelStartDate = value;
            // Assignments made during SetField leave the touched flag unset. Only later edits turn
            // validation of this property on.
            if (!_isInitializing)
            {
                _modelStartDateTouched = true;
            }
            RaisePropertyChanged(nameof(ModelStartDate));
            // Raising SeedingDate here lets anything bound to the seeding date reevaluate
            // alongside the start date it is checked against.
            RaisePropertyChanged(nameof(SeedingDate));
        }
    }

    public DateTime ModelEndDate
    {
        get => _modelEndDate;
        set
        {
            _modelEndDate = value;
            RaisePropertyChanged(nameof(ModelEndDate));
            RaisePropertyChanged(nameof(ModelEndDateIsInTheFuture));
        }
    }

    /// <summary>
    /// DateTime.Today is midnight, so an end date of today at 00:00 counts as not in the future,
    /// while any later day does.
    /// </summary>
    public bool ModelEndDateIsInTheFuture => ModelEndDate > DateTime.Today;
    
    public DateTime? FirstSoilMoistureObservationDate
    {
        get => _firstSoilMoistureObservationDate;
        set
        {
            _firstSoilMoistureObservationDate = value;
            RaisePropertyChanged(nameof(FirstSoilMoistureObservationDate));
        }
    }

    public DateTime? LastSoilMoistureObservationDate
    {
        get => _lastSoilMoistureObservationDate;
        set
        {
            _lastSoilMoistureObservationDate = value;
            RaisePropertyChanged(nameof(LastSoilMoistureObservationDate));
        }
    }
    
    
    public SWATMapsWorkFlowFileSelectionWithoutState ElevationGrid
    {
        get => _elevationGrid;
        set
        {
            _elevationGrid = value;
            RaisePropertyChanged(nameof(ElevationGrid));
        }
    }
    
    public SWATMapsWorkFlowFileSelectionWithoutState ZoneMap
    {
        get => _zoneMap;
        set
        {
            _zoneMap = value;
            RaisePropertyChanged(nameof(ZoneMap));
        }
    }
    
    public double ZoneFactor
    {
        get => _zoneFactor;
        set
        {
            _zoneFactor = value;
            RaisePropertyChanged(nameof(ZoneFactor));
        }
    }

    public string DefaultGridName
    {
        get => _defaultGridName;
        set
        {
            _defaultGridName = value;
            RaisePropertyChanged(nameof(DefaultGridName));;
        }
    }

    public bool RunForFullDateRange
    {
        get => _runForFullDateRange;
        set
        {
            _runForFullDateRange = value;
            RaisePropertyChanged(nameof(RunForFullDateRange));;
        }
    }
    
    public ObservableCollection<QualeVexProcessingRequestRow> QualeVexRequestGroups { get; set; }
    
    /// <summary>
    /// Copies only the saved workflow status into the shared status updater. The grid selectors
    /// receive that status through it.
    /// </summary>
    public void Load(SWATMapsWorkFlowState state, IQualeVexStatusUpdater statusUpdater)
    {
        _statusUpdater.SetSWATMapsWorkFlowStatus(state.Status);
    }
    
    /// <summary>
    /// Order matters here. The observation range must be known before SetModelStartDate runs, the
    /// start date must be set before the end date is derived, and the field folder must be stored
    /// before TryToFillInDefaultGrid reads it.
    /// </summary>
    public async Task SetField(Farm_Desktop farm, Field field, ICropPlanting cropPlanting, ICropPlantingHydrology cropPlantingHydrology, IFieldHydrology fieldHydrology, IFileSyncTopic gkFieldTopic, string gkFieldFolderPath)
    {
        _isInitializing = true;

        Loading = true;
        
        // Both selectors are recreated with empty paths on every call and registered for disposal
        // with the base view model.
        ElevationGrid = new SWATMapsWorkFlowFileSelectionWithoutState("ElevationGrid", "grd", string.Empty, _statusUpdater);
        TrackForDisposal(ElevationGrid);
        
        ZoneMap = new SWATMapsWorkFlowFileSelectionWithoutState("ZoneMap", "grd", string.Empty, _statusUpdater);
        TrackForDisposal(ZoneMap);
        
        var today = DateTime.Today;
        // A seed date in a future year skips the lookup, so both observation dates stay as they
        // were (null on a fresh instance). The start date then falls back to the seeding date.
        if (cropPlantingHydrology.CropSeedDate.Year <= today.Year)
        {
            var (firstObservation, lastObservation) = await GetMoistureSensorDateRange(field, fieldHydrology, cropPlantingHydrology.CropSeedDate.Year).ConfigureAwait(false);
            FirstSoilMoistureObservationDate = firstObservation;
            LastSoilMoistureObservationDate = lastObservation;
        }
        
        Farm = farm;
        Field = field;
        // A null field gives Guid.Empty as the ID.
        FieldID = field?.FieldID ?? Guid.Empty;
        CropPlanting = cropPlanting;
        FieldHydrology = fieldHydrology;
        CropPlantingHydrology = cropPlantingHydrology;
        SeedingDate = _cropPlantingHydrology.CropSeedDate;

        _fieldSoilProperties = _fieldRepository.FieldSoilProperties(field);
        // Stays null when the repository returns no soil properties. The request arguments then
        // carry a null table.
        _fieldSoilPropertiesTable = _fieldSoilProperties?.FieldSoilPropertiesTable;
        _gkFieldTopic = gkFieldTopic;
        _gkFieldFolderPath = gkFieldFolderPath;
        
        ElevationGrid.SetField(gkFieldFolderPath);
        
        ZoneFactor = cropPlantingHydrology.ZoneFactor;
        SeedingDate = cropPlantingHydrology.CropSeedDate;
        // Reads SeedingDate and FirstSoilMoistureObservationDate, so it must follow the
        // assignments of both.
        SetModelStartDate();
        
        // When the start date is today or later, the end date is three months after it. Otherwise
        // it is the last observation, raised to the start date if earlier, or start plus three
        // months when there are no observations, and then capped at yesterday.
        if (today <= ModelStartDate)
        {
            ModelEndDate = ModelStartDate.AddMonths(3);
        }
        else
        {
            DateTime endDate = LastSoilMoistureObservationDate is null
                ? ModelStartDate.Date.AddMonths(3)
                : LastSoilMoistureObservationDate.Value < ModelStartDate
                    ? ModelStartDate
                    : LastSoilMoistureObservationDate.Value;
            // Example: today is June 20, the start is May 7 and there are no observations. The end
            // date is first August 7, which is after June 19, so it becomes June 19. The cap
            // applies only when the start date itself is before yesterday.
            var mostRecent = today.AddDays(-1);
            if (ModelStartDate < mostRecent && endDate > mostRecent)
            {
                endDate = mostRecent;
            }
            ModelEndDate = endDate;
        }
        
        // The grid defaults are chosen before the request list loads. Loading is cleared only
        // after both are done.
        TryToFillInDefaultGrid();
        await UpdateQualeVexRequests();
        Loading = false;
        _isInitializing = false;
    }
    
    /// <summary>
    /// The start date is two days after the first soil-moisture observation, unless that is later
    /// than seeding or there is no observation. Example: seeding May 10 and first observation May 5
    /// give May 7; a first observation on May 9 gives May 11, which is after May 10, so the start
    /// becomes May 10.
    /// </summary>
    private void SetModelStartDate()
    {
        DateTime? ready = FirstSoilMoistureObservationDate?.AddDays(2);
        if (ready > SeedingDate || ready is null)
        {
            ModelStartDate = SeedingDate;
            return;
        }
        ModelStartDate = FirstSoilMoistureObservationDate is null
            ? SeedingDate
            : FirstSoilMoistureObservationDate.Value.AddDays(2);
    }
    
    /// <summary>
    /// Returns the first and last soil-moisture observation dates from the weather summary for the
    /// calendar year farmingSeason. It returns (null, null) without any query for seasons below
    /// 2019 or above the current year, and also when no summary is found.
    /// </summary>
    private async Task<(DateTime? FirstSoilMoistureObservation, DateTime? LastSoilMoistureObservation)> GetMoistureSensorDateRange(Field field, IFieldHydrology fieldHydrology, int farmingSeason)
    {
        if (Math.Abs(farmingSeason) < 2019)
        {
            return (null, null);
        } 
        
        if (Math.Abs(farmingSeason) > DateTime.Now.Year)
        {
            return (null, null);
        }
        
        // A hydrology record that already exists is reloaded before the summary request, so the
        // query uses its stored state.
        if (fieldHydrology.ExistsInDatabase)
        {
            fieldHydrology.Reload();
        }

        // The query always covers the whole calendar year, January 1 through December 31, whatever
        // the seeding date.
        var startDate = new DateTime(farmingSeason, 1, 1);
        var endDate = new DateTime(farmingSeason, 12, 31);
        var weatherSummary = await _weatherSummaryRetriever.GetWeatherSummary(
            field,
            fieldHydrology,
            startDate,
            endDate).ConfigureAwait(false);

        if (weatherSummary is null)
        {
            return (null , null);
        }

        return (
            weatherSummary.DateOfFirstSoilMoistureObservation,
            weatherSummary.DateOfLastSoilMoistureObservation);
    }

    /// <summary>
    /// A new command is built on each property read. Loading is set for the duration and reset in
    /// the finally block. Generation or send failures are shown in a message box rather than
    /// rethrown.
    /// </summary>
    public ICommand SendRequestCommand => new DelegateCommand(async () =>
    {
        Loading = true;
        var requests = new List<QualeVexProcessingRequestRequestDTO>();
        var requestType = "ProcessSwatZones";
        var requestArgs = CreateRequestArgs(requestType);

        try
        {
            if (RunForFullDateRange)
            {
                // The generator builds the request for the end date, and
                // GenerateRequestsForDateRange derives one earlier request per day from it.
                requests = GenerateRequestsForDateRange(await _qualeVexRequestGenerator.GenerateRequest(requestArgs));
            }
            else
            {
                var lastDayRequest = await _qualeVexRequestGenerator.GenerateRequest(requestArgs);
                requests.Add(lastDayRequest);
            }

            // Requests are posted one at a time. If one fails, the requests posted before it
            // remain on the server and the error message is shown.
            await SendAllRequests(requests);
            System.Windows.Forms.MessageBox.Show(
                "QUALEVEX request has been sent for processing. Check back soon for results.",
                "QUALEVEX Request Sent",
                System.Windows.Forms.MessageBoxButtons.OK);
        }
        catch (Exception exception)
        {
            System.Windows.Forms.MessageBox.Show(
                $"An error occurred while generating the QUALEVEX request:\n\n{exception.Message}.",
                "QUALEVEX Error",
                System.Windows.Forms.MessageBoxButtons.OK);
        }
        finally
        {
            Loading = false;
        }
    });

    /// <summary>
    /// A missing first observation becomes DateTime.MaxValue and a missing last one becomes
    /// DateTime.MinValue. A missing date therefore sorts after, or before, any real date rather
    /// than being null.
    /// </summary>
    private QualeVexRequestArgs CreateRequestArgs(string requestType)
    {
        var requestArgs = new QualeVexRequestArgs
        {
            RequestType = requestType,
            Field = Field,
            FieldID = FieldID,
            CropPlanting = CropPlanting,
            CropPlantingHydrology = CropPlantingHydrology,
            FieldHydrology = FieldHydrology,
            FieldSoilPropertiesTable = _fieldSoilPropertiesTable,
            FirstSoilMoistureDate = FirstSoilMoistureObservationDate ?? DateTime.MaxValue,
            LastSoilMoistureDate = LastSoilMoistureObservationDate ?? DateTime.MinValue,
            SeedingDate = CropPlantingHydrology.CropSeedDate,
            ModelStartDate = ModelStartDate,
            ModelEndDate = ModelEndDate,
            GKFieldTopicAdapter = new FileSyncTopicAdapter_Desktop(_gkFieldTopic),
            ElevationGridPath = ElevationGrid.Path,
            ZoneGridPath = ZoneMap.Path
        };
        
        return requestArgs;
    }

    /// <summary>
    /// Generates a QualeVex model request for each day from the Model Start Date through the Model End Date. Each earlier request
    /// reuses the last day's request with its weather data shortened by 1 day, 2 days, 3 days, etc., respectively.
    ///
    /// This is a way to gain a historical understanding of the model output (soil moisture) metrics through the selected time span.
    /// </summary>
    private List<QualeVexProcessingRequestRequestDTO> GenerateRequestsForDateRange(QualeVexProcessingRequestRequestDTO lastDayRequest)
    {
        // Example: with the start on June 1, the end on June 4 and N weather entries in the
        // last-day request, the loop adds June 3 with N-1 entries, June 2 with N-2 and June 1 with
        // N-3. An end date before the start date yields only the last-day request.
        var requests = new List<QualeVexProcessingRequestRequestDTO> { lastDayRequest };
        var daysBack = 1;
        for (var modelDate = ModelEndDate.AddDays(-1); modelDate >= ModelStartDate; modelDate = modelDate.AddDays(-1))
        {
            var requestJson = lastDayRequest.RequestJson.Clone();
            // Trims entries from the end of the list. The weather list must hold more entries than
            // the number of days before the end date, or GetRange throws and the send command
            // reports the error.
            requestJson.WeatherData = lastDayRequest.RequestJson.WeatherData.GetRange(
                0,
                lastDayRequest.RequestJson.WeatherData.Count - daysBack);
            requestJson.ModelDate = modelDate;
            var request = new QualeVexProcessingRequestRequestDTO
            {
                CropPlantingID = lastDayRequest.CropPlantingID,
                RequestType = lastDayRequest.RequestType,
                FieldID = lastDayRequest.FieldID,
                RequestJson = requestJson,
                QualeVexConfigId = lastDayRequest.QualeVexConfigId
            };
            // Inserting at the front keeps the list in ascending model-date order, so the earliest
            // day is posted first and the end date last.
            requests.Insert(0, request);
            daysBack++;
        }

        return requests;
    }

    /// <summary>
    /// Posts each request in list order and throws on the first null or unsuccessful result, which
    /// stops the rest. The request list reloads only when every post succeeds.
    /// </summary>
    private async Task SendAllRequests(List<QualeVexProcessingRequestRequestDTO> requests)
    {
        foreach (var request in requests)
        {
            var result = await _qualeVexServerRequestRepository.CreateQualeVexProcessingRequest(request);
            if (result is null || !result.Success)
            {
                throw new Exception("One or more QUALEVEX requests failed to process.");
            }
        }

        await UpdateQualeVexRequests();
    }

    /// <summary>
    /// Fetches every request for the current crop planting and rebuilds the rows on the UI thread.
    /// CropPlanting must already be set, so this depends on SetField.
    /// </summary>
    private async Task UpdateQualeVexRequests()
    {
        var cropPlantingId = CropPlanting.CropPlantingID;
        var result = await _qualeVexServerRequestRepository.GetQualeVexProcessingRequestsForCropPlanting(cropPlantingId);
        
        RunOnUIThread(() =>
        {
            QualeVexRequestGroups.Clear();
            
            var requestRows = new List<QualeVexProcessingRequestRow>();
            var requests = result.Data;
            // Requests that share a non-empty batch ID become one row. Its requests are newest
            // first, and it is Completed only when all of them are. Its request date is the
            // earliest timestamp, its model date the latest, its start the earliest start, and its
            // day count the group size.
            foreach (var request in requests.Where(x => x.RequestJson.RequestBatchID != Guid.Empty).GroupBy(x => x.RequestJson.RequestBatchID))
            {
                var requestRow = new QualeVexProcessingRequestRow
                {
                    requests = request.OrderByDescending(x => x.TimeStamp).ToList(),
                    Completed = request.All(x => x.Completed),
                    RequestDate = request.Min(x => x.TimeStamp),
                    ModelDate = request.Max(x => x.RequestJson.ModelDate),
                    ModelStartDate = request.Min(x => x.RequestJson.StartDate),
                    DayCount = request.Count()
                };
                requestRows.Add(requestRow);
            }

            // Requests with an empty batch ID each become a one-day row of their own.
            foreach (var request in requests.Where(x => x.RequestJson.RequestBatchID == Guid.Empty))
            {
                var requestRow = new QualeVexProcessingRequestRow
                {
                    requests = [request],
                    Completed = request.Completed,
                    RequestDate = request.TimeStamp,
                    ModelDate = request.RequestJson.ModelDate,
                    ModelStartDate = request.RequestJson.StartDate,
                    DayCount = 1
                };
                requestRows.Add(requestRow);
            }
            
            // Batched and single rows are merged and shown newest request first.
            var orderedItems = requestRows.OrderByDescending(x => x.RequestDate);
            QualeVexRequestGroups.Add(orderedItems);
        });
        RaisePropertyChanged(nameof(QualeVexRequestGroups));
    }

    /// <summary>
    /// Clears both grid paths, then sets them relative to the field folder from files found on
    /// disk. A missing folder path yields "NOT_FOUND" and leaves both grids empty.
    /// </summary>
    private void TryToFillInDefaultGrid()
    {
        ElevationGrid.Path = string.Empty;
        ZoneMap.Path = string.Empty;
        var gkFieldFolderPath = _gkFieldFolderPath;
        if (string.IsNullOrWhiteSpace(gkFieldFolderPath))
        {
            DefaultGridName = "NOT_FOUND";
            return;
        }
        
        var filename = @"MapsData\Elevation.grd";
        if (File.Exists(gkFieldFolderPath + @"\" + filename))
        {
            ElevationGrid.Path = filename;
            RaisePropertyChanged(nameof(ElevationGrid));
        }

        // Checked after Elevation.grd, so when both files exist the Lidar grid becomes the
        // elevation grid.
        filename = @"MapsData\Lidar.grd";
        if (File.Exists(gkFieldFolderPath + @"\" + filename))
        {
            ElevationGrid.Path = filename;
            RaisePropertyChanged(nameof(ElevationGrid));
        }

        // Only .bmp files directly in the field folder are considered. Each name, with any "S "
        // prefix removed, is searched for in the ZoneMaps folder.
        var allFiles = Directory.GetFiles(gkFieldFolderPath);
        foreach (var file in allFiles)
        {
            if (!file.ToLower().EndsWith(".bmp")) continue;

            // Found Bitmap file
            var shortFile = Path.GetFileNameWithoutExtension(file);
            if (shortFile.StartsWith("S "))
            {
                // strip out the "S " prefix from the file name.
                shortFile = shortFile.Substring(2);
            }

            // No zone grid is matched when the ZoneMaps folder does not exist. It is listed again
            // for every bitmap.
            var zoneMapsFolder = gkFieldFolderPath + @"\ZoneMaps\";
            if (!Directory.Exists(zoneMapsFolder)) continue;
            var zoneMapFiles = Directory.GetFiles(zoneMapsFolder);
            foreach (var zoneMapFile in zoneMapFiles)
            {
                // Matching ignores case and takes the first .grd whose path contains the bitmap
                // name. For example, "S North.bmp" gives "North", which matches
                // "ZoneMaps\north_zones.grd"; the method then returns at once.
                if (zoneMapFile.ToLower().Contains(shortFile.ToLower()) &&
                    zoneMapFile.ToLower().EndsWith(".grd"))
                {
                    // Found a match
                    DefaultGridName = @"ZoneMaps\" + Path.GetFileName(zoneMapFile);
                    ZoneMap.Path = DefaultGridName;
                    RaisePropertyChanged(nameof(ZoneMap));
                    return;
                }
            }
        }

        // Reached when there are no bitmaps, no ZoneMaps folder or no matching grid. ZoneMap.Path
        // stays empty.
        DefaultGridName = "NOT_FOUND";
    }
    
    /// <summary>
    /// Rows that are not completed are refused with a message. Any exception in building or saving
    /// the files is caught and shown in a message box.
    /// </summary>
    public RelayCommand<QualeVexProcessingRequestRow> ExportCommand => new (async (QualeVexProcessingRequestRow row) =>
    {
            try
            {
                if (!row.Completed)
                {
                    System.Windows.Forms.MessageBox.Show(
                        "The selected request is not completed yet. Please refresh this list and proceed with export once the request has completed.",
                        "QUALEVEX Export Error",
                        System.Windows.Forms.MessageBoxButtons.OK);
                    return;
                }
                
                var primaryCsv = new CRCSV();
                // The diagnostic inputs come only from the request with the latest model date in
                // the row.
                var diagnostics = CreateRequestDiagnosticCSV(row.requests.OrderByDescending(x => x.RequestJson.ModelDate).FirstOrDefault());

                // Some heading names repeat, such as TimeStepCounter and Dap, because the columns
                // cover three sections: water flux, water storage and crop growth.
                var headings = new List<string>
                {
                    "ModelDate",
                    "Zone",
                    "PolygridID",
                    "TimeStepCounter",
                    "SeasonCounter",
                    "Dap",
                    "Wr",
                    "GroundwaterDepth",
                    "SurfaceStorage",
                    "IrrigationDay",
                    "Infiltration",
                    "Runoff",
                    "DeepPerc",
                    "CR",
                    "GwIn",
                    "Es",
                    "EsPot",
                    "Tr",
                    "TrPot",
                    "TimeStepCounter",
                    "GrowingSeason",
                    "Dap",
                    "ThValues",
                    "TimeStepCounter",
                    "SeasonCounter",
                    "Dap",
                    "GDD",
                    "CumulativeGDD",
                    "RootDepth",
                    "CanopyCover",
                    "CanopyCoverNS",
                    "HarvestIndex",
                    "HarvestIndexAdjusted",
                    "DryYield",
                    "FreshYield",
                    "YieldPotential"
                };
                primaryCsv.AddHeadings(headings);

                // Requests are written newest model date first. Each water-flux entry of each
                // polygrid adds one row, so polygrids with no flux entries add nothing.
                foreach (var request in row.requests.OrderByDescending(x => x.RequestJson.ModelDate))
                {
                    foreach (var fieldPolygrid in request.ResultJson.FieldPolygrids)
                    {
                        var waterStorage = fieldPolygrid.WaterStorage;
                        var cropGrowth = fieldPolygrid.CropGrowth;

                        foreach (var waterFlux in fieldPolygrid.WaterFlux)
                        {
                            // Water-storage and crop-growth columns use only the first entry of
                            // their lists and are left empty when a list is empty. ThValues is
                            // joined with semicolons.
                            var rowToAdd = new List<string>()
                            {
                                request.RequestJson.ModelDate.ToString("dd-MM-yyyy"),
                                fieldPolygrid.Zone.ToString(),
                                fieldPolygrid.FieldPolygridID,
                                waterFlux.TimeStepCounter,
                                waterFlux.SeasonCounter,
                                waterFlux.Dap,
                                waterFlux.Wr,
                                waterFlux.GroundwaterDepth,
                                waterFlux.SurfaceStorage,
                                waterFlux.IrrigationDay,
                                waterFlux.Infiltration,
                                waterFlux.Runoff,
                                waterFlux.DeepPerc,
                                waterFlux.CR,
                                waterFlux.GwIn,
                                waterFlux.Es,
                                waterFlux.EsPot,
                                waterFlux.Tr,
                                waterFlux.TrPot,
                                waterStorage.Count > 0 ? waterStorage[0].TimeStepCounter : string.Empty,
                                waterStorage.Count > 0 ? waterStorage[0].GrowingSeason : string.Empty,
                                waterStorage.Count > 0 ? waterStorage[0].Dap : string.Empty,
                                waterStorage.Count > 0 && waterStorage[0].ThValues != null ? string.Join(";", waterStorage[0].ThValues) : string.Empty,
                                cropGrowth.Count > 0 ? cropGrowth[0].TimeStepCounter : string.Empty,
                                cropGrowth.Count > 0 ? cropGrowth[0].SeasonCounter : string.Empty,
                                cropGrowth.Count > 0 ? cropGrowth[0].Dap : string.Empty,
                                cropGrowth.Count > 0 ? cropGrowth[0].GDD.ToString() : string.Empty,
                                cropGrowth.Count > 0 ? cropGrowth[0].CumulativeGDD.ToString() : string.Empty,
                                cropGrowth.Count > 0 ? cropGrowth[0].RootDepth.ToString() : string.Empty,
                                cropGrowth.Count > 0 ? cropGrowth[0].CanopyCover.ToString() : string.Empty,
                                cropGrowth.Count > 0 ? cropGrowth[0].CanopyCoverNS.ToString() : string.Empty,
                                cropGrowth.Count > 0 ? cropGrowth[0].HarvestIndex.ToString() : string.Empty,
                                cropGrowth.Count > 0 ? cropGrowth[0].HarvestIndexAdjusted.ToString() : string.Empty,
                                cropGrowth.Count > 0 ? cropGrowth[0].DryYield.ToString() : string.Empty,
                                cropGrowth.Count > 0 ? cropGrowth[0].FreshYield.ToString() : string.Empty,
                                cropGrowth.Count > 0 ? cropGrowth[0].YieldPotential.ToString() : string.Empty
                            };
                            primaryCsv.AddRow(rowToAdd);
                        }
                    }
                }

                // The suggested name has the field ID and today's date in day-month-year form. The
                // user may change it in the dialog.
                var fileName = $"SW-export_{FieldID}_{DateTime.Now:dd-MM-yyyy}";
                
                var dlg = new SaveFileDialog
                {
                    FileName = fileName,
                    DefaultExt = ".csv",
                    Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*",
                };
                
                var dialogResult = dlg.ShowDialog();

                if (dialogResult == true)
                {
                    primaryCsv.Save(dlg.FileName);
                    foreach (var (type, csv) in diagnostics)
                    {
                        // Diagnostic files go into the folder the user chose, but they are named
                        // from the suggested base name plus "_" and the type, not from the name
                        // the user typed.
                        csv.Save(Path.Combine(Path.GetDirectoryName(dlg.FileName) ?? string.Empty, fileName + "_" + type + ".csv"));
                    }
                }
            }
            catch (Exception exception)
            {
                System.Windows.Forms.MessageBox.Show(
                    $"An error occurred while exporting:\n\n{exception.Message}.", 
                    "QUALEVEX Error", 
                    System.Windows.Forms.MessageBoxButtons.OK);
            }
    });

    /// <summary>
    /// Toggles the whole list: if every row is selected (or the list is empty), all rows are
    /// deselected; otherwise all rows are selected.
    /// </summary>
    public ICommand SelectAllCommand => new DelegateCommand(() =>
    {
        RunOnUIThread(() =>
        {
            var allSelected = QualeVexRequestGroups.All(x => x.IsSelected);
            foreach (var x in QualeVexRequestGroups) x.IsSelected = !allSelected;
            RaisePropertyChanged(nameof(QualeVexRequestGroups));
        });
    });

    /// <summary>
    /// Starts a reload of the request list from the server through UpdateQualeVexRequests.
    /// </summary>
    public ICommand RefreshCommand => new DelegateCommand(() =>
    {
        RunOnUIThread(() =>
        {
            UpdateQualeVexRequests();
        });
    });
    
    public void UpdateStatusMessage(string statusMessage)
    {
    }

    /// <summary>
    /// Builds four CSVs from one request's input JSON: the request dates and crop, the weather
    /// rows, the soil layers per zone, and the field polygrids. Each is returned with the type name
    /// that the export appends to its file name.
    /// </summary>
    private List<(string type, CRCSV csv)> CreateRequestDiagnosticCSV(QualeVexProcessingRequestDto request)
    {
        var requestCSV = new CRCSV();
        var weatherCSV = new CRCSV();
        var soilCSV = new CRCSV();
        var fieldPolygridCSV = new CRCSV();

        var requestHeadings = new List<string>
        {
            "StartDate",
            "EndDate",
            "PlantingDate",
            "Crop",
        };
        requestCSV.AddHeadings(requestHeadings);
        
        var requestRows = new List<string>
        {
            request.RequestJson.StartDate.ToString("dd-MM-yyyy"),
            request.RequestJson.ModelDate.ToString("dd-MM-yyyy"),
            request.RequestJson.PlantingDate.ToString("dd-MM-yyyy"),
            request.RequestJson.Crop.Name
        };
        requestCSV.AddRow(requestRows);

        var weatherHeadings = new List<string>
        {
            "Date", 
            "MaxTemp_degC",
            "MinTemp_degC",
            "ET_Ref",
            "Precipitation_mm",
            "Irrigation_mm",
        };
        weatherCSV.AddHeadings(weatherHeadings);
        
        foreach (var weather in request.RequestJson.WeatherData)
        {
            var csvRow = new List<string>
            {
                weather.IntervalDateTime,
                weather.MaxTemp_degC.ToString(),
                weather.MinTemp_degC.ToString(),
                weather.ET_Ref.ToString(),
                weather.Precipitation_mm.ToString(),
                weather.Irrigation_mm.ToString(),
            };
            weatherCSV.AddRow(csvRow);
        }

        // The second Layer_WiltingPoint and Layer_FieldCapacity headings belong to the initial
        // water content values, while the first pair belongs to the soil layer.
        var soilPropertyHeadings = new List<string>
        {
            "Zone",
            "CurveNumber",
            "REW",
            "SoilType",
            "Layer_Num",
            "Layer_Thickness_cm",
            "Layer_WiltingPoint",
            "Layer_FieldCapacity",
            "Layer_Saturation",
            "Layer_KSat",
            "Layer_Penetrability",
            "Layer_TAW",
            "Layer_Depletion",
            "Layer_WiltingPoint",
            "Layer_FieldCapacity",
            "Layer_AvailableWater_mm",
            "Layer_AvailableWater_percent",
        };
        soilCSV.AddHeadings(soilPropertyHeadings);
        
        foreach (var soilProperties in request.RequestJson.SoilProperties)
        {
            var soilProperty = soilProperties.Value;
            var zone = soilProperties.Key;
            // Each soil layer is paired with the initial water content entry at the same index.
            // Every zone in SoilProperties needs an InitialWaterContent entry with at least as
            // many items as the zone has layers.
            request.RequestJson.InitialWaterContent.TryGetValue(zone, out var initialWaterContents);
            for (var layerNumber = 0; layerNumber < soilProperty.SoilLayers.Count; layerNumber++)
            {
                var layer = soilProperty.SoilLayers[layerNumber];
                var initialWaterContent = initialWaterContents[layerNumber];

                var csvRow = new List<string>()
                {
                    zone,
                    soilProperty.CurveNumber.ToString(),
                    soilProperty.ReadilyEvaporableWater.ToString(),
                    soilProperty.SoilType,
                    (layerNumber + 1).ToString(),
                    layer.Thickness_cm.ToString(),
                    layer.WiltingPoint.ToString(),
                    layer.FieldCapacity.ToString(),
                    layer.Saturation.ToString(),
                    layer.Ksat.ToString(),
                    layer.Penetrability.ToString(),
                    initialWaterContent.TAW.ToString(),
                    initialWaterContent.Depletion.ToString(),
                    initialWaterContent.WiltingPoint.ToString(),
                    initialWaterContent.FieldCapacity.ToString(),
                    initialWaterContent.AvailableWater__mm.ToString(),
                    initialWaterContent.AvailableWater__percent.ToString(),
                };
                soilCSV.AddRow(csvRow);
            }
        }

        var fieldPolygridHeadings = new List<string>
        {
            "FieldPolygridID",
            "Zone",
            "Acres",
        };
        fieldPolygridCSV.AddHeadings(fieldPolygridHeadings);
        
        foreach (var fieldPolygrid in request.RequestJson.FieldPolygrids)
        {
            var csvRow = new List<string>
            {
                fieldPolygrid.FieldPolygridID,
                fieldPolygrid.Zone.ToString(),
                fieldPolygrid.Acres.ToString(),
            };
            fieldPolygridCSV.AddRow(csvRow);
        }

        var csvs = new List<(string, CRCSV)>
        {
            ("request", requestCSV),
            ("weather", weatherCSV),
            ("soil_properties", soilCSV),
            ("field_polygirds", fieldPolygridCSV),
        };
        return csvs;
    }
    
    /// <summary>
    /// There is no object-level error, so this always returns an empty string.
    /// </summary>
    public string Error => string.Empty;

    /// <summary>
    /// Only ModelStartDate is validated; every other column returns an empty string, which WPF
    /// treats as valid.
    /// </summary>
    public string this[string columnName]
    {
        get
        {
            switch (columnName)
            {
                case nameof(ModelStartDate):
                    // Validation stays silent until the start date has been edited after SetField.
                    // The start date may then equal the seeding date but not be later than it.
                    if (!_modelStartDateTouched)
                    {
                        return string.Empty;
                    }
                    if (ModelStartDate > SeedingDate)
                    {
                        return "Model Date must be on or before Seeding Date.";
                    }
                    break;
            }
            return string.Empty;
        }
    }
}
