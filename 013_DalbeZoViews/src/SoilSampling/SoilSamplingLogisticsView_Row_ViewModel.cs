/*
 * Backs one row of the soil sampling logistics grid. For a single field and season it loads the
 * sampling state, the sample names grouped by field area, the depth settings, the lab and package
 * choices, the ground truthing flags and ten reporting checkpoints, and it writes user edits back
 * through field work order adapters. SetField must run before the row is used. It stores the
 * entities and starts a background load of the farm's depth defaults, and only after that load
 * does it create the soil sampling adapter that most properties read and write. Setting Sampled
 * validates the row, locks editing and creates one soil sample record per sample name per depth.
 * Clearing it reverts and deletes those records, but only while none has moved past the taken or
 * not-sampled states.
 */
using JalmeDor.Core;
using System.Collections.Immutable;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Farm;
using CropRecordsPCL.Models.Farm.Farm;
using static CropRecordsPCL.SwatConstants;
using CropRecordsPCL.Models.SoilSamples;
using CropRecordsPCL.Models.SoilTest.SoilTestFieldArea;
using CropRecordsWPF;
using CropRecordsCore.FieldWorkOrder.Adapter;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CropRecordsCore.FieldWorkOrder;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;
using DalbeZo.Views.SoilSampling.SoilSamplingLogisticsScreen;
using CropRecordsPCL.Models.SoilSamples.SoilSampleState;
using CropRecordsPCL.Models.SoilSamples.SoilSampleState.States;

namespace DalbeZo.Views.SoilSampling
{
    [CropRecordsPCL.BRAMETORTransient()]
    public class SoilSamplingLogisticsView_Row_ViewModel : ViewModelBase
    {
        #region private fields

        /// <summary>
        /// Used to resolve the soil sampling adapter, the ground truthing adapter and ten reporting
        /// adapters. GetRequiredService throws if a requested adapter type is not registered.
        /// </summary>
        private IServiceProvider svp;
        private ILogger<SoilSamplingLogisticsView_Row_ViewModel> logger;

        private const string Polygrid = "Polygrid";
        /// <summary>
        /// Must be non-null once SetField has run, because Refresh reloads it without a null check
        /// and CheckSoilSamples reads its notification day threshold.
        /// </summary>
        private CropRecordsClientDB.Company _company;
        private CropRecordsClientDB.Company _grower;
        private CropRecordsClientDB.Farm_Desktop _farm;
        private CropRecordsClientDB.Field _field;
        private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Holds text such as "Spring 2024". SetField takes the year from the second
        /// space-separated word, while PreviousSeason and SeasonDateRange take it from the last
        /// four characters, so both layouts must agree.
        /// </summary>
        private string _season;
        /// <summary>
        /// Derived from the season in SetField. It picks the crop name shown on the row and the
        /// crop plantings searched when sample records are created.
        /// </summary>
        private int _cropyear;
        private CropRecordsClientDB.FarmContact _farmContact;
        private DateTime? _lastSampled;
        /// <summary>
        /// Stays null until the background depth-default load in SetField finishes. SampleThisField
        /// and Sampled read it through ?. and fall back to false, and GetFieldOperation checks it
        /// for null; the other properties that wrap it dereference it directly.
        /// </summary>
        private FieldWorkOrder_SoilSamplingAdapter _soilSamplingAdapter;
        private FieldWorkOrder_GroundTruthingAdapter _groundTruthingAdapter;
        private ISoilSampleRepository _soilSampleRepository;
        private FarmContactRepository_Desktop _farmContactRepositoryDesktop;
        private IFarmRepository _farmRepositoryDesktop;
        private SoilTestSampleIDEditorView_TabNavigator _soilTestSampleIDEditorViewTabNavigator;
        private bool _showCompanyOwnership;
        private List<CropRecordsClientDB.Company> _consultantCompanies = new List<CropRecordsClientDB.Company>();
        private CropRecordsClientDB.Company _selectedConsultantCompany;
        private Guid _cropId = Guid.Empty;
        public string sampleIDFilter = "";
        private string _cropName = "";
        private ObservableCollection<SoilSampler> _samplers = new ObservableCollection<SoilSampler>();
        /// <summary>
        /// Computed only by CheckSoilSamples from the lab receipt and sampled timestamps of the
        /// stored samples; NotSampled is also the fallback value.
        /// </summary>
        private SoilSampleStatus sampleStatus = SoilSampleStatus.NotSampled;
        private List<ISoilSample> _soilSamples = new List<ISoilSample>();
        /// <summary>
        /// Filled by the background load in SetField. While it is null,
        /// UpdateDepthColumnVisibilityAndDefaults still sets column visibility but leaves D1 to D4
        /// untouched.
        /// </summary>
        private IFarmSoilSamplingDefault _farmSoilSamplingDefault = null;
        /// <summary>
        /// The allowed depth strings. ShouldUseDefault replaces a visible depth whose value is not
        /// in this list while the row is still editable.
        /// </summary>
        private ImmutableList<string> _depthOptions = null;
        /// <summary>
        /// This list is shown by Packages only to employees whose Lab is "TelveVex".
        /// UpdatePackageForLab validates the current package against it for that lab.
        /// </summary>
        private BindingList<UnLinkedComboBoxTextAndIDViewModel> _telveVexPackages = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();
        /// <summary>
        /// The package list for every other lab and user. The Packages setter and SetPackages
        /// replace it.
        /// </summary>
        private BindingList<UnLinkedComboBoxTextAndIDViewModel> _customPackages = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();        
        private string fieldName;
        public Guid FieldID = Guid.Empty;
        private string sampleIDs;
        private string _otherSampleNames;
        private List<Guid> FilteredSampleIDs = new List<Guid>();
        /// <summary>
        /// Maps each sample name ID to its display name and is rebuilt by GetSampleIDs. Sample
        /// records take their names from it, the "All" filter takes its IDs from it, and Sampled
        /// refuses to proceed when it is empty.
        /// </summary>
        private Dictionary<Guid, string> _samplesDict = new Dictionary<Guid, string>();
        private bool showOther;
        private bool showNone;
        private bool showKMD;
        private bool showZones;
        private string _sampleNameZ12 = "";
        private string _sampleNameZ34 = "";
        private string _sampleNameZ56 = "";
        private string _sampleNameZ78 = "";
        private string _sampleNameZ910 = "";
        /// <summary>
        /// These per-area ID lists are cleared and refilled by GetSampleIDs on each rebuild.
        /// GenerateSampleIDList reads them when the filter is a zone or knoll-midslope-depression
        /// one.
        /// </summary>
        private List<Guid> soilTestSampleNameIDZ12 = new List<Guid>();
        private List<Guid> soilTestSampleNameIDZ34 = new List<Guid>();
        private List<Guid> soilTestSampleNameIDZ56 = new List<Guid>();
        private List<Guid> soilTestSampleNameIDZ78 = new List<Guid>();
        private List<Guid> soilTestSampleNameIDZ910 = new List<Guid>();
        private List<Guid> soilTestSampleNameIDKnoll = new List<Guid>();
        private List<Guid> soilTestSampleNameIDMidSlope = new List<Guid>();
        private List<Guid> soilTestSampleNameIDDepression = new List<Guid>();
        private List<Guid> soilTestSampleNameOtherIds = new List<Guid>();
        private string _sampleNameKnoll = "";
        private string _sampleNameMidslope = "";
        private string _sampleNameDepression = "";
        private bool isSelected;
        private bool _isDepth1Visible;
        private bool _isDepth2Visible;
        private bool _isDepth3Visible;
        private bool _isDepth4Visible;

        private DateTime? importedDate;
        private string lastSampledDate;
        /// <summary>
        /// Starts true. It becomes false once the row is sampled, which also stops ShouldUseDefault
        /// from overwriting out-of-list depth values.
        /// </summary>
        private bool _editingEnabled = true;
        private string _assignedSamplerName = string.Empty;
        private RelayCommand<ViewModelBaseWPF> choosePackageCommand;
        private RelayCommand<ViewModelBaseWPF> chooseDepthCommand;
        /// <summary>
        /// Written by SetLastSampled on every SetField that has a season.
        /// </summary>
        private bool probablyNeedsSampled;
        private ICommand setToNotSampledCommand;

        #region Crop Reports Sent- First Draft

        /// <summary>
        /// Each reporting block below follows the same shape. It has an adapter bound to one
        /// checkpoint key in GetReportingStatuses, a cached done flag, the name of whoever
        /// completed it, and a command that clears the flag.
        /// </summary>
        private FieldWorkOrder_SimpleReportingAdapter cropReportsFirstDraftAdapter;
        private bool cropReportsSentFirstDraft;
        private string cropReportsSentFirstDraftBy = "";
        private ICommand setCropReportsFirstDraftToNotSentCommand;

        #endregion

        #region Crops and Confirmed VR Reports- Sent

        private FieldWorkOrder_SimpleReportingAdapter cropsConfirmedVRReportsSentAdapter;
        private bool cropsConfirmedVRReportsSent;
        private string cropsConfirmedVRReportsSentBy = "";
        private ICommand setCropsConfirmedVRReportsSentCommand;

        #endregion

        #region Fertility Plan Report- Sent

        private FieldWorkOrder_SimpleReportingAdapter fertilityPlanSentAdapter;
        private bool fertilityPlanSent;
        private string fertilityPlanSentBy = "";
        private ICommand setFertilityPlanSentCommand;


        #endregion

        #region NH3 Report- Created

        private FieldWorkOrder_SimpleReportingAdapter nh3ReportCreatedAdapter;
        private bool nh3ReportCreated;
        private string nh3ReportCreatedBy = "";
        private ICommand setNH3ReportCreatedCommand;

        #endregion

        #region NH3 Report- Sent

        private FieldWorkOrder_SimpleReportingAdapter nh3ReportSentAdapter;
        private bool nh3ReportSent;
        private string nh3ReportSentBy = "";
        private ICommand setNH3ReportSentCommand;

        #endregion

        #region NH3 File- Created

        private FieldWorkOrder_SimpleReportingAdapter nh3FileCreatedAdapter;
        private bool nh3FileCreated;
        private string nh3FileCreatedBy = "";
        private ICommand setNH3FileCreatedCommand;

        #endregion

        #region NH3 File- Sent
        
        private FieldWorkOrder_SimpleReportingAdapter nh3FileSentAdapter;
        private bool nh3FileSent;
        private string nh3FileSentBy = "";
        private ICommand setNH3FileSentCommand;

        #endregion

        #region Sulphur Report- Created

        private FieldWorkOrder_SimpleReportingAdapter sulphurReportCreatedAdapter;
        private bool sulphurReportCreated;
        private string sulphurReportCreatedBy = "";
        private ICommand setSulphurReportCreatedCommand;

        #endregion

        #region Sulphur Report- Sent

        private FieldWorkOrder_SimpleReportingAdapter sulphurReportSentAdapter;
        private bool sulphurReportSent;
        private string sulphurReportSentBy = "";
        private ICommand setSulphurReportSentCommand;

        #endregion

        #region Sulphur File- Created

        private FieldWorkOrder_SimpleReportingAdapter sulphurFileCreatedAdapter;
        private bool sulphurFileCreated;
        private string sulphurFileCreatedBy = "";
        private ICommand setSulphurFileCreatedCommand;

        #endregion

        #region Sulphur File- Sent

        private FieldWorkOrder_SimpleReportingAdapter sulphurFileSentAdapter;
        private bool sulphurFileSent;
        private string sulphurFileSentBy = "";
        private ICommand setSulphurFileSentCommand;

        #endregion


        #endregion



