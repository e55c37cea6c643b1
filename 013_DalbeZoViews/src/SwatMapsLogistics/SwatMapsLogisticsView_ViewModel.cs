/*
 * Drives a per-farm swat map logistics screen: one row view model per field of the chosen farm for
 * the chosen season, two editable notes (one for the farm and one for the farm and season), and a
 * farm picker. The constructor only fills the season list; SetApp must then supply the company,
 * the grower and the farm before anything that reads _farm or _company. SetApp loads the farms,
 * notes and field rows, changing Season reloads the notes and rows, and picking another farm runs
 * SetApp again. Each note is saved as soon as it is set, under this screen's SourceScreen ID. The
 * event handlers skip events carrying that ID, then refresh only the matching rows or notes.
 */
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.SwatMapsLogistics {
    [SRDITransient]
    public class SwatMapsLogisticsView_ViewModel : ViewModelBase {
        /// <summary>
        /// Used by FarmResponsibilitiesCommand and AddAnotherTabCommand to open views in the
        /// current TabbedView.
        /// </summary>
        private readonly CompanyFarmResponsibilitiesView_TabNavigator _companyFarmResponsibilitiesViewTabNavigator;
        private readonly CompanyLogisticsRxReport_TabNavigator _companyLogisticsRxReportTabNavigator;
        private readonly SwatMapsLogisticsView_TabNavigator _swatMapsLogisticsViewTabNavigator;

        /// <summary>
        /// _company is the user's company and _grower an optional grower company; CompanyName shows
        /// the grower's name whenever a grower is set.
        /// </summary>
        private Company _company;
        private Company _grower;
        private Farm_Desktop _farm;
        private DBInfo _dbinfo;
        private ClientDeviceUser _clientDeviceUser;
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Start as empty strings so bindings show blank text until SetApp and the season setup
        /// fill them.
        /// </summary>
        private string _companyName = "";
        private string _userCompanyName = "";
        private string _farmName = "";
        private string displayName = "";
        private string _season = "";
        private string _cropYear = "";
        private int _totalNumberSoilTested;
        private int _totalRemainingToSoilTest;
        private int _totalReadyToSoilTest;
        private string _farmSwatMapsNote = "";
        private string _farmSwatMapsNoteForSeason = "";

        /// <summary>
        /// Copied from the device user in SetApp.
        /// </summary>
        private bool _isSwatGenerationEnabled;

        public SwatMapsLogisticsView_ViewModel(CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            IServiceProvider serviceProvider,
            CompanyFarmResponsibilitiesView_TabNavigator companyFarmResponsibilitiesViewTabNavigator,
            CompanyLogisticsRxReport_TabNavigator companyLogisticsRxReportTabNavigator,
            SwatMapsLogisticsView_TabNavigator swatMapsLogisticsViewTabNavigator) {
            _companyFarmResponsibilitiesViewTabNavigator = companyFarmResponsibilitiesViewTabNavigator;
            _companyLogisticsRxReportTabNavigator = companyLogisticsRxReportTabNavigator;
            _swatMapsLogisticsViewTabNavigator = swatMapsLogisticsViewTabNavigator;

            App = app;
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;

            // A new ID for each instance. It is stamped on note saves and on every row, so the
            // handlers can tell this screen's own changes from changes made elsewhere.
            SourceScreen = Guid.NewGuid();

            // Only the seasons are loaded here; notes and fields wait for SetApp because they need
            // a farm.
            GetSeasons();
        }

        /// <summary>
        /// Rebuilt from scratch by GetFields whenever the farm or the season changes.
        /// </summary>
        public BindingList<SwatMapsLogisticsView_Row_ViewModel> Fields { get; set; } = [];
        public BindingList<string> Seasons { get; set; } = [];

        public BindingList<UnLinkedComboBoxTextAndIDViewModel> Farms { get; set; } = [];

        public string CompanyName { get => _companyName; }

        /// <summary>
        /// Reads _farm, so it is only valid after SetApp. The setter ignores any assigned value.
        /// </summary>
        public string AreaUnits {
            get {
                return CropRecordsPCL.Helper.Text.CapitalizeWord(_farm.AcresUnit);
            }

            set { }
        }

        public string UserCompanyName { get => _userCompanyName; }

        public string FarmName {
            get {
                return _farmName;
            }

            set {
                _farmName = value;
                RaisePropertyChanged(nameof(FarmName));
            }
        }

        public string DisplayName {
            get => displayName;
            set {
                displayName = value;
                RaisePropertyChanged(nameof(DisplayName));
            }
        }

        public string Season {
            get {
                return _season;
            }

            // Reloads the notes and field rows for the new season, then takes CropYear from the
            // second space-separated word, for example "Fall 2024" gives "2024". A season with no
            // space throws on index 1, the exception is swallowed, and CropYear keeps its old
            // value. The reloads need _company and _farm from SetApp.
            set {
                _season = value;
                RaisePropertyChanged(nameof(Season));
                GetNotes(true);
                GetFields();
                try {
                    var splits = _season.Split(' ');
                    CropYear = splits[1];
                }
                catch { }
            }
        }

        public string CropYear {
            get {
                return _cropYear;
            }

            set {
                _cropYear = value;
                RaisePropertyChanged(nameof(CropYear));
            }
        }

        public int TotalNumberSoilTested {
            get => _totalNumberSoilTested;
            set {
                _totalNumberSoilTested = value;
                RaisePropertyChanged(nameof(TotalNumberSoilTested));
            }
        }
        public int TotalRemainingToSoilTest {
            get => _totalRemainingToSoilTest;
            set {
                _totalRemainingToSoilTest = value;
                RaisePropertyChanged(nameof(TotalRemainingToSoilTest));
            }
        }

        public int TotalReadyToSoilTest {
            get => _totalReadyToSoilTest;
            set {
                _totalReadyToSoilTest = value;
                RaisePropertyChanged(nameof(TotalReadyToSoilTest));
            }
        }

        /// <summary>
        /// Each set writes to the database at once. The farm-wide note is the record with an empty
        /// season. An existing record is saved only when its text differs, otherwise a new record
        /// is created. Saving with SourceScreen lets On_CompanyFarmSwatMapsNote_Event skip this
        /// screen's own change.
        /// </summary>
        public string FarmSwatMapsNote {
            get => _farmSwatMapsNote;
            set {
                _farmSwatMapsNote = value;
                RaisePropertyChanged(nameof(FarmSwatMapsNote));
                var companyFarmSwatMapsNote = CompanyFarmSwatMapsNote_Manager.GetCompanyFarmSwatMapsNotes(_company, _farm, "");
                if (companyFarmSwatMapsNote != null) {
                    if (companyFarmSwatMapsNote.Note != _farmSwatMapsNote) {
                        companyFarmSwatMapsNote.Note = _farmSwatMapsNote;
                        companyFarmSwatMapsNote.Save(SourceScreen);
                    }
                }
                else {
                    companyFarmSwatMapsNote = new CompanyFarmSwatMapsNote(_company.DBInfo);
                    companyFarmSwatMapsNote.CompanyID = _company.CompanyID;
                    companyFarmSwatMapsNote.FarmID = _farm.FarmID;
                    companyFarmSwatMapsNote.Season = "";
                    companyFarmSwatMapsNote.Note = _farmSwatMapsNote;
                    companyFarmSwatMapsNote.Save(SourceScreen);
                }
            }
        }

        /// <summary>
        /// Same save-on-set rule as FarmSwatMapsNote, but the record is keyed by the current
        /// season, so each season of the same farm keeps its own note.
        /// </summary>
        public string FarmSwatMapsNoteForSeason {
            get => _farmSwatMapsNoteForSeason;
            set {
                _farmSwatMapsNoteForSeason = value;
                RaisePropertyChanged(nameof(FarmSwatMapsNoteForSeason));
                var companyFarmSwatMapsNote = CompanyFarmSwatMapsNote_Manager.GetCompanyFarmSwatMapsNotes(_company, _farm, Season);
                if (companyFarmSwatMapsNote != null) {
                    if (companyFarmSwatMapsNote.Note != _farmSwatMapsNoteForSeason) {
                        companyFarmSwatMapsNote.Note = _farmSwatMapsNoteForSeason;
                        companyFarmSwatMapsNote.Save(SourceScreen);
                    }
                }
                else {
                    // The lookup uses Season and the new record uses _season; both read the same
                    // field, so the created note matches later lookups.
                    companyFarmSwatMapsNote = new CompanyFarmSwatMapsNote(_company.DBInfo);
                    companyFarmSwatMapsNote.CompanyID = _company.CompanyID;
                    companyFarmSwatMapsNote.FarmID = _farm.FarmID;
                    companyFarmSwatMapsNote.Season = _season;
                    companyFarmSwatMapsNote.Note = _farmSwatMapsNoteForSeason;
                    companyFarmSwatMapsNote.Save(SourceScreen);
                }
            }
        }

        public bool IsSwatGenerationEnabled {
            get => _isSwatGenerationEnabled;
            set {
                _isSwatGenerationEnabled = value;
                RaisePropertyChanged(nameof(IsSwatGenerationEnabled));
            }
        }

        public override Type WPFViewType() => typeof(SwatMapsLogisticsView);

        private void Fields_ListChanged(object sender, ListChangedEventArgs e) {
        }
        /// <summary>
        /// SetSeasonData writes the backing fields by reference, which skips the Season setter and
        /// its note and field reloads. The notifications are therefore raised by hand.
        /// </summary>
        private void GetSeasons() {
            ViewModelHelpers.SetSeasonData(Seasons, ref _season, ref _cropYear);
            RaisePropertyChanged("Season");
            RaisePropertyChanged("CropYear");
        }

        /// <summary>
        /// Each entry is labelled "Owner company - Farm name" and carries the FarmID that
        /// ChooseFarmAction compares and loads.
        /// </summary>
        private void GetFarms() {
            ViewModelBase_Manager.ClearBindingList(Farms);
            IEnumerable<Farm_Desktop> farms = ClientDeviceUserManager.Farms(_clientDeviceUser, true, false, true);
            foreach (Farm_Desktop farm in farms) {
                UnLinkedComboBoxTextAndIDViewModel unLinkedComboBoxTextAndIDViewModel = new(string.Format("{0} - {1}", farm.OwnedByCompany.CompanyName, farm.FarmName), farm.FarmID);
                Farms.Add(unLinkedComboBoxTextAndIDViewModel);
            }
        }

        /// <summary>
        /// Writes the backing fields directly rather than the properties, so loading notes never
        /// triggers the setters' saves. A missing record shows as an empty note.
        /// </summary>
        private void GetNotes(bool updateFilter) {
            var companyFarmSwatMapsNote = CompanyFarmSwatMapsNote_Manager.GetCompanyFarmSwatMapsNotes(_company, _farm, "");
            if (companyFarmSwatMapsNote != null) {
                _farmSwatMapsNote = companyFarmSwatMapsNote.Note;
            }
            else {
                _farmSwatMapsNote = "";
            }
            RaisePropertyChanged(nameof(FarmSwatMapsNote));

            var companyFarmSwatMapsNoteForSeason = CompanyFarmSwatMapsNote_Manager.GetCompanyFarmSwatMapsNotes(_company, _farm, _season);
            if (companyFarmSwatMapsNoteForSeason != null) {
                _farmSwatMapsNoteForSeason = companyFarmSwatMapsNoteForSeason.Note;
            }
            else {
                _farmSwatMapsNoteForSeason = "";
            }
            RaisePropertyChanged(nameof(FarmSwatMapsNoteForSeason));
        }


        /// <summary>
        /// The ListChanged handler is detached while the list is cleared and refilled, then
        /// attached again. Each row is a new instance from the service provider and gets
        /// SourceScreen and TabbedView before SetField, so it is fully set up before it is added.
        /// </summary>
        private void GetFields() {
            Fields.ListChanged -= Fields_ListChanged;
            ViewModelBase_Manager.ClearBindingList(Fields);
            IEnumerable<Field> fields = _farm.Fields();
            foreach (Field field in fields) {
                SwatMapsLogisticsView_Row_ViewModel swatMapsLogisticsView_Row_ViewModel = _serviceProvider.GetRequiredService<SwatMapsLogisticsView_Row_ViewModel>();
                swatMapsLogisticsView_Row_ViewModel.SourceScreen = SourceScreen;
                swatMapsLogisticsView_Row_ViewModel.TabbedView = TabbedView;
                swatMapsLogisticsView_Row_ViewModel.SetField(_company, _grower, _farm, field, _season);
                Fields.Add(swatMapsLogisticsView_Row_ViewModel);
            }
            Fields.ListChanged += Fields_ListChanged;
        }

        /// <summary>
        /// Can be called again to switch farm, as ChooseFarmAction does. The company, grower and
        /// farm are stored before GetFarms, GetNotes and GetFields, which all read them.
        /// </summary>
        public void SetApp(Company company, Company grower, Farm_Desktop farm) {
            _dbinfo = company.DBInfo;
            _company = company;
            _grower = grower;
            _farm = farm;
            // A grower takes precedence: with grower "A" and company "B", CompanyName is "A" and
            // UserCompanyName is "B".
            _companyName = grower != null ? grower.CompanyName : company.CompanyName;
            _userCompanyName = company.CompanyName;
            IsSwatGenerationEnabled = _clientDeviceUser.SwatMapGenerationEnabled;

            RaisePropertyChanged("CompanyName");
            RaisePropertyChanged("UserCompanyName");
            FarmName = farm.FarmName;
            DisplayName = $"{farm.OwnedByCompany.CompanyName} - {farm.FarmName}";

            HeaderText = $"Swat Maps-{farm.FarmName}";

            GetFarms();
            GetNotes(true);
            GetFields();
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        private RelayCommand<ViewModelBaseWPF> _chooseFarmCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseFarmCommand {
            get {
                return _chooseFarmCommand ?? (_chooseFarmCommand = new RelayCommand<ViewModelBaseWPF>(ChooseFarmAction));
            }
        }
        /// <summary>
        /// Does nothing for null, for any other view model type, or for the farm already shown.
        /// Otherwise it loads the picked farm by ID from the current farm's database and runs
        /// SetApp with the same company and grower.
        /// </summary>
        private async Task ChooseFarmAction(ViewModelBaseWPF? farmvm) {
            if (farmvm != null) {
                if (farmvm is UnLinkedComboBoxTextAndIDViewModel) {
                    UnLinkedComboBoxTextAndIDViewModel m = (UnLinkedComboBoxTextAndIDViewModel)farmvm;
                    if (_farm.FarmID != m.ID) {
                        Farm_Desktop farm = new Farm_Desktop(_farm.DBInfo, m.ID);
                        SetApp(_company, _grower, farm);
                    }
                }
            }
        }

        /// <summary>
        /// Handlers are added only while SubscribedToEvents is false, so a second call does not
        /// register them twice.
        /// </summary>
        public override void SubscribeEvents() {
            if (!SubscribedToEvents) {
                System.Windows.WeakEventManager<CREventSource, FieldWorkOrder_EventArgs>.AddHandler(App.crNotificationSource, "FieldWorkOrder_Event", On_FieldWorkOrder_Event);
                System.Windows.WeakEventManager<CREventSource, FieldOperation_EventArgs>.AddHandler(App.crNotificationSource, "FieldOperation_Event", On_FieldOperation_Event);
                System.Windows.WeakEventManager<CREventSource, CompanyFarmSwatMapsNote_EventArgs>.AddHandler(App.crNotificationSource, "CompanyFarmSwatMapsNote_Event", On_CompanyFarmSwatMapsNote_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents() {
            if (SubscribedToEvents) {
                System.Windows.WeakEventManager<CREventSource, FieldWorkOrder_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldWorkOrder_Event", On_FieldWorkOrder_Event);
                System.Windows.WeakEventManager<CREventSource, FieldOperation_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldOperation_Event", On_FieldOperation_Event);
                System.Windows.WeakEventManager<CREventSource, CompanyFarmSwatMapsNote_EventArgs>.RemoveHandler(App.crNotificationSource, "CompanyFarmSwatMapsNote_Event", On_CompanyFarmSwatMapsNote_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Events stamped with this screen's SourceScreen are skipped. Any other event refreshes
        /// only the rows whose FieldID matches.
        /// </summary>
        public void On_FieldWorkOrder_Event(object? Source, FieldWorkOrder_EventArgs? args) {
            if (args?.SourceScreen != SourceScreen) {
                foreach (SwatMapsLogisticsView_Row_ViewModel viewModel in Fields) {
                    if (args.FieldID == viewModel.FieldID) {
                        viewModel.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Same filtering as On_FieldWorkOrder_Event, applied to field operation changes.
        /// </summary>
        public void On_FieldOperation_Event(object? Source, FieldOperation_EventArgs? args) {
            if (args?.SourceScreen != SourceScreen) {
                foreach (SwatMapsLogisticsView_Row_ViewModel viewModel in Fields) {
                    if (args.FieldID == viewModel.FieldID) {
                        viewModel.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Reloads both notes only for a change made elsewhere to this company and farm. GetNotes
        /// bypasses the setters, so the reload causes no new save.
        /// </summary>
        public void On_CompanyFarmSwatMapsNote_Event(object? Source, CompanyFarmSwatMapsNote_EventArgs? args) {
            if (args?.SourceScreen != SourceScreen && args.CompanyID == _company.CompanyID && args.FarmID == _farm.FarmID) {
                GetNotes(false);
            }
        }

        /// <summary>
        /// Each read of the property builds a new command, which opens the responsibilities view
        /// for the user's company in this screen's TabbedView.
        /// </summary>
        public ICommand FarmResponsibilitiesCommand => new DelegateCommand(() =>
        {
            _companyFarmResponsibilitiesViewTabNavigator.DisplayCompanyFarmResponsibilitiesView(TabbedView, _company);
        });


        /// <summary>
        /// Opens another logistics tab for the same company, grower and farm.
        /// </summary>
        public ICommand AddAnotherTabCommand => new DelegateCommand(() =>
        {
            _swatMapsLogisticsViewTabNavigator.DisplaySwatMapsLogisticsView(TabbedView, _company, _grower, _farm);
        });

        /// <summary>
        /// Only rows whose state differs are assigned, so rows that are already selected get no
        /// setter call.
        /// </summary>
        public ICommand SelectAllCommand => new DelegateCommand(() =>
        {
            foreach (SwatMapsLogisticsView_Row_ViewModel viewModel in Fields) {
                if (!viewModel.IsSelected) {
                    viewModel.IsSelected = true;
                }
            }
        });

        /// <summary>
        /// Mirror of SelectAllCommand: only selected rows are changed.
        /// </summary>
        public ICommand SelectNoneCommand => new DelegateCommand(() =>
        {
            foreach (SwatMapsLogisticsView_Row_ViewModel viewModel in Fields) {
                if (viewModel.IsSelected) {
                    viewModel.IsSelected = false;
                }
            }
        });

        /// <summary>
        /// Both lists are cleared before base disposal runs.
        /// </summary>
        public override void Dispose() {
            ViewModelBase_Manager.ClearBindingList(Fields);
            ViewModelBase_Manager.ClearBindingList(Farms);

            base.Dispose();
        }

        /// <summary>
        /// Passes the current TabbedView down to every row, as GetFields does for new rows, so each
        /// row opens its views in the right tab set.
        /// </summary>
        public override void RefreshChildTabbedViews() {
            foreach (SwatMapsLogisticsView_Row_ViewModel viewModel in Fields) {
                viewModel.TabbedView = TabbedView;
            }
        }
    }
}
