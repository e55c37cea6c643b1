/*
 * Drives an editor for one crop planting's yield analytics report. The constructor registers
 * twelve injected section view models in YPPEditingSections and creates six yearly yield map
 * slots. SetCropPlanting must be awaited before any command runs. It loads the header text and the
 * field's file sync topic folder, which GetPath depends on. It then searches for a default swat
 * map grid, reads the report and its status, gives each yield map slot a crop year counting back
 * from the planting year, and passes the planting to every section. Auto generation builds grids
 * from the slots, runs the generator off the UI thread, then reloads the sections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.YieldPotentialProgram.FarmYPPOverview;
using DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.YieldPotentialProgram;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor;

[SRDITransient]
public class YieldPotentialProgramEditor_ViewModel: ViewModelBase
{
    /// <summary>
    /// Used only by EditYieldCommand to open the zone yield editor in the same tabbed view as this
    /// editor.
    /// </summary>
    private readonly DalbeZo.Views.MainWPF.TabbedView.CropPlantingYieldByZoneEditor_TabNavigator
        _cropPlantingYieldByZoneEditorTabNavigator;

    private IField _field;
    /// <summary>
    /// Field folder topic found in LoadCropData; stays null until then, and while it is null
    /// GetPath returns an empty string.
    /// </summary>
    private FileSyncTopicDesktop _gkFieldTopic;
    private ICropPlanting _cropPlanting;
    /// <summary>
    /// Overview row whose YPPStatus is kept in step when the status changes here; it may be null,
    /// which the status setter checks.
    /// </summary>
    private FarmYPPOverview_View_CropPlanting_ViewModel _overviewRow;
    private ICompany _company;
    private ClientDeviceUser _clientDeviceUser;
    private IFieldSwatMapLocator _fieldSwatMapLocator;
    private IFarmRepository _farmRepository;
    private YieldPotentialProgramAutoGenerator _YieldPotentialProgramAutoGenerator;
    private ILogger<YieldPotentialProgramEditor_ViewModel> _logger;
    private readonly RelayCommand_Factory _relayCommandFactory;
    private readonly IFileSyncTopicRepository _fileSyncTopicRepository;
    private readonly IFileSyncTopicLocator _fileSyncTopicLocator;
    private readonly YieldPotentialReportPrinter _yieldPotentialReportPrinter;
    private readonly ICRIO _crio;
    public override System.Type WPFViewType() { return typeof(YieldPotentialProgramEditor_View); }
    /// <summary>
    /// Counts slots with a non-empty grid path, whether or not the file exists. For example, paths
    /// in slots 0 and 2 only give a count of 2, so this is true. The value is re-announced on every
    /// ListChanged event of the slot list.
    /// </summary>
    public bool LessThanThreeYieldMaps
    {
        get
        {
            return this.YieldMapsForCropPlantings.Count(t => t.YieldMapGrdPath != "") < 3;
        }
    }

    private IYPPReport _yppReport;
    public IYPPReport YPPReport
    {
        get {
            return _yppReport;
        }
        set {
            if (_yppReport != value)
            {
                _yppReport = value;
                RaisePropertyChanged("YPPReport");
            }
        }
    }

    private YPPStatuses.StatusOptions? _yppStatus;

    /// <summary>
    /// On a real change, saves through SetYPPStatus only when the new value's text differs from the
    /// report's stored ReportStatus. It then mirrors the value to the overview row and writes the
    /// text into the report, so later comparisons match and no further save happens. The check
    /// reads YPPStatus after _yppStatus is assigned, so it compares the new value. A null status
    /// becomes empty text through Nullable.ToString.
    /// </summary>
    public YPPStatuses.StatusOptions? YPPStatus
    {
        get
        {
            return _yppStatus;
        }
        set
        {
            if (_yppStatus != value)
            {
                _yppStatus = value;
                if (SetYPPStatus != null)
                {
                    if(YPPStatus.ToString() != this.YPPReport.ReportStatus)
                    {
                        SetYPPStatus.Execute(null);
                        if (_overviewRow != null)
                        {
                            _overviewRow.YPPStatus = value;
                        }
                        this.YPPReport.ReportStatus = value.ToString();
                    }
                }
                RaisePropertyChanged("YPPStatus");
            }
        }
    }
    
    /// <summary>
    /// Every value of the enum, ordered by underlying value, for the status picker to bind to.
    /// </summary>
    public IEnumerable<YPPStatuses.StatusOptions> StatusOptions => ((YPPStatuses.StatusOptions[])Enum.GetValues(typeof(YPPStatuses.StatusOptions))).Cast<YPPStatuses.StatusOptions>();

    private readonly IServiceProvider _serviceProvider;
    
    /// <summary>
    /// All sections are added in a fixed order, which is the order in which paths, tabbed views and
    /// clears reach them. At this point _gkFieldTopic is null, so the SetPath loop hands each
    /// section an empty path. LoadCropData repeats the loop once the folder is known.
    /// </summary>
    public YieldPotentialProgramEditor_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IFieldSwatMapLocator fieldSwatMapLocator, IFarmRepository farmRepository, YieldPotentialProgramAutoGenerator yieldPotentialProgramAutoGenerator, ILogger<YieldPotentialProgramEditor_ViewModel> logger, RelayCommand_Factory relayCommandFactory, YieldPotentialProgramEditor_Settings_ViewModel settingsSection, YieldPotentialProgramEditor_YieldMap_ViewModel yieldMapSection, YieldPotentialProgramEditor_TargetYield_ViewModel targetYieldSection, YieldPotentialProgramEditor_SwatMap_ViewModel swatMapSection, YieldPotentialProgramEditor_MultiYearYieldMap_ViewModel multiYearYieldMapSection, YieldPotentialProgramEditor_MultiYearStability_ViewModel multiYearStabilitySection, YieldPotentialProgramEditor_ElnoRexSummary_ViewModel elnoRexSummarySection, YieldPotentialProgramEditor_QualeVex_ViewModel qualeVexSection, YieldPotentialProgramEditor_WeatherStationSummary_ViewModel weatherStationSummarySection, YieldPotentialProgramEditor_RootActivitySummary_ViewModel rootActivitySummarySection, YieldPotentialProgramEditor_SoilTestSummary_ViewModel soilTestSummarySection, YieldPotentialProgramEditor_ProfitMap_ViewModel profitMapSection, IFileSyncTopicRepository fileSyncTopicRepository, IFileSyncTopicLocator fileSyncTopicLocator, YieldPotentialReportPrinter yieldPotentialReportPrinter, ICRIO crio, DalbeZo.Views.MainWPF.TabbedView.CropPlantingYieldByZoneEditor_TabNavigator cropPlantingYieldByZoneEditorTabNavigator, IServiceProvider serviceProvider) 
    {
        _serviceProvider = serviceProvider;
        _cropPlantingYieldByZoneEditorTabNavigator = cropPlantingYieldByZoneEditorTabNavigator;
        this.HeaderText = "Yield Analytics Editor"; 
        this.App = app; 
        _clientDeviceUser = clientDeviceUser;
        _company = clientDeviceUser.IContact().ICompany;
        _fieldSwatMapLocator = fieldSwatMapLocator;
        _farmRepository = farmRepository;
        _YieldPotentialProgramAutoGenerator = yieldPotentialProgramAutoGenerator;
        _logger = logger;
        _relayCommandFactory = relayCommandFactory;
        _fileSyncTopicRepository = fileSyncTopicRepository;
        _fileSyncTopicLocator = fileSyncTopicLocator;
        _yieldPotentialReportPrinter = yieldPotentialReportPrinter;
        _crio = crio;
        this.SettingsSection = settingsSection;
        this.YieldMapSection = yieldMapSection;
        this.TargetYieldSection = targetYieldSection;
        this.SwatMapSection = swatMapSection;
        this.MultiYearYieldMapSection = multiYearYieldMapSection;
        this.MultiYearStabilitySection = multiYearStabilitySection;
        this.ElnoRexSummarySection = elnoRexSummarySection;
        this.QualeVexSection = qualeVexSection;
        this.WeatherStationSummarySection = weatherStationSummarySection;
        this.RootActivitySummarySection = rootActivitySummarySection;
        this.SoilTestSummarySection = soilTestSummarySection;
        this.ProfitMapSection = profitMapSection;
        YPPEditingSections.Add(SettingsSection);
        YPPEditingSections.Add(YieldMapSection);
        YPPEditingSections.Add(TargetYieldSection);
        YPPEditingSections.Add(SwatMapSection);
        YPPEditingSections.Add(MultiYearYieldMapSection);
        YPPEditingSections.Add(MultiYearStabilitySection);
        YPPEditingSections.Add(ElnoRexSummarySection);
        YPPEditingSections.Add(QualeVexSection);
        YPPEditingSections.Add(WeatherStationSummarySection);
        YPPEditingSections.Add(RootActivitySummarySection);
        YPPEditingSections.Add(SoilTestSummarySection);
        YPPEditingSections.Add(ProfitMapSection);
        foreach (var section in YPPEditingSections)
        {
            section.SetPath(this.GetPath());
        }

        // Runs for i = 0 through 5, giving six slots whose CropYear starts as the slot index.
        // LoadData later hands each slot a real year.
        for (int i = 0; i <= 5; i++)
        {
            var newYieldMapForYear = serviceProvider.GetRequiredService<YieldPotentialProgramEditor_YieldMapForYear_ViewModel>();
            newYieldMapForYear.CropYear = i; 
            YieldMapsForCropPlantings.Add(newYieldMapForYear);
        }

        // Unsubscribed in Dispose. The raise that follows sets the initial value for bindings.
        YieldMapsForCropPlantings.ListChanged += YieldMapsForCropPlantingsOnListChanged;
        RaisePropertyChanged(nameof(LessThanThreeYieldMaps));
    }
    private void YieldMapsForCropPlantingsOnListChanged(object sender, ListChangedEventArgs e)
    {
        RaisePropertyChanged(nameof(LessThanThreeYieldMaps));
    }

    private YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
    {
        return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
    }

    /// <summary>
    /// Editor images whose tabbed view and device folder path RefreshChildTabbedViews updates.
    /// </summary>
    private List<YieldPotentialProgramEditorImage_ViewModel> YieldPotentialProgramEditorImages =
        new List<YieldPotentialProgramEditorImage_ViewModel>();

    /// <summary>
    /// Sections reached as a group by SetPath, RefreshChildTabbedViews and ClearYppDataCommand.
    /// </summary>
    private readonly List<YieldPotentialProgramEditorSection> YPPEditingSections =
        new List<YieldPotentialProgramEditorSection>();

    /// <summary>
    /// After LoadData, slot 0 belongs to the planting's own year and slot n to n years earlier.
    /// AutoGenerateCommand passes slot 0's path as the water required grid.
    /// </summary>
    public BindingList<YieldPotentialProgramEditor_YieldMapForYear_ViewModel> YieldMapsForCropPlantings { get; set; } =
         new BindingList<YieldPotentialProgramEditor_YieldMapForYear_ViewModel>();

    /// <summary>
    /// Stores the field, planting and overview row first, because LoadCropData,
    /// FindDefaultPathsForAutoGeneration and the status setter read these fields.
    /// </summary>
    public async Task SetCropPlanting(ICropPlanting cropPlanting, FarmYPPOverview_View_CropPlanting_ViewModel overviewRow)
    {
        _field = cropPlanting.IField;
        _cropPlanting = cropPlanting; 
        _overviewRow = overviewRow;
        await LoadData(_cropPlanting);
    }

    private string _farmName = "";
    
    public string FarmName
    {
        get
        {
            return _farmName;
        }
        set
        {
            _farmName = value;
            RaisePropertyChanged("FarmName");
        }
    }    
    private string _fieldName = "";

    public string FieldName
    {
        get
        {
            return _fieldName;
        }
        set
        {
            _fieldName = value;
            RaisePropertyChanged("FieldName");
        }
    }
    private string _cropYear = "";
    
    public string CropYear
    {
        get
        {
            return _cropYear;
        }
        set
        {
            _cropYear = value;
            RaisePropertyChanged("CropYear");
        }
    }
    private string _crop = "";
    public string Crop
    {
        get
        {
            return _crop;
        }
        set
        {
            _crop = value;
            RaisePropertyChanged("Crop");
        }
    }
    private string _swatMapGrdPath = "";

    public string SwatMapGrdPath
    {
        get { return _swatMapGrdPath; }
        set { _swatMapGrdPath = value;
            RaisePropertyChanged(nameof(SwatMapGrdPath));
            RaisePropertyChanged(nameof(AutoGenerateEnabled));
        }
    }
    /// <summary>
    /// LoadCropData must run first, because it sets _gkFieldTopic, which the swat map search passes
    /// to the locator. Assigning YPPStatus here goes through the setter, so it can mirror a status
    /// to the overview row and save it when the parsed value's text differs from the stored one.
    /// </summary>
    private async Task LoadData(ICropPlanting cropPlanting)
    {
        await LoadCropData();
        await FindDefaultPathsForAutoGeneration();
        SettingsSection.SetCropPlanting(cropPlanting);
        YPPReport = cropPlanting.GetIYPPReport();
        YPPStatus = YPPStatuses.ParseStatus(YPPReport.ReportStatus);
        var field = cropPlanting.IField;
        var crop = cropPlanting.GetFirstCrop().VRShortName;
        var year = cropPlanting.CropYear;

        // Year decreases once per slot. For a 2023 planting, slots 0 through 5 receive 2023, 2022,
        // 2021, 2020, 2019 and 2018, all with the same field and the first crop's short name.
        foreach (var yppReportYear in YieldMapsForCropPlantings)
        {
            yppReportYear.SetCropPlanting(year, field, crop);
            year--;
        }
        await LoadResultData(cropPlanting);
    }

    /// <summary>
    /// Hands the planting to the eleven sections other than SettingsSection, which LoadData sets
    /// earlier. The same call runs again after auto generation so the sections show the newly
    /// generated results. It contains no awaits, so it finishes synchronously.
    /// </summary>
    private async Task LoadResultData(ICropPlanting cropPlanting)
    {
        YieldMapSection.SetCropPlanting(cropPlanting);
        TargetYieldSection.SetCropPlanting(cropPlanting);
        SwatMapSection.SetCropPlanting(cropPlanting);
        MultiYearYieldMapSection.SetCropPlanting(cropPlanting);
        MultiYearStabilitySection.SetCropPlanting(cropPlanting);
        ElnoRexSummarySection.SetCropPlanting(cropPlanting);
        QualeVexSection.SetCropPlanting(cropPlanting);
        WeatherStationSummarySection.SetCropPlanting(cropPlanting);
        RootActivitySummarySection.SetCropPlanting(cropPlanting);
        SoilTestSummarySection.SetCropPlanting(cropPlanting);
        ProfitMapSection.SetCropPlanting(cropPlanting);
    }

    /// <summary>
    /// Fills the header strings and zone yields from the stored planting, using the farm from the
    /// repository. It then looks up the field's file sync topic. A topic that is not a
    /// FileSyncTopicDesktop becomes null through the as cast, and GetPath stays empty in that case.
    /// </summary>
    private async Task LoadCropData()
    {
        IFarm farm = this._farmRepository.GetByID(_cropPlanting.FarmID);
        this.FarmName = farm.FarmName; 
        var field = _cropPlanting.IField;
        this.FieldName = field.FieldName;
        this.Crop = _cropPlanting.CropsPlantedString();
        this.CropYear = _cropPlanting.CropYear.ToString();
        CropPlantingZoneYieldsViewModel.SetCropPlanting(this.App, _clientDeviceUser, this._cropPlanting);
        IFileSyncTopicBase iFileSyncTopicBase = await this._fileSyncTopicLocator.GetGKFieldTopic(null, farm, field, false);
        this._gkFieldTopic = iFileSyncTopicBase as FileSyncTopicDesktop;
        // Repeats the constructor's SetPath loop, now with the field folder known.
        foreach (var section in YPPEditingSections)
        {
            section.SetPath(this.GetPath());
        }
    }

    /// <summary>
    /// Looks for the field's swat map grid and builds its full path from the topic folder plus the
    /// history entry's relative path. Each early return leaves _swatMapGrdPath unchanged, so auto
    /// generation stays disabled until a file is picked.
    /// </summary>
    private async Task FindDefaultPathsForAutoGeneration()
    {
        IField field = _cropPlanting.IField;
        IFarm farm = _cropPlanting.IFarm;
        GrdFileFileSyncTopicHistoryBundle? swatMapBundle = await this._fieldSwatMapLocator.FindSwatMapGrdFileSyncTopicHistoryBundle(_company, farm, field, false, true, _gkFieldTopic);
        if(swatMapBundle == null) return;
        if (swatMapBundle.Grd == null) return;
        var fileSyncTopicHistoryDesktop = swatMapBundle.Grd as FileSyncTopicHistory_Desktop;
        IFileSyncTopic iFileSyncTopic = await _fileSyncTopicRepository.GetByID(fileSyncTopicHistoryDesktop.FileSyncTopicID);
        if(!iFileSyncTopic.ExistsInDatabase) return;
        if (iFileSyncTopic == null) return;
        FilePathApp folderPath = iFileSyncTopic.FolderPath;
        FilePathApp? path = _crio.Path.Combine(folderPath, fileSyncTopicHistoryDesktop.FilePathApp);
        string filePathString = path == null ? "" : path.ToString();
        if (filePathString != "")
        {
            // Writes the field directly and raises the same two notifications the SwatMapGrdPath
            // setter raises.
            _swatMapGrdPath = filePathString;
            RaisePropertyChanged(nameof(SwatMapGrdPath));
            RaisePropertyChanged(nameof(AutoGenerateEnabled));
        }
    }

    /// <summary>
    /// Prints the report for the current planting, passing 96 as the second argument, where
    /// PrintHighQualityCommand passes 300.
    /// </summary>
    public ICommand PrintCommand
    {
        get
        {
            return new DelegateCommand(async () => 
            {
                _yieldPotentialReportPrinter.PrintReport(_cropPlanting, 96);
            });
        }
    }
    /// <summary>
    /// Turns true once a swat map path is known, either from the default search or from
    /// SelectSwatMapGrdCommand. Both paths raise its change notification.
    /// </summary>
    public bool AutoGenerateEnabled { get { return _swatMapGrdPath != ""; } }

    /// <summary>
    /// Sets Loading, then runs generation on the thread pool. Any exception is logged and not
    /// rethrown, so the continuation always runs. The continuation is scheduled on the
    /// synchronization context captured when the command runs, so reloading the sections and
    /// clearing Loading happen back on that context.
    /// </summary>
    public ICommand AutoGenerateCommand
    {
        get
        {
            return new DelegateCommand(async () => 
            {
                this.Loading = true;
                await Task.Run(async () => 
                {
                    try
                    {
                        // Slot 0, the planting's own year, supplies this grid path; it may be
                        // empty when no map was chosen for that year.
                        string waterRequiredGridPath = YieldMapsForCropPlantings[0].YieldMapGrdPath;
                        List<CropYearAndYieldGrid> cropYearAndYieldGrids = GetCropYearAndYieldGrids();
                        // Never a dry run and never overwrites existing files or charts. The file
                        // suffix and the choice of which grids to save come from SettingsSection.
                        AutoGenerateYPPSettings autoGenerateYPPSettings = new AutoGenerateYPPSettings
                            {
                                DryRun = false,
                                OverwriteFiles = false,
                                OverwriteYPPCharts = false,
                                GridSavingSuffix = SettingsSection.FileNameSaveSuffix,
                                SaveYieldGrids = SettingsSection.SaveYieldGrids,
                                SaveNutrientGrids = SettingsSection.SaveNutrientGrids,
                            }; 
                        await _YieldPotentialProgramAutoGenerator.AutoGenerateYpp(
                            autoGenerateYPPSettings,
                            _cropPlanting,
                            _clientDeviceUser,
                            this.SwatMapGrdPath,
                            waterRequiredGridPath, 
                            cropYearAndYieldGrids);
                    }
                    catch(Exception ex)
                    {
                        _logger.LogError(ex.ToString());
                    }
                }).ContinueWith(async (t) => 
                {
                    await this.LoadResultData(this._cropPlanting);
                    this.Loading = false;
                }, TaskScheduler.FromCurrentSynchronizationContext());
            });
        }
    }

    /// <summary>
    /// Returns one entry per slot whose path is non-empty and whose file exists; other slots are
    /// skipped. For example, paths in slots 0 and 3 with slot 3's file missing give a single entry.
    /// Each grid is read from disk here, and the reprojected grid is left null.
    /// </summary>
    private List<CropYearAndYieldGrid> GetCropYearAndYieldGrids()
    {
        List<CropYearAndYieldGrid> cropYearAndYieldGrids = new List<CropYearAndYieldGrid>();
        foreach(var item in YieldMapsForCropPlantings)
        {
            if(item.YieldMapGrdPath == "") continue;
            if(File.Exists(item.YieldMapGrdPath) == false) continue;
            var grid = GridLoader.LoadGridFromFile<YieldMapGrid>(item.YieldMapGrdPath);
            cropYearAndYieldGrids.Add(new CropYearAndYieldGrid
            {
                CropYear = item.CropYear,
                YieldGrid = grid,
                YieldGridReprojected = null,
                YieldGridFilePath = item.YieldMapGrdPath
            });
        }
        return cropYearAndYieldGrids;
    }
        
    private YieldPotentialProgramEditor_YieldMap_ViewModel yieldMapSection;
    public YieldPotentialProgramEditor_YieldMap_ViewModel YieldMapSection
    {
        get
        {
            return yieldMapSection;
        }
        set
        {
            yieldMapSection = value;
        }
    }
    private YieldPotentialProgramEditor_TargetYield_ViewModel targetYieldSection;
    public YieldPotentialProgramEditor_TargetYield_ViewModel TargetYieldSection
    {
        get
        {
            return targetYieldSection;
        }
        set
        {
            targetYieldSection = value;
        }
    }

    /// <summary>
    /// Returns an empty string while no field topic is loaded. Otherwise it joins the topic
    /// folder's device path with the extension, so GetPath("ZoneMaps") gives that folder's ZoneMaps
    /// subfolder, and the default empty extension returns the folder itself.
    /// </summary>
    private string GetPath(string extension = "")
    {
        string path = "";
        if (_gkFieldTopic != null)
        {
            path = Path.Combine(this._crio.Path.GetFilePathDevice(_gkFieldTopic.FolderPath).ToString(), extension);
        }
        return path;
    }
    
    private YieldPotentialProgramEditor_Settings_ViewModel settingsSection;
    public YieldPotentialProgramEditor_Settings_ViewModel SettingsSection
    {
        get
        {
            return settingsSection;
        }
        set
        {
            settingsSection = value;
        }
    }

    private YieldPotentialProgramEditor_SwatMap_ViewModel swatMapSection;
    
    public YieldPotentialProgramEditor_SwatMap_ViewModel SwatMapSection
    {
        get
        {
            return swatMapSection;
        }
        set
        {
            swatMapSection = value;
        }
    }
    private YieldPotentialProgramEditor_MultiYearYieldMap_ViewModel multiYearYieldMapSection;
    
    public YieldPotentialProgramEditor_MultiYearYieldMap_ViewModel MultiYearYieldMapSection
    {
        get
        {
            return multiYearYieldMapSection;
        }
        set
        {
            multiYearYieldMapSection = value;
        }
    }
    private YieldPotentialProgramEditor_MultiYearStability_ViewModel multiYearStabilitySection;
    
    public YieldPotentialProgramEditor_MultiYearStability_ViewModel MultiYearStabilitySection
    {
        get
        {
            return multiYearStabilitySection;
        }
        set
        {
            multiYearStabilitySection = value;
        }
    }
    private YieldPotentialProgramEditor_ElnoRexSummary_ViewModel elnoRexSummarySection;
    
    public YieldPotentialProgramEditor_ElnoRexSummary_ViewModel ElnoRexSummarySection
    {
        get
        {
            return elnoRexSummarySection;
        }
        set
        {
            elnoRexSummarySection = value;
        }
    }
    private YieldPotentialProgramEditor_QualeVex_ViewModel qualeVexSection;
    
    public YieldPotentialProgramEditor_QualeVex_ViewModel QualeVexSection
    {
        get
        {
            return qualeVexSection;
        }
        set
        {
            qualeVexSection = value;
        }
    }
    
    private YieldPotentialProgramEditor_WeatherStationSummary_ViewModel weatherStationSummarySection;
    
    public YieldPotentialProgramEditor_WeatherStationSummary_ViewModel WeatherStationSummarySection
    {
        get
        {
            return weatherStationSummarySection;
        }
        set
        {
            weatherStationSummarySection = value;
        }
    }
    
    /// <summary>
    /// Built here rather than injected; LoadCropData fills it with the app, user and planting.
    /// </summary>
    private CropPlantingZoneYieldViewOnly_ViewModel _cropPlantingZoneYieldsViewModel =
        new CropPlantingZoneYieldViewOnly_ViewModel();

    public CropPlantingZoneYieldViewOnly_ViewModel CropPlantingZoneYieldsViewModel
    {
        get
        {
            return _cropPlantingZoneYieldsViewModel;
        }
        set
        {
            _cropPlantingZoneYieldsViewModel = value;RaisePropertyChanged(nameof(CropPlantingZoneYieldsViewModel));
        }
    }
    private bool _isYieldSectionExpanded = false;
    public bool IsYieldSectionExpanded
    {
        get
        {
            return _isYieldSectionExpanded;
        }
        set
        {
            _isYieldSectionExpanded = value;
            RaisePropertyChanged("IsYieldSectionExpanded");
        }
    }
    public ICommand ToggleYieldSectionExpandedCommand
    {
        get
        {
            return new DelegateCommand(() => { IsYieldSectionExpanded = !IsYieldSectionExpanded; });
        }
    }
    private YieldPotentialProgramEditor_RootActivitySummary_ViewModel rootActivitySummarySection;
    
    public YieldPotentialProgramEditor_RootActivitySummary_ViewModel RootActivitySummarySection
    {
        get
        {
            return rootActivitySummarySection;
        }
        set
        {
            rootActivitySummarySection = value;
        }
    }
    
    private YieldPotentialProgramEditor_SoilTestSummary_ViewModel soilTestSummarySection;
    
    public YieldPotentialProgramEditor_SoilTestSummary_ViewModel SoilTestSummarySection
    {
        get
        {
            return soilTestSummarySection;
        }
        set
        {
            soilTestSummarySection = value;
        }
    }
    
    private YieldPotentialProgramEditor_ProfitMap_ViewModel profitMapSection;
    
    public YieldPotentialProgramEditor_ProfitMap_ViewModel ProfitMapSection
    {
        get
        {
            return profitMapSection;
        }
        set
        {
            profitMapSection = value;
        }
    }

    public ICommand PrintHighQualityCommand
    {
        get
        {
            return new DelegateCommand(async () => 
            {
                _yieldPotentialReportPrinter.PrintReport(_cropPlanting, 300);
            });
        }
    }
    /// <summary>
    /// Builds a report object on the user's database for the current report ID, sets its status
    /// text and planting ID, and saves it. The getter creates a new command on every access, so it
    /// is never null when the YPPStatus setter checks it.
    /// </summary>
    public ICommand SetYPPStatus
    {
        get
        {
            return new DelegateCommand(async () => 
            {
                YPPReport yppReport = new YPPReport(_clientDeviceUser.UserDB.dbinfo, this.YPPReport.YPPReportID); 
                yppReport.ReportStatus = this.YPPStatus.ToString();
                yppReport.CropPlantingID = this._cropPlanting.CropPlantingID;
                yppReport.Save();
            });
        }
    }
    /// <summary>
    /// Opens the picker in the field folder's ZoneMaps subfolder. When no field folder is known,
    /// the starting directory is empty. Cancelling leaves the path unchanged, while a chosen file
    /// goes through the setter and so enables auto generation.
    /// </summary>
    public ICommand SelectSwatMapGrdCommand
    {
        get
        {
            return new DelegateCommand(async () => 
            {
                string startingPath = GetPath("ZoneMaps");
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "Grd Files|*.grd";
                openFileDialog.FileName = "";
                openFileDialog.InitialDirectory = startingPath;
                bool? fileResult = openFileDialog.ShowDialog();
                if (fileResult != true) return;
                SwatMapGrdPath = openFileDialog.FileName;
            });
        }
    }
    public ICommand EditYieldCommand
    {
        get
        {
            return new DelegateCommand(async () => 
            {
                await _cropPlantingYieldByZoneEditorTabNavigator.DisplayCropPlantingYieldByZoneEditor(this.TabbedView, this._cropPlanting);
            });
        }
    }
    /// <summary>
    /// Returns early only on No; otherwise every section clears its own data in registration order.
    /// </summary>
    public ICommand ClearYppDataCommand
    {
        get
        {
            return new DelegateCommand(async () => 
            {
                MessageBoxResult result = MessageBox.Show("Are you sure you want to clear all ypp data for this field?", "Confirm Delete", MessageBoxButton.YesNo);
                if(result == MessageBoxResult.No) return;
                foreach (var section in YPPEditingSections)
                {
                    section.ClearYPPData();
                }
            });
        }
    }
    /// <summary>
    /// Passes this view's TabbedView to each image and section before the base refresh runs. For
    /// each image it also reloads the field folder path.
    /// </summary>
    public override void RefreshChildTabbedViews()
    {
        foreach (var image in YieldPotentialProgramEditorImages)
        {
            image.TabbedView = this.TabbedView;
            image.LoadPath(this._crio.Path.GetFilePathDevice(_gkFieldTopic.FolderPath).ToString());
        }
        foreach (var section in YPPEditingSections)
        {
            section.TabbedView = this.TabbedView;
        }
        base.RefreshChildTabbedViews();
    }
    /// <summary>
    /// Any exception during unsubscription is swallowed so that base.Dispose still runs.
    /// </summary>
    public override void Dispose()
    {
        try
        {
            YieldMapsForCropPlantings.ListChanged -= YieldMapsForCropPlantingsOnListChanged;

        }
        catch (Exception)
        {
        }
        base.Dispose();
    }
}
