/*
 * Backs a per-farm mapping and soil-sampling logistics screen: it lists the farm's fields for the
 * chosen season as row view models, keeps counts of mapped, remaining and ready fields, and offers
 * bulk commands that flip row flags or assign a sample package. The constructor only loads the
 * season list, and SetApp must then supply the company, grower and farm before anything else runs.
 * SetApp, or a later Season change, reloads the notes and the rows. Database events from
 * App.crNotificationSource refresh matching rows, the package list or the notes. SourceScreen, a
 * per-instance Guid, lets several handlers skip events caused by this screen's own saves. Other
 * commands open related tabs through the injected tab navigators.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.Mapping
{
    /// <summary>
    /// Expected lifecycle: the container constructs it, then SetApp binds the data and
    /// SubscribeEvents is called; SubscribeEvents needs App, which SetApp assigns. Season, note
    /// edits and most commands dereference _company or _farm, so they need SetApp to have run
    /// first.
    /// </summary>
    [SRDITransient]
    public class MappingLogistics_View_ViewModel : ViewModelBase
    {
        // constructors

        public MappingLogistics_View_ViewModel(ClientDeviceUser clientDeviceUser, 
                                                MappingLogisticsView_TabNavigator mappingLogisticsViewTabNavigator,
                                                CompanyFarmResponsibilitiesView_TabNavigator companyFarmResponsibilitiesViewTabNavigator,
                                                CompanySoilSamplePackagesView_TabNavigator companySoilSamplePackagesViewTabNavigator, 
                                                MappingStatsView_TabNavigator mappingStatsViewTabNavigator, 
                                                CompanyFarmMappingNote_Manager companyFarmMappingNoteManager,
                                                IServiceProvider serviceProvider)
        {
            // The service provider is kept so that GetFields can resolve a fresh row view model
            // for every field.
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
            _companyFarmResponsibilitiesViewTabNavigator = companyFarmResponsibilitiesViewTabNavigator;
            _companySoilSamplePackagesViewTabNavigator = companySoilSamplePackagesViewTabNavigator;
            _mappingStatsViewTabNavigator = mappingStatsViewTabNavigator;
            _companyFarmMappingNoteManager = companyFarmMappingNoteManager;
            _mappingLogisticsViewTabNavigator = mappingLogisticsViewTabNavigator;


            // A new Guid for each instance. It is passed to every note Save and copied to every
            // row, so event handlers can compare args.SourceScreen with it and ignore changes that
            // this screen made itself.
            SourceScreen = System.Guid.NewGuid();

            // GetSeasons writes _season and _cropYear through ref instead of through the Season
            // setter. This means no notes or fields are loaded yet, which matters because _company
            // and _farm are still null until SetApp.
            GetSeasons();
        }

        // properties
        private readonly CompanyFarmResponsibilitiesView_TabNavigator _companyFarmResponsibilitiesViewTabNavigator;
        /// <summary>
        /// Opens the company's standard soil sample packages tab from EditStandardPackagesAction.
        /// </summary>
        private readonly CompanySoilSamplePackagesView_TabNavigator _companySoilSamplePackagesViewTabNavigator;
        /// <summary>
        /// Opens the mapping statistics tab for the company and the current Season.
        /// </summary>
        private readonly MappingStatsView_TabNavigator _mappingStatsViewTabNavigator;
        /// <summary>
        /// Looks up, by company, farm and season, the note records that FarmMappingNote,
        /// FarmMappingNoteForSeason and GetNotes read and write. An empty season string selects the
        /// farm-wide note.
        /// </summary>
        private readonly CompanyFarmMappingNote_Manager _companyFarmMappingNoteManager;

        /// <summary>
        /// The user's company. It scopes standard packages, package events and note records, and it
        /// supplies the DBInfo used to create new notes.
        /// </summary>
        private Company _company;
        /// <summary>
        /// May be null; SetApp then falls back to the company's name for CompanyName. It is passed
        /// through unchanged to each row and to new mapping tabs.
        /// </summary>
        private Company _grower;
        /// <summary>
        /// The farm whose fields are listed. It is replaced, together with everything loaded from
        /// it, when ChooseFarmAction picks another farm.
        /// </summary>
        private Farm_Desktop _farm;

        private readonly ClientDeviceUser _clientDeviceUser;

        public override System.Type WPFViewType() => typeof(MappingLogistics_View);

        /// <summary>
        /// Holds the grower's name when a grower was given to SetApp, and otherwise the company's
        /// name. It has no setter, so SetApp raises the change itself.
        /// </summary>
        public string CompanyName => _companyName;
        private string _companyName = "";

        /// <summary>
        /// Always the name of the company passed to SetApp, even when CompanyName shows a grower.
        /// </summary>
        public string UserCompanyName => _userCompanyName;
        private string _userCompanyName = "";
        
        public string FarmName
        {
            get => _farmName;
            set
            {
                _farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        private string _farmName = "";

        public string DisplayName
        {
            get => _displayName;
            set
            {
                _displayName = value;
                RaisePropertyChanged("DisplayName");
            }
        }
        private string _displayName = "";


        /// <summary>
        /// Rebuilt by GetFields. While filled, its ListChanged event is wired to Fields_ListChanged
        /// so the totals follow additions, removals and item changes. BindingList reports item
        /// property changes only when the row type implements INotifyPropertyChanged.
        /// </summary>
        public BindingList<MappingLogistics_View_Row_ViewModel> Fields { get; set; } = new BindingList<MappingLogistics_View_Row_ViewModel>();

        /// <summary>
        /// Changing the season reloads both notes and all field rows for the new season before
        /// CropYear is derived. This setter therefore relies on SetApp having set _company and
        /// _farm.
        /// </summary>
        public string Season
        {
            get => _season;
            set
            {
                _season = value;
                RaisePropertyChanged("Season");
                GetNotes();
                GetFields();
                try
                {
                    // The second space-separated token becomes CropYear, so a value of "X 2024"
                    // gives "2024".
                    string[] seasonsub = _season.Split(' ');
                    CropYear = seasonsub[1];
                }
                catch { }
            }
        }
        private string _season = "";

        public string CropYear
        {
            get => _cropYear;
            set
            {
                _cropYear = value;
                RaisePropertyChanged("CropYear");
            }
        }
        private string _cropYear = "";

        private readonly MappingLogisticsView_TabNavigator _mappingLogisticsViewTabNavigator;
        private int _totalNumberMapped = 0;

        /// <summary>
        /// Counts rows with Mapped set, whether or not MapThisField is set. It is recomputed by
        /// CalculateTotals.
        /// </summary>
        public int TotalNumberMapped
        {
            get => _totalNumberMapped;
            set
            {
                _totalNumberMapped = value;
                RaisePropertyChanged("TotalNumberMapped");
            }
        }

        private int _totalRemainingToMap = 0;

        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Counts rows marked MapThisField that are not yet Mapped.
        /// </summary>
        public int TotalRemainingToMap
        {
            get => _totalRemainingToMap;
            set
            {
                _totalRemainingToMap = value;
                RaisePropertyChanged("TotalRemainingToMap");
            }
        }
        private int _totalReadyToMap = 0;

        /// <summary>
        /// Counts the subset of TotalRemainingToMap that also has ReadyToMap set.
        /// </summary>
        public int TotalReadyToMap
        {
            get => _totalReadyToMap;
            set
            {
                _totalReadyToMap = value;
                RaisePropertyChanged("TotalReadyToMap");
            }
        }

        /// <summary>
        /// Editing the farm-wide note saves it at once under the empty season key. An existing
        /// record is saved only when its text differs from the new value, so re-entering the same
        /// text writes nothing. When no record exists, a new one is created for this company and
        /// farm with Season "" and saved, tagged with SourceScreen.
        /// </summary>
        public string FarmMappingNote
        {
            get => _farmMappingNote;
            set
            {
                _farmMappingNote = value;
                RaisePropertyChanged("FarmMappingNote");
                // Reads the stored record again instead of trusting the cached field, so the
                // comparison below is against the database text.
                CompanyFarmMappingNote? note = _companyFarmMappingNoteManager.GetCompanyFarmMappingNotes(_company, _farm, "");
                if (note != null)
                {
                    if (note.Note != _farmMappingNote)
                    {
                        note.Note = _farmMappingNote;
                        note.Save(SourceScreen);
                    }
                }
                else
                {
                    note = new CompanyFarmMappingNote(_company.DBInfo);
                    note.CompanyID = _company.CompanyID;
                    note.FarmID = _farm.FarmID;
                    note.Season = "";
                    note.Note = _farmMappingNote;
                    note.Save(SourceScreen);
                }
            }
        }

        private string _farmMappingNote = "";

        /// <summary>
        /// Works like FarmMappingNote but is keyed by the current Season. A note typed under one
        /// season is therefore stored separately from the same farm's note under another season and
        /// from the farm-wide note.
        /// </summary>
        public string FarmMappingNoteForSeason
        {
            get => _farmMappingNoteForSeason;
            set
            {
                _farmMappingNoteForSeason = value;
                RaisePropertyChanged("FarmMappingNoteForSeason");
                CompanyFarmMappingNote? note = _companyFarmMappingNoteManager.GetCompanyFarmMappingNotes(_company, _farm, Season);
                if (note != null)
                {
                    if (note.Note != _farmMappingNoteForSeason)
                    {
                        note.Note = _farmMappingNoteForSeason;
                        note.Save(SourceScreen);
                    }
                }
                else
                {
                    note = new CompanyFarmMappingNote(_company.DBInfo);
                    note.CompanyID = _company.CompanyID;
                    note.FarmID = _farm.FarmID;
                    note.Season = Season;
                    note.Note = _farmMappingNoteForSeason;
                    note.Save(SourceScreen);
                }
            }
        }
        private string _farmMappingNoteForSeason = "";

        /// <summary>
        /// Filled only by GetSeasons in the constructor; the combo box bound to Season chooses from
        /// these.
        /// </summary>
        public BindingList<string> Seasons { get; set; } = new BindingList<string>();

        /// <summary>
        /// Lists every farm the user can reach, not only this farm, and ChooseFarmCommand switches
        /// between them.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> Farms { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();

        /// <summary>
        /// Each entry pairs a package name with its CompanySoilSamplePackageID. ChoosePackageAction
        /// later reads only the name.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> StandardPackages { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();

        /// <summary>
        /// Filled asynchronously by GetLorbeBexes after SetApp returns, so it can briefly be empty
        /// or still hold the previous farm's entries.
        /// </summary>
        public BindingList<MappingLogistics_View_LorbeBex_ViewModel> LorbeBexes { get; set; } = new BindingList<MappingLogistics_View_LorbeBex_ViewModel>();






        // methods

        private void Fields_ListChanged(object? sender, ListChangedEventArgs e)
        {
            // Any change to Fields, including a flag change inside a row, recomputes all three
            // totals from scratch.
            CalculateTotals();
        }

        /// <summary>
        /// Counts the rows in one pass and assigns each total once, so each bound total raises a
        /// single change notification. Example: row A has MapThisField and ReadyToMap set and is
        /// not Mapped; row B is Mapped; row C has no flags. Remaining is 1 (A), ready is 1 (A) and
        /// mapped is 1 (B). An empty Fields list sets all three totals to 0.
        /// </summary>
        private void CalculateTotals()
        {
            int totalNumberMapped = 0;
            int totalRemainingToMap = 0;
            int totalReadyToMap = 0;
            foreach (MappingLogistics_View_Row_ViewModel fieldvm in Fields)
            {
                if (fieldvm.MapThisField && !fieldvm.Mapped)
                {
                    totalRemainingToMap += 1;
                }
                if (fieldvm.MapThisField && fieldvm.ReadyToMap && !fieldvm.Mapped)
                {
                    totalReadyToMap += 1;
                }
                if (fieldvm.Mapped)
                {
                    totalNumberMapped += 1;
                }
            }

            TotalNumberMapped = totalNumberMapped;
            TotalRemainingToMap = totalRemainingToMap;
            TotalReadyToMap = totalReadyToMap;
        }


        /// <summary>
        /// Raises change notifications by hand because the helper wrote the backing fields through
        /// ref, so no setter ran.
        /// </summary>
        private void GetSeasons()
        {
            ViewModelHelpers.SetSeasonData(Seasons, ref _season, ref _cropYear);
            RaisePropertyChanged("Season");
            RaisePropertyChanged("CropYear");
        }

        /// <summary>
        /// Each entry shows the owning company's name, " - ", then the farm name, and carries
        /// FarmID as its ID, which ChooseFarmAction compares with the current farm.
        /// </summary>
        private void GetFarms()
        {
            ViewModelBase_Manager.ClearBindingList(Farms);
            foreach (Farm_Desktop farm in CropRecordsClientDB.ClientDeviceUserManager.Farms(_clientDeviceUser, true, false, true))
            {
                UnLinkedComboBoxTextAndIDViewModel vm = new UnLinkedComboBoxTextAndIDViewModel(farm.OwnedByCompany.CompanyName + " - " + farm.FarmName, farm.FarmID);
                Farms.Add(vm);
            }
        }


        /// <summary>
        /// Rebuilds the package choices for _company and then sorts them. The event handler below
        /// adds entries out of order and sorts again afterwards.
        /// </summary>
        private void GetStandardPackages()
        {
            ViewModelBase_Manager.ClearBindingList(StandardPackages);
            foreach (CompanySoilSamplePackage companypack in Company_Manager.CompanySoilSamplePackages(_company))
            {
                StandardPackages.Add(new UnLinkedComboBoxTextAndIDViewModel(companypack.SoilSamplePackageName, companypack.CompanySoilSamplePackageID));
            }
            BindingListHelper.Sort(StandardPackages);
        }

        /// <summary>
        /// Loads both notes into the backing fields rather than through the public setters. The
        /// setters save to the database, so going through them would write back the text that was
        /// just read. When no record exists, the note shows as an empty string.
        /// </summary>
        private void GetNotes()
        {
            CompanyFarmMappingNote? note = _companyFarmMappingNoteManager.GetCompanyFarmMappingNotes(_company, _farm, "");
            if (note != null)
            {
                _farmMappingNote = note.Note;
            }
            else
            {
                _farmMappingNote = "";
            }
            RaisePropertyChanged("FarmMappingNote");

            CompanyFarmMappingNote? noteforseason = _companyFarmMappingNoteManager.GetCompanyFarmMappingNotes(_company, _farm, _season);
            if (noteforseason != null)
            {
                _farmMappingNoteForSeason = noteforseason.Note;
            }
            else
            {
                _farmMappingNoteForSeason = "";
            }
            RaisePropertyChanged("FarmMappingNoteForSeason");
        }


        /// <summary>
        /// The handler is detached before clearing and refilling. Without this, every Add would
        /// recompute the totals. Removing it first also keeps the subscription at one, no matter
        /// how often this runs. The totals are computed once at the end, and then the handler is
        /// reattached.
        /// </summary>
        private void GetFields()
        {
            Fields.ListChanged -= Fields_ListChanged;
            ViewModelBase_Manager.ClearBindingList(Fields);

            // Dereferences _farm, so this throws if it runs before SetApp has supplied a farm.
            List<Field> fields = _farm.Fields();

            double addmstotal = 0;
            double setfvmstotal = 0;
            foreach (Field field in fields)
            {
                // Each field gets its own row instance from the container, so rows share nothing
                // except the values copied in below.
                MappingLogistics_View_Row_ViewModel fvm = _serviceProvider.GetRequiredService<MappingLogistics_View_Row_ViewModel>();

                // The row is given this screen's SourceScreen and TabbedView before SetField runs,
                // so anything SetField saves or opens is tagged and routed through this screen.
                fvm.SourceScreen = SourceScreen;
                fvm.TabbedView = TabbedView;

                var timeBefore = DateTime.UtcNow;


                DateTime setfvmstart = DateTime.UtcNow;
                // The row is bound to the current _season, so a Season change must call GetFields
                // to rebuild the rows for the new season.
                fvm.SetField(App, _clientDeviceUser, _company, _grower, _farm, field, _season);
                DateTime setfvmend = DateTime.UtcNow;
                Fields.Add(fvm);

                double addms = (setfvmstart - timeBefore).TotalMilliseconds;
                double setfvms = (setfvmend - setfvmstart).TotalMilliseconds;

                addmstotal += addms;
                setfvmstotal += setfvms;
            }

            CalculateTotals();
            Fields.ListChanged += Fields_ListChanged;
        }

        private async void GetLorbeBexes()
        {
            // The list is cleared only after the await completes, so the old entries stay visible
            // while the new ones load. The continuation resumes on the caller's synchronization
            // context, which means the UI thread when SetApp is called from there.
            List<MappingLogistics_View_LorbeBex_ViewModel> lorbebexs = await DalbeZo.Views.Mapping.MappingLogistics_View_Shared.GetLorbeBexes(App, _clientDeviceUser);

            ViewModelBase_Manager.ClearBindingList(LorbeBexes);
            foreach (MappingLogistics_View_LorbeBex_ViewModel lorbebexvm in lorbebexs)
            {
                LorbeBexes.Add(lorbebexvm);
            }
        }



        // methods

        public void SetApp(DalbeZo.Views.CropRecordsApp app, Company company, Company grower, CropRecordsClientDB.Farm_Desktop farm)
        {
            App = app;

            _company = company;
            _grower = grower;
            _farm = farm;

            // When a grower is given, the header company name shows the grower instead of the
            // user's company.
            _companyName = grower != null ? grower.CompanyName : company.CompanyName;
            _userCompanyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");
            RaisePropertyChanged("UserCompanyName");
            FarmName = farm.FarmName;
            // Uses the farm's owning company rather than either argument. An owner named "X" and a
            // farm "North" give "X - North", the same format used by the Farms entries.
            DisplayName = farm.OwnedByCompany.CompanyName + " - " + farm.FarmName;
            HeaderText = string.Format("Mapping-{0}", farm.FarmName);

            // The loads come after the fields above are assigned because each one reads _company,
            // _farm or _season. GetFields runs last among the synchronous loads, and it raises
            // ListChanged for the rows it adds.
            GetStandardPackages();
            GetFarms();
            GetNotes();
            GetFields();

            // This async void call is not awaited, so LorbeBexes fill in after SetApp returns and
            // any exception it throws is not caught here.
            GetLorbeBexes();
        }

        private RelayCommand<ViewModelBaseWPF>? _chooseFarmCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseFarmCommand => _chooseFarmCommand ?? (_chooseFarmCommand = new RelayCommand<ViewModelBaseWPF>(ChooseFarmAction));
        /// <summary>
        /// Ignores a null or non-combo selection, and ignores re-selecting the current farm, so
        /// that choice does not reload every row. A different farm is opened with the current
        /// farm's DBInfo, and SetApp then reloads everything while keeping the company, grower and
        /// season.
        /// </summary>
        private async Task ChooseFarmAction(ViewModelBaseWPF farmvm)
        {
            if (farmvm == null) return;
            if (farmvm is not UnLinkedComboBoxTextAndIDViewModel farm) return;

            if (_farm.FarmID == farm.ID) return;
            CropRecordsClientDB.Farm_Desktop newfarm = new CropRecordsClientDB.Farm_Desktop(_farm.DBInfo, farm.ID);
            SetApp(App, _company, _grower, newfarm);
        }

        /// <summary>
        /// The SubscribedToEvents guard stops a second call from registering duplicate handlers.
        /// WeakEventManager keeps only a weak reference to this view model, so the event source
        /// does not keep it alive. App must already be set by SetApp.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.CompanySoilSamplePackage_EventArgs>.AddHandler(App.crNotificationSource, nameof(CropRecordsClientDB.CREventSource.CompanySoilSamplePackage_Event), On_CompanySoilSamplePackage_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.SoilTestSampleName_EventArgs>.AddHandler(App.crNotificationSource, nameof(CropRecordsClientDB.CREventSource.SoilTestSampleName_Event), On_SoilTestSampleName_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.FieldWorkOrderSoilTest_EventArgs>.AddHandler(App.crNotificationSource, nameof(CropRecordsClientDB.CREventSource.FieldWorkOrderSoilTest_Event), On_FieldWorkOrderSoilTest_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.FieldWorkOrder_EventArgs>.AddHandler(App.crNotificationSource, nameof(CropRecordsClientDB.CREventSource.FieldWorkOrder_Event), On_FieldWorkOrder_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.FieldOperation_EventArgs>.AddHandler(App.crNotificationSource, nameof(CropRecordsClientDB.CREventSource.FieldOperation_Event), On_FieldOperation_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.CompanyFarmSoilSamplingNote_EventArgs>.AddHandler(App.crNotificationSource, nameof(CropRecordsClientDB.CREventSource.CompanyFarmSoilSamplingNote_Event), On_CompanyFarmSoilSamplingNote_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Removes exactly the six handlers that SubscribeEvents added, and only while
        /// SubscribedToEvents is set.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.CompanySoilSamplePackage_EventArgs>.RemoveHandler(App.crNotificationSource, nameof(CropRecordsClientDB.CREventSource.CompanySoilSamplePackage_Event), On_CompanySoilSamplePackage_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.SoilTestSampleName_EventArgs>.RemoveHandler(App.crNotificationSource, nameof(CropRecordsClientDB.CREventSource.SoilTestSampleName_Event), On_SoilTestSampleName_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.FieldWorkOrderSoilTest_EventArgs>.RemoveHandler(App.crNotificationSource, nameof(CropRecordsClientDB.CREventSource.FieldWorkOrderSoilTest_Event), On_FieldWorkOrderSoilTest_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.FieldWorkOrder_EventArgs>.RemoveHandler(App.crNotificationSource, nameof(CropRecordsClientDB.CREventSource.FieldWorkOrder_Event), On_FieldWorkOrder_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.FieldOperation_EventArgs>.RemoveHandler(App.crNotificationSource, nameof(CropRecordsClientDB.CREventSource.FieldOperation_Event), On_FieldOperation_Event);
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.CompanyFarmSoilSamplingNote_EventArgs>.RemoveHandler(App.crNotificationSource, nameof(CropRecordsClientDB.CREventSource.CompanyFarmSoilSamplingNote_Event), On_CompanyFarmSoilSamplingNote_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Applies package changes for this company only. A Create adds an entry. An Update renames
        /// every entry with the matching ID. A Destroy removes every matching entry. The list is
        /// sorted afterwards in every case. ToList takes a snapshot, so entries can be removed from
        /// StandardPackages while the matches are enumerated.
        /// </summary>
        public void On_CompanySoilSamplePackage_Event(object? source, CropRecordsClientDB.CompanySoilSamplePackage_EventArgs args)
        {
            if (args.CompanyID == _company.CompanyID)
            {
                if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Create)
                {
                    StandardPackages.Add(new UnLinkedComboBoxTextAndIDViewModel(args.SoilSamplePackageName, args.CompanySoilSamplePackageID));
                }
                else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update)
                {
                    foreach (UnLinkedComboBoxTextAndIDViewModel vm in StandardPackages.Where(t => t.ID == args.CompanySoilSamplePackageID).ToList())
                    {
                        vm.Text = args.SoilSamplePackageName;
                    }
                }
                else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Destroy)
                {
                    foreach (UnLinkedComboBoxTextAndIDViewModel vm in StandardPackages.Where(t => t.ID == args.CompanySoilSamplePackageID).ToList())
                    {
                        StandardPackages.Remove(vm);
                    }
                }
                BindingListHelper.Sort(StandardPackages);
            }
        }

        /// <summary>
        /// Unlike the handlers below, this one has no SourceScreen check, so matching rows refresh
        /// even after changes made on this screen.
        /// </summary>
        public void On_SoilTestSampleName_Event(object? source, CropRecordsClientDB.SoilTestSampleName_EventArgs args)
        {
            foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
            {
                if (args.FieldID == rowvm.FieldID)
                {
                    rowvm.Refresh();
                }
            }
        }

        /// <summary>
        /// Refreshes only the rows for the affected field, and only when the change came from
        /// another screen. The row that made the change already shows it.
        /// </summary>
        public void On_FieldWorkOrderSoilTest_Event(object? source, CropRecordsClientDB.FieldWorkOrderSoilTest_EventArgs args)
        {
            if (args.SourceScreen != SourceScreen)
            {
                foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
                {
                    if (args.FieldID == rowvm.FieldID)
                    {
                        rowvm.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same field-matching and source filter as the soil test handler above, applied
        /// to work order events.
        /// </summary>
        public void On_FieldWorkOrder_Event(object? source, CropRecordsClientDB.FieldWorkOrder_EventArgs args)
        {
            if (args.SourceScreen != SourceScreen)
            {
                foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
                {
                    if (args.FieldID == rowvm.FieldID)
                    {
                        rowvm.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same field-matching and source filter, applied to field operation events.
        /// </summary>
        public void On_FieldOperation_Event(object? source, CropRecordsClientDB.FieldOperation_EventArgs args)
        {
            if (args.SourceScreen != SourceScreen)
            {
                foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
                {
                    if (args.FieldID == rowvm.FieldID)
                    {
                        rowvm.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Reloads both notes only when another screen changed data for this exact company and
        /// farm. GetNotes writes the backing fields, so the reload does not trigger a save.
        /// </summary>
        public void On_CompanyFarmSoilSamplingNote_Event(object? source, CropRecordsClientDB.CompanyFarmSoilSamplingNote_EventArgs args)
        {
            if (args.SourceScreen != SourceScreen && args.CompanyID == _company.CompanyID && args.FarmID == _farm.FarmID)
            {
                GetNotes();
            }
        }

        private ICommand? _sampleAllCommand;
        public ICommand SampleAllCommand => _sampleAllCommand ?? (_sampleAllCommand = new DelegateCommand(SampleAllAction));
        /// <summary>
        /// Marks every unsampled row for sampling. Each row's flag is checked first, so only rows
        /// whose value changes are written.
        /// </summary>
        private void SampleAllAction()
        {
            foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
            {
                if (rowvm.Sampled == false && rowvm.SampleThisField == false)
                {
                    rowvm.SampleThisField = true;
                }
            }
        }

        private ICommand? _sampleNoneCommand;
        public ICommand SampleNoneCommand => _sampleNoneCommand ?? (_sampleNoneCommand = new DelegateCommand(SampleNoneAction));
        /// <summary>
        /// Unmarks unsampled rows. It also clears ReadyToSample on them, so a row cannot stay ready
        /// to sample without being marked for sampling. Rows already sampled are left unchanged.
        /// </summary>
        private void SampleNoneAction()
        {
            foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
            {
                if (rowvm.Sampled == false && rowvm.SampleThisField == true)
                {
                    rowvm.SampleThisField = false;
                    if (rowvm.ReadyToSample == true)
                    {
                        rowvm.ReadyToSample = false;
                    }
                }
            }
        }

        private ICommand? _sampleNewFieldsCommand;
        public ICommand SampleNewFieldsCommand => _sampleNewFieldsCommand ?? (_sampleNewFieldsCommand = new DelegateCommand(SampleNewFieldsAction));
        private void SampleNewFieldsAction()
        {
            foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
            {

            }
        }

        private ICommand? _sampleFieldsMissedInPreviousSeasonCommand;
        public ICommand SampleFieldsMissedInPreviousSeasonCommand => _sampleFieldsMissedInPreviousSeasonCommand ?? (_sampleFieldsMissedInPreviousSeasonCommand = new DelegateCommand(SampleFieldsMissedInPreviousSeasonAction));
        /// <summary>
        /// Marks for sampling only the unsampled rows whose ProbablyNeedsSampled flag is set and
        /// that are not yet marked.
        /// </summary>
        private void SampleFieldsMissedInPreviousSeasonAction()
        {
            foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
            {
                if (rowvm.Sampled == false && rowvm.ProbablyNeedsSampled == true && rowvm.SampleThisField == false)
                {
                    rowvm.SampleThisField = true;
                }
            }
        }

        private ICommand? _allReadyToMapCommand;
        public ICommand AllReadyToMapCommand => _allReadyToMapCommand ?? (_allReadyToMapCommand = new DelegateCommand(AllReadyToMapAction));
        /// <summary>
        /// Sets ReadyToMap only on rows that are marked for mapping and not yet mapped. These are
        /// the same rows that TotalRemainingToMap counts, so TotalReadyToMap can rise to equal it.
        /// </summary>
        private void AllReadyToMapAction()
        {
            foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
            {
                if (rowvm.MapThisField == true && rowvm.ReadyToMap == false && rowvm.Mapped == false)
                {
                    rowvm.ReadyToMap = true;
                }
            }
        }

        private ICommand? _noneReadyToMapCommand;
        public ICommand NoneReadyToMapCommand => _noneReadyToMapCommand ?? (_noneReadyToMapCommand = new DelegateCommand(NoneReadyToMapAction));
        /// <summary>
        /// Clears ReadyToMap on marked, unmapped rows. Mapped rows keep their flag, and
        /// TotalReadyToMap does not count them anyway.
        /// </summary>
        private void NoneReadyToMapAction()
        {
            foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
            {
                if (rowvm.MapThisField == true && rowvm.ReadyToMap == true && rowvm.Mapped == false)
                {
                    rowvm.ReadyToMap = false;
                }
            }
        }




        private ICommand? _allReadyToSampleCommand;
        public ICommand AllReadyToSampleCommand => _allReadyToSampleCommand ?? (_allReadyToSampleCommand = new DelegateCommand(AllReadyToSampleAction));
        /// <summary>
        /// The sampling counterpart of AllReadyToMapAction. It sets ReadyToSample on rows that are
        /// marked for sampling but not yet sampled.
        /// </summary>
        private void AllReadyToSampleAction()
        {
            foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
            {
                if (rowvm.SampleThisField == true && rowvm.ReadyToSample == false && rowvm.Sampled == false)
                {
                    rowvm.ReadyToSample = true;
                }
            }
        }

        private ICommand? _noneReadyToSampleCommand;
        public ICommand NoneReadyToSampleCommand => _noneReadyToSampleCommand ?? (_noneReadyToSampleCommand = new DelegateCommand(NoneReadyToSampleAction));
        /// <summary>
        /// Clears ReadyToSample on rows that are marked for sampling and not yet sampled.
        /// </summary>
        private void NoneReadyToSampleAction()
        {
            foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
            {
                if (rowvm.SampleThisField == true && rowvm.ReadyToSample == true && rowvm.Sampled == false)
                {
                    rowvm.ReadyToSample = false;
                }
            }
        }

        private ICommand? _clearAllPackagesCommand;
        public ICommand ClearAllPackagesCommand => _clearAllPackagesCommand ?? (_clearAllPackagesCommand = new DelegateCommand(ClearAllPackagesAction));
        /// <summary>
        /// Blanks the package only on rows marked for sampling. Rows not marked for sampling keep
        /// whatever package they hold.
        /// </summary>
        private void ClearAllPackagesAction()
        {
            foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
            {
                if (rowvm.SampleThisField == true && rowvm.Package != "")
                {
                    rowvm.Package = "";
                }
            }
        }

        private ICommand? _editStandardPackagesCommand;
        public ICommand EditStandardPackagesCommand => _editStandardPackagesCommand ?? (_editStandardPackagesCommand = new DelegateCommand(EditStandardPackagesAction));
        private ICommand? _mapAllCommand;
        public ICommand MapAllCommand => _mapAllCommand ?? (_mapAllCommand = new DelegateCommand(MapAllAction));
        /// <summary>
        /// Marks every unmapped row for mapping. Already-mapped rows are skipped, so they never
        /// become counted as remaining.
        /// </summary>
        private void MapAllAction()
        {
            foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
            {
                if (rowvm.Mapped == false && rowvm.MapThisField == false)
                {
                    rowvm.MapThisField = true;
                }
            }
        }

        private ICommand? _mapNoneCommand;
        public ICommand MapNoneCommand => _mapNoneCommand ?? (_mapNoneCommand = new DelegateCommand(MapNoneAction));
        /// <summary>
        /// Unmarks unmapped rows and also clears ReadyToMap on them. This keeps ReadyToMap from
        /// staying set on a row that is no longer marked for mapping.
        /// </summary>
        private void MapNoneAction()
        {
            foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
            {
                if (rowvm.Mapped == false && rowvm.MapThisField == true)
                {
                    rowvm.MapThisField = false;
                    if (rowvm.ReadyToMap == true)
                    {
                        rowvm.ReadyToMap = false;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the packages editor for _company. Edits made there come back to this screen
        /// through On_CompanySoilSamplePackage_Event.
        /// </summary>
        private void EditStandardPackagesAction()
        {
            _companySoilSamplePackagesViewTabNavigator.DisplayCompanySoilSamplePackagesView(TabbedView, _company);
        }

        private ICommand? _farmResponsibilitiesCommand;
        public ICommand FarmResponsibilitiesCommand => _farmResponsibilitiesCommand ?? (_farmResponsibilitiesCommand = new DelegateCommand(FarmResponsibilitiesAction));

        private void FarmResponsibilitiesAction()
        {
            _companyFarmResponsibilitiesViewTabNavigator.DisplayCompanyFarmResponsibilitiesView(TabbedView, _company);
        }

        /// <summary>
        /// A new command is built on each read. The lambda reads Season when it runs, so the
        /// statistics tab opens for whichever season is current at the click.
        /// </summary>
        public ICommand MappingStatisticsCommand => new DelegateCommand(() => { _mappingStatsViewTabNavigator.DisplayCompanyMappingStatsView(TabbedView, _company, Season); });

        private ICommand? _addAnotherTabCommand;
        public ICommand AddAnotherTabCommand => _addAnotherTabCommand ?? (_addAnotherTabCommand = new DelegateCommand(AddAnotherTabAction));
        /// <summary>
        /// Opens a second, independent mapping tab for the same company, grower and farm. It gets
        /// its own instance and its own SourceScreen.
        /// </summary>
        private void AddAnotherTabAction()
        {
            _mappingLogisticsViewTabNavigator.DisplayMappingLogisticsView(TabbedView, _company, _grower, _farm);
        }

        private ICommand? _selectAllCommand;
        public ICommand SelectAllCommand => _selectAllCommand ?? (_selectAllCommand = new DelegateCommand(SelectAllAction));

        /// <summary>
        /// Selection only marks which rows ApplyPackageToSelectedAction will change; it has no
        /// other effect here.
        /// </summary>
        private void SelectAllAction()
        {
            foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
            {
                if (rowvm.IsSelected == false)
                {
                    rowvm.IsSelected = true;
                }
            }
        }

        private ICommand? _selectNoneCommand;
        public ICommand SelectNoneCommand => _selectNoneCommand ?? (_selectNoneCommand = new DelegateCommand(SelectNoneAction));
        private void SelectNoneAction()
        {
            foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
            {
                if (rowvm.IsSelected)
                {
                    rowvm.IsSelected = false;
                }
            }
        }

        private ICommand? _setSelectedPackagesCommand;
        public ICommand SetSelectedPackagesCommand => _setSelectedPackagesCommand ?? (_setSelectedPackagesCommand = new DelegateCommand(SetSelectedPackagesAction));
        /// <summary>
        /// Only shows the popup. The package is applied later by ApplyPackageToSelectedCommand or
        /// discarded by CancelPackageToSelectedCommand.
        /// </summary>
        private void SetSelectedPackagesAction()
        {
            ShowSetPackagesPopupVisible = true;
        }

        private bool _showSetPackagesPopupVisible = false;
        public bool ShowSetPackagesPopupVisible
        {
            get => _showSetPackagesPopupVisible;
            set
            {
                _showSetPackagesPopupVisible = value;
                RaisePropertyChanged("ShowSetPackagesPopupVisible");
            }
        }

        private RelayCommand<ViewModelBaseWPF>? _choosePackageCommand;
        public RelayCommand<ViewModelBaseWPF> ChoosePackageCommand => _choosePackageCommand ?? (_choosePackageCommand = new RelayCommand<ViewModelBaseWPF>(ChoosePackageAction));
        /// <summary>
        /// Stores the package's display text, not its ID, and that text is what rows receive. A
        /// null selection, or a selection that is not a combo entry, leaves Package unchanged.
        /// </summary>
        private async Task ChoosePackageAction(ViewModelBaseWPF? vm)
        {
            if (vm == null) return;
            if (vm is not UnLinkedComboBoxTextAndIDViewModel p) return;
            Package = p.Text;
        }

        public string Package
        {
            get => _package;
            set
            {
                _package = value;
                OnPropertyChanged("Package");
            }
        }
        private string _package = "";


        private ICommand? _applyPackageToSelectedCommand;
        public ICommand ApplyPackageToSelectedCommand => _applyPackageToSelectedCommand ?? (_applyPackageToSelectedCommand = new DelegateCommand(ApplyPackageToSelectedAction));
        /// <summary>
        /// Writes Package to each selected row that is marked for sampling, skipping rows that
        /// already hold it. Selected rows not marked for sampling are ignored. The popup closes
        /// afterwards, including when no row qualified.
        /// </summary>
        private void ApplyPackageToSelectedAction()
        {
            foreach (MappingLogistics_View_Row_ViewModel rowvm in Fields)
            {
                if (rowvm.IsSelected == true)
                {
                    if (rowvm.SampleThisField == true)
                    {
                        if (rowvm.Package != Package)
                        {
                            rowvm.Package = Package;
                        }
                    }
                }
            }
            ShowSetPackagesPopupVisible = false;
        }

        private ICommand? _cancelPackageToSelectedCommand;
        public ICommand CancelPackageToSelectedCommand => _cancelPackageToSelectedCommand ?? (_cancelPackageToSelectedCommand = new DelegateCommand(CancelPackageToSelectedAction));
        /// <summary>
        /// Closes the popup without touching any row. Package keeps its chosen text for the next
        /// time the popup opens.
        /// </summary>
        private void CancelPackageToSelectedAction()
        {
            ShowSetPackagesPopupVisible = false;
        }

        /// <summary>
        /// Empties every list before the base disposal. Turning off RaiseListChangedEvents on
        /// Seasons and LorbeBexes stops bound controls from being notified as those lists are
        /// emptied.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Fields);

            Seasons.RaiseListChangedEvents = false;
            ViewModelBase_Manager.ClearBindingList(Seasons);
            ViewModelBase_Manager.ClearBindingList(Farms);
            ViewModelBase_Manager.ClearBindingList(StandardPackages);

            LorbeBexes.RaiseListChangedEvents = false;
            ViewModelBase_Manager.ClearBindingList(LorbeBexes);
            base.Dispose();
        }

        /// <summary>
        /// Each row received TabbedView only when GetFields created it, so a new tabbed view has to
        /// be pushed to the existing rows here.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (MappingLogistics_View_Row_ViewModel rvm in Fields)
            {
                rvm.TabbedView = TabbedView;
            }
        }
    }
}
