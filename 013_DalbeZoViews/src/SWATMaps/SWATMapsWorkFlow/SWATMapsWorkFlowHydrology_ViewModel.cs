/*
 * Drives the hydrology step of the SWAT maps workflow: it collects a field's crop, soil and sensor
 * context, lets the user pick a grid type, depth, interval, unit, smoothing and model dates, and
 * runs the injected hydrology maps generator to produce a grid and an optional KMZ. SetField must
 * be called before a run, because it loads the field objects, derives the model start and end
 * dates from soil moisture observations, and fills in default elevation and zone map paths. Most
 * property setters end by recalculating the output file names through UpdateGridFilenames, which
 * runs on the UI thread. RunCommand snapshots the current choices, runs the model on a background
 * task and reports errors back into HydrologyErrors.
 */
using CoordinateSharp;
using DalbeZo.Helper;
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.WPF;
using CropRecordsClientDB;
using CropRecordsClientDB.Models.FileSync;
using CropRecordsClientDB_Standard;
using CropRecordsPCL;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Field.FieldHydrology;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.QualeVex.HydrologyGrids;
using CropRecordsPCL.WaterModel;
using CropRecordsPCL.WaterModel.HydrologyGrids;
using CropRecordsWPF;
using DynamicData;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;

/// <summary>
/// View model for the hydrology tab in the SWAT maps workflow.
/// </summary>
[SRDITransient]
public class SWATMapsWorkFlowHydrology_ViewModel : SWATMapsWorkFlowBase, IHydrologyMaps_Generator_ProgressUpdater
{
    /// <summary>
    /// The file name calculator and the maps generator work as a pair: the first names the grid
    /// file and the second derives the KMZ name from that grid path, both in UpdateGridFilenames
    /// and GetHydrologyGridSavePaths.
    /// </summary>
    private readonly HydrologyGridFileNameCalculator _hydrologyGridFileNameCalculator;
    private readonly IHydrologyMaps_Generator _hydrologyMapsGenerator;
    /// <summary>
    /// Queried once per run for the soil moisture percentage at SelectedInchDepth between the
    /// seeding date and the season end.
    /// </summary>
    private readonly SoilMoisturePercentageRetriever _soilMoisturePercentageRetriever;
    #region Fields

    private bool _isCancelling_SaveSandSiltValuesImmediatelyCommand;

    /// <summary>
    /// Field context set by SetField on the UI thread; the run methods read these fields directly,
    /// so SetField has to finish before RunCommand is used.
    /// </summary>
    private Farm_Desktop _farm;
    private Field _field;
    private IFieldHydrology _fieldHydrology;
    private ICropPlanting _cropPlanting;
    private ICropPlantingHydrology _cropPlantingHydrology;
    /// <summary>
    /// Looked up from the field repository in SetField and may be null when the field has no soil
    /// properties; the table below is null in that case too.
    /// </summary>
    private IFieldSoilProperties? _fieldSoilProperties;
    private FieldSoilPropertiesTable? _fieldSoilPropertiesTable;

    /// <summary>
    /// One status updater shared by the four workflow controls built in the constructor and by
    /// UpdateStatusMessage, so their status messages all go to the same place.
    /// </summary>
    private SWATMapsWorkFlowStatusUpdater _StatusUpdater = new SWATMapsWorkFlowStatusUpdater();
    /// <summary>
    /// Root folder of the field's files; relative paths such as "MapsData\Elevation.grd" and the
    /// zone map paths are resolved against it. Stays empty until SetField runs.
    /// </summary>
    private String _GKFieldFolderPath = "";
    private IFileSyncTopic _gkFieldTopic;
    private IFieldRepository _fieldRepository;
    private readonly FileHelper _fileHelper;

    /// <summary>
    /// Used for run errors and for the message logged when RunCommand starts its background work.
    /// </summary>
    private ILogger<SWATMapsWorkFlowHydrology_ViewModel> _logger;

    private readonly ClientDeviceUser _clientDeviceUser;
    private readonly CansisDataLoader _cansisDataLoader;
    private readonly HydrologyAutoInterpolator _hydrologyAutoInterpolator;
    private readonly ZoneQualeVexEstimateHistoryView_TabNavigator _zoneQualeVexEstimateHistoryViewTabNavigator;
    private readonly IHourlyWeather_Provider _hourlyWeatherProvider;
    private readonly ElevationGridAltitudeFinder _elevationGridAltitudeFinder;
    private readonly SwatMapsGridFileAndZoneLocator _swatMapsGridFileAndZoneLocator;
    private readonly WriteQualeVexDiagnosticsToFileStateRememberer _writeQualeVexDiagnosticsToFileStateRememberer;
    private readonly HydrologyGridTypeFinder _hydrologyGridTypeFinder;
    private readonly WeatherSummaryRetriever _weatherSummaryRetriever;
    private readonly QualeVexWorkFlowFieldProperties_ViewModel _qualeVexWorkFlowFieldPropertiesViewModel;
    private bool _isDebug;
    private bool _qualeVexAdvancedDiagnostics;

    /// <summary>
    /// Display slot for the generated grid; TryProcessRunCommand2 stores a successful result here
    /// and ClearGrids empties it.
    /// </summary>
    public SWATMapsWorkFlowDescriptionViewButtonWithoutState HydrologyTransmogrified { get; set; }

    public SWATMapsWorkFlowFileSelectionWithoutState ZoneMap { get; set; }

    public SWATMapsWorkFlowFileSelectionWithoutState ElevationGrid { get; set; }

    /// <summary>
    /// Its Grid is set to the same object as HydrologyTransmogrified.Grid in SetField, and its Path
    /// is recalculated by UpdateGridFilenames.
    /// </summary>
    public SWATMapsWorkFlowCheckBoxViewButtonPathWithoutState HydrologyGridSave { get; set; }

    /// <summary>
    /// Filled by SetField; the first entry is a prompt, and TryToCreateMultipleGrids swaps that
    /// prompt for "Smooth 9x9 grid" before running.
    /// </summary>
    public BindingList<string> AvailableSmoothingGridTypes { get; set; } = new BindingList<string>();

    /// <summary>
    /// Replaced as a whole in InitializeHydrologyGrids, not appended to.
    /// </summary>
    public BindingList<string> HydrologyGridTypeNames { get; set; } = new BindingList<string>();

    /// <summary>
    /// Depths used by the multi-grid loop in TryToCreateMultipleGrids; a subset of HydrologyDepths.
    /// </summary>
    public BindingList<string> StandardDepths { get; set; } = new BindingList<string>();

    /// <summary>
    /// Choices bound to GridDepthToGenerate; SetField starts with the first entry, "Total Profile".
    /// </summary>
    public BindingList<string> HydrologyDepths { get; set; } = new BindingList<string>();

    /// <summary>
    /// Cleared at the start of each run and refilled by ShowAnyErrors from the run result.
    /// </summary>
    public BindingList<SWATMapsWorkFlowHydrologyError_ViewModel> HydrologyErrors { get; set; } = new BindingList<SWATMapsWorkFlowHydrologyError_ViewModel>();

    /// <summary>
    /// Default folder that OpenDiagnosticsFileLocationCommand creates when missing and opens.
    /// </summary>
    private string _diagnosticsFileLocation = "C:\\\\JalmeDor\\\\QualeVex\\\\Diagnostics";

