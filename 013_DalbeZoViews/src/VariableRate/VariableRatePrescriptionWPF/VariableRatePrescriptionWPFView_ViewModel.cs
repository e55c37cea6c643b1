/*
 * Backs the variable-rate prescription screen, holding field, crop, zone, product and NPKS display
 * state as properties that raise change notifications for WPF binding. Dependencies arrive by
 * constructor injection, which stores them, fills the prescription-type and machine-controller
 * lists, and builds the validator last. Several setters (crop-year NPKS totals, zone count,
 * protein goal) write through to the loaded prescription record. Each reloads the prescription,
 * compares the stored value, and saves only when it differs. The rest are plain notify-on-set
 * properties, plus a few computed ones derived from the acres unit heading or the prescription
 * data.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.VariableRate.VariableRatePrescription_SoilTests_WPF;
using DalbeZo.Views.VariableRatePrescriptionMods;
using DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF.VariableRatePrescriptionValidator;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using NLog;
using Sentry;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF;

[SRDITransient]
public partial class VariableRatePrescriptionWPFView_ViewModel : ViewModelBase, IValidationDataProvider
{

    private readonly VariableRateMapReportXmlLoader _variableRateMapReportXmlLoader;

    /// <summary>
    /// Starts as "Acres". YieldGoalHeadingList compares it against "Hectares" to choose metric or
    /// imperial yield goal units, and its setter also refreshes the texts derived from it.
    /// </summary>
    private string acresUnitHeading = "Acres";
    private readonly CompanyVRLegendsView_TabNavigator _companyVRLegendsViewTabNavigator;
    private readonly FertilityPlanEditor_TabNavigator _fertilityPlanEditorTabNavigator;
    private readonly FieldVRDefaultsView_TabNavigator _fieldVRDefaultsViewTabNavigator;
    private readonly VRCalcWPFView_TabNavigator _vrCalcWPFViewTabNavigator;
    private readonly VariableRatePrescripitionExportHistoryView_TabNavigator _variableRatePrescripitionExportHistoryViewTabNavigator;
    private readonly YieldDefaultWPFView_TabNavigator _yieldDefaultWPFViewTabNavigator;
    private readonly YieldTargetAutoGeneratorTabNavigator _yieldTargetAutoGeneratorTabNavigator;

    private RelayCommand<ViewModelBaseWPF> acresTabCommand;
    private IBlend_LazyLoader? _blendLazyLoader;
    private IFertilizer_LazyLoader? _fertilizerLazyLoader;
    private string _layer1NPKSAvg;
    private string _layer2NPKSAvg;
    private string _layer3NPKSAvg;
    private string _layer4NPKSAvg;
    private string _layer5NPKSAvg;
    private string _totalNPKSAvg;
    private string _totalNPKSYearAvg;
    private ICommand addToNewReportCommand;
    private ICommand autoVRTraceCommand;
    private ICommand changeCropCommand;
    private ICommand chooseImage1Command;
    private ICommand chooseImage2Command;
    private ICommand chooseLegend1Command;
    private RelayCommand<ViewModelBaseWPF> chooseLegendCommand;
    private RelayCommand<ViewModelBaseWPF> choosePrescriptionTypeCommand;
    private ClientDeviceUser _clientDeviceUser;
    private readonly ReportsLauncher _reportsLauncher;
    const string None = "None";
    private readonly ILogger<VariableRatePrescriptionWPFView_ViewModel> _logger;
    private readonly IVariableRatePrescription_Manager _variableRatePrescriptionManager;
    private readonly VariableRateUpdateFertilityPlanTotals_TabNavigator _variableRateUpdateFertilityPlanTotalsTabNavigator;
    private readonly VariableRateLayerDefaultSaveTemplate_TabTavigator _variableRateLayerDefaultSaveTemplateTabNavigator;
    private readonly VariableRateLayerDefaultEditorDialog_TabTavigator _variableRateLayerDefaultEditorDialogTabNavigator;
    private readonly ISwatMapStatusChecker _swatMapStatusChecker;
    private FileSyncTopicDesktop _gkFieldTopic;
    private ICommand closeChangeCropPopupCommand;
    private ICommand closeLegendsAndZonesPopupCommand;
    private ICommand closeYieldGoalsPopupCommand;
    private Company company;
    private CropPlanting cropPlanting;
    private bool cropPlantingDeleted;
    private DBInfo dbinfo;
    private ICommand editLayerDefaultsCommand;
    private ICommand editStandardYieldGoalsCommand;
    private ICommand autoGenerateTargetYieldsCommand;
    private ICommand editVRLegendsCommand;
    private bool enableNPKSCalculator;
    private ICommand exportCSVCommand;
    private Farm_Desktop _farm;
    private Field _field;
    private bool _isFlatRate;
    private ICommand _setFlatRateCommand;
    private ICommand _setVariableRateCommand;
    private bool includeInNPKSTotalForYear;
    private ICommand insertYieldGoalCommand;
    private bool isNPKSIncludedInCropYear;
    private RelayCommand<ViewModelBaseWPF> layer1TabCommand;
    private RelayCommand<ViewModelBaseWPF> layer2TabCommand;
    private RelayCommand<ViewModelBaseWPF> layer3TabCommand;
    private RelayCommand<ViewModelBaseWPF> layer4TabCommand;
    private RelayCommand<ViewModelBaseWPF> layer5TabCommand;
    private bool maxPolygonsVisible;
    private int npksTotalsCropYear;
    private bool onJob;
    private bool operationProduct1Close;
    private bool operationProduct2Close;
    private bool operationProduct3Close;
    private bool operationProduct4Close;
    private bool operationProduct5Close;
    private int OperationProductPopupLayerNumber;
    private ICommand pasteAreaFromVrDefaultsCommand;
    private ICommand pasteImage1Command;
    private ICommand pasteImage2Command;
    private ICommand pasteLegend1Command;
    /// <summary>
    /// Shared record behind Products and the write-through setters. Only Products guards against
    /// null. NPKSTotalsCropYear, NumberOfZones and ProteinGoal dereference it directly, so it must
    /// be assigned before any of those setters run.
    /// </summary>
    private VariableRatePrescription prescription;
    private VariableRateLegend_Data_V1 prescriptionLegend;
    public bool proteinGoalIsFocused;
    private ICommand removeImage1Command;
    private ICommand removeImage2Command;
    private ICommand removeLegend1Command;
    private RelayCommand<ViewModelBaseWPF> selectedCropPlantingCommand;
    private RelayCommand<VariableRateYieldDefault> selectYieldDefaultCommand;
    private bool showChangeCropPopup;
    private ICommand showEditLegendAndZonesPopupCommand;
    private bool showEditLegendsAndZonesPopup;
    private bool showNPKS;
    private bool showOperationProductPopup;
    private ICommand showVRMapPopupCommand;
    private bool defaultAcresAndMapError;
    private double[] _expectedZoneAcres;
    private bool _selectedMapError;
    private bool showYearlyNPKSPopup;
    private bool showYieldGoalsPopup;
    private ICommand viewCSVExportHistoryCommand;
    private bool vrCalcsExist;
    private bool vrEnabled;
    private string yearlyNPKSPopupTitle;
    private RelayCommand<ViewModelBaseWPF> yieldGoalTabCommand;
    private string _yieldGoalUnit;
    private IFieldRepository? _fieldRepository;
    private readonly IServiceProvider _serviceProvider;
    private readonly VRMRProductCalculator _vrmrProductCalculator;
    private bool _isConsultant;
    private string defaultAcresAndMapErrorMessage;
    private VariableRatePrescriptionWPFView_Validator _wpfViewValidator;
    private bool _isInitialized;    //Supports opening the field defaults if there aren't any layers
    private bool _operation1ShowWarning;
    private bool _operation2ShowWarning;
    private bool _operation3ShowWarning;
    private bool _operation4ShowWarning;
    private bool _operation5ShowWarning;
    private bool _exportCaution;
    private bool _exportLockout;
    private bool _showSourceMapImageWarning;
    //Used to display where the file sync status is.
    private bool _fileSyncWarning;
    private string _fileSyncWarningMessage;
    private string crop = "";
    private string cropPlantingDescription = "";
    private string cropYear = "";
    private string farmName = "";
    private string fieldName = "";
    private string gpsAcres = "";
    private string jobCreatedBy = "";
    private string jobDate = "";
    private string jobType = "";
    private string legendImagePath1 = "";
    private string legendName = "";
    private string machineControllerType = "";
    private string _map2Name = "";
    private string maxPolygons = "";
    private string notes = "";
    /// <summary>
    /// Kept in step with numZones. The NumberOfZones setter takes the first run of digits from this
    /// text, so the initial "10 Zone" corresponds to numZones = 10.
    /// </summary>
    private string numberOfZones = "10 Zone";
    private int numZones = 10;
    private string operation1 = "";
    private string operation2 = "";
    private string operation3 = "";
    private string operation4 = "";
    private string operation5 = "";
    /// <summary>
    /// Initial text of each of the five operation product pickers before a product is chosen.
    /// </summary>
    private string operationProduct1 = "<select>";
    private string operationProduct2 = "<select>";
    private string operationProduct3 = "<select>";
    private string operationProduct4 = "<select>";
    private string operationProduct5 = "<select>";
    private string prescriptionFileName = "";
    private string prescriptionType = "";
    private string previousCrop = "";
    private string product1 = "";
    private string product1Avg = "";
    private string product1Type = "";
    private string product1unit = "";
    private string product2 = "";
    private string product2Avg = "";
    private string product2Type = "";
    private string product2unit = "";
    private string product3 = "";
    private string product3Avg = "";
    private string product3Type = "";
    private string product3unit = "";
    private string product4 = "";
    private string product4Avg = "";
    private string product4Type = "";
    private string product4unit = "";
    private string product5 = "";
    private string product5Avg = "";
    private string product5Type = "";
    private string product5unit = "";
    private string proteinGoal = "";
    private string searchText = "";
    private string totalAcres = "";
    private string variableRatePrescriptionWarnings = "";
    private string vrMapImagePath = "";
    private string vrMapImagePath2 = "";
    private string yieldGoalAvg = "";
    /// <summary>
    /// BindingList raises list-change events, so the view follows items being added or removed
    /// without the collection itself being replaced.
    /// </summary>
    public BindingList<VariableRatePrescriptionWPFView_Zone_ViewModel> Zones { get; set; } = new();
    public BindingList<VariableRatePrescriptionWPFView_VRCalc_ViewModel> VRCalcs { get; set; } = new();
    public BindingList<VariableRatePrescriptionWPFView_CropPlanting_ViewModel> CropPlantingVMs { get; set; } = new();
    public BindingList<VariableRatePrescriptionWPFView_Report_ViewModel> Reports { get; set; } = new();
    public BindingList<VariableRatePrescriptionWPFView_YearlyNPKSPrescription_ViewModel> YearlyNPKSPrescriptions { get; set; } = new();
    public BindingList<VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel> ProductsOnFertilityPlan { get; set; } = new();
    public BindingList<VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel> AllBlends { get; set; } = new();
    public BindingList<VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel> AllFertilizers { get; set; } = new();
    public BindingList<UnLinkedComboBoxTextViewModel> PrescriptionTypes { get; set; } = new();
    public BindingList<UnLinkedComboBoxTextViewModel> MachineControllerTypes { get; set; } = new();
    public BindingList<UnLinkedComboBoxTextAndIDViewModel> Legends { get; set; } = new();
    public BindingList<UnLinkedComboBoxTextViewModel> TankOperationLists { get; set; } = new();
    /// <summary>
    /// Auto-property with no RaisePropertyChanged call, unlike most properties in this class, so
    /// assigning it sends no change notification to bound controls.
    /// </summary>
    public bool IsFileSynced { get; set; } = true;
    public BindingList<VariableRateYieldDefault> VariableRateYieldDefaults { get; set; } = new();

    /// <summary>
    /// Each alert status starts as a fresh instance, so a binding reads a non-null status before
    /// anything assigns a new one. Only MachineControllerAlertStatus has a notifying setter.
    /// </summary>
    private ValidationAlertStatus _machineControllerAlertStatus = new ValidationAlertStatus();
    private ValidationAlertStatus _prescriptionFileNameAlertStatus = new ValidationAlertStatus();
    private ValidationAlertStatus _modNamesAlertStatus = new ValidationAlertStatus();
    private List<string> _modNames = new List<string>();
    private ValidationAlertStatus _vrPrescriptionWarningsAlertStatus = new ValidationAlertStatus();
    private ValidationAlertStatus _product1AlertStatus = new ValidationAlertStatus();
    private ValidationAlertStatus _product2AlertStatus = new ValidationAlertStatus();
    private ValidationAlertStatus _product3AlertStatus = new ValidationAlertStatus();
    private ValidationAlertStatus _product4AlertStatus = new ValidationAlertStatus();
    private ValidationAlertStatus _product5AlertStatus = new ValidationAlertStatus();
    private ValidationAlertStatus _notesAlertStatus = new ValidationAlertStatus();


    /// <summary>
    /// All collaborators come in through the constructor and are stored before anything else runs.
    /// The validator is built last and receives this, so every field assigned here is already set
    /// when it is created.
    /// </summary>
    public VariableRatePrescriptionWPFView_ViewModel(VariableRateMapReportXmlLoader variableRateMapReportXmlLoader, VariableRatePrescriptionSoilTests_WPFView_ViewModel soilTestsViewModel,
        IServiceProvider serviceProvider, VRMRProductCalculator vrmrProductCalculator, IFieldRepository fieldRepository, IFertilizer_LazyLoader fertilizerLazyLoader,
        IBlend_LazyLoader blendLazyLoader, CropRecordsApp app, ClientDeviceUser clientDeviceUser, ReportsLauncher reportsLauncher,
        ILogger<VariableRatePrescriptionWPFView_ViewModel> logger, VariableRatePrescriptionMods_ViewModel variableRatePrescriptionModsViewModel,
        IVariableRatePrescription_Manager variableRatePrescriptionManager, VariableRateUpdateFertilityPlanTotals_TabNavigator variableRateUpdateFertilityPlanTotalsTabNavigator,
        VariableRateLayerDefaultSaveTemplate_TabTavigator variableRateLayerDefaultSaveTemplateTabNavigator, VariableRateLayerDefaultEditorDialog_TabTavigator variableRateLayerDefaultEditorDialogTabNavigator,
        ISwatMapStatusChecker swatMapStatusChecker, CompanyVRLegendsView_TabNavigator companyVRLegendsViewTabNavigator, FertilityPlanEditor_TabNavigator fertilityPlanEditorTabNavigator,
        FieldVRDefaultsView_TabNavigator fieldVRDefaultsViewTabNavigator, VRCalcWPFView_TabNavigator vrCalcWPFViewTabNavigator, VariableRatePrescripitionExportHistoryView_TabNavigator variableRatePrescripitionExportHistoryViewTabNavigator,
        YieldDefaultWPFView_TabNavigator yieldDefaultWPFViewTabNavigator, YieldTargetAutoGeneratorTabNavigator yieldTargetAutoGeneratorTabNavigator
        )
    {
        _companyVRLegendsViewTabNavigator = companyVRLegendsViewTabNavigator;
        _fertilityPlanEditorTabNavigator = fertilityPlanEditorTabNavigator;
        _fieldVRDefaultsViewTabNavigator = fieldVRDefaultsViewTabNavigator;
        _vrCalcWPFViewTabNavigator = vrCalcWPFViewTabNavigator;
        _variableRatePrescripitionExportHistoryViewTabNavigator = variableRatePrescripitionExportHistoryViewTabNavigator;
        _yieldDefaultWPFViewTabNavigator = yieldDefaultWPFViewTabNavigator;
        _yieldTargetAutoGeneratorTabNavigator = yieldTargetAutoGeneratorTabNavigator;
        _variableRateMapReportXmlLoader = variableRateMapReportXmlLoader;
        _serviceProvider = serviceProvider;
        _vrmrProductCalculator = vrmrProductCalculator;
        // A new Guid per view-model instance. NPKSTotalsCropYear passes it to prescription.Save,
        // so saves made from this instance carry its own identifier.
        SourceScreen = Guid.NewGuid();
        SoilTestsViewModel = soilTestsViewModel;
        VariableRatePrescriptionModsViewModel = variableRatePrescriptionModsViewModel;
        _fieldRepository = fieldRepository;
        _fertilizerLazyLoader = fertilizerLazyLoader;
        _blendLazyLoader = blendLazyLoader;
        App = app;
        _clientDeviceUser = clientDeviceUser;
        _reportsLauncher = reportsLauncher;
        _logger = logger;
        _variableRatePrescriptionManager = variableRatePrescriptionManager;
        _variableRateUpdateFertilityPlanTotalsTabNavigator = variableRateUpdateFertilityPlanTotalsTabNavigator;
        _variableRateLayerDefaultSaveTemplateTabNavigator = variableRateLayerDefaultSaveTemplateTabNavigator;
        _variableRateLayerDefaultEditorDialogTabNavigator = variableRateLayerDefaultEditorDialogTabNavigator;
        _swatMapStatusChecker = swatMapStatusChecker;
        // Runs after all dependencies are stored, so these calls can use any injected service.
        GetPrescriptionTypes();
        GetMachineControllerTypes();
        _wpfViewValidator = new VariableRatePrescriptionWPFView_Validator(this);
    }

    public VariableRatePrescriptionSoilTests_WPFView_ViewModel SoilTestsViewModel { get; set; }

    public VariableRatePrescriptionMods_ViewModel VariableRatePrescriptionModsViewModel { get; set; }

    /// <summary>
    /// Adds a PropertyChanged handler that calls onChanged only when the raised name matches
    /// propertyName exactly. For example, after subscribing with "Product1", raising "Product1"
    /// runs the action and raising "Product2" does not. Handlers are never removed, so subscribing
    /// twice with the same name runs the action twice per change.
    /// </summary>
    public void SubscribeToProductChange(string propertyName, Action onChanged)
    {
        PropertyChanged += (sender, e) =>
        {
            if (e.PropertyName == propertyName)
            {
                onChanged();
            }
        };
    }

    /// <summary>
    /// Raises IsInitialized on every assignment, even when the value is unchanged.
    /// </summary>
    public bool IsInitialized
    {
        get => _isInitialized;
        set
        {
            _isInitialized = value;
            RaisePropertyChanged("IsInitialized");
        }
    }

    /// <summary>
    /// Rebuilds the data through ToData on every read. If prescription is null, or its data is not
    /// the V1 shape, this returns an empty array rather than null, so callers can enumerate it
    /// without a check.
    /// </summary>
    public VRMRProduct[] Products => prescription?.ToData() is VariableRatePrescription_Data_V1 c
    ? c.Products
    : Array.Empty<VRMRProduct>();
    public bool VRCalcsExist
    {
        get => vrCalcsExist;
        set
        {
            vrCalcsExist = value;
            RaisePropertyChanged("VRCalcsExist");
        }
    }
    /// <summary>
    /// VRDisabled is computed from the same field, so both names are raised together to keep the
    /// two bound states consistent.
    /// </summary>
    public bool VREnabled
    {
        get => vrEnabled;
        set
        {
            vrEnabled = value;
            RaisePropertyChanged("VREnabled");
            RaisePropertyChanged("VRDisabled");
        }
    }

    public bool VRDisabled
    {
        get => !vrEnabled;
    }

    public bool ShowOperationProductPopup
    {
        get => showOperationProductPopup;
        set
        {
            showOperationProductPopup = value;
            RaisePropertyChanged("ShowOperationProductPopup");
        }
    }
    public string FarmName
    {
        get => farmName;
        set
        {
            farmName = value;
            RaisePropertyChanged("FarmName");
        }
    }   
    public string FieldName
    {
        get => fieldName;
        set
        {
            fieldName = value;
            RaisePropertyChanged("FieldName");
        }
    }

    /// <summary>
    /// True only when CropYear parses as an integer; for example, "abc" gives false. It raises no
    /// notification of its own when CropYear changes.
    /// </summary>
    public bool IsCropYearValid => int.TryParse(CropYear, out _);

    /// <summary>
    /// Ticking the box stores the parsed crop year as the prescription's NPKS totals year, and
    /// unticking stores 0. The NPKS totals are then recalculated across every prescription on the
    /// field. The property notification is raised last, after the save and the recalculation.
    /// </summary>
    public bool IsNPKSIncludedInCropYear
    {
        get => isNPKSIncludedInCropYear;
        set
        {
            isNPKSIncludedInCropYear = value;

            // int.Parse throws on a non-numeric CropYear, so checking IsCropYearValid first keeps
            // a true value from failing here. For example, CropYear "12" with the box ticked gives
            // 12, while unticking gives 0 whatever the year text is.
            NPKSTotalsCropYear = isNPKSIncludedInCropYear
                ? int.Parse(CropYear)
                : 0;

            // Passes the field's complete prescription list with a null first argument, so
            // RecalculateNPKS works from the list rather than one chosen prescription.
            var vrList = FieldManager.VariableRatePrescriptions(_field);
            RecalculateNPKS(null, vrList);
            RaisePropertyChanged("IsNPKSIncludedInCropYear");
        }
    }

    public string CropYear
    {
        get => cropYear;
        set
        {
            cropYear = value;
            RaisePropertyChanged("CropYear");
        }
    }

    public string CropPlantingDescription
    {
        get => cropPlantingDescription;
        set
        {
            cropPlantingDescription = value;
            RaisePropertyChanged("CropPlantingDescription");
        }
    }   
    
    /// <summary>
    /// Raises no property notification. The prescription is reloaded before the comparison so that
    /// the check runs against the stored value. It is saved, tagged with SourceScreen, only when
    /// the stored year differs; setting the same year twice writes once.
    /// </summary>
    public int NPKSTotalsCropYear
    {
        get => npksTotalsCropYear;
        set
        {
            npksTotalsCropYear = value;
            prescription.Reload();
            if(prescription.NPKSTotalsCropYear != npksTotalsCropYear)
            {
                prescription.NPKSTotalsCropYear = npksTotalsCropYear;
                prescription.Save(SourceScreen);
            }    
            
        }
    }

    public string YearlyNPKSPopupTitle
    {
        get => yearlyNPKSPopupTitle;
        set
        {
            yearlyNPKSPopupTitle = value;
            RaisePropertyChanged("YearlyNPKSPopupTitle");
        }
    }

    public string Crop
    {
        get => crop;
        set
        {
            crop = value;
            RaisePropertyChanged("Crop");
        }
    }

    public string PreviousCrop
    {
        get => previousCrop;
        set
        {
            previousCrop = value;
            RaisePropertyChanged("PreviousCrop");
        }
    }

    public string NumberOfZones
    {
        get => numberOfZones;
        set
        {
            numberOfZones = value;
            RaisePropertyChanged("NumberOfZones");
            // Takes the first digit run, so "10 Zone" gives 10 and "5 Zones" gives 5. Text with no
            // digits makes int.Parse throw. numZones is updated even when the prescription already
            // holds that count.
            var numOfZones = int.Parse(System.Text.RegularExpressions.Regex.Match(numberOfZones, @"\d+").Value);
            numZones = numOfZones;
            // Without this reload the comparison below could run against stale data and skip a
            // needed save or repeat one.
            prescription.Reload(); // ensure this is done to confirm latest

            if (prescription.ToData() is VariableRatePrescription_Data_V1 b)
            {
                // The zone rows and both sets of averages are rebuilt only when the stored count
                // actually changes. Reassigning the same count leaves the record and the zone rows
                // untouched. The property notification above is already raised before this save
                // happens.
                if (b.NumberOfZones != numOfZones)
                {
                    b.NumberOfZones = numOfZones;
                    prescription.Reload();
                   VariableRatePrescription_Manager.SetPrescriptionData(prescription, b);
                    prescription.Save();
                    LoadZones();
                    RefreshAverages(b);
                    RefreshNPKSAverages(b);
                }
            }
        }
    }
    public string GPSAcres
    {
        get => gpsAcres;
        set
        {
            gpsAcres = value;
            RaisePropertyChanged("GPSAcres");
        }
    }

    public string AcresUnitHeading
    {
        get => acresUnitHeading;
        set
        {
            acresUnitHeading = value;
            RaisePropertyChanged("AcresUnitHeading");
            RaisePropertyChanged("PasteAreaFromVrDefaultsText");
            RaisePropertyChanged("YieldGoalHeading");
        }
    }
    /// <summary>
    /// Recomputed on each read from the unit heading, so "Hectares" yields "Update Hectares from VR
    /// Defaults". The AcresUnitHeading setter raises this name for that reason.
    /// </summary>
    public string PasteAreaFromVrDefaultsText => "Update " + acresUnitHeading + " from VR Defaults";
    /// <summary>
    /// The field is assigned before SetYieldGoalUnitIfChanged runs, so that call sees the new unit.
    /// The notification follows afterwards.
    /// </summary>
    public string YieldGoalUnit
    {
        get => _yieldGoalUnit;
        set
        {
            _yieldGoalUnit = value;
            SetYieldGoalUnitIfChanged();
            RaisePropertyChanged(nameof(YieldGoalUnit)); // keep this here to ensure the view updates
        }
    }
    /// <summary>
    /// Only the exact text "Hectares" selects the metric unit list; "Acres" or any other value
    /// falls back to the standard yield goal units. A new array is copied on every read.
    /// </summary>
    public string[] YieldGoalHeadingList
    {
        get
        {
            var unitsToUse = acresUnitHeading == "Hectares"
                ? CropRecordsPCL.SwatConstants.CropUnits.MetricYieldGoalUnits.ToArray()
                : CropRecordsPCL.SwatConstants.CropUnits.YieldGoalUnits.ToArray();
            return unitsToUse;
        }
    }
    /// <summary>
    /// Updates the field without raising a notification, then writes through to the prescription
    /// only when the stored goal differs. Unlike NPKSTotalsCropYear, this path saves without
    /// passing SourceScreen.
    /// </summary>
    public string ProteinGoal
    {
        get => proteinGoal;
        set
        {
            proteinGoal = value;
            prescription.Reload(); // ensure this is done to confirm latest

            if (prescription.ToData() is VariableRatePrescription_Data_V1 b)
            {
                if (b.ProteinGoal != proteinGoal) // prevent loop
                {
                    b.ProteinGoal = proteinGoal;
                    prescription.Reload();
                    VariableRatePrescription_Manager.SetPrescriptionData(prescription, b);
                    prescription.Save();
                }        
            }
        }
    }
    /// <summary>
    /// Raises the opposite value first and then the requested one, so bound controls see a change
    /// even when the same value is assigned again. For example, setting true while already true
    /// publishes false, then true.
    /// </summary>
    public bool ProteinGoalIsFocused
    {
        get => proteinGoalIsFocused;
        set 
        {
            proteinGoalIsFocused = !value;
            RaisePropertyChanged("ProteinGoalIsFocused");
            proteinGoalIsFocused = value;
            RaisePropertyChanged("ProteinGoalIsFocused");
        }
    }    
    /// <summary>
    /// Replacing the status object, rather than changing it in place, is what notifies bound
    /// controls, through the name raised here.
    /// </summary>
    public ValidationAlertStatus MachineControllerAlertStatus
    {
        get => _machineControllerAlertStatus;
        set
        {
            _machineControllerAlertStatus = value;
            RaisePropertyChanged("MachineControllerAlertStatus");
        }
    }
}