        /// <summary>
        /// Only stores the dependencies. No field is loaded and no adapter exists until SetField is
        /// called.
        /// </summary>
        public SoilSamplingLogisticsView_Row_ViewModel(IServiceProvider serviceProvider, ILogger<SoilSamplingLogisticsView_Row_ViewModel> logger, ISoilSampleRepository soilSampleRepository, FarmContactRepository_Desktop farmContactRepositoryDesktop, IFarmRepository farmRepositoryDesktop, SoilTestSampleIDEditorView_TabNavigator soilTestSampleIDEditorViewTabNavigator)
        {
            svp = serviceProvider;
            this.logger = logger;
            _soilTestSampleIDEditorViewTabNavigator = soilTestSampleIDEditorViewTabNavigator;
            _season = "";
            _soilSampleRepository = soilSampleRepository;
            _farmContactRepositoryDesktop = farmContactRepositoryDesktop;
            _farmRepositoryDesktop = farmRepositoryDesktop;
        }

        public override Guid ID
        {
            get { return _cropId; }
        }

        public bool IsBeldavioEmployee
        {
            // The property pattern yields false while _clientDeviceUser is still null, that is,
            // before SetField.
            get { return _clientDeviceUser is { IsBeldavioEmployee: true }; }
        }

        private bool IsMetric { get; set; }

        private string DefaultNumberOfDepths { get; set; }

        public CropRecordsClientDB.Company SelectedConsultantCompany
        {
            get { return _selectedConsultantCompany; }
            // Once the sampling adapter exists, the new company is pushed onto its field work
            // orders and Refresh reruns SetField so every adapter reloads. Before that point only
            // the stored value changes.
            set
            {
                _selectedConsultantCompany = value;
                RaisePropertyChanged("SelectedConsultantCompany");

                if (_soilSamplingAdapter != null)
                {
                    _soilSamplingAdapter.UpdateCompanyForFieldWorkOrders(_selectedConsultantCompany);
                    Refresh();
                }
            }
        }

        public bool ShowCompanyOwnership
        {
            get { return _showCompanyOwnership; }
            set
            {
                // The value is ignored when the field has no soil sampling job, so the checkbox
                // snaps back. This reads the adapter directly, so it needs SetField's background
                // load to have finished.
                if (_soilSamplingAdapter.GetFirstSoilSamplingJob() == null)
                {
                    return;
                }

                _showCompanyOwnership = value;
                RaisePropertyChanged("ShowCompanyOwnership");
            }
        }

        public List<CropRecordsClientDB.Company> ConsultantCompanies
        {
            get { return _consultantCompanies; }
            set
            {
                _consultantCompanies = value;
                RaisePropertyChanged("ConsultantCompanies");
            }
        }

        public string CropName
        {
            get { return _cropName; }
            set
            {
                _cropName = value;
                RaisePropertyChanged("CropName");
            }
        }


        public bool LabPriority
        {
            get
            {
                // The adapter stores priority as an int. Any value of 1 or more reads as true, and
                // the setter writes only 1 or 0, so a stored 2 shows as checked and becomes 0 when
                // unchecked.
                return _soilSamplingAdapter.LabPriority >= 1;
            }
            set
            {
                int value2 = value ? 1 : 0;
                if (_soilSamplingAdapter.LabPriority != value2)
                {
                    _soilSamplingAdapter.LabPriority = value2;
                    RaisePropertyChanged("LabPriority");
                }
            }
        }

        public ObservableCollection<SoilSampler> Samplers
        {
            get { return _samplers; }
            set
            {
                _samplers = value;
                RaisePropertyChanged("Samplers");
            }
        }

        public string NumberOfDepths
        {
            // The text is a key into SoilDepths.NumberOfDepthsToInt. Changing it recomputes which
            // depth columns are shown and fills in defaults for any newly shown depth.
            get { return _soilSamplingAdapter.NumberOfDepths; }
            set
            {
                if (_soilSamplingAdapter.NumberOfDepths != value)
                {
                    _soilSamplingAdapter.NumberOfDepths = value;
                    RaisePropertyChanged("NumberOfDepths");
                    UpdateDepthColumnVisibilityAndDefaults();                 
                }
            }
        }

        public SoilSampleStatus SampleStatus
        {
            get { return sampleStatus; }
            set
            {
                if (sampleStatus != value)
                {
                    sampleStatus = value;
                    RaisePropertyChanged("SampleStatus");
                }
            }
        }

        public List<ISoilSample> SoilSamples
        {
            get { return _soilSamples; }
            set
            {
                if (_soilSamples != value)
                {
                    _soilSamples = value;
                    RaisePropertyChanged("SoilSamples");
                }
            }
        }

        public DateTime? SampledDate
        {
            // Read straight from the adapter, with no backing field. The Sampled setter raises its
            // change so the grid rereads it.
            get => _soilSamplingAdapter.SampledDate;
        }

        public ImmutableList<string> DepthOptions
        {
            get { return _depthOptions; }
            set
            {
                _depthOptions = value;
                RaisePropertyChanged("DepthOptions");
            }
        }

        public bool ShowLabDropdown
        {
            // Needs both an employee user and sampling switched on. SetField and the
            // SampleThisField setter raise its change, since neither input has its own
            // notification feeding this property.
            get { return _clientDeviceUser is { IsBeldavioEmployee: true } && SampleThisField; }
        }

        /// <summary>
        /// Sets the packages based on the lab selected for the field, shows the default packages if the lab is not selected,
        /// otherwise shows the packages specific to the selected lab
        /// </summary> 
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> Packages
        {
            // TelveVex packages are shown only to employees who have TelveVex selected. Everyone
            // else sees the custom list, and the setter only ever replaces that custom list.
            get => Lab == "TelveVex" && IsBeldavioEmployee ? _telveVexPackages : _customPackages;
            set
            {
                _customPackages = value;
                RaisePropertyChanged("Packages");
            }
        }

        #region Initial Setup
        /// <summary>
        /// Binds the row to one field and season, and Refresh calls it again. Work on the calling
        /// thread covers the ground truthing adapter, reporting statuses, crop name, last-sampled
        /// text and sample names. The soil sampling adapter and sample status are produced later by
        /// the continuation of a background task.
        /// </summary>
        public void SetField(CropRecordsApp app, CropRecordsClientDB.ClientDeviceUser clientDeviceUser,
            CropRecordsClientDB.Company company,
            CropRecordsClientDB.Company grower, CropRecordsClientDB.Farm_Desktop farm,
            CropRecordsClientDB.Field field, DateTime? lastSampled, string season, string sampleIDFilter,
            List<CropRecordsClientDB.Company> consultantCompanies, ImmutableList<string> depthOptions, bool showCompanyOwnership = false)
        {
            App = app;
            _company = company;
            _grower = grower;
            _farm = farm;
            _field = field;
            _clientDeviceUser = clientDeviceUser;
            RaisePropertyChanged("ShowLabDropdown");
            _showCompanyOwnership = showCompanyOwnership;
            _lastSampled = lastSampled;
            // The current user's farm contact for this farm. Both the sampling adapter and the
            // ground truthing adapter receive it.
            _farmContact = Farm_Manager.GetFarmContact(farm, clientDeviceUser.Contact);
            ConsultantCompanies = consultantCompanies;
            DepthOptions = depthOptions;
            // Decides whether created sample depths are labelled "cm" or "in".
            IsMetric = _farm.IsMetric();

            // The repository call runs on a worker task. Only when it succeeds does the
            // continuation create the sampling adapter, so a failed load leaves
            // _soilSamplingAdapter null for this row.
            Task.Run(
                async () =>
                {
                    _farmSoilSamplingDefault = _farmRepositoryDesktop.GetDefaultSoilSamplingDepthSettings(_farm);
                    return _farmSoilSamplingDefault;
                }
            ).ContinueWith(
                t =>
                {
                    if (t.IsCompletedSuccessfully)
                    {
                        // Kept for later fallbacks. UpdateDepthColumnVisibilityAndDefaults uses it
                        // when NumberOfDepths is unknown or zero, and SampleThisField copies it in
                        // when sampling is switched on with no depth count.
                        DefaultNumberOfDepths = _farmSoilSamplingDefault.NumberOfDepthsDefault;
                        // The order matters. CheckSoilSamples needs the adapter's soil test ID,
                        // and the job lookup needs the adapter too.
                        CreateSoilSamplingAdapter(company, farm, field, season);
                        CheckSoilSamples();
                        IFieldWorkOrder job = _soilSamplingAdapter.GetFirstSoilSamplingJob();
                        if (job != null)
                        {
                            // Written to the field rather than through SelectedConsultantCompany.
                            // The setter would push the company to the work orders and call
                            // Refresh, which runs SetField and this continuation again.
                            _selectedConsultantCompany = ConsultantCompanies.FirstOrDefault(x => x.CompanyID == job.CompanyID);
                        }

                    }
                }
            );


            // Runs synchronously with the season parameter. GetReportingStatuses reads _season
            // instead, so the assignment on the next line must stay ahead of it.
            CreateGroundTruthingAdapter(company, farm, field, season);
            _season = season;
            GetReportingStatuses();
            fieldName = field.FieldName;
            FieldID = field.FieldID;
            // With a null season the crop name, last-sampled text, filter and sample names are
            // left as they were.
            if (season != null)
            {
                string[] seasonstrs = season.Split(' ');
                // For "Spring 2024" the split gives ["Spring", "2024"], so _cropyear is 2024. A
                // season with no space, or with a non-numeric second word, throws here.
                _cropyear = int.Parse(seasonstrs[1]);

                CropName = FieldManager.CropDescriptionForYear(field, _cropyear);

                this.sampleIDFilter = sampleIDFilter;
                importedDate = lastSampled;
                
                OnPropertyChanged("FieldName");
                // SetLastSampled needs _season, which was assigned above. GetSampleIDs needs
                // sampleIDFilter, which was stored just before this point.
                SetLastSampled(lastSampled);
                GetSampleIDs();
            }
        }

        /// <summary>
        /// Replaces both lists and raises Packages. The current package is not revalidated here,
        /// since only the Lab setter calls UpdatePackageForLab.
        /// </summary>
        public void SetPackages(BindingList<UnLinkedComboBoxTextAndIDViewModel> packages,BindingList<UnLinkedComboBoxTextAndIDViewModel> telveVexPackages)
        {

            _customPackages = packages;
            _telveVexPackages = telveVexPackages;

            RaisePropertyChanged("Packages");

        }

        
        /// <summary>
        /// Updates the visibility of depth columns(D1 to D4) depending on Number of depths.
        /// Sets default values for depths if they are visible but not set,
        /// or if the previous value is not in the current options.
        /// Ensures depth values remain compatible with available options.
        /// </summary>
        private void UpdateDepthColumnVisibilityAndDefaults()
        {
            // A missing key or a mapping to 0 falls back to the farm default. For example, "" with
            // a default whose mapping is 2 shows D1 and D2. If the default is also unknown, value
            // stays 0 and all four columns hide.
            if (!SoilDepths.NumberOfDepthsToInt.TryGetValue(NumberOfDepths, out int value) || value == 0)
            {
                SoilDepths.NumberOfDepthsToInt.TryGetValue(DefaultNumberOfDepths, out value);
            }

            // Each column shows when the count reaches its index. A count of 3 shows D1 to D3 and
            // hides D4.
            IsDepth1Visible = value >= 1;
            IsDepth2Visible = value >= 2;
            IsDepth3Visible = value >= 3;
            IsDepth4Visible = value >= 4;

            // Defaults are applied only after the farm settings have loaded. Until then only
            // visibility changes.
            if (_farmSoilSamplingDefault != null)
            {
                if (ShouldUseDefault(IsDepth1Visible, D1))
                {
                    D1 = _farmSoilSamplingDefault.D1Default;
                }
                if (ShouldUseDefault(IsDepth2Visible, D2))
                {
                    D2 = _farmSoilSamplingDefault.D2Default;
                }
                if (ShouldUseDefault(IsDepth3Visible, D3))
                {
                    D3 = _farmSoilSamplingDefault.D3Default;
                }
                if (ShouldUseDefault(IsDepth4Visible, D4))
                {
                    D4 = _farmSoilSamplingDefault.D4Default;
                }
            }           
        }