    public SWATMapsWorkFlowHydrology_ViewModel(ILogger<SWATMapsWorkFlowHydrology_ViewModel> logger,
        ClientDeviceUser clientDeviceUser, HydrologyGridFileNameCalculator hydrologyGridFileNameCalculator,
        IHydrologyMaps_Generator hydrologyMapsGenerator, SoilMoisturePercentageRetriever soilMoisturePercentageRetriever,
        CansisDataLoader cansisDataLoader, HydrologyAutoInterpolator hydrologyAutoInterpolator,
        ZoneQualeVexEstimateHistoryView_TabNavigator zoneQualeVexEstimateHistoryViewTabNavigator,
        IHourlyWeather_Provider hourlyWeatherProvider,
        ElevationGridAltitudeFinder elevationGridAltitudeFinder,
        SwatMapsGridFileAndZoneLocator swatMapsGridFileAndZoneLocator, WriteQualeVexDiagnosticsToFileStateRememberer writeQualeVexDiagnosticsToFileStateRememberer,
        HydrologyGridTypeFinder hydrologyGridTypeFinder, WeatherSummaryRetriever weatherSummaryRetriever,
        QualeVexWorkFlowFieldProperties_ViewModel qualeVexWorkFlowFieldPropertiesViewModel,
        IFieldRepository fieldRepository,
        FileHelper fileHelper)
    {
        #region Set up constructor injected fields

        _logger = logger;
        _clientDeviceUser = clientDeviceUser;
        _cansisDataLoader = cansisDataLoader;
        _hydrologyAutoInterpolator = hydrologyAutoInterpolator;
        _zoneQualeVexEstimateHistoryViewTabNavigator = zoneQualeVexEstimateHistoryViewTabNavigator;
        _hourlyWeatherProvider = hourlyWeatherProvider;
        _elevationGridAltitudeFinder = elevationGridAltitudeFinder;
        _swatMapsGridFileAndZoneLocator = swatMapsGridFileAndZoneLocator;
        _writeQualeVexDiagnosticsToFileStateRememberer = writeQualeVexDiagnosticsToFileStateRememberer;
        _hydrologyGridTypeFinder = hydrologyGridTypeFinder;
        _hydrologyGridFileNameCalculator = hydrologyGridFileNameCalculator;
        _hydrologyMapsGenerator = hydrologyMapsGenerator;
        _soilMoisturePercentageRetriever = soilMoisturePercentageRetriever;
        _fieldRepository = fieldRepository;
        _fileHelper = fileHelper;
        _weatherSummaryRetriever = weatherSummaryRetriever;
        _qualeVexWorkFlowFieldPropertiesViewModel = qualeVexWorkFlowFieldPropertiesViewModel;

        #endregion

        // Loads the column lists built from the properties of the CANSIS and hydrology row types
        // and sorts them.
        ListColumn.LoadListColumns(typeof(CANSISRow).GetProperties()).Sort();
        ListColumn.LoadListColumns(typeof(HydrologyRow).GetProperties()).Sort();

        // Must be set before the two Initialize calls, since both decide on this flag which depth
        // and grid type entries to offer.
        QualeVexAdvancedDiagnostics = ClientDeviceUserSettings_Manager.HasQualeVexAdvancedDiagnostics(_clientDeviceUser);

        // Fills the depth lists and the grid type names; neither touches the workflow controls
        // created below.
        InitializeHydrologyDepths();
        InitializeHydrologyGrids();

        // Each workflow control is registered with TrackForDisposal from the base class and
        // reports through the shared _StatusUpdater. The elevation and zone map selections both
        // filter on the "grd" extension.
        ElevationGrid = new SWATMapsWorkFlowFileSelectionWithoutState("ElevationGrid", "grd", "", _StatusUpdater);
        TrackForDisposal(ElevationGrid);

        ZoneMap = new SWATMapsWorkFlowFileSelectionWithoutState("ZoneMap", "grd", "", _StatusUpdater);
        TrackForDisposal(ZoneMap);

        HydrologyTransmogrified = new SWATMapsWorkFlowDescriptionViewButtonWithoutState("HydrologyTransmogrified", _StatusUpdater);
        TrackForDisposal(HydrologyTransmogrified);

        // The grid save box starts checked and the KMZ save box unchecked, so a first run writes
        // only the grid file.
        HydrologyGridSave = new SWATMapsWorkFlowCheckBoxViewButtonPathWithoutState("HydrologyGridSave", true, "", _StatusUpdater);
        TrackForDisposal(HydrologyGridSave);

        HydrologyKMZSave = new SWATMapsWorkFlowCheckBoxViewButtonPathWithoutState("HydrologyKMZSave", false, "", _StatusUpdater);
        TrackForDisposal(HydrologyKMZSave);

        IsDebug = GlobalFlags.IsDebug();

        // Has to come after the controls above exist: the SelectedHydrologyGrid setter it ends in
        // calls UpdateGridFilenames, which writes HydrologyGridSave and HydrologyKMZSave, and for
        // a non-null grid it clears HydrologyTransmogrified.Grid.
        RefreshSelectedHydrologyGrid();
    }

    public bool IsDebug
    {
        get { return _isDebug; }
        set
        {
            _isDebug = value;
            RaisePropertyChanged("IsDebug");
        }
    }

    public bool QualeVexAdvancedDiagnostics
    {
        get { return _qualeVexAdvancedDiagnostics; }
        set
        {
            _qualeVexAdvancedDiagnostics = value;
            RaisePropertyChanged("QualeVexAdvancedDiagnostics");
        }
    }

    /// <summary>
    /// Not stored here; reads and writes go through the injected rememberer, so the value belongs
    /// to that object rather than to this view model.
    /// </summary>
    public bool WriteDiagnosticsToFile
    {
        get { return _writeQualeVexDiagnosticsToFileStateRememberer.GetWriteDiagnosticsToFileState(); }
        set
        {
            _writeQualeVexDiagnosticsToFileStateRememberer.SetWriteDiagnosticsToFileState(value);
            RaisePropertyChanged("WriteDiagnosticsToFile");
        }
    }

    public string DiagnosticsFileLocation
    {
        get { return _diagnosticsFileLocation; }
        set
        {
            _diagnosticsFileLocation = value;
            RaisePropertyChanged("DiagnosticsFileLocation");
        }
    }

