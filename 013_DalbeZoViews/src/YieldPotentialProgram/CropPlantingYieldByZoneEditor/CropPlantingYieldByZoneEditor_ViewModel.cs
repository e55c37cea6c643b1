/*
 * View model for an editor that shows one crop planting's yields by zone and builds them from grid
 * files. SetCropPlanting is the entry point: it loads the farm, field, crop and year text, passes
 * the planting to the child zone-yield view model, and fetches the GK field topic. Next it
 * searches for default swat map and yield map grid paths, then lists the prescriptions that have
 * yield goals. The user picks a prescription and grid files, and ImportYieldDataEnabled decides
 * when import is allowed. Import runs the generator on a background thread and then reloads the
 * data on the UI thread.
 */
using DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.YieldPotentialProgram;
using CommunityToolkit.Mvvm.Input;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.YieldPotentialProgram.CropPlantingYieldByZoneEditor
{
    [SRDITransient]
    public class CropPlantingYieldByZoneEditor_ViewModel : ViewModelBase
    {
        #region Private Vars

        private DBInfo _dbinfo;
        private IField? _field;
        private ICropPlanting? _cropPlanting;
        private IClientDeviceUser? _clientDeviceUser;

        /// <summary>
        /// Filled by LoadCropData and passed into the swat map lookup, so LoadCropData has to run
        /// first.
        /// </summary>
        private FileSyncTopicDesktop? _gkFieldTopic;
        /// <summary>
        /// Receives this view model's TabbedView in RefreshChildTabbedViews.
        /// </summary>
        private List<YieldPotentialProgramEditorImage_ViewModel> YieldPotentialProgramEditorImages = new List<YieldPotentialProgramEditorImage_ViewModel>();

        private readonly List<ViewModelBase> ChildViewModels = new();
        private IFieldSwatMapLocator _fieldSwatMapLocator;
        private IFieldYieldMapLocator _fieldYieldMapLocator;
        private IFarmRepository _farmRepository;

        private string _farmName = "";
        private string _fieldName = "";
        private string _cropYear = "";
        private string _crop = "";
        private string _swatMapGrdPath = "";
        private string _yieldMapGrdPath = "";
        /// <summary>
        /// Starts as the placeholder text, so import stays disabled until a real prescription is
        /// chosen.
        /// </summary>
        private string _yieldGoalsSelectedText = "No Prescription Selected";
        /// <summary>
        /// Null while the placeholder is selected. Whatever it holds is passed to the generator on
        /// import.
        /// </summary>
        private VariableRatePrescription? _variableRatePrescription;
        private YPPYieldByZoneGenerator _yppYieldByZoneGenerator;
        private ILogger<YieldPotentialProgramEditor_ViewModel> _logger;

        #endregion

        #region Overridden Functions

        public override Type WPFViewType() => typeof(CropPlantingYieldByZoneEditor_View);

        /// <summary>
        /// Passes this view model's TabbedView down to the image and child view models, then runs
        /// the base refresh.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (var imageViewModel in YieldPotentialProgramEditorImages) imageViewModel.TabbedView = TabbedView;
            foreach (var childViewModel in ChildViewModels) childViewModel.TabbedView = TabbedView;
            base.RefreshChildTabbedViews();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion

        #region Public Properties

        public string FarmName
        {
            get => _farmName;
            set { _farmName = value; RaisePropertyChanged(nameof(FarmName)); }
        }

        public string FieldName
        {
            get => _fieldName;
            set { _fieldName = value; RaisePropertyChanged(nameof(FieldName)); }
        }

        public string CropYear
        {
            get => _cropYear;
            set { _cropYear = value; RaisePropertyChanged(nameof(CropYear)); }
        }

        public string Crop
        {
            get => _crop;
            set { _crop = value; RaisePropertyChanged(nameof(Crop)); }
        }

        public string SwatMapGrdPath
        {
            get => _swatMapGrdPath;
            // Also raises ImportYieldDataEnabled, because that value depends on this path.
            set { _swatMapGrdPath = value; RaisePropertyChanged(nameof(SwatMapGrdPath)); RaisePropertyChanged(nameof(ImportYieldDataEnabled)); }
        }

        public string YieldMapGrdPath
        {
            get => _yieldMapGrdPath;
            set { _yieldMapGrdPath = value; RaisePropertyChanged(nameof(YieldMapGrdPath)); RaisePropertyChanged(nameof(ImportYieldDataEnabled)); }
        }

        public string YieldGoalsSelectedText
        {
            get => _yieldGoalsSelectedText;
            set
            {
                _yieldGoalsSelectedText = value;
                RaisePropertyChanged(nameof(YieldGoalsSelectedText));
                RaisePropertyChanged(nameof(ImportYieldDataEnabled));
            }
        }

        public BindingList<UnLinkedComboBoxTextAndIDViewModel> YieldGoalsList { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();

        private CropPlantingZoneYield_ViewModel _cropPlantingZoneYieldsViewModel = new CropPlantingZoneYield_ViewModel();
        public CropPlantingZoneYield_ViewModel CropPlantingZoneYieldsViewModel
        {
            get => _cropPlantingZoneYieldsViewModel;
            set
            {
                _cropPlantingZoneYieldsViewModel = value;
                RaisePropertyChanged(nameof(CropPlantingZoneYieldsViewModel));
            }
        }

        /// <summary>
        /// True only when a prescription other than the placeholder is selected and both grid paths
        /// are non-empty. For example, the placeholder with both paths set gives false, as does a
        /// chosen prescription with no yield map path.
        /// </summary>
        public bool ImportYieldDataEnabled
        {
            get { return _yieldGoalsSelectedText != "" && _yieldGoalsSelectedText != "No Prescription Selected" && _swatMapGrdPath != "" && _yieldMapGrdPath != ""; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Stores the injected services. Nothing is loaded until SetCropPlanting is called.
        /// </summary>
        public CropPlantingYieldByZoneEditor_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IFieldSwatMapLocator fieldSwatMapLocator, IFieldYieldMapLocator fieldYieldMapLocator, IFarmRepository farmRepository, YPPYieldByZoneGenerator yppYieldByZoneGenerator, ILogger<YieldPotentialProgramEditor_ViewModel> logger, RelayCommand_Factory relayCommandFactory, IFileSyncTopicRepository fileSyncTopicRepository, IFileSyncTopicLocator fileSyncTopicLocator, YieldPotentialReportPrinter yieldPotentialReportPrinter, ICRIO crio, IVariableRatePrescription_Manager variableRatePrescriptionManager, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;

            HeaderText = "CropPlanting Yields By Zone";

            this.App = app;
            _clientDeviceUser = clientDeviceUser;
            _dbinfo = clientDeviceUser.dbinfo;
            _fieldSwatMapLocator = fieldSwatMapLocator;
            _fieldYieldMapLocator = fieldYieldMapLocator;
            _farmRepository = farmRepository;
            _yppYieldByZoneGenerator = yppYieldByZoneGenerator;
            _logger = logger;
            _relayCommandFactory = relayCommandFactory;
            _fileSyncTopicRepository = fileSyncTopicRepository;
            _fileSyncTopicLocator = fileSyncTopicLocator;
            _yieldPotentialReportPrinter = yieldPotentialReportPrinter;
            _crio = crio;
            _variableRatePrescriptionManager = variableRatePrescriptionManager;
        }
        #endregion

        #region Public Functions

        /// <summary>
        /// Entry point. It stores the field and planting before loading, because each load step
        /// reads _cropPlanting.
        /// </summary>
        public async Task SetCropPlanting(ICropPlanting cropPlanting)
        {
            _field = cropPlanting.IField;
            _cropPlanting = cropPlanting;
            await LoadData(_cropPlanting);
        }

        private YieldPotentialProgramEditorImage_ViewModel GetNewYieldPotentialProgramEditorImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramEditorImage_ViewModel>();
        }

        /// <summary>
        /// LoadCropData is awaited first because it sets _gkFieldTopic, which the path search uses.
        /// </summary>
        private async Task LoadData(ICropPlanting cropPlanting)
        {
            await LoadCropData();
            FindDefaultPathsForAutoGeneration();
            LoadYieldGoalData();
        }

        private async Task LoadCropData()
        {
            var farm = _farmRepository.GetByID(_cropPlanting!.FarmID);
            FarmName = farm!.FarmName;
            var field = _cropPlanting.IField;
            FieldName = field!.FieldName;
            Crop = ICropPlanting_Manager.CropsPlantedString(_cropPlanting);
            CropYear = _cropPlanting.CropYear.ToString();

            // Gives the embedded zone-yield view model the same app, user and planting.
            CropPlantingZoneYieldsViewModel.SetCropPlanting(App!, _clientDeviceUser!, _cropPlanting);
            // Comes back null when the topic found is not a FileSyncTopicDesktop.
            _gkFieldTopic = await _fileSyncTopicLocator.GetGKFieldTopic(null, farm, field, false) as FileSyncTopicDesktop;
        }

        /// <summary>
        /// Clears the list and adds the placeholder entry with Guid.Empty first, then one entry per
        /// usable prescription, newest prescription date first.
        /// </summary>
        private void LoadYieldGoalData()
        {
            ViewModelBase_Manager.ClearBindingList(YieldGoalsList);

            var prescriptions = _cropPlanting!.IVariableRatePrescriptions().OrderByDescending(t => t.PrescriptionDate).ToList();
            var noneprescription = new UnLinkedComboBoxTextAndIDViewModel("No Prescription Selected", Guid.Empty);
            YieldGoalsList.Add(noneprescription);
            foreach (var prescription in prescriptions) LoadSingleYieldGoalFromPrescription(prescription);
        }

        /// <summary>
        /// Skips prescriptions that have no data or whose yield goals are all zero. The data is
        /// cast to the V1 format.
        /// </summary>
        private void LoadSingleYieldGoalFromPrescription(IVariableRatePrescription prescription)
        {
            var prescriptionData = _variableRatePrescriptionManager.GetPrescriptionData(prescription);
            if (prescriptionData == null) return;
            var prescriptionData_V1 = (VariableRatePrescription_Data_V1)prescriptionData;

            var test = prescriptionData_V1.YieldGoals.Any(t => t != 0);
            if (!test) return;

            // Goals 180, 200 and 0 become "180,200,0". The label is the formatted date, three
            // spaces, then this string.
            var yieldGoalString = string.Join(",", prescriptionData_V1.YieldGoals);
            var yieldGoalDescription = prescription.PrescriptionDate.ToString("MMM d, yyyy") + "   " + yieldGoalString;

            var yieldGoalViewModel = new UnLinkedComboBoxTextAndIDViewModel(yieldGoalDescription, prescription.VariableRatePrescriptionID);
            YieldGoalsList.Add(yieldGoalViewModel);
        }

        /// <summary>
        /// Each missing piece ends the search early, and an early return here also skips the yield
        /// map lookup further down. Paths are written to the backing fields and only the path
        /// property is raised.
        /// </summary>
        private async Task FindDefaultPathsForAutoGeneration()
        {
            var field = _cropPlanting!.IField;
            var farm = _cropPlanting!.IFarm;
            var swatMapGrdFileHistoryBundle = await _fieldSwatMapLocator.FindSwatMapGrdFileSyncTopicHistoryBundle(null, farm, field!, false, true, _gkFieldTopic);
            if (swatMapGrdFileHistoryBundle == null) return;
            if (swatMapGrdFileHistoryBundle.Grd == null) return;
            var grdFileSyncTopicHistory = swatMapGrdFileHistoryBundle.Grd as FileSyncTopicHistory_Desktop;
            var swatMapManualCenterline_FileSyncTopic = await _fileSyncTopicRepository.GetByID(grdFileSyncTopicHistory!.FileSyncTopicID);
            if (swatMapManualCenterline_FileSyncTopic == null) return;
            if (!(swatMapManualCenterline_FileSyncTopic.ExistsInDatabase)) return;
            var swatMapManualCenterline_FolderPath = swatMapManualCenterline_FileSyncTopic.FolderPath;

            // The grid file path is the topic's folder combined with the history entry's
            // app-relative path.
            var path = _crio.Path.Combine(swatMapManualCenterline_FolderPath, grdFileSyncTopicHistory.FilePathApp);
            var filepath = path == null ? "" : path.ToString();
            if (filepath != "") { _swatMapGrdPath = filepath; RaisePropertyChanged(nameof(SwatMapGrdPath)); }

            var yieldpath = await _fieldYieldMapLocator.FindYieldMapGrdOnDisk(field!, _cropPlanting.CropYear);
            var yieldfilepath = yieldpath == null ? "" : yieldpath.ToString();
            if (yieldfilepath != "") { _yieldMapGrdPath = yieldfilepath; RaisePropertyChanged(nameof(YieldMapGrdPath)); }
        }

        #endregion
        #region Commands

        private readonly YieldPotentialReportPrinter _yieldPotentialReportPrinter;
        /// <summary>
        /// Sends the planting to the report printer. A new command is created on every property
        /// read.
        /// </summary>
        public ICommand PrintCommand => new DelegateCommand(async () => { _yieldPotentialReportPrinter.PrintReport(_cropPlanting!, 96); });

        /// <summary>
        /// Sets Loading while the generator runs on a background thread. Exceptions are logged, not
        /// rethrown, and the continuation then runs either way.
        /// </summary>
        public ICommand ImportYieldDataCommand => new DelegateCommand(async () =>
        {
            Loading = true;
            await Task.Run(() =>
            {
                try
                {
                    _yppYieldByZoneGenerator.AutoGenerateYieldByZone(_cropPlanting!, _clientDeviceUser!,
                        false, SwatMapGrdPath, YieldMapGrdPath, _variableRatePrescription);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex.ToString());
                }
            }).ContinueWith(t =>
            {
                LoadData(_cropPlanting!);
                Loading = false;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        });

        /// <summary>
        /// Lets the user pick a .grd file. Cancelling leaves the current path as it was.
        /// </summary>
        public ICommand SelectSwatMapGrdCommand => new DelegateCommand(async () =>
        {
            var dlg = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "Grd Files|*.grd",
                FileName = "",
            };
            if (dlg.ShowDialog() != true) return;
            SwatMapGrdPath = dlg.FileName;
        });

        public ICommand SelectYieldMapGrdCommand => new DelegateCommand(async () =>
        {
            // The dialog opens in the planting year's yield folder. If that folder is unknown or
            // does not exist on disk, an empty path is used instead.
            var directory = await _fieldYieldMapLocator.GetYieldFolderPath(_field!, _cropPlanting!.CropYear);
            if (directory == null) directory = new FilePathApp("");
            if (!System.IO.Directory.Exists(directory.ToString())) directory = new FilePathApp("");
            var dlg = new Microsoft.Win32.OpenFileDialog
            {
                Filter = "Grd Files|*.grd",
                FileName = "",
                InitialDirectory = directory.ToString(),
            };
            if (dlg.ShowDialog() != true) return;
            YieldMapGrdPath = dlg.FileName;
        });

        /// <summary>
        /// Built through the relay command factory each time it is read. The command parameter is
        /// the selected list entry.
        /// </summary>
        public IRelayCommand<ViewModelBaseWPF> ChooseYieldGoals => _relayCommandFactory.GetRelayCommand<ViewModelBaseWPF>(ChooseYieldGoals_Function);

        /// <summary>
        /// Ignores null and any entry that is not a text-and-ID item. Guid.Empty, the placeholder,
        /// clears the prescription. Any other ID loads the prescription by ID from the database
        /// info.
        /// </summary>
        private async Task ChooseYieldGoals_Function(ViewModelBaseWPF viewModelBase)
        {
            if (viewModelBase == null) return;
            if (!(viewModelBase is UnLinkedComboBoxTextAndIDViewModel)) return;
            var chosenViewModel = (UnLinkedComboBoxTextAndIDViewModel)viewModelBase;
            var variableRatePrescriptionID = chosenViewModel.ID;

            if (variableRatePrescriptionID == Guid.Empty) _variableRatePrescription = null;
            else _variableRatePrescription = new VariableRatePrescription(_dbinfo, variableRatePrescriptionID);

            // Set last, so the ImportYieldDataEnabled notification sees the new selection.
            this.YieldGoalsSelectedText = chosenViewModel.Text;
            return;
        }

        #endregion
        #region Other Functions

        /// <summary>
        /// These services are assigned once, in the constructor.
        /// </summary>
        private readonly RelayCommand_Factory _relayCommandFactory;
        private readonly IFileSyncTopicRepository _fileSyncTopicRepository;
        private readonly IFileSyncTopicLocator _fileSyncTopicLocator;
        private readonly ICRIO _crio;
        private readonly IVariableRatePrescription_Manager _variableRatePrescriptionManager;
        private readonly IServiceProvider _serviceProvider;

        #endregion
    }
}