        private bool ShouldUseDefault(bool isDepthVisible, string DepthValue)
        {         
            // A visible empty depth always takes the default, even on a sampled row.
            if (isDepthVisible && string.IsNullOrEmpty(DepthValue))
            {
                return true;
            }

            // A visible value missing from the options is replaced only while editing is enabled,
            // so a sampled row keeps its recorded value. A hidden depth is never replaced.
            bool isDepthInOptions = _depthOptions.Contains(DepthValue);
            if (isDepthVisible && !isDepthInOptions && EditingEnabled)
            {
                return true;
            }
            return false;
        }

        private void CreateSoilSamplingAdapter(CropRecordsClientDB.Company company, CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.Field field, string season)
        {
            // Subscribing here means any change inside the adapter re-raises the bound sampling
            // properties and recomputes depth columns through
            // RaiseSamplingAdapterPropertyChangedEvents.
            _soilSamplingAdapter = svp.GetRequiredService<FieldWorkOrder_SoilSamplingAdapter>();
            _soilSamplingAdapter.AdapterPropertiesChanged += RaiseSamplingAdapterPropertyChangedEvents;
            _soilSamplingAdapter.SetField(company, farm, field, _farmContact, season, SourceScreen, _clientDeviceUser.IsBeldavioEmployee);
            var sampler = GetAssignedSampler();
            // Falls back to "Unknown" when Samplers has no entry matching the adapter's assigned
            // sampler, including when Samplers is still empty at this point.
            AssignedSamplerName = sampler != null ? sampler.Name : "Unknown";
            // A field already sampled opens locked for editing.
            EditingEnabled = !_soilSamplingAdapter.Sampled;
        }

        private void CreateGroundTruthingAdapter(CropRecordsClientDB.Company company, CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.Field field, string season)
        {
            _groundTruthingAdapter = svp.GetRequiredService<FieldWorkOrder_GroundTruthingAdapter>();
            _groundTruthingAdapter.SetField(company, farm, field, _farmContact, season, SourceScreen);
            // The ground truthing adapter has no change event wired here, so the three bound
            // properties are raised once by hand after it is bound.
            RaiseGroundTruthingAdapterPropertyChangedEvents();
        }

        private void CheckSoilSamples()
        {
            // Without a soil test ID the status and sample list keep their previous values.
            var soilTestId = _soilSamplingAdapter.FieldWorkOrderSoilTestId;
            if (soilTestId == Guid.Empty)
            {
                return;
            }
           
            // The SoilSamples setter raises a change only when the returned list is a different
            // reference from the current one.
            SoilSamples = _soilSampleRepository.GetAllForFieldWorkOrderSoilTestId(soilTestId); 

            if (SoilSamples == null || SoilSamples.Count == 0)
            {
                SampleStatus = SoilSampleStatus.NotSampled;
                return;
            }

            // Check if all samples have been received
            if (SoilSamples.All(s => s.ReceivedByLabTicks != 0))
            {
                SampleStatus = SoilSampleStatus.SamplesReceivedOnTime;
                return;
            }

            // Subtracts the threshold in days from now, in ticks. With a threshold of 14, a sample
            // taken 20 days ago is older than the cutoff, while one taken 3 days ago is not.
            var overdueThreshold = DateTime.UtcNow.Ticks - (TimeSpan.TicksPerDay * _company.SoilSamplingNotificationDaysThreshold);

            // Check for overdue samples
            if (SoilSamples.Any(s => s.ReceivedByLabTicks == 0 && s.SampledDateTicks < overdueThreshold && s.SampledDateTicks != 0))
            {
                SampleStatus = SoilSampleStatus.SamplesOverdue;
                return;
            }

            // Check for samples waiting to come in
            if (SoilSamples.Any(s => s.ReceivedByLabTicks == 0 && s.SampledDateTicks >= overdueThreshold && s.SampledDateTicks != 0))
            {
                SampleStatus = SoilSampleStatus.SamplesWaitingOnLab;
                return;
            }

            // Default fallback
            SampleStatus = SoilSampleStatus.NotSampled;
        }

        void RaiseSamplingAdapterPropertyChangedEvents(object sender, EventArgs e)
        {
            RaisePropertyChanged("SampleThisField");
            RaisePropertyChanged("ReadyToSample");
            RaisePropertyChanged("Sampled");
            RaisePropertyChanged("SampledBy");
            RaisePropertyChanged("Package");
            RaisePropertyChanged("Packages");
            RaisePropertyChanged("D1");
            RaisePropertyChanged("D2");
            RaisePropertyChanged("D3");
            RaisePropertyChanged("D4");
            RaisePropertyChanged("Lab");
            // The adapter may have changed the depth count or depth values, so visibility and
            // defaults are recomputed after the notifications.
            UpdateDepthColumnVisibilityAndDefaults();
        }