    /// <summary>
    /// Each access builds a new command. The folder is created first when missing, so opening it in
    /// Explorer always has a target.
    /// </summary>
    public ICommand OpenDiagnosticsFileLocationCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                if (!Directory.Exists(_diagnosticsFileLocation))
                {
                    Directory.CreateDirectory(_diagnosticsFileLocation);
                }
                _fileHelper.OpenDirectoryWithWindowsExplorer(_diagnosticsFileLocation);
            });
        }
    }

    /// <summary>
    /// Builds the depth lists in display order. Without advanced diagnostics: Total Profile,
    /// Developed Root Zone, Undeveloped Root Zone, Total Potential Root Zone (four entries, two of
    /// them standard). With it, Evaporable Zone is inserted before the root zones and SubSoil is
    /// appended (six entries, three standard).
    /// </summary>
    private void InitializeHydrologyDepths()
    {
        HydrologyDepths.Add("Total Profile");
        if (QualeVexAdvancedDiagnostics) { StandardDepths.Add("Evaporable Zone"); }

        StandardDepths.Add("Developed Root Zone");
        StandardDepths.Add("Undeveloped Root Zone");
        // Copies the standard depths in the middle, so StandardDepths stays an ordered subset of
        // HydrologyDepths.
        HydrologyDepths.AddRange(StandardDepths);
        HydrologyDepths.Add("Total Potential Root Zone");
        if (QualeVexAdvancedDiagnostics) { HydrologyDepths.Add("SubSoil"); }
    }

    /// <summary>
    /// Advanced diagnostics lists every grid type name known to the grid type finder; otherwise
    /// only the two basic names are offered.
    /// </summary>
    private void InitializeHydrologyGrids()
    {
        var basic = new List<string>
        {
            "Volumetric Water Content"
            ,"Actual Plant Available Water"
        };
        HydrologyGridTypeNames = QualeVexAdvancedDiagnostics
            ? new BindingList<string>(_hydrologyGridTypeFinder.AllHydrologyGridTypeNames())
            : new BindingList<string>(basic);
    }

    /// <param name="statusUpdater">The status updater to forward handle interactions between ViewModel and qualevex application</param>
    public void Load(SWATMapsWorkFlowState state, IQualeVexStatusUpdater? statusUpdater)
    {
        _StatusUpdater.SetSWATMapsWorkFlowStatus(state.Status);
    }

    /// <summary>
    /// Set the field
    /// </summary>
    public async Task SetField(Farm_Desktop farm, Field field, ICropPlanting cropPlanting, ICropPlantingHydrology cropPlantingHydrology, IFieldHydrology fieldHydrology,
        IFileSyncTopic gkFieldTopic, string gkFieldFolderPath)
    {
        // Both observation dates stay null when the seeding year is in the future or
        // GetMoistureSensorDateRange finds nothing, and the date rules below then fall back to the
        // seeding date.
        DateTime? firstSoilMoistureObservationDate = null;
        DateTime? lastSoilMoistureObservationDate = null;
        DateTime today = DateTime.Today;
        // The sensor lookup is awaited off the UI thread (ConfigureAwait(false)), so every view
        // model property below is set inside RunOnUIThread.
        if (cropPlantingHydrology.CropSeedDate.Year <= today.Year)
        {
            (firstSoilMoistureObservationDate, lastSoilMoistureObservationDate) =
                await GetMoistureSensorDateRange(field, fieldHydrology, cropPlantingHydrology.CropSeedDate.Year).ConfigureAwait(false);
        }

        RunOnUIThread(() =>
        {
            _farm = farm;

            _field = field;
            // A null field gives the all-zero GUID text rather than an empty string.
            FieldID = _field?.FieldID.ToString() ?? Guid.Empty.ToString(); ;
            _cropPlanting = cropPlanting;
            _fieldHydrology = fieldHydrology;
            _cropPlantingHydrology = cropPlantingHydrology;

            // The soil properties table is taken from the repository here and later handed to the
            // model in HydrologyMap_FieldInfo.
            _fieldSoilProperties = _fieldRepository.FieldSoilProperties(_field);
            _fieldSoilPropertiesTable = _fieldSoilProperties?.FieldSoilPropertiesTable;
            _gkFieldTopic = gkFieldTopic;
            _GKFieldFolderPath = gkFieldFolderPath;

            ElevationGrid.SetField(gkFieldFolderPath);
            ZoneMap.SetField(gkFieldFolderPath);

            // The save controls point at the displayed grid object, so a later result stored in
            // HydrologyTransmogrified.Grid is what they save or view.
            HydrologyGridSave.Grid = HydrologyTransmogrified.Grid;
            HydrologyKMZSave.Grid = HydrologyTransmogrified.Grid;
            SeedingDate = _cropPlantingHydrology.CropSeedDate;

            // The model starts two days after the first soil moisture observation; with no
            // observation it starts on the seeding date. For example, a first observation on day D
            // gives a start on D+2.
            ModelStartDate = firstSoilMoistureObservationDate == null ? _cropPlantingHydrology.CropSeedDate : firstSoilMoistureObservationDate.Value.AddDays(2);

            // Season end rules: if the start is today or later, end three months after the start.
            // Otherwise end on the last observation (or three months after the start when there is
            // none), never before the start, and clipped to yesterday when the start is before
            // yesterday. For example, start D, today D+30, last observation D+40 gives an end of
            // D+29.
            if (today <= ModelStartDate)
                { FarmingSeasonEnd = ModelStartDate.AddMonths(3); }
            else
            {
                DateTime date;
                if (!lastSoilMoistureObservationDate.HasValue)
                    { date = ModelStartDate.Date.AddMonths(3); }
                else if (lastSoilMoistureObservationDate.Value < ModelStartDate)
                    { date = ModelStartDate; }
                else
                    { date = lastSoilMoistureObservationDate.Value; }

                DateTime yesterday = today.AddDays(-1);
                if (ModelStartDate < yesterday && date > yesterday)
                    { date = yesterday; }

                FarmingSeasonEnd = date;
            }

            // Each FarmingSeasonEnd and FarmingSeasonEndHour assignment starts a background LKG
            // reset and a file name recalculation, so these assignments each queue that work
            // again.
            FarmingSeasonEndHour = 00;

            // Both pickers start hidden; the weather range picker is shown again by the
            // SelectedHydrologyGrid setter when a dynamic grid type is chosen.
            DateTimePickerForPercentAvailableWaterIsVisible = Visibility.Collapsed;
            WeatherDataRangePickerIsVisible = Visibility.Collapsed;

            // Cleared before adding so repeated SetField calls do not duplicate the smoothing
            // choices.
            AvailableSmoothingGridTypes.Clear();
            AvailableSmoothingGridTypes.Add("Choose Smoothing Operation:");
            AvailableSmoothingGridTypes.Add("None");
            AvailableSmoothingGridTypes.Add("Smooth 3x3 grid");
            AvailableSmoothingGridTypes.Add("Smooth 5x5 grid");
            AvailableSmoothingGridTypes.Add("Smooth 7x7 grid");
            AvailableSmoothingGridTypes.Add("Smooth 9x9 grid");
            SelectedGridSmoothing = "Smooth 9x9 grid";

            ProgressBarProgress = 0;

            TrackForDisposal(HydrologyDepths);
            SeedingDate = _cropPlantingHydrology.CropSeedDate;
        });

        // Runs after the first UI block so that the file names it recalculates use the season end,
        // hour and grid chosen above.
        await SetGridDepthToGenerate(HydrologyDepths[0]).ConfigureAwait(false);

        RunOnUIThread(() =>
        {
            // The UTM zone comes from the field's latitude and longitude through CoordinateSharp's
            // UTM long zone.
            var nZone = new Coordinate(_fieldHydrology.Lat, _fieldHydrology.Lon);
            UTMZone = nZone.UTM.LongZone;

            SelectedGridSmoothing = "Smooth 9x9 grid";

            // Needs _GKFieldFolderPath, which the first UI block set, to look for default
            // elevation and zone map grids.
            TryToFillInDefaultGrid();
            return;
        });

        // The CANSIS soil data for the field is loaded after the UI values are set and before the
        // LKG values are reset.
        await _cansisDataLoader.Load(_fieldHydrology).ConfigureAwait(false);

        await UpdateLKGInfo();
        RunOnUIThread(async() =>
        {
            // Setting the final grid type last triggers one more file name update with all field
            // values in place.
            FinalGridType = HydrologyFinalGridType.Total;
            return;
        });
    }

    /// <summary>
    /// Clears both map paths, then looks for defaults under the field folder. "MapsData\Lidar.grd"
    /// wins over "MapsData\Elevation.grd" when both exist, because it is checked second. For the
    /// zone map, each .bmp in the folder gives a name (minus a leading "S "), and the first .grd in
    /// ZoneMaps whose name contains it, ignoring case, is chosen.
    /// </summary>
    private void TryToFillInDefaultGrid()
    {
        ElevationGrid.Path = "";
        ZoneMap.Path = "";
        var topPath = _GKFieldFolderPath;
        if (topPath != "")
        {
            string relativePath = "MapsData\\Elevation.grd";
            if (File.Exists(topPath + "\\" + relativePath))
            {
                ElevationGrid.Path = relativePath;
                RaisePropertyChanged("ElevationGrid");
            }

            relativePath = "MapsData\\Lidar.grd";
            if (File.Exists(topPath + "\\" + relativePath))
            {
                ElevationGrid.Path = relativePath;
                RaisePropertyChanged("ElevationGrid");
            }

            var dir = Directory.GetFiles(topPath);
            foreach (var file in dir)
            {
                if (file.ToLower().EndsWith(".bmp"))
                {
                    // Example: "S North 40.bmp" gives "North 40", which matches "ZoneMaps\north 40
                    // zones.grd".
                    var targetZoneMap = Path.GetFileNameWithoutExtension(file);
                    if (targetZoneMap.StartsWith("S "))
                        {targetZoneMap = targetZoneMap.Substring(2);}

                    var dir2 = Directory.GetFiles(topPath + "\\ZoneMaps\\");
                    foreach (var zoneFile in dir2)
                    {
                        if (zoneFile.ToLower().Contains(targetZoneMap.ToLower()) && zoneFile.ToLower().EndsWith(".grd"))
                        {
                            DefaultGridName = "ZoneMaps\\" + Path.GetFileName(zoneFile);
                            ZoneMap.Path = DefaultGridName;
                            RaisePropertyChanged("ZoneMap");
                            // Returns on the first match, so DefaultGridName is set from the first
                            // .bmp and zone file pair found in directory order.
                            return;
                        }
                    }
                }
            }
        }

        // Reached when the folder path is empty or no zone map matched, even if an elevation grid
        // was found above.
        DefaultGridName = "NOT_FOUND";
        return;
    }

    /// <summary>
    /// Counts zones at one depth in inches and requires that count to be 0 or 10, throwing
    /// otherwise. For example, 10 zones at 12 inches returns 10, none returns 0, and 7 throws.
    /// </summary>
    private static int countDepthOfZones(List<FieldSoilPropertiesTable_Zone> zones, int inchDepth)
    {
        var nDepth = zones.Count(t => t.Depth_Inches == inchDepth);
        if ((nDepth != 0) && (nDepth != 10))
            {throw new Exception("Count of zones for inch depth " + inchDepth + " is not either zero or 10. It is " + nDepth);}

        return nDepth;
    }

    private string _defaultGridName;

    /// <summary>
    /// Default grid to use for elevations
    /// </summary>
    public string DefaultGridName
    {
        get { return _defaultGridName; }
        set
        {
            _defaultGridName = value;
            RaisePropertyChanged("DefaultGridName");
        }
    }

    private string _fieldID = string.Empty;

    public string FieldID
    {
        get { return _fieldID; }
        set
        {
            _fieldID = value;
            RaisePropertyChanged("FieldID");
        }
    }

    /// <summary>
    /// Whether or not to save the KMZ output to KMZ files
    /// </summary>
    public SWATMapsWorkFlowCheckBoxViewButtonPathWithoutState _hydrologyKMZSave;

    public SWATMapsWorkFlowCheckBoxViewButtonPathWithoutState HydrologyKMZSave
    {
        get { return _hydrologyKMZSave; }
        set
        {
            _hydrologyKMZSave = value;
            RaisePropertyChanged("HydrologyKMZSave");
        }
    }

    private string _gridDepthToGenerate = "Total Profile";

    /// <summary>
    /// Depth of grid to generate for our hydrology system.
    /// </summary>
    public string GridDepthToGenerate
    {
        get { return _gridDepthToGenerate; }
        set
        {
            Task.Run((async () =>
            {
                await SetGridDepthToGenerate(value);
            }));

            RaisePropertyChanged("GridDepthToGenerate");
        }
    }

    /// <summary>
    /// Every depth choice currently maps to 12 inches and the Total grid type. A name not listed
    /// changes only the stored depth name.
    /// </summary>
    private async Task SetGridDepthToGenerate(string gridDepthToGenerate)
    {
        // The name is stored and announced before the switch, so a name not in the switch still
        // becomes the current depth name and is used by the next file name calculation.
        _gridDepthToGenerate = gridDepthToGenerate;
        RaisePropertyChanged("GridDepthToGenerate");
        switch (gridDepthToGenerate)
        {
            case "Total Profile":
                {
                    await SetSelectedHydrologyDepthInInches("12 Inches Depth");
                    FinalGridType = HydrologyFinalGridType.Total;
                    break;
                }
            case "Evaporable Zone":
                {
                    await SetSelectedHydrologyDepthInInches("12 Inches Depth");
                    FinalGridType = HydrologyFinalGridType.Total;
                    break;
                }
            case "Developed Root Zone":
                {
                    await SetSelectedHydrologyDepthInInches("12 Inches Depth");
                    FinalGridType = HydrologyFinalGridType.Total;
                    break;
                }
            case "Undeveloped Root Zone":
                {
                    await SetSelectedHydrologyDepthInInches("12 Inches Depth");
                    FinalGridType = HydrologyFinalGridType.Total;
                    break;
                }
            case "Total Potential Root Zone":
                {
                    await SetSelectedHydrologyDepthInInches("12 Inches Depth");
                    FinalGridType = HydrologyFinalGridType.Total;
                    break;
                }
            case "SubSoil":
                {
                    await SetSelectedHydrologyDepthInInches("12 Inches Depth");
                    FinalGridType = HydrologyFinalGridType.Total;
                    break;
                }
        }
    }

    private string _selectedHydrologyDepthInInches;

    /// <summary>
    /// Depth in inches the hydrology input should be output for. For Example, 24 would output a hydrology grid for
    /// the hydrology data for a depth of 6", 18" and 24".
    /// </summary>
    public string SelectedHydrologyDepthInInches
    {
        get { return _selectedHydrologyDepthInInches; }
        set
        {
            SetSelectedHydrologyDepthInInches(value).GetAwaiter().GetResult();
        }
    }

    private async Task SetSelectedHydrologyDepthInInches(string selectedHydrologyDepthInInches)
    {
        // The field is set before the file name update is scheduled, so UpdateGridFilenames reads
        // the new depth through SelectedInchDepth.
        _selectedHydrologyDepthInInches = selectedHydrologyDepthInInches;
        try
        {
            RunOnUIThread(() =>
            {
                UpdateGridFilenames();
                return;
            });
        }
        catch (Exception exp)
        {
            // If scheduling the file name update throws, both output paths are cleared so no stale
            // file name is left in place.
            HydrologyGridSave.Path = string.Empty;
            HydrologyKMZSave.Path = string.Empty;
        }
        // A depth change invalidates any earlier run, so the progress bar goes back to zero.
        ProgressBarProgress = 0;
        RaisePropertyChanged("SelectedHydrologyDepthInInches");
    }

    /// <summary>
    /// The inch depth used by the soil moisture lookup and the file name calculator, converted from
    /// the depth label by InchDepthConverter.
    /// </summary>
    private int SelectedInchDepth
    {
        get
        {
            return InchDepthConverter.SelectedInchDepth(SelectedHydrologyDepthInInches);
        }
    }

    /// <summary>
    /// The UTM Zone of the grid to be generated
    /// </summary>
    public int UTMZone
    {
        get { return _utmZone; }
        set
        {
            _utmZone = value;
            RaisePropertyChanged("UTMZone");
        }
    }

    private int _utmZone;

    /// <summary>
    /// The selected grid smoothing type to be used.
    /// </summary>
    public string SelectedGridSmoothing
    {
        get { return _selectedGridSmoothing; }
        set
        {
            _selectedGridSmoothing = value;
            RaisePropertyChanged("SelectedGridSmoothing");
        }
    }

    private string _selectedGridSmoothing;

    /// <summary>
    /// Moisture Model Start Date (When Have We Installed the Sensors)
    /// </summary>
    public DateTime ModelStartDate
    {
        get { return _modelStartDate; }
        set
        {
            _modelStartDate = value;
            RaisePropertyChanged("ModelStartDate");
        }
    }

        /// <summary>
        /// Seeding Date
        /// </summary>
        public DateTime SeedingDate
    {
        get { return _seedingDate; }
        set
        {
            _seedingDate = value;
            RaisePropertyChanged("SeedingDate");
        }
    }

    /// <summary>
    /// Each call adds another handler to the given view model, so it should be made once per pair
    /// of view models.
    /// </summary>
    public void RegisterWorkflowFieldPropertiesChanges(QualeVexWorkFlowFieldProperties_ViewModel fieldPropertiesViewModel)
    {
        fieldPropertiesViewModel.PropertyChanged += QualeVexWorkflowFieldPropertiesChanged;
    }

    /// <summary>
    /// Only CropSeedDate changes are forwarded, copying the new seed date into SeedingDate; other
    /// property changes are ignored.
    /// </summary>
    private void QualeVexWorkflowFieldPropertiesChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(QualeVexWorkFlowFieldProperties_ViewModel.CropSeedDate)) { return; }
        SeedingDate = ((QualeVexWorkFlowFieldProperties_ViewModel)sender).CropSeedDate;
    }

    /// <summary>
    /// Date to End Simulation
    /// </summary>
    public DateTime FarmingSeasonEnd
    {
        get
        {
            return _farmingSeasonEnd;
        }
        set
        {
            _farmingSeasonEnd = value;
            RaisePropertyChanged("FarmingSeasonEnd");
            Task.Run(async () =>
            {
                await UpdateLKGInfo();
                UpdateGridFilenames();
            });
        }
    }

    /// <summary>
    /// Starts at DateTime.MinValue until SetField derives a real end date.
    /// </summary>
    private DateTime _farmingSeasonEnd = DateTime.MinValue;

    int _farmingSeasonEndHour = 14;

    /// <summary>
    /// Model End Hour (0-24)
    /// </summary>
    public int FarmingSeasonEndHour
    {
        get
        {
            return _farmingSeasonEndHour;
        }
        set
        {
            if (value < 0) { return; }
            if (value > 24) { return; }
            _farmingSeasonEndHour = value;
            RaisePropertyChanged("FarmingSeasonEndHour");
            Task.Run(async () =>
            {
                await UpdateLKGInfo();
                UpdateGridFilenames();
            });
        }
    }

    private string _selectedHydrologyGridTypeName = "Volumetric Water Content";

    public string SelectedHydrologyGridTypeName
    {
        get { return _selectedHydrologyGridTypeName; }
        set
        {
            _selectedHydrologyGridTypeName = value;
            RaisePropertyChanged("SelectedHydrologyGridTypeName");
            RefreshSelectedHydrologyGrid();
        }
    }

    /// <summary>
    /// Combines the chosen type name, interval ("at time" or "cumulative") and unit ("%", "mm" or
    /// "inches") into one grid type object through the factories and the grid type finder. Called
    /// by each of the three setters and by the constructor.
    /// </summary>
    private void RefreshSelectedHydrologyGrid()
    {
        var selectedGridInterval = HydrologyGridIntervalFactory.GetHydrologyGridInterval(_gridInterval);
        var selectedGridTypeUnit = HydrologyGridTypeUnitFactory.GetHydrologyGridTypeUnit(_gridUnit);
        var selectedHydrologyGrid = _hydrologyGridTypeFinder.GetHydrologyGridType(_selectedHydrologyGridTypeName, selectedGridInterval, selectedGridTypeUnit);
        SelectedHydrologyGrid = selectedHydrologyGrid;
    }

    private HydrologyGridType _selectedHydrologyGrid;

    /// <summary>
    /// Setting this recalculates file names first, then, for a non-null grid, shows the weather
    /// range picker only for dynamic grids, clears the displayed result and resets progress. A null
    /// grid only hides the picker.
    /// </summary>
    public HydrologyGridType SelectedHydrologyGrid
    {
        get { return _selectedHydrologyGrid; }
        set
        {
            _selectedHydrologyGrid = value;
            UpdateGridFilenames();
            if (_selectedHydrologyGrid == null)
            {
                WeatherDataRangePickerIsVisible = Visibility.Collapsed;
            }
            else
            {
                WeatherDataRangePickerIsVisible = _selectedHydrologyGrid.DynamicGrid ? Visibility.Visible : Visibility.Collapsed;
                HydrologyTransmogrified.Grid.SurferGrid = null;
                ProgressBarProgress = 0;
            }
            RaisePropertyChanged("SelectedHydrologyGrid");
        }
    }

    public BindingList<string> GridIntervals { get; set; } = new BindingList<string>
    {
        "at time"
        , "cumulative"
    };

    /// <summary>
    /// Defaults to "at time" with unit "mm", matching the first grid type refresh in the
    /// constructor.
    /// </summary>
    private string _gridInterval = "at time";

    public string GridInterval
    {
        get{ return _gridInterval;
        }
        set
        {
            _gridInterval = value;
            RaisePropertyChanged("GridInterval");
            RefreshSelectedHydrologyGrid();
        }
    }

    public BindingList<string> GridUnits { get; set; } = new BindingList<string>
    {
        "%"
        , "mm"
        ,"inches"
    };

    private string _gridUnit = "mm";
    /// <summary>
    /// grid unit %, mm , inches
    /// </summary>

    public string GridUnit
    {
        get { return _gridUnit; }
        set
        {
            _gridUnit = value;
            RaisePropertyChanged("GridUnit");
            RefreshSelectedHydrologyGrid();
        }
    }

    private int _progressBarProgress;

    /// <summary>
    /// Status of the running process.
    /// </summary>
    public int ProgressBarProgress
    {
        get { return _progressBarProgress; }
        set
        {
            _progressBarProgress = value;
            RaisePropertyChanged("ProgressBarProgress");
        }
    }

    private int _progressBarMaximum = 5;

    /// <summary>
    /// Maximum value of the progress bar.
    /// </summary>
    public int ProgressBarMaximum
    {
        get { return _progressBarMaximum; }
        set
        {
            _progressBarMaximum = value;
            RaisePropertyChanged("ProgressBarMaximum");
        }
    }

    #endregion

    /// <summary>
    /// Specifies whether or not it is possible to cancel the saving of sand silt values immediately.
    /// </summary>
    public bool IsCancelable_SaveSandSiltValuesImmediatelyCommand
    {
        get { return _isCancelable_SaveSandSiltValuesImmediatelyCommand; }
        set
        {
            _isCancelable_SaveSandSiltValuesImmediatelyCommand = value;
            RaisePropertyChanged("IsCancelable_SaveSandSiltValuesImmediatelyCommand");
        }
    }

    private bool _isCancelable_SaveSandSiltValuesImmediatelyCommand;

    private Visibility _dateTimePickerForPercentAvailableWaterIsVisible = Visibility.Collapsed;

    /// <summary>
    /// Determines if the date time picker for percent available water is visible.
    /// </summary>
    public Visibility DateTimePickerForPercentAvailableWaterIsVisible
    {
        get { return _dateTimePickerForPercentAvailableWaterIsVisible; }
        set
        {
            _dateTimePickerForPercentAvailableWaterIsVisible = value;
            RaisePropertyChanged("DateTimePickerForPercentAvailableWaterIsVisible");
        }
    }

    private Visibility _kmzUTMRequiredIsVisible;

    /// <summary>
    /// determines if the UTM Zone is required in the filename
    /// </summary>
    public Visibility KMZUTMRequired
    {
        get { return _kmzUTMRequiredIsVisible; }
        set
        {
            _kmzUTMRequiredIsVisible = value;
            RaisePropertyChanged("KMZUTMRequired");
        }
    }

    private Visibility _weatherDataRangePickerIsVisible = Visibility.Collapsed;

    public Visibility WeatherDataRangePickerIsVisible
    {
        get { return _weatherDataRangePickerIsVisible; }
        set
        {
            _weatherDataRangePickerIsVisible = value;
            RaisePropertyChanged("WeatherDataRangePickerIsVisible");
        }
    }

    public Visibility KMZUTMRequiredIsVisible
    {
        get { return _kmzUTMRequiredIsVisible; }
        set
        {
            _kmzUTMRequiredIsVisible = value;
            RaisePropertyChanged("KMZUTMRequiredIsVisible");
        }
    }

    public double PercentWaterUsedPerDay
    {
        get { return _percentWaterUsedPerDay; }
        set
        {
            _percentWaterUsedPerDay = value;
            RaisePropertyChanged("PercentWaterUsedPerDay");
        }
    }

    private double _percentWaterUsedPerDay = Double.NaN;

    public double EvapotranspirationRateInMMPerDay
    {
        get { return _evapotranspirationRateInMMPerDay; }
        set
        {
            _evapotranspirationRateInMMPerDay = value;
            RaisePropertyChanged("EvapotranspirationRateInMMPerDay");
        }
    }

    private double _evapotranspirationRateInMMPerDay = Double.NaN;

    /// <summary>
    /// Backed by _percentAvailableWaterLKG; UpdateLKGInfo sets it to 0.
    /// </summary>
    public double MMAvailableWaterLKG
    {
        get { return _percentAvailableWaterLKG; }
        set
        {
            _percentAvailableWaterLKG = value;
            RaisePropertyChanged("MMAvailableWaterLKG");
        }
    }

    private double _percentAvailableWaterLKG = Double.NaN;

    public int PercentAvailableWaterZone
    {
        get { return _percentAvailableWaterZone; }
        set
        {
            _percentAvailableWaterZone = value;
            RaisePropertyChanged("PercentAvailableWaterZone");
        }
    }

    /// <summary>
    /// int.MinValue marks a zone that was never chosen; the value is passed to the generator as is.
    /// </summary>
    private int _percentAvailableWaterZone = int.MinValue;

    public DateTime MMAvailableWaterLKGDT
    {
        get { return _percentAvailableWaterLKGDT; }
        set
        {
            _percentAvailableWaterLKGDT = value;
            RaisePropertyChanged("MMAvailableWaterLKGDT");
        }
    }

    private DateTime _percentAvailableWaterLKGDT = new DateTime(2000, 1, 1);

    /// <summary>
    /// The setter shows "Working..." and raises a notification, stores the value, then resets the
    /// LKG info and recalculates file names on a background task. A second notification is raised
    /// after that work, and file name errors there clear both paths.
    /// </summary>
    public DateTime PercentAvailableWaterDateTime
    {
        get { return _percentAvailableWaterDateTime; }
        set
        {
            LKGInfo = "Working...";
            RaisePropertyChanged("PercentAvailableWaterDateTime");
            _percentAvailableWaterDateTime = value;
            Task.Run(async () =>
            {
                await UpdateLKGInfo();
                try
                {
                    UpdateGridFilenames();
                }
                catch (Exception e)
                {
                    HydrologyGridSave.Path = string.Empty;
                    HydrologyKMZSave.Path = string.Empty;
                }
                RaisePropertyChanged("PercentAvailableWaterDateTime");
            });
        }
    }

    private DateTime _percentAvailableWaterDateTime = DateTime.Now;

    /// <summary>
    /// Puts the LKG display into its empty state: the date becomes DateTime.MinValue, both amounts
    /// become 0 and LKGInfo reads "No value for this date time.". It does this on the UI thread
    /// whatever the date or field.
    /// </summary>
    public async Task UpdateLKGInfo()
    {
        RunOnUIThread(() =>
        {
            MMAvailableWaterLKGDT = DateTime.MinValue;
            MMAvailableWaterLKG = 0;
            EvapotranspirationRateInMMPerDay = 0;
            LKGInfo = "No value for this date time.";
        });
    }

    public string LKGInfo
    {
        get { return _lkgInfo; }
        set
        {
            _lkgInfo = value;
            RaisePropertyChanged("LKGInfo");
        }
    }

    private string _lkgInfo = "Working...";

    /// <summary>
    /// Provides Overall Progress in the Hydrology Tab.
    /// </summary>
    public string OverallProgress
    {
        get { return overallProgress; }
        set
        {
            overallProgress = value;
            RaisePropertyChanged("OverallProgress");
        }
    }

    private string overallProgress = "";

    public bool WarnMe
    {
        get { return _warnMe; }
        set
        {
            _warnMe = value;
            RaisePropertyChanged("WarnMe");
        }
    }

    private bool _warnMe = true;

    /// <summary>
    /// Recalculates both output paths on the UI thread. The choose-a-grid type and the two
    /// composite all-grids types have no single output file, so their paths are left empty. For
    /// other types the grid name comes from the calculator and the KMZ name is derived from that
    /// grid path; any exception clears both.
    /// </summary>
    public void UpdateGridFilenames()
    {
        RunOnUIThread(() =>
        {
            if (_selectedHydrologyGrid is HydrologyGridType_ChooseGrid)
            {
                HydrologyGridSave.Path = string.Empty;
                HydrologyKMZSave.Path = string.Empty;
            }
            else if (_selectedHydrologyGrid is HydrologyGridType_Dynamic_AllGrids)
            {
                HydrologyGridSave.Path = string.Empty;
                HydrologyKMZSave.Path = string.Empty;
            }
            else if (_selectedHydrologyGrid is HydrologyGridType_Dynamic_AllProductionGrids)
            {
                HydrologyGridSave.Path = string.Empty;
                HydrologyKMZSave.Path = string.Empty;
            }
            else
            {
                try
                {
                    if (HydrologyGridSave != null)
                    {
                        // Uses the raw season end and the hour separately, plus the inch depth and
                        // the depth name, so any change to those values must be followed by this
                        // method to keep the path current.
                        HydrologyGridSave.Path = _hydrologyGridFileNameCalculator.CalculateHydrologyGridFileName(_selectedHydrologyGrid, _finalGridType,
                            _farmingSeasonEnd, _farmingSeasonEndHour, SelectedInchDepth, GridDepthToGenerate);
                    }

                    if (HydrologyKMZSave != null)
                    {
                        // Derived from the grid path just set, so the KMZ file always follows the
                        // grid file's name.
                        HydrologyKMZSave.Path = _hydrologyMapsGenerator.CalculateHydrologyKMZFileNameFromGridFilePath(HydrologyGridSave.Path);
                    }
                }
                catch (Exception exp)
                {
                    HydrologyGridSave.Path = string.Empty;
                    HydrologyKMZSave.Path = string.Empty;
                }
            }
            // Both notifications are raised even when the paths did not change, so bound views
            // refresh their path text.
            RaisePropertyChanged("HydrologyGridSave");
            RaisePropertyChanged("HydrologyKMZSave");
        });
    }

    private HydrologyFinalGridType _finalGridType = HydrologyFinalGridType.Total;

    /// <summary>
    /// Changing the final grid type changes the output file names, so the setter recalculates them.
    /// </summary>
    public HydrologyFinalGridType FinalGridType
    {
        get
        {
            return _finalGridType;
        }
        set
        {
            _finalGridType = value;
            RaisePropertyChanged("FinalGridType");
            UpdateGridFilenames();
        }
    }

    public bool AutoCompleteClearAllValuesCommandIsRunning
    {
        get { return autoCompleteClearAllValuesCommandIsRunning; }
        set
        {
            autoCompleteClearAllValuesCommandIsRunning = value;
            RaisePropertyChanged("AutoCompleteClearAllValuesCommandIsRunning");
            RaisePropertyChanged("AnyCommandIsRunning");
            RaisePropertyChanged("ShowCancelButton");
        }
    }

    /// <summary>
    /// Setting this also raises notifications for AnyCommandIsRunning and ShowCancelButton, which
    /// derive from it.
    /// </summary>
    public bool CommandIsRunning
    {
        get { return commandIsRunning; }
        set
        {
            commandIsRunning = value;
            RaisePropertyChanged("CommandIsRunning");
            RaisePropertyChanged("AnyCommandIsRunning");
            RaisePropertyChanged("ShowCancelButton");
        }
    }

    public bool AnyCommandIsRunning
    {
        get { return commandIsRunning ; }
    }

    public bool CommandIsCancelling
    {
        get { return commandIsCancelling; }
        set
        {
            commandIsCancelling = value;
            RaisePropertyChanged("CommandIsCancelling");
            RaisePropertyChanged("ShowCancelButton");
        }
    }

    public bool AutoCompleteWithCANSISDataCommandIsCancelling
    {
        get { return autoCompleteWithCANSISDataCommandIsCancelling; }
        set
        {
            autoCompleteWithCANSISDataCommandIsCancelling = value;
            RaisePropertyChanged("AutoCompleteWithCANSISDataCommandIsCancelling");
            RaisePropertyChanged("ShowCancelButton");
        }
    }

    public bool AutoCompleteClearAllValuesCommandIsCancelling
    {
        get { return autoCompleteClearAllValuesCommandIsCancelling; }
        set
        {
            autoCompleteClearAllValuesCommandIsCancelling = value;
            RaisePropertyChanged("AutoCompleteClearAllValuesCommandIsCancelling");
            RaisePropertyChanged("ShowCancelButton");
        }
    }

    private bool autoCompleteClearAllValuesCommandIsRunning;
    private bool commandIsRunning;
    private bool commandIsCancelling;
    private bool autoCompleteWithCANSISDataCommandIsCancelling;
    private bool autoCompleteClearAllValuesCommandIsCancelling;

    /// <summary>
    /// True only while a run is in progress and no cancel has been requested; once Cancel is
    /// pressed the button hides until RunCommand's continuation clears both flags.
    /// </summary>
    public bool ShowCancelButton
    {
        get { return AnyCommandIsRunning && !commandIsCancelling; }
    }

    /// <summary>
    /// Each access builds a new command. Cancelling marks the run as cancelling and signals the
    /// token source at most once; the running generator sees it through the token passed in
    /// RunCommand.
    /// </summary>
    public ICommand CancelCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                if (AnyCommandIsRunning)
                {
                    CommandIsCancelling = true;

                    if (_cancellationTokenSource != null && !_cancellationTokenSource.IsCancellationRequested)
                    {
                        _cancellationTokenSource?.Cancel();
                    }
                }
            });
        }
    }

    private bool CanExecuteRunCommand()
    {
        return
            (!commandIsRunning && !commandIsCancelling);
    }

    private bool CanExecuteAutoRunCommand()
    {
        return
            (!commandIsRunning && !commandIsCancelling);
    }
    /// <summary>
    /// Replaced by a fresh source at the start of each run, so a cancel from an earlier run does
    /// not carry over.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

    public ICommand RunCommand
    {
        get
        {
            // Sets the running flag and a new cancellation source on the calling thread, clears
            // old errors, then picks the work by grid type: the two composite types go to their
            // own methods and any other type goes to ProcessRunCommand, whose result is shown
            // through ShowAnyErrors.
            return new DelegateCommand(async () =>
            {
                CommandIsRunning = true;
                _cancellationTokenSource = new CancellationTokenSource();
                ViewModelBase_Manager.ClearBindingList(HydrologyErrors);
                Task.Run(async () =>
                {
                    ProcessGridResult? processGridResult = null;
                    if (_selectedHydrologyGrid is HydrologyGridType_Dynamic_AllGrids)
                    {
                        await ProcessAutoRunCommand(_cancellationTokenSource.Token);
                    }
                    else if (_selectedHydrologyGrid is HydrologyGridType_Dynamic_AllProductionGrids)
                    {
                        await ProcessAutoProductionRunCommand(_cancellationTokenSource.Token);
                    }
                    else
                    {
                        processGridResult = await ProcessRunCommand(_cancellationTokenSource.Token);
                        ShowAnyErrors(processGridResult);
                    }
                }).ContinueWith(t =>
                {
                    RunOnUIThread(() =>
                    {
                        CommandIsRunning = false;
                        CommandIsCancelling = false;
                    });
                });
                // Logged right after the background task is started, before it completes.
                _logger.LogError(TimeStamped.StringMessage($"{MethodBase.GetCurrentMethod().DeclaringType.FullName}.{MethodBase.GetCurrentMethod().Name}: Run Command finished."));
            });
        }
    }

    public void ResetProgressBar()
    {
    }

    /// <summary>
    /// Advances the bar by numSteps but never past ProgressBarMaximum. For example, with a maximum
    /// of 5 and progress at 4, three steps leave it at 5.
    /// </summary>
    public void UpdateProgress(int numSteps)
    {
        for (int i = 0; i < numSteps; i++)
        {
            if (ProgressBarProgress < ProgressBarMaximum)
            {
                ProgressBarProgress++;
            }
        }
    }

    /// <summary>
    /// Called by the generator through the progress updater interface; the message goes both to the
    /// shared workflow status and to OverallProgress.
    /// </summary>
    public void UpdateStatusMessage(string statusMessage)
    {
        _StatusUpdater?.UpdateStatusMessage(statusMessage);
        OverallProgress = statusMessage;
    }

    private void ResetPage(IHydrologyMaps_Generator_ProgressUpdater? progressUpdater)
    {
        ClearGrids();
        ProgressBarProgress = 0;
        progressUpdater?.UpdateStatusMessage(string.Empty);
    }

    /// <summary>
    /// Drops the loaded zone, elevation and result grids so stale data is not shown or reused in
    /// the next run.
    /// </summary>
    protected override void ClearGrids()
    {
        ZoneMap.Grid.SurferGrid = null;
        ElevationGrid.Grid.SurferGrid = null;
        HydrologyTransmogrified.Grid.SurferGrid = null;
    }

    /// <summary>
    /// Rebuilds the error list from a run result on the UI thread and shows one dialog if any entry
    /// is an error rather than a warning. When ProcessRunCommand returned null, the exception from
    /// reading the errors is caught here, so the list just stays empty.
    /// </summary>
    private void ShowAnyErrors(ProcessGridResult? processGridResult)
    {
        try
        {
            RunOnUIThread(() =>
            {
                try
                {
                    ViewModelBase_Manager.ClearBindingList(HydrologyErrors);
                    if (processGridResult.ErrorsAndWarnings.Any(t => t.ErrorType == HydrologyMaps_Error_Type.Error))
                    {
                        RunOnUIThread(() => { Dialog.showMessageBox(ParentWindow, "Errors Found!  Check the errors list below for details.", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK); });
                    }
                    foreach (var error in processGridResult.ErrorsAndWarnings)
                    {
                        var viewModel = new SWATMapsWorkFlowHydrologyError_ViewModel();
                        viewModel.SetError(error);
                        HydrologyErrors.Add(viewModel);
                    }
                }
                catch (Exception exp)
                {
                }
            });
        }
        catch (Exception exp)
        {
        }
    }

    /// <summary>
    /// Copies the current UI choices into locals before any await so the run uses one consistent
    /// set of values. Returns null after showing a dialog when the end is not more than an hour
    /// after the seeding date or the model start.
    /// </summary>
    public async Task<ProcessGridResult?> ProcessRunCommand(CancellationToken cancellationToken)
    {
        var selectedHydrologyGrid = _selectedHydrologyGrid;
        var finalGridType = _finalGridType;
        var hydrologyGridSavePath = HydrologyGridSave.Path;
        var hydrologyKMZSavePath = HydrologyKMZSave.Path;
        var selectedHydrologyDepthInInches = SelectedHydrologyDepthInInches;
        var selectedGridSmoothing = SelectedGridSmoothing;
        var percentAvailablewaterDateTime = PercentAvailableWaterDateTime;
        var qualeVexDiagnosticsDirectory = WriteDiagnosticsToFile ? new QualeVexDiagnosticsDirectory() : null;
        // Example: seeding at midnight on day D and an end at D 01:00 is rejected, while D 01:01
        // passes this check.
        if (FarmingSeasonEnd <= SeedingDate.AddHours(1))
        {
            RunOnUIThread(() => { Dialog.showMessageBox(ParentWindow, "Model end date must be after the seeding date. Please ensure the end date is after the seeding date by at least one day.", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK); });
            return null;
        }
        if (FarmingSeasonEnd <= ModelStartDate.AddHours(1))
        {
            RunOnUIThread(() => { Dialog.showMessageBox(ParentWindow, "Model end must be after the start date. Please ensure the model start date is before the end date.", "Error", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK); });
            return null;
        }
        // The depth object passed to the model comes from the depth name (such as "Total
        // Profile"), not from the inch depth string.
        var selectedHydrologyGridDepth = HydrologyGridDepthFactory.HydrologyGridDepth(_gridDepthToGenerate);
        return await ProcessRunCommand2(cancellationToken, selectedHydrologyGrid, selectedHydrologyGridDepth, finalGridType, hydrologyGridSavePath, hydrologyKMZSavePath,
            selectedHydrologyDepthInInches, selectedGridSmoothing, percentAvailablewaterDateTime,_field, _fieldHydrology, qualeVexDiagnosticsDirectory);
    }

    /// <summary>
    /// Thin wrapper that logs any exception from the run and rethrows it, so RunCommand's
    /// continuation still clears the running state.
    /// </summary>
    public async Task<ProcessGridResult?> ProcessRunCommand2(CancellationToken cancellationToken, HydrologyGridType selectedHydrologyGrid, IHydrologyGridDepth selectedHydrologyGridDepth, HydrologyFinalGridType finalGridType, string hydrologyGridSavePath, string hydrologyKMZSavePath, string selectedHydrologyDepthInInches,
        string selectedGridSmoothing, DateTime percentAvailablewaterDateTime, IField field, IFieldHydrology fieldHydrology, QualeVexDiagnosticsDirectory? qualeVexDiagnosticsDirectory)
    {
        try
        {
            return await TryProcessRunCommand2(cancellationToken, selectedHydrologyGrid, selectedHydrologyGridDepth, finalGridType, hydrologyGridSavePath,
                hydrologyKMZSavePath, selectedHydrologyDepthInInches, selectedGridSmoothing, percentAvailablewaterDateTime, field, fieldHydrology, qualeVexDiagnosticsDirectory);
        }
        catch (Exception exp)
        {
            _logger.LogError($"ProcessRunCommand2 error: {exp}");
            throw;
        }
    }

    /// <summary>
    /// Prepares and runs one model pass. It snapshots options, clears displayed grids, settles the
    /// KMZ overwrite question, looks up soil moisture, altitude and the weather station zone,
    /// builds the two argument objects and calls the generator. On success the resulting grid is
    /// shown in HydrologyTransmogrified.
    /// </summary>
    private async Task<ProcessGridResult?> TryProcessRunCommand2(CancellationToken cancellationToken, HydrologyGridType selectedHydrologyGrid, IHydrologyGridDepth selectedHydrologyGridDepth, HydrologyFinalGridType finalGridType,
        string hydrologyGridSavePath,
        string hydrologyKMZSavePath, string selectedHydrologyDepthInInches, string selectedGridSmoothing, DateTime percentAvailableWaterDateTime, IField field, IFieldHydrology fieldHydrology, QualeVexDiagnosticsDirectory? qualeVexDiagnosticsDirectory)
    {
        var utmZone = UTMZone;
        var gkFieldTopicAdapter = new FileSyncTopicAdapter_Desktop(_gkFieldTopic);

        var warnMe = WarnMe;
        var saveHydrologyGrid = HydrologyGridSave.IsChecked;
        var saveHydrologyKMZ = HydrologyKMZSave.IsChecked;
        // The end time combines the season end date with the chosen end hour, while
        // FarmingSeasonEnd itself is passed separately below.
        var farmingSeasonEndToUseInCalculation = FarmingSeasonToUseInCalculation();

        IHydrologyMaps_Generator_ProgressUpdater progressUpdater = this;

        var elevationGridPath = ElevationGrid.Path;
        var basePath = _GKFieldFolderPath;

        // The mm-to-flood grid is always read from this fixed path under the field's MapsData
        // folder.
        var mmToFloodFileName = basePath + "\\MapsData\\BRANELORWaterShed\\BRANELOR-mm_of_Rain_To_flood.grd";

        progressUpdater?.UpdateStatusMessage("Initializing Water Model");

        double percentWaterUsedPerDay = _percentWaterUsedPerDay;
        int percentAvailableWaterZone = _percentAvailableWaterZone;
        DateTime modelStartDate = _modelStartDate;
        DateTime farmingSeasonStart = _seedingDate;
        DateTime farmingSeasonEnd = _farmingSeasonEnd;

        ClearGrids();

        // The KMZ path is resolved through the file sync adapter to the full path on disk before
        // the existence check.
        var gkHydrologyKMZFilePath = gkFieldTopicAdapter.GetFileWritePath(hydrologyKMZSavePath);
        var fullKMZPath = gkHydrologyKMZFilePath.FullPath;
        // With WarnMe on, the user decides: Yes deletes the old KMZ, anything else turns off KMZ
        // saving for this run only. With WarnMe off, an existing KMZ is deleted without asking.
        if (saveHydrologyKMZ && File.Exists(fullKMZPath))
        {
            if (warnMe)
            {
                MessageBoxResult? result = null;
                RunOnUIThread(() => { result = Dialog.showMessageBox(ParentWindow, "File " + fullKMZPath + " exists. Overwrite?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes); });
                if (result == MessageBoxResult.Yes)
                {
                    File.Delete(fullKMZPath);
                }
                else
                {
                    saveHydrologyKMZ = false;
                }
            }
            else
            {
                File.Delete(fullKMZPath);
            }
        }

        // These three lookups run in sequence and all finish before the generator is called, since
        // their results feed the field info.
        var soilMoisture__percentage = await _soilMoisturePercentageRetriever.WhatIsTheMoisturePercentageAt(SelectedInchDepth, _field, _fieldHydrology
            , _seedingDate, _farmingSeasonEnd);
        var altitude = await _elevationGridAltitudeFinder.GetAltitudeInMeters(gkFieldTopicAdapter, ElevationGrid.Path);
        var wsWeatherStationSWATMapsZone = await _swatMapsGridFileAndZoneLocator.GetSwatMapsZone(gkFieldTopicAdapter, ZoneMap.Path, _fieldHydrology.Lat, _fieldHydrology.Lon);

        // Farm and farm field setting are passed as null; the generator gets the field context
        // only through the remaining members.
        var argsFieldInfo = new HydrologyMap_FieldInfo
        {
            Farm = null,
            Field = field,
            FieldHydrology = fieldHydrology,
            FarmFieldSetting = null,
            CropPlanting = _cropPlanting,
            CropPlantingHydrology = _cropPlantingHydrology,
            UtmZone = utmZone,
            HourlyWeatherProvider = _hourlyWeatherProvider,
            GKFieldTopicAdapter = gkFieldTopicAdapter,
            FieldSoilPropertiesTable = _fieldSoilPropertiesTable,
            AltitudeInMeters = altitude,
            WeatherStationSwatZone = wsWeatherStationSWATMapsZone
        };

        var args = new HydrologyMaps_Generator_ProcessGrid_Args
        {
            SaveHydrologyGrid = saveHydrologyGrid,
            SaveHydrologyGridPath = hydrologyGridSavePath,
            SaveKMZ = saveHydrologyKMZ,
            HydrologyKMZSavePath = hydrologyKMZSavePath,
            WarnMe = warnMe,
            FarmingSeasonEndToUseInCalculation = farmingSeasonEndToUseInCalculation,
            ZoneMapPath = ZoneMap.Path,
            ElevationGridPath = ElevationGrid.Path,
            PercentAvailablewaterDateTime = percentAvailableWaterDateTime,
            PercentWaterUsedPerDay = percentWaterUsedPerDay,
            PercentAvailableWaterZone = percentAvailableWaterZone,
            SelectedHydrologyGrid = selectedHydrologyGrid,
            HydrologyGridDepth = selectedHydrologyGridDepth,
            SelectedGridSmoothing = selectedGridSmoothing,
            ModelStartDate = modelStartDate,
            FarmingSeasonStart = farmingSeasonStart,
            FarmingSeasonEnd = farmingSeasonEnd,
            FinalGridType = finalGridType,
            SelectedHydrologyDepthsInInches = new List<string> { selectedHydrologyDepthInInches},
            MMToFloodGridFilename = mmToFloodFileName,
            SoilMoisture__percentage = soilMoisture__percentage,
            QualeVexDiagnosticsDirectory = qualeVexDiagnosticsDirectory
        };

        // The generator gets two callbacks: PromptIfFileExists for overwrite questions on other
        // files and ShowWarning for warnings. It also receives this view model as the progress
        // updater.
        var processGridResult = await _hydrologyMapsGenerator.ProcessGrid(cancellationToken, progressUpdater, args, argsFieldInfo, PromptIfFileExists, ShowWarning);

        if (processGridResult.Success)
        {
            HydrologyTransmogrified.Grid.SurferGrid =
                processGridResult.Grid;
        }
        return processGridResult;
    }

    /// <summary>
    /// Watershed grids are written into MapsData\BRANELORWatershed under the field folder. The model
    /// reads its mm-to-flood grid from a file in that folder.
    /// </summary>
    private static void MakeTheLandMapRWatershedGrids(IFieldHydrology fieldHydrology, string basePath, string elevationGridPath, IHydrologyMaps_Generator_ProgressUpdater? progressUpdater)
    {
        var elevationFileName = basePath + "\\" + elevationGridPath;

        var elevationGrid = GridLoader.LoadGridFromFile(elevationFileName);

        progressUpdater?.UpdateStatusMessage("Generating Topography watershed grids...");

        var factory = new Topography_Wrapper_Factory_Windows();
        var messageBoxWrapper = new MessageBoxWrapperWinForms();

        var gen = new CropRecordsSwatMapsVectorized.TopographyWaterShedGridsGenerator(factory, messageBoxWrapper);

        var topographyWatershedGrids = gen.GenerateTopographyWatershedGrids(elevationGrid, null, fieldHydrology.FlowAccumulationMainMinimumPixelCount);

        progressUpdater?.UpdateStatusMessage("Saving watershed grids...");
        foreach (var grid in topographyWatershedGrids)
        {
            progressUpdater?.UpdateStatusMessage("Saving " + grid.FileName);

            CropRecordsPCL.GIS.SurferGrid.GridSaver.SaveGrid(grid, basePath + "\\MapsData\\BRANELORWatershed\\" + grid.FileName, true);
        }
        progressUpdater?.UpdateStatusMessage("All done making Topography watershed grids.");
    }

    /// <summary>
    /// Returns true when the file does not exist or the user answers Yes; any other result,
    /// including None when no answer was recorded, means do not overwrite.
    /// </summary>
    private bool PromptIfFileExists(string fileName)
    {
        if (!File.Exists(fileName)) { return true; }
        MessageBoxResult dialogResult = MessageBoxResult.None;
        RunOnUIThread(() => { dialogResult = Dialog.showMessageBox(ParentWindow, "File " + fileName + " exists. Do you want to overwrite?", "File Exists", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes); });
        return (dialogResult == MessageBoxResult.Yes);
    }

    private void ShowWarning(string warning)
    {
        RunOnUIThread(() => { Dialog.showMessageBox(ParentWindow, warning, "Warning", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK); });
    }

    /// <summary>
    /// Reloads the soil properties so the validator sees stored values rather than cached ones.
    /// </summary>
    private async Task<bool> CheckHydrologyDepthsAreValid()
    {
        _fieldSoilProperties.Reload();

        return IFieldHydrologySoilPropertyTableValidator.ValidateFieldSoilProperties(_fieldSoilProperties);
    }

    public async Task ProcessAutoProductionRunCommand(CancellationToken cancellationToken)
    {
    }

    public async Task ProcessAutoRunCommand(CancellationToken cancellationToken)
    {
    }

    /// <summary>
    /// Logs any exception and does not rethrow it, so one failing grid ends the whole batch without
    /// faulting the caller.
    /// </summary>
    private async Task CreateMultipleGrids(CancellationToken cancellationToken, string runDescription, List<HydrologyGridType> gridsToRun)
    {
        try
        {
            await TryToCreateMultipleGrids(cancellationToken, runDescription, gridsToRun, this);
        }
        catch (Exception e)
        {
            _logger.LogError($"{e}");
        }
    }

    /// <summary>
    /// Stops at once if the soil property table does not validate. It then runs every grid type for
    /// each standard depth, depth by depth, and reports completion through the shared status
    /// updater.
    /// </summary>
    private async Task TryToCreateMultipleGrids(CancellationToken cancellationToken, string runDescription, List<HydrologyGridType> gridsToRun, IHydrologyMaps_Generator_ProgressUpdater progressUpdater)
    {
        if (!await CheckHydrologyDepthsAreValid()) { return; }

        // The prompt entry is not a real smoothing operation, so it is replaced with the 9x9
        // default before any grid runs.
        if (SelectedGridSmoothing == "Choose Smoothing Operation:")
        {
            SelectedGridSmoothing = "Smooth 9x9 grid";
        }

        foreach (var hydrologyDepth in StandardDepths)
        {
            await TryToCreateMultipleGridsForSingleDepth(cancellationToken, gridsToRun, progressUpdater, hydrologyDepth);
        }

        _StatusUpdater.UpdateStatusMessage("Done Make " + runDescription + " Grids.");
    }

    private async Task TryToCreateMultipleGridsForSingleDepth(CancellationToken cancellationToken, List<HydrologyGridType> gridsToRun, IHydrologyMaps_Generator_ProgressUpdater progressUpdater, string hydrologyDepth)
    {
        foreach (var hydrologyGrid in gridsToRun)
        {
            await TryToCreateMultipleGridsForSingleDepthAndGridType(cancellationToken, progressUpdater, hydrologyDepth, hydrologyGrid);
        }
    }

    /// <summary>
    /// Choose-grid entries are placeholders and are skipped. Grid types that use a percent
    /// available water date go to the weekly loop; all others get one run at the current percent
    /// available water date.
    /// </summary>
    private async Task TryToCreateMultipleGridsForSingleDepthAndGridType(CancellationToken cancellationToken, IHydrologyMaps_Generator_ProgressUpdater progressUpdater, string hydrologyDepth, HydrologyGridType hydrologyGrid)
    {
        if (hydrologyGrid is HydrologyGridType_ChooseGrid)
        {
            return;
        }
        progressUpdater?.UpdateStatusMessage($"Generating grid {hydrologyGrid}");
        var (hydrologyGridSavePath, hydrologyKMZSavePath) = GetHydrologyGridSavePaths(hydrologyGrid, hydrologyDepth);
        var percentAvailableWaterDateTime = _percentAvailableWaterDateTime;
        if (hydrologyGrid.UsesPercentAvailableWaterDate)
        {
            await TryToCreateMultipleGridsForSingleDepthAndGridType_ProcessAsUsesPercentAvailableWaterDate(cancellationToken, hydrologyDepth, hydrologyGrid, percentAvailableWaterDateTime, hydrologyGridSavePath, hydrologyKMZSavePath);
        }
        else
        {
            await TryToCreateMultipleGridsForSingleDepthAndGridType_ProcessAsNormalGrid(cancellationToken, hydrologyDepth, hydrologyGrid, hydrologyGridSavePath, hydrologyKMZSavePath, percentAvailableWaterDateTime);
        }
    }

    /// <summary>
    /// Names the grid and KMZ files the same way UpdateGridFilenames does, from the current depth
    /// fields; any exception gives two empty paths.
    /// </summary>
    private (string, string) GetHydrologyGridSavePaths(HydrologyGridType hydrologyGrid, string hydrologyDepth)
    {
        try
        {
            var hydrologyGridSavePath = _hydrologyGridFileNameCalculator.CalculateHydrologyGridFileName(hydrologyGrid, _finalGridType,
                _farmingSeasonEnd, _farmingSeasonEndHour, SelectedInchDepth, GridDepthToGenerate);
            var hydrologyKMZSavePath = _hydrologyMapsGenerator.CalculateHydrologyKMZFileNameFromGridFilePath(hydrologyGridSavePath);
            return (hydrologyGridSavePath, hydrologyKMZSavePath);
        }
        catch (Exception exp)
        {
            return ("", "");
        }
    }

    private async Task TryToCreateMultipleGridsForSingleDepthAndGridType_ProcessAsNormalGrid(CancellationToken cancellationToken, string hydrologyDepth
        , HydrologyGridType hydrologyGrid, string hydrologyGridSavePath, string hydrologyKMZSavePath, DateTime percentAvailableWaterDateTime)
    {
        // Runs without a diagnostics directory and throws when the result is unsuccessful, which
        // ends the batch through CreateMultipleGrids.
        var selectedHydrologyGridDepth = HydrologyGridDepthFactory.HydrologyGridDepth(hydrologyDepth);
        var processGridResult = await ProcessRunCommand2(cancellationToken, hydrologyGrid, selectedHydrologyGridDepth, _finalGridType, hydrologyGridSavePath, hydrologyKMZSavePath, hydrologyDepth,
            SelectedGridSmoothing,percentAvailableWaterDateTime,  _field, _fieldHydrology, null);
        ShowAnyErrors(processGridResult);
        if (!processGridResult.Success)
            {throw new Exception("CreateMultipleGrids: Something went wrong processing the grid named " + hydrologyGrid + ".");}
    }

    /// <summary>
    /// Runs up to three grids, stepping back one week each time from the given date, each using the
    /// Monday-based week start from StartOfWeek. The loop stops early once the working date is no
    /// later than April 1 of this year, or of last year when the current month is January to April.
    /// </summary>
    private async Task TryToCreateMultipleGridsForSingleDepthAndGridType_ProcessAsUsesPercentAvailableWaterDate(CancellationToken cancellationToken, string hydrologyDepth, HydrologyGridType hydrologyGrid, DateTime percentAvailableWaterDateTime, string hydrologyGridSavePath, string hydrologyKMZSavePath)
    {
        var workingDT = percentAvailableWaterDateTime;
        var maxNumOfGridsToGenerate = 3;
        var gridsGenerated = 0;
        var timeToStop = new DateTime(DateTime.Now.Year, 4, 1);
        if (DateTime.Now.Month <= 4)
            {timeToStop = timeToStop.AddYears(-1);}

        var selectedHydrologyGridDepth = HydrologyGridDepthFactory.HydrologyGridDepth(hydrologyDepth);
        // The stop test uses the unsnapped working date, so the last grid's week start can fall up
        // to six days before the stop date. Example: from a Thursday, grids are made for that
        // week's Monday, the Monday before, and the one before that.
        while (workingDT > timeToStop && gridsGenerated < maxNumOfGridsToGenerate)
        {
            var actualPercentAvailableWaterDateTime = workingDT.StartOfWeek(DayOfWeek.Monday);
            workingDT = workingDT.AddDays(-7);
            var processGridResult = await ProcessRunCommand2(cancellationToken, hydrologyGrid, selectedHydrologyGridDepth, _finalGridType, hydrologyGridSavePath, hydrologyKMZSavePath, hydrologyDepth,
                SelectedGridSmoothing, actualPercentAvailableWaterDateTime, _field, _fieldHydrology, null);
            ShowAnyErrors(processGridResult);
            gridsGenerated += 1;
            if (!processGridResult.Success)
                {throw new Exception("ProcessAutoRunCommand Hiccup.");}
        }
    }

    /// <summary>
    /// Midnight of the season end date plus the end hour. For example, hour 14 gives 14:00 on the
    /// end date and hour 0 gives the start of that day.
    /// </summary>
    public DateTime FarmingSeasonToUseInCalculation()
    {
        return _farmingSeasonEnd.Date.AddHours(_farmingSeasonEndHour);
    }

    public ICommand ViewZoneWaterEstimateHistoryCommand
    {
        get
        {
            // Each access builds a new command that opens the zone estimate history view in the
            // current tabbed view.
            return new DelegateCommand(() =>
            {
                _zoneQualeVexEstimateHistoryViewTabNavigator.DisplayZoneQualeVexEstimateHistoryView(TabbedView);
            });
        }
    }

    /// <summary>
    /// Both stay at DateTime.MinValue until SetField sets them from the crop planting and the
    /// sensor dates.
    /// </summary>
    private DateTime _seedingDate = DateTime.MinValue;
    private DateTime _modelStartDate = DateTime.MinValue;

    /// <summary>
    /// Returns the first and last soil moisture observation dates for one calendar year, or two
    /// nulls when the year is before 2019, later than the current year, or no weather summary
    /// exists. The hydrology record is reloaded first when it is stored, so the summary uses its
    /// current values.
    /// </summary>
    private async Task<(DateTime? FirstSoilMoistureObservationDate, DateTime? LastSoilMoistureObservationDate)> GetMoistureSensorDateRange(Field field, IFieldHydrology fieldHydrology, int farmingSeason)
    {
        if (Math.Abs(farmingSeason) < 2019) { return (null, null); }
        if (Math.Abs(farmingSeason) > DateTime.Now.Year) { return (null, null); }

        if (fieldHydrology.ExistsInDatabase) { fieldHydrology.Reload(); }
        // The summary covers January 1 to December 31 of the season year.
        var startDate = new DateTime(farmingSeason, 1, 1);
        var endDate = new DateTime(farmingSeason, 12, 31);
        var sr = await _weatherSummaryRetriever.GetWeatherSummary(field, fieldHydrology, startDate, endDate).ConfigureAwait(false);
        if (sr == null) { return (null, null); }
        return (sr.DateOfFirstSoilMoistureObservation, sr.DateOfLastSoilMoistureObservation);
    }
}