        void RaiseGroundTruthingAdapterPropertyChangedEvents()
        {
            RaisePropertyChanged("GroundTruthingRequired");
            RaisePropertyChanged("ReadyToGroundTruth");
            RaisePropertyChanged("GroundTruthed");
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reloads the entities from storage and then rebuilds the whole row through SetField.
        /// _grower, _farm and _field are null-checked here, but SetField itself dereferences _farm
        /// and _field.
        /// </summary>
        public override void Refresh()
        {
            _company.Reload();
            _grower?.Reload();
            _farm?.Reload();
            _field?.Reload();
            // showCompanyOwnership is omitted, so it takes its default of false and a refresh
            // turns ShowCompanyOwnership off.
            SetField(App, _clientDeviceUser, _company, _grower, _farm, _field, _lastSampled, _season, sampleIDFilter,
                _consultantCompanies, _depthOptions);
        }

        private void GetLastSampledDate()
        {
            DateTime? mostRecentSampledDate = _field.MostRecentSoilTestDate(includeVRMR: false);

            SetLastSampled(mostRecentSampledDate);
        }


        /// <summary>
        /// Rebuilds SamplesDict, the per-area ID lists, the display names and the Show flags from
        /// the field's sample names. The Package setter calls it again whenever the package
        /// changes.
        /// </summary>
        private void GetSampleIDs()
        {
            SamplesDict.Clear();
            string Polygrid = "Polygrid";
            string SamplingMethod = string.Empty;
            // Zone lookups compare SamplingMethod exactly. Under the "Polygrid" filter only
            // polygrid zone names match, and under every other filter only zone names whose
            // sampling method is empty match.
            if (sampleIDFilter == Polygrid)
            {
                SamplingMethod = "Polygrid";
            }
            var totalSampleNames = _field.SoilTestSampleNamesAndFieldAreas(false);

            var sampleNames = FieldManager.SoilTestSampleNamesString(_field);

            // When the field has no sample names the row shows "(none)", and ShowNone lets the
            // view flag that state.
            SampleIDs = sampleNames == "" ? "(none)" : sampleNames;
            ShowNone = sampleNames == "";


            // Specific field areas ========================================================
            // --- Zones (1,2)

            var soilTestSamplesZ12 = GetFieldAreaSampleNames("zone 1,2", SamplingMethod, totalSampleNames);
            // The list is sorted by name, so for zone 1,2 names "B1" and "A1" the label shows
            // "A1", while both IDs go into the ID list.
            SampleNameZ12 = soilTestSamplesZ12.FirstOrDefault()?.SoilTestSampleName ?? string.Empty;

            soilTestSampleNameIDZ12.Clear();
            soilTestSampleNameIDZ12.AddRange(soilTestSamplesZ12.Select(t => t.SoilTestSampleNameID));

            foreach(var sample in soilTestSamplesZ12)
            {
                // TryAdd keeps the first name stored for an ID, so an ID seen again in a later
                // area keeps its earlier name.
                SamplesDict.TryAdd(sample.SoilTestSampleNameID, sample.SoilTestSampleName);
            }


            // --- Zones (3,4)

            var soilTestSamplesZ34 = GetFieldAreaSampleNames("zone 3,4", SamplingMethod, totalSampleNames);
            SampleNameZ34 = soilTestSamplesZ34.FirstOrDefault()?.SoilTestSampleName ?? string.Empty;
            soilTestSampleNameIDZ34.Clear();
            soilTestSampleNameIDZ34.AddRange(soilTestSamplesZ34.Select(t => t.SoilTestSampleNameID));

            foreach (var sample in soilTestSamplesZ34)
            {
                SamplesDict.TryAdd(sample.SoilTestSampleNameID, sample.SoilTestSampleName);
            }

            // --- Zones (5,6)

            var soilTestSamplesZ56 = GetFieldAreaSampleNames("zone 5,6", SamplingMethod, totalSampleNames);
            SampleNameZ56 = soilTestSamplesZ56.FirstOrDefault()?.SoilTestSampleName ?? string.Empty;
            soilTestSampleNameIDZ56.Clear();
            soilTestSampleNameIDZ56.AddRange(soilTestSamplesZ56.Select(t => t.SoilTestSampleNameID));

            foreach (var sample in soilTestSamplesZ56)
            {
                SamplesDict.TryAdd(sample.SoilTestSampleNameID, sample.SoilTestSampleName);
            }

            // --- Zones (7,8)

            var soilTestSamplesZ78 = GetFieldAreaSampleNames("zone 7,8", SamplingMethod, totalSampleNames);
            SampleNameZ78 = soilTestSamplesZ78.FirstOrDefault()?.SoilTestSampleName ?? string.Empty;
            soilTestSampleNameIDZ78.Clear();
            soilTestSampleNameIDZ78.AddRange(soilTestSamplesZ78.Select(t => t.SoilTestSampleNameID));

            foreach (var sample in soilTestSamplesZ78)
            {
                SamplesDict.TryAdd(sample.SoilTestSampleNameID, sample.SoilTestSampleName);
            }

            // --- Zones (9,10)

            var soilTestSamplesZ910 = GetFieldAreaSampleNames("zone 9,10", SamplingMethod, totalSampleNames);
            SampleNameZ910 = soilTestSamplesZ910.FirstOrDefault()?.SoilTestSampleName ?? string.Empty;
            soilTestSampleNameIDZ910.Clear();
            soilTestSampleNameIDZ910.AddRange(soilTestSamplesZ910.Select(t => t.SoilTestSampleNameID));

            foreach (var sample in soilTestSamplesZ910)
            {
                SamplesDict.TryAdd(sample.SoilTestSampleNameID, sample.SoilTestSampleName);
            }


            // Display sampleIDs ========================================================
            ShowZones = sampleIDFilter == "Zones" || sampleIDFilter == Polygrid || sampleIDFilter == "All";


            // --- Knoll-Midslope-Depression (KMD)
            if (SamplingMethod != Polygrid)
            {
                var soilTestSamplesKnoll = totalSampleNames.Where(t => t.SoilTestFieldArea == "Knoll").ToList();
                SampleNameKnoll = soilTestSamplesKnoll.FirstOrDefault()?.SoilTestSampleName ?? string.Empty;
                soilTestSampleNameIDKnoll.Clear();
                soilTestSampleNameIDKnoll.AddRange(soilTestSamplesKnoll.Select(t => t.SoilTestSampleNameID));

                foreach (var sample in soilTestSampleNameIDKnoll)
                {
                    // Every Knoll ID is stored with SampleNameKnoll, the name of the first Knoll
                    // entry, rather than its own name. Midslope and depression below follow the
                    // same rule.
                    SamplesDict.TryAdd(sample, SampleNameKnoll);
                }


                // --- Knoll-Midslope-Depression (KMD)
                var soilTestSamplesMS = totalSampleNames.Where(t => t.SoilTestFieldArea == "Midslope").ToList();
                SampleNameMidslope = soilTestSamplesMS.FirstOrDefault()?.SoilTestSampleName ?? string.Empty;
                soilTestSampleNameIDMidSlope.Clear();
                soilTestSampleNameIDMidSlope.AddRange(soilTestSamplesMS.Select(t => t.SoilTestSampleNameID));

                foreach (var sample in soilTestSampleNameIDMidSlope)
                {
                    SamplesDict.TryAdd(sample, SampleNameMidslope);
                }

                
                // --- Knoll-Midslope-Depression (KMD)
                var soilTestSamplesD = totalSampleNames.Where(t => t.SoilTestFieldArea == "Depression").ToList();
                SampleNameDepression = soilTestSamplesD.FirstOrDefault()?.SoilTestSampleName ?? string.Empty;
                soilTestSampleNameIDDepression.Clear();
                soilTestSampleNameIDDepression.AddRange(soilTestSamplesD.Select(t => t.SoilTestSampleNameID));

                foreach (var sample in soilTestSampleNameIDDepression)
                {
                    SamplesDict.TryAdd(sample, SampleNameDepression);
                }
            }
            // The knoll, midslope and depression columns show only for their own filter or "All".
            ShowKMD = sampleIDFilter == "Knoll-Midslope-Depression" || sampleIDFilter == "All";


            // All other field areas (not standard) ========================================================

            // Sample names for standard field areas, which we already have
            List<string> standardSampleAreas = SoilTestFieldAreaNames.GetAllStandardFieldAreaNames();

            // Non-standard sample names that we need to get from the DB
            List<SoilTestSampleNameAndFieldArea_Stub> OtherSamples = totalSampleNames.Where(t => !standardSampleAreas.Contains(t.SoilTestFieldArea)).ToList();

            var otherSampleNames = new List<string>();
            foreach (SoilTestSampleNameAndFieldArea_Stub sample in OtherSamples)
            {
                // Entries without a name or without an ID are skipped, so they are neither
                // displayed nor sampled.
                if (!string.IsNullOrEmpty(sample.SoilTestSampleName) && sample.SoilTestSampleNameID != Guid.Empty)
                {
                    SamplesDict.TryAdd(sample.SoilTestSampleNameID, sample.SoilTestSampleName);
                    otherSampleNames.Add(sample.SoilTestSampleName);
                }
            }

            // Joined with commas and no spaces, for example "North,South".
            OtherSampleNames = string.Join(",", otherSampleNames);
            ShowOther = sampleIDFilter == "All";
        }

        /// <summary>
        /// Filters on an exact field area string and sampling method, and sorts by name first so
        /// that callers taking FirstOrDefault get the alphabetically first name.
        /// </summary>
        private static List<SoilTestSampleNameAndFieldArea_Stub> GetFieldAreaSampleNames(string fieldArea, string samplingMethod, List<SoilTestSampleNameAndFieldArea_Stub> sampleNames)
        {
            return (
                from t in sampleNames.OrderBy(t => t.SoilTestSampleName)
                where t.SoilTestFieldArea == fieldArea && t.SamplingMethod == samplingMethod
                select t
            ).ToList();
        }

        /// <summary>
        /// Resolves one reporting adapter per checkpoint, binds it to the field, season and a
        /// checkpoint key, then copies its Done and CompletedBy into backing fields.
        /// </summary>
        private void GetReportingStatuses()
        {   
            Contact clientUserContact = _clientDeviceUser.Contact;
            // This farm contact comes from FarmContactsForContact, not from the _farmContact
            // handed to the sampling and ground truthing adapters.
            FarmContact farmContact = Farm_Manager.FarmContactsForContact(_farm, clientUserContact);

            // Crop Reports- Sent First Draft
            cropReportsFirstDraftAdapter = svp.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
            // The string key chooses which checkpoint this adapter tracks. Each of the ten blocks
            // below differs only in key and target fields.
            cropReportsFirstDraftAdapter.SetField(_company, _farm, _field, farmContact, _season, "CropReportsSentFirstDraft", SourceScreen);
            cropReportsSentFirstDraft = cropReportsFirstDraftAdapter.Done;
            cropReportsSentFirstDraftBy = cropReportsFirstDraftAdapter.CompletedBy;
            // The backing fields were set directly, since the public setters would write Done back
            // to the adapter, so the changes are raised by hand.
            OnPropertyChanged("CropReportsSentFirstDraft");
            OnPropertyChanged("CropReportsSentFirstDraftBy");

            // Crops and Confirmed VR Reports- Sent
            cropsConfirmedVRReportsSentAdapter = svp.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
            cropsConfirmedVRReportsSentAdapter.SetField(_company, _farm, _field, farmContact, _season, "CropsConfirmedVRReportsSent", SourceScreen);
            cropsConfirmedVRReportsSent = cropsConfirmedVRReportsSentAdapter.Done;
            cropsConfirmedVRReportsSentBy = cropsConfirmedVRReportsSentAdapter.CompletedBy;
            OnPropertyChanged("CropsConfirmedVRReportsSent");
            OnPropertyChanged("CropsConfirmedVRReportsSentBy");

            // Fertility Plan Sent
            fertilityPlanSentAdapter = svp.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
            fertilityPlanSentAdapter.SetField(_company, _farm, _field, farmContact, _season, "FertilityPlanSent", SourceScreen);
            fertilityPlanSent = fertilityPlanSentAdapter.Done;
            fertilityPlanSentBy = fertilityPlanSentAdapter.CompletedBy;
            OnPropertyChanged("FertilityPlanSent");
            OnPropertyChanged("FertilityPlanSentBy");

            // NH3 Report- Created
            nh3ReportCreatedAdapter = svp.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
            nh3ReportCreatedAdapter.SetField(_company, _farm, _field, farmContact, _season, "NH3ReportCreated", SourceScreen);
            nh3ReportCreated = nh3ReportCreatedAdapter.Done;
            nh3ReportCreatedBy = nh3ReportCreatedAdapter.CompletedBy;
            OnPropertyChanged("NH3ReportCreated");
            OnPropertyChanged("NH3ReportCreatedBy");

            // NH3 Report- Sent
            nh3ReportSentAdapter = svp.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
            nh3ReportSentAdapter.SetField(_company, _farm, _field, farmContact, _season, "NH3ReportSent", SourceScreen);
            nh3ReportSent = nh3ReportSentAdapter.Done;
            nh3ReportSentBy = nh3ReportSentAdapter.CompletedBy;
            OnPropertyChanged("NH3ReportSent");
            OnPropertyChanged("NH3ReportSentBy");

            // NH3 File- Created
            nh3FileCreatedAdapter = svp.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
            nh3FileCreatedAdapter.SetField(_company, _farm, _field, farmContact, _season, "NH3FileCreated", SourceScreen);
            nh3FileCreated = nh3FileCreatedAdapter.Done;
            nh3FileCreatedBy = nh3FileCreatedAdapter.CompletedBy;
            OnPropertyChanged("NH3FileCreated");
            OnPropertyChanged("NH3FileCreatedBy");

            // NH3 File- Sent
           nh3FileSentAdapter = svp.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
            nh3FileSentAdapter.SetField(_company, _farm, _field, farmContact, _season, "NH3FileSent", SourceScreen);
            nh3FileSent = nh3FileSentAdapter.Done;
            nh3FileSentBy = nh3FileSentAdapter.CompletedBy;
            OnPropertyChanged("NH3FileSent");
            OnPropertyChanged("NH3FileSentBy");

            // Sulphur Report - Created
            sulphurReportCreatedAdapter = svp.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
            sulphurReportCreatedAdapter.SetField(_company, _farm, _field, farmContact, _season, "SulphurReportCreated", SourceScreen);
            sulphurReportCreated = sulphurReportCreatedAdapter.Done;
            sulphurReportCreatedBy = sulphurReportCreatedAdapter.CompletedBy;
            OnPropertyChanged("SulphurReportCreated");
            OnPropertyChanged("SulphurReportCreatedBy");

            // Sulphur Report - Sent
            sulphurReportSentAdapter = svp.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
            sulphurReportSentAdapter.SetField(_company, _farm, _field, farmContact, _season, "SulphurReportSent", SourceScreen);
            sulphurReportSent = sulphurReportSentAdapter.Done;
            sulphurReportSentBy = sulphurReportSentAdapter.CompletedBy;
            OnPropertyChanged("SulphurReportSent");
            OnPropertyChanged("SulphurReportSentBy");

            // Sulphur File - Created
            sulphurFileCreatedAdapter = svp.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
            sulphurFileCreatedAdapter.SetField(_company, _farm, _field, farmContact, _season, "SulphurFileCreated", SourceScreen);
            sulphurFileCreated = sulphurFileCreatedAdapter.Done;
            sulphurFileCreatedBy = sulphurFileCreatedAdapter.CompletedBy;
            OnPropertyChanged("SulphurFileCreated");
            OnPropertyChanged("SulphurFileCreatedBy");

            // Sulphur File - Sent
            sulphurFileSentAdapter = svp.GetRequiredService<FieldWorkOrder_SimpleReportingAdapter>();
            sulphurFileSentAdapter.SetField(_company, _farm, _field, farmContact, _season, "SulphurFileSent", SourceScreen);
            sulphurFileSent = sulphurFileSentAdapter.Done;
            sulphurFileSentBy = sulphurFileSentAdapter.CompletedBy;
            OnPropertyChanged("SulphurFileSent");
            OnPropertyChanged("SulphurFileSentBy");
        }

        /// <summary>
        /// Formats the last-sampled date for display and decides ProbablyNeedsSampled. It needs
        /// _season to be non-null.
        /// </summary>
        private void SetLastSampled(DateTime? dateTimeUTC)
        {
            string lastSampledate ="Never";
            if(dateTimeUTC != null)
            {
                // The date is converted to farm local time, so year comparison and display follow
                // the farm's clock, not UTC.
                var farmDate = ((DateTime)dateTimeUTC).ToFarmLocalTime(_farm);
                var todayLocal = DateTime.UtcNow.ToFarmLocalTime(_farm);
                // Within the current farm year only month and day are shown, for example "Mar 5".
                // Older dates add the year, for example "Mar 5, 2022".
                if(farmDate.Year == todayLocal.Year)
                {
                    lastSampledate = farmDate.ToString("MMM d");
                }
                else
                {
                    lastSampledate = farmDate.ToString("MMM d, yyyy");
                }
            }
            LastSampledDate = lastSampledate;

            bool ProbablyNeedsSampled;

            // Calculate if probably needs sampled

            if ( _season.ToLower().Contains("fall") )
            {
                ProbablyNeedsSampled = true;
            }
            else if(lastSampledate == "Never")
            {
                ProbablyNeedsSampled = true;
            }
            else // spring - compare with the previous spring season
            {
                var other_season = PreviousSeason(_season);
                var other_season_date_range = SeasonDateRange(other_season);

                // Compares the raw UTC value, not the farm local date used for display. The null
                // case was already ruled out by the "Never" branch.
                if (dateTimeUTC < other_season_date_range.Item1)
                {
                    ProbablyNeedsSampled = true;
                }
                else
                {
                    ProbablyNeedsSampled = false;
                }
            }

            // Written to the field with a manual raise, bypassing the ProbablyNeedsSampled setter.
            probablyNeedsSampled = ProbablyNeedsSampled;

            RaisePropertyChanged("ProbablyNeedsSampled");
        }

        private string PreviousSeason(string season)
        {
            // Anything not starting with "Spring" is treated as fall. "Fall 2023" becomes "Fall
            // 2022", and "Spring 2024" becomes "Spring 2023".
            var spring_or_fall = season.StartsWith("Spring") ? "Spring " : "Fall ";
            // The year is the last four characters, so the season text must end in a four-digit
            // year.
            var year = int.Parse(season.Substring(season.Length - 4, 4));
            year -= 1;
            return spring_or_fall + year.ToString();
        }

        /// <summary>
        /// Spring spans 1 Jan to 30 Jun 23:59:59 UTC of its year. Any other season spans 31 Jul to
        /// 31 Dec 23:59:59 UTC. SetLastSampled only uses the start.
        /// </summary>
        private Tuple<DateTime, DateTime> SeasonDateRange(string season)
        {
            if(season.StartsWith("Spring"))
            {
                var year = int.Parse(season.Substring(season.Length - 4, 4));
                var DateFrom = new DateTime(year, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                var DateTo = new DateTime(year, 06, 30, 23, 59, 59, DateTimeKind.Utc);
                return new Tuple<DateTime, DateTime>(DateFrom, DateTo);
            }
            else
            {
                var year = int.Parse(season.Substring(season.Length - 4, 4));
                var DateFrom = new DateTime(year, 7, 31, 0, 0, 0, DateTimeKind.Utc);
                var DateTo = new DateTime(year, 12, 31, 23, 59, 59, DateTimeKind.Utc);
                return new Tuple<DateTime, DateTime>(DateFrom, DateTo);
            }
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Sets field name.
        /// </summary>
        public string FieldName
        {
            set
            {
                fieldName = value;
                OnPropertyChanged("FieldName");
            }
            get
            {
                return fieldName;
            }
        }

        public string SampleIDs
        {
            set
            {
                sampleIDs = value;
                OnPropertyChanged("SampleIDs");
            }
            get
            {
                return sampleIDs;
            }
        }

        public string OtherSampleNames
        {
            get => _otherSampleNames;
            set
            {
                _otherSampleNames = value;
                OnPropertyChanged("OtherSampleNames");
            }
        }

        /// <summary>
        /// GetSampleIDs clears and refills this dictionary in place rather than assigning a new
        /// one.
        /// </summary>
        public Dictionary<Guid, string> SamplesDict
        {
            get => _samplesDict;
            set
            {
                _samplesDict = value;
                OnPropertyChanged("_samplesDict");
            }
        }

        public bool ShowOther
        {
            get => showOther;
            set
            {
                showOther = value;
                OnPropertyChanged("ShowOther");
            }
        }

        public bool ShowNone
        {
            get => showNone;
            set
            {
                showNone = value;
                OnPropertyChanged("ShowNone");
            }
        }

        public bool ShowKMD
        {
            get => showKMD;
            set
            {
                showKMD = value;
                OnPropertyChanged("ShowKMD");
            }
        }

        public bool ShowZones
        {
            get => showZones;
            set
            {
                showZones = value;
                OnPropertyChanged("ShowZones");
            }
        }

        public string SampleNameZ12
        {
            get => _sampleNameZ12;
            set
            {
                _sampleNameZ12 = value;
                OnPropertyChanged("SampleNameZ12");
            }
        }

        public string SampleNameZ34
        {
            get => _sampleNameZ34;
            set
            {
                _sampleNameZ34 = value;
                OnPropertyChanged("SampleNameZ34");
            }
        }

        public string SampleNameZ56
        {
            get => _sampleNameZ56;
            set
            {
                _sampleNameZ56 = value;
                OnPropertyChanged("SampleNameZ56");
            }
        }

        public string SampleNameZ78
        {
            get => _sampleNameZ78;
            set
            {
                _sampleNameZ78 = value;
                OnPropertyChanged("SampleNameZ78");
            }
        }

        public string SampleNameZ910
        {
            get => _sampleNameZ910;
            set
            {
                _sampleNameZ910 = value;
                OnPropertyChanged("SampleNameZ910");
            }
        }

        public string SampleNameKnoll
        {
            get => _sampleNameKnoll;
            set
            {
                _sampleNameKnoll = value;
                OnPropertyChanged("SampleNameKnoll");
            }
        }

        public string SampleNameMidslope
        {
            get => _sampleNameMidslope;
            set
            {
                _sampleNameMidslope = value;
                OnPropertyChanged("SampleNameMidslope");
            }
        }

        public string SampleNameDepression
        {
            get => _sampleNameDepression;
            set
            {
                _sampleNameDepression = value;
                OnPropertyChanged("SampleNameDepression");
            }
        }

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// The adapter holds the package, so there is no local field. Changing it rebuilds the
        /// sample names before the change is raised.
        /// </summary>
        public string Package
        {
            get => _soilSamplingAdapter.Package;
            set
            {
                if(_soilSamplingAdapter.Package != value)
                {
                    _soilSamplingAdapter.Package = value;
                    GetSampleIDs();
                    RaisePropertyChanged("Package");
                }
            }
        }

        public bool IsDepth1Visible
        {
            get => _isDepth1Visible;
            set
            {
                if(_isDepth1Visible != value)
                {
                    _isDepth1Visible = value;
                    RaisePropertyChanged("IsDepth1Visible");
                }
            }
        }

        public bool IsDepth2Visible
        {
            get => _isDepth2Visible;
            set
            {
                if(_isDepth2Visible != value)
                {
                    _isDepth2Visible = value;
                    RaisePropertyChanged("IsDepth2Visible");
                }
            }
        }

        public bool IsDepth3Visible
        {
            get => _isDepth3Visible;
            set
            {
                if(_isDepth3Visible != value)
                {
                    _isDepth3Visible = value;
                    RaisePropertyChanged("IsDepth3Visible");
                }
            }
        }

        public bool IsDepth4Visible
        {
            get => _isDepth4Visible;
            set
            {
                if(_isDepth4Visible != value)
                {
                    _isDepth4Visible = value;
                    RaisePropertyChanged("IsDepth4Visible");
                }
            }
        }

        /// <summary>
        /// D1 to D4 are free text held by the adapter. Only changed values are written, and the
        /// depth label of created samples is built from them.
        /// </summary>
        public string D1
        {
            get => _soilSamplingAdapter.D1;
            set
            {
                if(_soilSamplingAdapter.D1 != value)
                {
                    _soilSamplingAdapter.D1 = value;
                    RaisePropertyChanged("D1");
                }
            }
        }

        public string D2
        {
            get => _soilSamplingAdapter.D2;
            set
            {
                if(_soilSamplingAdapter.D2 != value)
                {
                    _soilSamplingAdapter.D2 = value;
                    RaisePropertyChanged("D2");
                }
            }
        }

        public string D3
        {
            get => _soilSamplingAdapter.D3;
            set
            {
                if(_soilSamplingAdapter.D3 != value)
                {
                    _soilSamplingAdapter.D3 = value;
                    RaisePropertyChanged("D3");
                }
            }
        }

        public string D4
        {
            get => _soilSamplingAdapter.D4;
            set
            {
                if(_soilSamplingAdapter.D4 != value)
                {
                    _soilSamplingAdapter.D4 = value;
                    RaisePropertyChanged("D4");
                }
            }
        }

        public string LastSampledDate
        {
            get => lastSampledDate;
            set
            {
                lastSampledDate = value;
                OnPropertyChanged("LastSampledDate");
            }
        }
        
        /// <summary>
        /// Reads false until the sampling adapter exists.
        /// </summary>
        public bool SampleThisField
        {
            get { return _soilSamplingAdapter?.SamplingRequired ?? false; }
            set
            {
                if (_soilSamplingAdapter.SamplingRequired != value)
                {
                    _soilSamplingAdapter.SamplingRequired = value;

                    // Turning sampling on with an empty depth count copies the farm default, for
                    // example a default count key of "2", which shows two depth columns and fills
                    // their defaults. A package is then suggested.
                    if (_soilSamplingAdapter.SamplingRequired && NumberOfDepths == "")
                    {
                        NumberOfDepths = DefaultNumberOfDepths;
                        SetPackageOnSampleThisField();
                    }
                }
                // Raised even when the value did not change, so a refused or repeated toggle still
                // refreshes the checkbox and the lab dropdown.
                RaisePropertyChanged("SampleThisField");
                RaisePropertyChanged("ShowLabDropdown");
            }
        }
        
        /// <summary>
        /// A plain write-through to the adapter. Only real changes are stored and raised.
        /// </summary>
        public bool ReadyToSample
        {
            get { return _soilSamplingAdapter.ReadyToSample; }
            set
            {
                if (_soilSamplingAdapter.ReadyToSample != value)
                {
                    _soilSamplingAdapter.ReadyToSample = value;
                    RaisePropertyChanged("ReadyToSample");
                }
            }
        }

        public string SampledBy
        {
            get { return _soilSamplingAdapter.SampledBy; }
        }

        
        /// <summary>
        /// Reads false until the adapter exists. Setting true creates sample records, and setting
        /// false deletes them, subject to CanUnsample.
        /// </summary>
        public bool Sampled
        {
            get { return _soilSamplingAdapter?.Sampled ?? false; }
            set
            {
                // Unsampling is refused, after a warning from CanUnsample, when any stored sample
                // has moved past the taken or not-sampled states.
                if (!value && !CanUnsample())
                {
                    return;
                }
                
                if (_soilSamplingAdapter.Sampled != value)
                {
                    if (value)
                    {
                        // The depth count as a number. Each depth level produces one record per
                        // sample ID. An unknown key counts as 0 and fails validation.
                        if (!SoilDepths.NumberOfDepthsToInt.TryGetValue(NumberOfDepths, out int depthMultiplier))
                        {
                            depthMultiplier = 0;
                        }

                        // Validate required fields
                        var errors = new StringBuilder();

                        // All four checks run before any message, so the user sees every problem
                        // at once. The name check covers SamplesDict as a whole, not the filtered
                        // ID list.
                        if (SamplesDict.Count == 0)
                        {
                            errors.AppendLine("No suitable sample names available");
                        }

                        if (depthMultiplier == 0)
                        {
                            errors.AppendLine("No sample depths found");
                        }

                        if (_soilSamplingAdapter.FieldWorkOrderSoilTestId == Guid.Empty)
                        {
                            errors.AppendLine("No Field Work Order Soil Test found");
                        }

                        if (string.IsNullOrEmpty(Package))
                        {
                            errors.AppendLine("No Package found");
                        }
                        
                        if (errors.Length > 0)
                        {
                            MessageBox.Show(errors.ToString(), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }

                        // Lock editing for the field from here forward
                        EditingEnabled = false;

                        // The lab is corrected before the adapter records the sample, so a
                        // non-employee's record is saved with "External Lab".
                        UpdateLabForUser();
                        _soilSamplingAdapter.Sampled = true;
                        
                        // The adapter sets SampledBy when Sampled becomes true, and the row's
                        // sampler name is brought in line with it.
                        if (AssignedSamplerName != _soilSamplingAdapter.SampledBy)
                        {
                            AssignedSamplerName = _soilSamplingAdapter.SampledBy;
                        }
                        
                        // With two depths and five sample IDs this creates 10 records, and the
                        // message reports that count.
                        var createdSamples = CreateSoilSamplesOnSampled(depthMultiplier);
                        MessageBox.Show($"{createdSamples} soil samples created", "Soil Samples", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        // The adapter is reverted first, then the stored samples are marked not
                        // sampled and deleted, and editing is unlocked.
                        _soilSamplingAdapter.Sampled = false;
                        ClearSoilSamplesOnUnsampled();
                    }
                    
                    // Raised for both directions. SampledDate and SampledBy come from the adapter
                    // and have no notifications of their own.
                    RaisePropertyChanged("Sampled");
                    RaisePropertyChanged("SampledDate");
                    RaisePropertyChanged("EditingEnabled");
                    RaisePropertyChanged("SampledBy");
                }
            }
        }

        /// <summary>
        /// Only this class can change it. The setter raises a change only for a real change.
        /// </summary>
        public bool EditingEnabled
        {
            get => _editingEnabled;
            private set
            {
                if (_editingEnabled == value) return;
                _editingEnabled = value;
                RaisePropertyChanged("EditingEnabled");
            }
        }

        /// <summary>
        /// The three ground truthing flags write through to their adapter. Only changed values are
        /// stored, and each raises only its own property.
        /// </summary>
        public bool GroundTruthingRequired
        {
            get { return _groundTruthingAdapter.GroundTruthingRequired; }
            set
            {
                if (_groundTruthingAdapter.GroundTruthingRequired != value)
                {
                    _groundTruthingAdapter.GroundTruthingRequired = value;
                    RaisePropertyChanged("GroundTruthingRequired");
                }
            }
        }

        public bool ReadyToGroundTruth
        {
            get { return _groundTruthingAdapter.ReadyToGroundTruth; }
            set
            {
                if (_groundTruthingAdapter.ReadyToGroundTruth != value)
                {
                    _groundTruthingAdapter.ReadyToGroundTruth = value;
                    RaisePropertyChanged("ReadyToGroundTruth");
                }
            }
        }

        public bool GroundTruthed
        {
            get { return _groundTruthingAdapter.GroundTruthed; }
            set
            {
                if (_groundTruthingAdapter.GroundTruthed != value)
                {
                    _groundTruthingAdapter.GroundTruthed = value;
                    RaisePropertyChanged("GroundTruthed");
                }
            }
        }

        public string AssignedSamplerName
        {
            get { return _assignedSamplerName; }
            set
            {
                _assignedSamplerName = value;
                RaisePropertyChanged("AssignedSamplerName");
            }
        }

        /// <summary>
        /// After the lab changes, the current package is checked against that lab's list, and
        /// Packages is raised because the visible list may switch.
        /// </summary>
        public string Lab
        {
            get => _soilSamplingAdapter.Lab;
            set
            {
                if (_soilSamplingAdapter.Lab != value)
                {
                    _soilSamplingAdapter.Lab = value;
                    UpdatePackageForLab();
                    RaisePropertyChanged("Lab");
                    RaisePropertyChanged("Packages");

                }
            }
        }

        private void SetPackageOnSampleThisField()
        {
            // An existing package, or a missing lab, is left alone. Only TelveVex gets an
            // automatic package.
            if (!string.IsNullOrEmpty(_soilSamplingAdapter.Package) || string.IsNullOrEmpty(Lab))
            {
                return;
            }

            if (Lab == "TelveVex")
            {
                Package = "Annual Basic";
            }
        }

        /// <summary>
        /// Resets a package the new lab does not offer. For example, with Lab set to "External Lab"
        /// and the package "Annual Basic" missing from the custom list, it becomes the first custom
        /// package. A blank package is left alone.
        /// </summary>
        private void UpdatePackageForLab()
        {
            var telveVexPackages = _telveVexPackages.Select(x => x.Text);
            var customPackages = _customPackages.Select(x => x.Text);
            var currentPackage = _soilSamplingAdapter.Package;

            // The TelveVex check comes first. A package valid for neither list is reset to "Annual
            // Basic" under TelveVex, or to the first custom package otherwise.
            bool packageIsInvalidForTelveVex = _soilSamplingAdapter.Lab == "TelveVex"
                && !string.IsNullOrWhiteSpace(currentPackage)
                && !telveVexPackages.Contains(currentPackage);

            // This check applies only to labs other than TelveVex.
            bool packageIsInvalidForCustomLabs = _soilSamplingAdapter.Lab != "TelveVex"
                && !string.IsNullOrWhiteSpace(currentPackage)
                && !customPackages.Contains(currentPackage);

            if (packageIsInvalidForTelveVex)
            {
                Package = "Annual Basic";
                RaisePropertyChanged("Package");
            }
            else if (packageIsInvalidForCustomLabs)
            {
                // Returns null when the custom list is empty, which leaves the package empty.
                Package = customPackages.FirstOrDefault();
                RaisePropertyChanged("Package");
            }
        }

        public Guid AssignedSamplerContactId
        {
            // Reads the adapter's assigned sampler directly, so it needs the adapter to exist and
            // to hold a sampler.
            get => _soilSamplingAdapter.AssignedSampler.ContactID;
        }

        /// <summary>
        /// An assignment with neither contact nor farm contact matches the Samplers entry that also
        /// has both empty. Any other assignment is matched on farm contact ID alone.
        /// </summary>
        private SoilSampler GetAssignedSampler()
        {
            var sampler = _soilSamplingAdapter.AssignedSampler;
            if (sampler.ContactID == Guid.Empty && sampler.FarmContactID == Guid.Empty)
            {
                return Samplers.FirstOrDefault(x => x.FarmContactId == Guid.Empty && x.ContactId == Guid.Empty);
            }

            return Samplers.FirstOrDefault(x => x.FarmContactId == sampler.FarmContactID);
        }

        /// <summary>
        /// The adapter stores a sampler by both contact and farm contact, so a contact-only choice
        /// is first resolved to a farm contact on this farm.
        /// </summary>
        public async Task SetAssignedSampler(SoilSampler sampler)
        {
            // If we were given a contact, need to find to the related farm contact
            if (sampler.ContactId != Guid.Empty)
            {
                // A farm contact already known from Samplers is reused. Otherwise one is created
                // on the server and awaited before the assignment is written.
                var existingSampler = Samplers.FirstOrDefault(x => x.ContactId == sampler.ContactId);
                if (existingSampler != null && existingSampler.FarmContactId != Guid.Empty)
                {
                    sampler.FarmContactId = existingSampler.FarmContactId;
                }
                else
                {
                    var farmContact = await _farmContactRepositoryDesktop.ServerCreateFarmContact(_clientDeviceUser.dbinfo, _farm.FarmID, sampler.ContactId);
                    sampler.FarmContactId = farmContact.FarmContactID;
                }
            }

            // Builds a new adapter sampler from the resolved IDs. A sampler with an empty contact
            // ID keeps whatever farm contact ID it came with.
            _soilSamplingAdapter.AssignedSampler = new FieldWorkOrder_SoilSampler(){ContactID = sampler.ContactId, FarmContactID = sampler.FarmContactId};
            AssignedSamplerName = sampler.Name;
        }

        /// <summary>
        /// Attempts to create new soil sample rows
        /// </summary>
        private int CreateSoilSamplesOnSampled(int depthMultiplier)
        {
            var successfullyCreated = 0;

            try
            {
                EditingEnabled = false;

                // One timestamp is shared by every record in this run, so all depths carry the
                // same taken time.
                var sampledDateString = DateTime.UtcNow;
                for (int i = 0; i < depthMultiplier; i++)
                {
                    successfullyCreated += CreateNewSoilSampleObjects(i, sampledDateString);
                }

                // The status is recomputed from storage after creation, so the new unreceived
                // records show as waiting on the lab.
                CheckSoilSamples();
            }
            catch (Exception ex)
            {
                logger?.LogError("Error creating new soilsamples: " + ex);
            }

            return successfullyCreated;
        }

        /// <summary>
        /// Returns false without any message when there is no soil test ID. With an empty sample
        /// list, All is true, so unsampling is allowed.
        /// </summary>
        private bool CanUnsample()
        {
            var soilTestId = _soilSamplingAdapter.FieldWorkOrderSoilTestId;
            
            if (soilTestId == Guid.Empty)
            {
                return false;    
            }
            
            var reloadedSoilSamples = _soilSampleRepository.GetAllForFieldWorkOrderSoilTestId(soilTestId); 

            // Each state string is compared exactly. Any other state, such as one set once lab
            // processing begins, blocks the revert.
            var canUnsample = reloadedSoilSamples.All(x =>
                x.GetState() == "Sample Taken" ||
                x.GetState() == "Not Sampled");

            if (canUnsample == false)
            {
                MessageBox.Show("Warning - Unable to set not sampled. Sample processing already in progress, please contact the soil lab." , "Warning" , MessageBoxButton.OK);
            }

            return canUnsample;
        }

        /// <summary>
        /// Each stored sample is moved to a not-sampled state with a reason and then deleted.
        /// Repository results that are not CropRecordsClientDB.SoilSample are skipped.
        /// </summary>
        private void ClearSoilSamplesOnUnsampled()
        {
            var soilSamples = _soilSampleRepository.GetAllForFieldWorkOrderSoilTestId(_soilSamplingAdapter.FieldWorkOrderSoilTestId);

            EditingEnabled = true;

            foreach (var soiltmp in soilSamples)
            {
                var soil = soiltmp as CropRecordsClientDB.SoilSample;
                if(soil != null)
                {
                    // The state change is recorded before deletion, so the revert is attributed to
                    // the current user.
                    soil.SetState(new NotSampledSoilSampleState
                    {
                        SoilSampleId = soil.SoilSampleID,
                        StateChangerUserId = _clientDeviceUser.UserID,
                        Reason = "Reverted in Logistics"
                    });
                    soil.Delete();
                }
            }
        }

        /// <summary>
        /// Picks which sample name IDs receive records. "All" returns every SamplesDict key. The
        /// zone and polygrid filters return the five zone lists, and the knoll-midslope-depression
        /// filter returns the three area lists.
        /// </summary>
        private List<Guid> GenerateSampleIDList()
        {
            var sampleIDList = new List<Guid>();

            switch (sampleIDFilter)
            {
                case "All":
                    return SamplesDict.Keys.ToList();

                case "Zones":
                case "Polygrid":
                    sampleIDList.AddRange(soilTestSampleNameIDZ12);
                    sampleIDList.AddRange(soilTestSampleNameIDZ34);
                    sampleIDList.AddRange(soilTestSampleNameIDZ56);
                    sampleIDList.AddRange(soilTestSampleNameIDZ78);
                    sampleIDList.AddRange(soilTestSampleNameIDZ910);
                    break;

                case "Knoll-Midslope-Depression":
                    sampleIDList.AddRange(soilTestSampleNameIDKnoll);
                    sampleIDList.AddRange(soilTestSampleNameIDMidSlope);
                    sampleIDList.AddRange(soilTestSampleNameIDDepression);
                    break;
            }

            // Empty GUIDs are dropped from the area lists. Any other filter value yields an empty
            // list, so no records are created.
            return sampleIDList.Where(x => x != Guid.Empty).ToList();
        }
        
        /// <summary>
        /// Creates one record per selected sample ID for one depth level, tied to the latest crop
        /// planting of the crop year and the newest untyped field operation, or to Guid.Empty when
        /// either is missing.
        /// </summary>
        private int CreateNewSoilSampleObjects(int currentDepthLevel, DateTime sampledDate)
        {
            CropRecordsClientDB.CropPlanting mostRecentCropPlanting = GetLatestCropPlanting(_field);
            Guid cropPlantingID = mostRecentCropPlanting?.CropPlantingID ?? Guid.Empty;

            IFieldOperation operation = GetFieldOperation();
            Guid fieldOperationID = operation?.FieldOperationID ?? Guid.Empty;

            CropRecordsClientDB.DBInfo dbinfo = _clientDeviceUser.dbinfo;

            List<Guid> SampleIDList = GenerateSampleIDList();

            var depths = new string[] { D1, D2, D3, D4 };
            // Each depth range runs from the previous depth to this one, with level 0 starting at
            // "0". With D1 "6" and D2 "12" in imperial units, level 0 gives "0 - 6 in" and level 1
            // gives "6 - 12 in".
            string depthMultiplierString = currentDepthLevel - 1 < 0 ? "0" : depths[currentDepthLevel - 1];
            string measurement = IsMetric ? "cm" : "in";

            int createdCount = 0;
            foreach (var sampleID in SampleIDList)
            {
                // The lab, package and priority are copied from the row at creation time, so later
                // edits to the row do not change existing records.
                var depthSample = new CropRecordsClientDB.SoilSample(dbinfo)
                {
                    CompanyID = _company.CompanyID,
                    FarmID = _farm.FarmID,
                    FieldID = _field.FieldID,
                    FieldWorkOrderSoilTestID = _soilSamplingAdapter.FieldWorkOrderSoilTestId,
                    FieldOperationID = fieldOperationID,
                    CropPlantingID = cropPlantingID,
                    SoilTestSampleNameID = sampleID,
                    SampleName = (SamplesDict.TryGetValue(sampleID, out var sampleName)) ? sampleName : "",
                    Depth = $"{depthMultiplierString} - {depths[currentDepthLevel]} {measurement}",
                    Priority = (LabPriority ? 1 : 0),
                    Notes = "",
                    Lab = Lab,
                    SoilTestID = Guid.Empty,
                    Package = Package,
                    InvoicePackage = "",
                };

                // The record is saved first so it has an ID for the state entry, then saved again
                // with the taken state recorded at the shared timestamp.
                depthSample.Save();
                depthSample.SetState( new SampleTakenSampleState() {  SoilSampleId = depthSample.SoilSampleID, StateChangerUserId = _clientDeviceUser.UserID }, sampledDate);
                depthSample.Save();
                createdCount += 1;
            }

            return createdCount;
        }

        /// <summary>
        /// Returns null when there is no adapter, or when the first job is not a soil test work
        /// order.
        /// </summary>
        private IFieldOperation GetFieldOperation()
        {
            if (_soilSamplingAdapter == null)
            {
                return null;
            }

            IFieldWorkOrder job = _soilSamplingAdapter.GetFirstSoilSamplingJob();

            IFieldOperation operation = null;

            // get the first field operation for the soil sampling job that doesn't have a field operation sup type
            // this assumes that it is the soil sampling operation i.e. it could also be the fertility plan etc.
            if (job.IsSoilTestWorkOrder)
            {
                // Operations with a subtype are excluded, and the most recent remaining one by
                // start time is taken.
                operation = job.IFieldOperations()
                    .Where(x => string.IsNullOrEmpty(x.FieldOperationSubType))
                    .OrderByDescending(t => t.StartTimeStamp).ToList()
                    .FirstOrDefault();
            }

            return operation;
        }

        private CropRecordsClientDB.CropPlanting GetLatestCropPlanting(CropRecordsClientDB.Field field)
        {
            if (field == null)
            {
                return null;
            }

            // _cropyear comes from the season text parsed in SetField.
            List<CropRecordsClientDB.CropPlanting> cps = FieldManager.CropPlantingsForYear(field, _cropyear);

            if (cps.Count > 0)
            {
                // Plantings are sorted newest first, so First() returns the latest planting for
                // that year.
                cps = cps.OrderByDescending(x => x.StartDate).ToList();
                return cps.First();
            }

            return null;
        }

        private void UpdateLabForUser()
        {
            // Only employees may record TelveVex. A non-employee's TelveVex choice is changed to
            // "External Lab" before a package is picked or samples are created.
            if (Lab == "TelveVex" && !IsBeldavioEmployee)
            {
                Lab = "External Lab";
            }
        }

        public RelayCommand<ViewModelBaseWPF> ChoosePackageCommand
        {
            get { return choosePackageCommand ?? (choosePackageCommand = new RelayCommand<ViewModelBaseWPF>(async (vm) => await ChoosePackageAction(vm))); }
        }

        /// <summary>
        /// The lab is corrected before the package is set. Changing Lab may reset the package
        /// through UpdatePackageForLab, and the chosen text then overrides that reset.
        /// </summary>
        async Task ChoosePackageAction(ViewModelBaseWPF vm)
        {
            if (vm != null && vm is UnLinkedComboBoxTextAndIDViewModel)
            {
                var model = (UnLinkedComboBoxTextAndIDViewModel)vm;
                UpdateLabForUser();
                Package = model.Text;
            }
        }

        public RelayCommand<ViewModelBaseWPF> ChooseDepthCommand
        {
            get { return chooseDepthCommand ?? (chooseDepthCommand = new RelayCommand<ViewModelBaseWPF>(async (vm) => await ChooseDepthAction(vm))); }
        }

        private async Task ChooseDepthAction(ViewModelBaseWPF vm)
        {
            // Any other view model type is ignored. The chosen text becomes the depth count key.
            if (vm is UnLinkedComboBoxTextAndIDViewModel model)
            {
                NumberOfDepths = model.Text;
            }
        }

        public bool ProbablyNeedsSampled
        {
            get => probablyNeedsSampled;
            set
            {
                probablyNeedsSampled = value;
                OnPropertyChanged("ProbablyNeedsSampled");
            }
        }

        /// <summary>
        /// Returns a command that manually sets the sampled state to false
        /// </summary>
        public ICommand SetToNotSampledCommand
        {
            get { return setToNotSampledCommand ?? (setToNotSampledCommand = new DelegateCommand(SetToNotSampledAction) ); }
        }

        /// <summary>
        /// Reverts through the adapter's SetToNotSampled rather than the Sampled setter, and only
        /// when the row is sampled and CanUnsample agrees. It then recomputes the status.
        /// </summary>
        private void SetToNotSampledAction()
        {
            if (Sampled)
            {
                if (!CanUnsample())
                {
                    return;
                }

                _soilSamplingAdapter.SetToNotSampled();
                ClearSoilSamplesOnUnsampled();
                CheckSoilSamples();
                RaisePropertyChanged("Sampled");
                RaisePropertyChanged("SampledBy");
            }
        }

        #region Crop Reports Sent- First Draft 

        /// <summary>
        /// Does the SWAT office need to send the first copy of the crop reports?
        /// </summary>
        public bool CropReportsSentFirstDraft 
        {
            get { return cropReportsSentFirstDraft; }
            set
            {
                // The flag is stored and raised, then written to the adapter. CompletedBy is read
                // back afterwards so the "by" text shows whatever the adapter recorded for this
                // change.
                cropReportsSentFirstDraft = value;
                OnPropertyChanged("CropReportsSentFirstDraft");
                cropReportsFirstDraftAdapter.Done = cropReportsSentFirstDraft;
                CropReportsSentFirstDraftBy = cropReportsFirstDraftAdapter.CompletedBy;
            }
        }

        public string CropReportsSentFirstDraftBy
        {
            get => cropReportsSentFirstDraftBy;
            set
            {
                cropReportsSentFirstDraftBy = value;
                RaisePropertyChanged("CropReportsSentFirstDraftBy");
            }
        }

        /// <summary>
        /// Returns a command that clears the crop reports sent (first draft) flag
        /// </summary>
        public ICommand SetCropReportsFirstDraftToNotSentCommand
        {
            get { return setCropReportsFirstDraftToNotSentCommand ?? (setCropReportsFirstDraftToNotSentCommand = new DelegateCommand(SetCropReportsFirstDraftToNotSentAction)); }
        }

        private void SetCropReportsFirstDraftToNotSentAction()
        {
            // Goes through the public setter, so clearing also writes to the adapter and refreshes
            // the completed-by text.
            CropReportsSentFirstDraft = false;
        }

        #endregion

        #region Crops and Confirmed VR Reports- Sent

        /// <summary>
        /// Does the SWAT office need to send the confirmed crop and/or VR report copies?
        /// </summary>
        public bool CropsConfirmedVRReportsSent 
        {
            get { return cropsConfirmedVRReportsSent; }
            set
            {
                cropsConfirmedVRReportsSent = value;
                OnPropertyChanged("CropsConfirmedVRReportsSent");
                // Writing Done persists the checkpoint through its adapter; the completed-by name
                // is then refreshed from it.
                cropsConfirmedVRReportsSentAdapter.Done = cropsConfirmedVRReportsSent;
                CropsConfirmedVRReportsSentBy = cropsConfirmedVRReportsSentAdapter.CompletedBy;
            }
        }

        public string CropsConfirmedVRReportsSentBy
        {
            get => cropsConfirmedVRReportsSentBy;
            set
            {
                cropsConfirmedVRReportsSentBy = value;
                RaisePropertyChanged("CropsConfirmedVRReportsSentBy");
            }
        }

        /// <summary>
        /// Returns a command that clears the crops confirmed VR reports sent flag
        /// </summary>
        public ICommand SetCropsConfirmedVRReportsSentCommand
        {
            get { return setCropsConfirmedVRReportsSentCommand ?? (setCropsConfirmedVRReportsSentCommand = new DelegateCommand(SetCropsConfirmedVRReportsSentAction)); }
        }

        private void SetCropsConfirmedVRReportsSentAction()
        {
            // Clears the flag through the setter, so the adapter is updated along with the row.
            CropsConfirmedVRReportsSent = false;
        }

        #endregion

        #region Fertility Plan Report- Sent
        
        /// <summary>
        /// Does the SWAT office need to send the fertility plan report?
        /// </summary>
        public bool FertilityPlanSent 
        {
            get { return fertilityPlanSent; }
            set
            {
                fertilityPlanSent = value;
                OnPropertyChanged("FertilityPlanSent");
                // Same write-through as the other checkpoints, bound to the "FertilityPlanSent"
                // key.
                fertilityPlanSentAdapter.Done = fertilityPlanSent;
                FertilityPlanSentBy = fertilityPlanSentAdapter.CompletedBy;
            }
        }

        public string FertilityPlanSentBy
        {
            get => fertilityPlanSentBy;
            set
            {
                fertilityPlanSentBy = value;
                RaisePropertyChanged("FertilityPlanSentBy");
            }
        }
        
        /// <summary>
        /// Returns a command that clears the fertility plan sent flag
        /// </summary>
        public ICommand SetFertilityPlanSentCommand
        {
            get { return setFertilityPlanSentCommand ?? (setFertilityPlanSentCommand = new DelegateCommand(SetFertilityPlanSentAction)); }
        }

        private void SetFertilityPlanSentAction()
        {
            FertilityPlanSent = false;
        }

        #endregion

        #region NH3 Report- Created
       
        /// <summary>
        /// Does the SWAT office need to create a NH3 report?
        /// </summary>
        public bool NH3ReportCreated 
        {
            get { return nh3ReportCreated; }
            set
            {
                nh3ReportCreated = value;
                OnPropertyChanged("NH3ReportCreated");
                // Bound to the "NH3ReportCreated" key. The completed-by text is reread right after
                // the write.
                nh3ReportCreatedAdapter.Done = nh3ReportCreated;
                NH3ReportCreatedBy = nh3ReportCreatedAdapter.CompletedBy;
            }
        }

        public string NH3ReportCreatedBy
        {
            get => nh3ReportCreatedBy;
            set
            {
                nh3ReportCreatedBy = value;
                RaisePropertyChanged("NH3ReportCreatedBy");
            }
        }

        /// <summary>
        /// Returns a command that clears the NH3 Report created flag
        /// </summary>
        public ICommand SetNH3ReportCreatedCommand
        {
            get { return setNH3ReportCreatedCommand ?? (setNH3ReportCreatedCommand = new DelegateCommand(SetNH3ReportCreatedAction)); }
        }

        private void SetNH3ReportCreatedAction()
        {
            NH3ReportCreated = false;
        }
        #endregion

        #region NH3 Report- Sent

        /// <summary>
        /// Does the SWAT office need to send the NH3 report?
        /// </summary>
        public bool NH3ReportSent 
        {
            get { return nh3ReportSent; }
            set
            {
                nh3ReportSent = value;
                OnPropertyChanged("NH3ReportSent");
                // Bound to the "NH3ReportSent" key and kept separate from the NH3 report created
                // checkpoint.
                nh3ReportSentAdapter.Done = nh3ReportSent;
                NH3ReportSentBy = nh3ReportSentAdapter.CompletedBy;
            }
        }

        public string NH3ReportSentBy
        {
            get => nh3ReportSentBy;
            set
            {
                nh3ReportSentBy = value;
                RaisePropertyChanged("NH3ReportSentBy");
            }
        }

        /// <summary>
        /// Returns a command that clears the NH3 report sent flag
        /// </summary>
        public ICommand SetNH3ReportSentCommand
        {
            get { return setNH3ReportSentCommand ?? (setNH3ReportSentCommand = new DelegateCommand(SetNH3ReportSentAction)); }
        }

        private void SetNH3ReportSentAction()
        {
            NH3ReportSent = false;
        }

        #endregion

        #region NH3 File- Created

        /// <summary>
        /// Does the SWAT office need to create a NH3 executable file?
        /// </summary>
        public bool NH3FileCreated 
        {
            get { return nh3FileCreated; }
            set
            {
                nh3FileCreated = value;
                OnPropertyChanged("NH3FileCreated");
                // Bound to the "NH3FileCreated" key.
                nh3FileCreatedAdapter.Done = nh3FileCreated;
                NH3FileCreatedBy = nh3FileCreatedAdapter.CompletedBy;
            }
        }

        public string NH3FileCreatedBy
        {
            get => nh3FileCreatedBy;
            set
            {
                nh3FileCreatedBy = value;
                RaisePropertyChanged("NH3FileCreatedBy");
            }
        }

        /// <summary>
        /// Returns a command that clears the NH3 file created flag
        /// </summary>
        public ICommand SetNH3FileCreatedCommand
        {
            get { return setNH3FileCreatedCommand ?? (setNH3FileCreatedCommand = new DelegateCommand(SetNH3FileCreatedAction)); }
        }

        private void SetNH3FileCreatedAction()
        {
            NH3FileCreated = false;
        }

        #endregion

        #region NH3 File- Sent

        /// <summary>
        /// Does the SWAT office need to send the NH3 executable file?
        /// </summary>
        public bool NH3FileSent 
        {
            get { return nh3FileSent; }
            set
            {
                nh3FileSent = value;
                OnPropertyChanged("NH3FileSent");
                // Bound to the "NH3FileSent" key.
                nh3FileSentAdapter.Done = nh3FileSent;
                NH3FileSentBy = nh3FileSentAdapter.CompletedBy;
            }
        }

        public string NH3FileSentBy
        {
            get => nh3FileSentBy;
            set
            {
                nh3FileSentBy = value;
                RaisePropertyChanged("NH3FileSentBy");
            }
        }

        /// <summary>
        /// Returns a command that clears the NH3 file sent flag
        /// </summary>
        public ICommand SetNH3FileSentCommand
        {
            get { return setNH3FileSentCommand ?? (setNH3FileSentCommand = new DelegateCommand(SetNH3FileSentAction)); }
        }

        private void SetNH3FileSentAction()
        {
            NH3FileSent = false;
        }

        #endregion

        #region Sulphur Report- Created

        /// <summary>
        /// Does the SWAT office need to create a sulphur report?
        /// </summary>
        public bool SulphurReportCreated 
        {
            get { return sulphurReportCreated; }
            set
            {
                sulphurReportCreated = value;
                OnPropertyChanged("SulphurReportCreated");
                // Bound to the "SulphurReportCreated" key.
                sulphurReportCreatedAdapter.Done = sulphurReportCreated;
                SulphurReportCreatedBy = sulphurReportCreatedAdapter.CompletedBy;
            }
        }

        public string SulphurReportCreatedBy
        {
            get => sulphurReportCreatedBy;
            set
            {
                sulphurReportCreatedBy = value;
                RaisePropertyChanged("SulphurReportCreatedBy");
            }
        }

        /// <summary>
        /// Returns a command that clears the sulphur report created flag
        /// </summary>
        public ICommand SetSulphurReportCreatedCommand
        {
            get { return setSulphurReportCreatedCommand ?? (setSulphurReportCreatedCommand = new DelegateCommand(SetSulphurReportCreatedAction)); }
        }

        private void SetSulphurReportCreatedAction()
        {
            SulphurReportCreated = false;
        }

        #endregion

        #region Sulphur Report- Sent

        /// <summary>
        /// Does the SWAT office need to send sulphur report?
        /// </summary>
        public bool SulphurReportSent
        {
            get { return sulphurReportSent; }
            set
            {
                sulphurReportSent = value;
                OnPropertyChanged("SulphurReportSent");
                // Bound to the "SulphurReportSent" key.
                sulphurReportSentAdapter.Done = sulphurReportSent;
                SulphurReportSentBy = sulphurReportSentAdapter.CompletedBy;
            }
        }

        public string SulphurReportSentBy
        {
            get => sulphurReportSentBy;
            set
            {
                sulphurReportSentBy = value;
                RaisePropertyChanged("SulphurReportSentBy");
            }
        }

        /// <summary>
        /// Returns a command that clears the sulphur report sent flag
        /// </summary>
        public ICommand SetSulphurReportSentCommand
        {
            get { return setSulphurReportSentCommand ?? (setSulphurReportSentCommand = new DelegateCommand(SetSulphurReportSentAction)); }
        }

        private void SetSulphurReportSentAction()
        {
            SulphurReportSent = false;
        }

        #endregion

        #region Sulphur File- Created

        /// <summary>
        /// Does the SWAT office need to create a sulphur executable file?
        /// </summary>
        public bool SulphurFileCreated 
        {
            get { return sulphurFileCreated; }
            set
            {
                sulphurFileCreated = value;
                OnPropertyChanged("SulphurFileCreated");
                // Bound to the "SulphurFileCreated" key.
                sulphurFileCreatedAdapter.Done = sulphurFileCreated;
                SulphurFileCreatedBy = sulphurFileCreatedAdapter.CompletedBy;
            }
        }

        public string SulphurFileCreatedBy
        {
            get => sulphurFileCreatedBy;
            set
            {
                sulphurFileCreatedBy = value;
                RaisePropertyChanged("SulphurFileCreatedBy");
            }
        }

        /// <summary>
        /// Returns a command that clears the sulphur file created flag
        /// </summary>
        public ICommand SetSulphurFileCreatedCommand
        {
            get { return setSulphurFileCreatedCommand ?? (setSulphurFileCreatedCommand = new DelegateCommand(SetSulphurFileCreatedAction)); }
        }

        private void SetSulphurFileCreatedAction()
        {
            SulphurFileCreated = false;
        }

        #endregion

        #region Sulphur File- Sent

        /// <summary>
        /// Does the SWAT office need to send the sulphur executable file?
        /// </summary>
        public bool SulphurFileSent 
        {
            get { return sulphurFileSent; }
            set
            {
                sulphurFileSent = value;
                OnPropertyChanged("SulphurFileSent");
                // Bound to the "SulphurFileSent" key, the last of the ten checkpoints bound in
                // GetReportingStatuses.
                sulphurFileSentAdapter.Done = sulphurFileSent;
                SulphurFileSentBy = sulphurFileSentAdapter.CompletedBy;
            }
        }

        public string SulphurFileSentBy
        {
            get => sulphurFileSentBy;
            set
            {
                sulphurFileSentBy = value;
                RaisePropertyChanged("SulphurFileSentBy");
            }
        }

        /// <summary>
        /// Returns a command that clears the sulphur file sent flag
        /// </summary>
        public ICommand SetSulphurFileSentCommand
        {
            get { return setSulphurFileSentCommand ?? (setSulphurFileSentCommand = new DelegateCommand(SetSulphurFileSentAction)); }
        }

        private void SetSulphurFileSentAction()
        {
            SulphurFileSent = false;
        }

        #endregion

        #region Sample ID Editor  
        private ICommand editSoilTestSampleIDsCommand;

        public ICommand EditSoilTestSampleIDsCommand
        {
            get { return editSoilTestSampleIDsCommand ?? (editSoilTestSampleIDsCommand = new DelegateCommand(EditSoilTestSampleIDsAction));  }
        }

        private void EditSoilTestSampleIDsAction()
        {
            // Opens the sample ID editor for this row's field in the tabbed view. The row's names
            // are rebuilt only when SetField or the Package setter next runs GetSampleIDs.
            _soilTestSampleIDEditorViewTabNavigator.DisplaySoilTestSampleIDEditorView(TabbedView, _field);
        }
        #endregion

        private RelayCommand<ViewModelBaseWPF> _setAssignedSamplerForRowCommand;

        public RelayCommand<ViewModelBaseWPF> SetAssignedSamplerForRowCommand
        {
            get
            {
                return _setAssignedSamplerForRowCommand ?? (_setAssignedSamplerForRowCommand =  new RelayCommand<ViewModelBaseWPF>( async x=> await SetAssignedSamplerForRowAction(x)));
            }
        }

        /// <summary>
        /// The combo item's ID is taken as a contact ID with no farm contact, so SetAssignedSampler
        /// resolves or creates the farm contact before storing it.
        /// </summary>
        async Task SetAssignedSamplerForRowAction(ViewModelBaseWPF vm)
        {
            if (vm != null && vm is UnLinkedComboBoxTextAndIDViewModel)
            {
                var model = (UnLinkedComboBoxTextAndIDViewModel)vm;
                await SetAssignedSampler(new SoilSampler{
                    ContactId = model.ID,
                    FarmContactId = Guid.Empty,
                    Name = model.Text
                    });
            }
        }

        private RelayCommand<ViewModelBaseWPF> _setLabForRowCommand;

        public RelayCommand<ViewModelBaseWPF> SetLabForRowCommand
        {
            get
            {
                // The handler finishes synchronously and returns a completed task. Setting Lab
                // also revalidates the package.
                return _setLabForRowCommand ?? (_setLabForRowCommand = new RelayCommand<ViewModelBaseWPF>( x=> SetLabCommand(x)));
            }
        }

        private Task SetLabCommand(ViewModelBaseWPF vm)
        {
            if (vm != null && vm is UnLinkedComboBoxTextAndIDViewModel)
            {
                var model = (UnLinkedComboBoxTextAndIDViewModel)vm;
                Lab = model.Text;
            }
            return Task.CompletedTask;
        }

        private delegate void AdapterPropertyChangedEventHandler();
        #endregion
    }
}
