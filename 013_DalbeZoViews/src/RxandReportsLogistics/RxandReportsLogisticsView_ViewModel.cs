/*
 * Drives the Rx and reports logistics screen for one company and farm. It loads the season
 * choices, the user's farm list, a farm-wide note and a per-season note, the season's Rx
 * operations, and one row per field. SetApp binds the company, grower and farm and reloads
 * everything; choosing another farm or changing Season repeats those loads. Note edits are saved
 * as soon as the property is set. Handlers on the app's notification source refresh rows, notes
 * and operations when data changes elsewhere, and the commands open related tabs, select rows or
 * add a blank operation.
 */
using CropRecordsClientDB;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace DalbeZo.Views.RxandReportsLogistics
{
    [SRDITransient]
    public class RxandReportsLogisticsView_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(RxandReportsLogisticsView);
        }

        /// <summary>
        /// Shown company name: the grower's name when a grower was given to SetApp, otherwise the
        /// user's company name.
        /// </summary>
        private string _companyName = "";
        /// <summary>
        /// Always the name of the company passed to SetApp, whether or not a grower was given.
        /// </summary>
        private string _userCompanyName = "";
        public string CompanyName { get { return _companyName; } }

        public string UserCompanyName { get { return _userCompanyName; } }

        private string _farmName = "";
        public string FarmName
        {
            get
            { return _farmName; }
            set
            { _farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        private string _displayName = "";

        public string DisplayName
        {
            get
            { return _displayName; }
            set
            {
                _displayName = value;
                RaisePropertyChanged("DisplayName");
            }
        }
        private string _season = "";

        /// <summary>
        /// Set this only after SetApp, because the reloads below read the company and farm, and
        /// GetFields reads the farm's fields.
        /// </summary>
        public string Season
        {
            get
            { return _season; }
            set
            {
                _season = value;
                RaisePropertyChanged("Season");
                // Notes, operations and fields reload in this order. GetFields hands
                // SeasonOperations to each row, so the operations must be loaded first.
                GetNotes(true);
                this.GetOperations();
                GetFields();
                try
                {
                    // Takes the second space-separated word as the crop year; for example, a
                    // season "Season X" gives "X".
                    string[] vals = _season.Split(' ');
                    this.CropYear = vals[1];
                }
                catch
                { }
            }
        }
        private string _cropYear = "";

        public string CropYear
        {
            get
            { return _cropYear; }
            set
            {
                _cropYear = value;
                RaisePropertyChanged("CropYear");
            }
        }

        /// <summary>
        /// Operations for the current company, farm and season. The same list instance is passed to
        /// each field row in GetFields.
        /// </summary>
        public BindingList<RxandReportsLogisticsView_Operation_ViewModel> SeasonOperations
        { get; set; } = [];

        /// <summary>
        /// One row per field of the current farm, rebuilt by GetFields.
        /// </summary>
        public BindingList<RxandReportsLogisticsView_Row_ViewModel> Fields { get; set; } = [];

        public BindingList<string> Seasons { get; set; } = [];

        /// <summary>
        /// Farm picker items from GetFarms, each labelled with the owning company and farm name and
        /// keyed by farm ID.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> Farms { get; set; } = [];

        public BindingList<UnLinkedComboBoxTextAndIDViewModel> StandardPackages { get; set; } = [];

        private int _totalNumberSoilTested = 0;
        public int TotalNumberSoilTested
        {
            get
            {
                return _totalNumberSoilTested;
            }
            set
            {
                _totalNumberSoilTested = value;
                RaisePropertyChanged("TotalNumberSoilTested");
            }
        }

        private int _totalRemainingToSoilTest = 0;
        public int TotalRemainingToSoilTest
        {
            get
            {
                return _totalRemainingToSoilTest;
            }
            set
            {
                _totalRemainingToSoilTest = value;
                RaisePropertyChanged("TotalRemainingToSoilTest");
            }
        }

        private int _totalReadyToSoilTest = 0;
        public int TotalReadyToSoilTest
        {
            get
            {
                return _totalReadyToSoilTest;
            }
            set
            {
                _totalReadyToSoilTest = value;
                RaisePropertyChanged("TotalReadyToSoilTest");
            }
        }

        private string _farmRxNote = "";
        /// <summary>
        /// Setting the farm-wide note saves it at once. GetNotes therefore writes the backing field
        /// instead, so that loading never saves.
        /// </summary>
        public string FarmRxNote
        {
            get
            {
                return _farmRxNote;
            }
            set
            {
                _farmRxNote = value;
                RaisePropertyChanged("FarmRxNote");

                // The empty season string selects the farm-wide note record rather than a
                // per-season one.
                CompanyFarmRxandReportsNote companyFarmRxandReportsNote = CompanyFarmRxandReportsNote_Manager.GetCompanyFarmRxandReportsNotes(_company, _farm, "");

                if (companyFarmRxandReportsNote != null)
                {
                    // Identical text skips the save, for example when a binding sends back the
                    // value it just read.
                    if (companyFarmRxandReportsNote.Note != _farmRxNote)
                    {
                        companyFarmRxandReportsNote.Note = _farmRxNote;
                        companyFarmRxandReportsNote.Save(this.SourceScreen);
                    }
                }
                else
                {
                    // No record exists yet for this company and farm, so one is created with an
                    // empty Season to mark it as farm-wide.
                    companyFarmRxandReportsNote = new CompanyFarmRxandReportsNote(_company.DBInfo);
                    companyFarmRxandReportsNote.CompanyID = _company.CompanyID;
                    companyFarmRxandReportsNote.FarmID = _farm.FarmID;
                    companyFarmRxandReportsNote.Season = "";
                    companyFarmRxandReportsNote.Note = _farmRxNote;
                    companyFarmRxandReportsNote.Save(this.SourceScreen);
                }
            }
        }

        private string _farmRxNoteForSeason = "";

        public string FarmRxNoteForSeason
        {
            get
            {
                return _farmRxNoteForSeason;
            }
            set
            {
                _farmRxNoteForSeason = value;
                RaisePropertyChanged("FarmRxNoteForSeason");

                // Same save rule as FarmRxNote, but keyed by the current season, so after Season
                // changes, edits go to a different record.
                CompanyFarmRxandReportsNote companyFarmRxandReportsNote = CompanyFarmRxandReportsNote_Manager.GetCompanyFarmRxandReportsNotes(_company, _farm, _season);

                if (companyFarmRxandReportsNote != null)
                {
                    if (companyFarmRxandReportsNote.Note != _farmRxNoteForSeason)
                    {
                        companyFarmRxandReportsNote.Note = _farmRxNoteForSeason;
                        companyFarmRxandReportsNote.Save(this.SourceScreen);
                    }
                }
                else
                {
                    companyFarmRxandReportsNote = new CompanyFarmRxandReportsNote(_company.DBInfo);
                    companyFarmRxandReportsNote.CompanyID = _company.CompanyID;
                    companyFarmRxandReportsNote.FarmID = _farm.FarmID;
                    companyFarmRxandReportsNote.Season = _season;
                    companyFarmRxandReportsNote.Note = _farmRxNoteForSeason;
                    companyFarmRxandReportsNote.Save(this.SourceScreen);
                }
            }
        }

        /// <summary>
        /// Tab navigators from the constructor, used only by the command getters below to open
        /// related tabs.
        /// </summary>
        private readonly CompanyFarmResponsibilitiesView_TabNavigator _companyFarmResponsibilitiesViewTabNavigator = null;
        private readonly CompanyLogisticsRxReport_TabNavigator _companyLogisticsRxReportTabNavigator = null;
        private readonly RxandReportsLogisticsView_TabNavigator _rxandReportsLogisticsViewTabNavigator = null;

        /// <summary>
        /// Used by GetFields to create each field row, so the rows get their own dependencies
        /// injected.
        /// </summary>
        private readonly IServiceProvider _serviceProvider = null;

        /// <summary>
        /// These stay null until SetApp runs. The loaders, handlers and commands dereference
        /// _company and _farm, so SetApp must come before any of them is used.
        /// </summary>
        private Company _company;
        private Company _grower;
        private Farm_Desktop _farm;
        private ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Only dependencies arrive here; the company and farm are not known yet, so only the
        /// seasons load and SetApp has to follow.
        /// </summary>
        public RxandReportsLogisticsView_ViewModel(ClientDeviceUser clientDeviceUser, CompanyFarmResponsibilitiesView_TabNavigator companyFarmResponsibilitiesViewTabNavigator, CompanyLogisticsRxReport_TabNavigator companyLogisticsRxReportTabNavigator, RxandReportsLogisticsView_TabNavigator rxandReportsLogisticsViewTabNavigator, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
            _companyFarmResponsibilitiesViewTabNavigator = companyFarmResponsibilitiesViewTabNavigator;
            _companyLogisticsRxReportTabNavigator = companyLogisticsRxReportTabNavigator;
            _rxandReportsLogisticsViewTabNavigator = rxandReportsLogisticsViewTabNavigator;
            // Tags this screen's saves, so its handlers skip only its own changes.
            SourceScreen = Guid.NewGuid();

            this.GetSeasons();
        }

        private void Fields_ListChanged(object? sender, ListChangedEventArgs e)
        {
        }

        /// <summary>
        /// Fills Seasons and writes _season and _cropYear by reference instead of through the
        /// properties. This keeps the Season setter from reloading notes, operations and fields
        /// before SetApp has supplied a farm.
        /// </summary>
        private void GetSeasons()
        {
            ViewModelHelpers.SetSeasonData(this.Seasons, ref _season, ref _cropYear);
            RaisePropertyChanged("Season");
            RaisePropertyChanged("CropYear");
        }

        /// <summary>
        /// Rebuilds the picker from the user's farms. The label is the owning company, " - ", then
        /// the farm name, so company C and farm F give "C - F".
        /// </summary>
        private void GetFarms()
        {
            ViewModelBase_Manager.ClearBindingList(Farms);

            foreach (Farm_Desktop f in ClientDeviceUserManager.Farms(_clientDeviceUser, true, false, true))
            {
                UnLinkedComboBoxTextAndIDViewModel unLinkedComboBoxTextAndIDViewModel = new(f.OwnedByCompany.CompanyName + " - " + f.FarmName, f.FarmID);
                this.Farms.Add(unLinkedComboBoxTextAndIDViewModel);
            }
        }


        /// <summary>
        /// Loads both notes into their backing fields instead of through the setters, because the
        /// setters save. A missing record shows as an empty string.
        /// </summary>
        private void GetNotes(bool updateFilter)
        {
            CompanyFarmRxandReportsNote RxandReportsNote = CompanyFarmRxandReportsNote_Manager.GetCompanyFarmRxandReportsNotes(_company, _farm, "");
            if (RxandReportsNote != null)
            {
                _farmRxNote = RxandReportsNote.Note!;
            }
            else
            {
                _farmRxNote = "";
            }
            RaisePropertyChanged("FarmRxNote");

            // The second lookup uses the current season, so this note follows whatever Season is
            // selected.
            CompanyFarmRxandReportsNote RxandReportsNoteForSeason = CompanyFarmRxandReportsNote_Manager.GetCompanyFarmRxandReportsNotes(_company, _farm, _season);
            if (RxandReportsNoteForSeason != null)
            {
                _farmRxNoteForSeason = RxandReportsNoteForSeason.Note!;
            }
            else
            {
                _farmRxNoteForSeason = "";
            }
            RaisePropertyChanged("FarmRxNoteForSeason");
        }

        /// <summary>
        /// The list handler is detached while clearing and refilling and then reattached, so it
        /// sees none of the rebuild's changes.
        /// </summary>
        private void GetFields()
        {
            Fields.ListChanged -= Fields_ListChanged;
            ViewModelBase_Manager.ClearBindingList(Fields);

            foreach (Field f in _farm.Fields())
            {
                // Each row receives this screen's SourceScreen and TabbedView before SetField. The
                // handlers below then treat the rows' tagged changes as this screen's own.
                RxandReportsLogisticsView_Row_ViewModel row = _serviceProvider.GetRequiredService<RxandReportsLogisticsView_Row_ViewModel>();
                row.SourceScreen = SourceScreen;
                row.TabbedView = TabbedView;
                
                // SeasonOperations must already be loaded for the current season when this runs;
                // SetApp and the Season setter both load it first.
                row.SetField(App, _clientDeviceUser, _company, _grower, _farm, f, _season, SeasonOperations);
                Fields.Add(row);
            }

            Fields.ListChanged += Fields_ListChanged;
        }

        /// <summary>
        /// Can run again to switch farm, as ChooseFarmAction does. Each call resets the names and
        /// header and reloads farms, notes, operations and fields for the new farm, keeping the
        /// current season.
        /// </summary>
        public void SetApp(CropRecordsApp app, Company company, Company grower, Farm_Desktop farm)
        {
            App = app;
            _company = company;
            _grower = grower;
            _farm = farm;
            
            // When a grower is given, the grower's name is shown as CompanyName; UserCompanyName
            // keeps the user's company either way.
            if(grower != null) 
            {
                _companyName = grower.CompanyName;
            }
            else 
            {
                _companyName = company.CompanyName;
            }
            _userCompanyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");
            RaisePropertyChanged("UserCompanyName");
            FarmName = farm.FarmName;
            DisplayName = farm.OwnedByCompany.CompanyName + " - " + farm.FarmName;

            // For a farm named F, the header reads "Rx and Reports-F".
            HeaderText = String.Format("Rx and Reports-{0}", farm.FarmName);
            this.GetFarms();
            // Operations are loaded before fields because each field row receives
            // SeasonOperations.
            this.GetNotes(true);
            this.GetOperations();
            this.GetFields();
        }

        private void GetOperations()
        {
            ViewModelBase_Manager.ClearBindingList(this.SeasonOperations);

            // Only operations for this company, farm and current season are loaded; each becomes a
            // row through AddCompanyRxOperationRow.
            List<CompanyFarmRxOperation> rows = CompanyFarmRxOperation_Manager.GetCompanyFarmRxOperations(_company, _farm, _season);
            foreach (CompanyFarmRxOperation f in rows)
            {
                AddCompanyRxOperationRow(f);
            }
        }

        private RelayCommand<ViewModelBaseWPF>? chooseFarmCommand;

        /// <summary>
        /// The command is built on the first get and cached, so every later get returns the same
        /// instance.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> ChooseFarmCommand
        {
            get
            {
                return chooseFarmCommand
                    ??= new RelayCommand<ViewModelBaseWPF>(ChooseFarmAction);
            }
        }

        /// <summary>
        /// Nothing happens for a null item, an item of another type, or the farm already shown.
        /// Otherwise the chosen farm is loaded by ID from the current farm's database and SetApp
        /// runs again with the same company and grower.
        /// </summary>
        private async Task ChooseFarmAction(ViewModelBaseWPF farmvm)
        {
            if (farmvm != null)
            {
                if (farmvm is UnLinkedComboBoxTextAndIDViewModel)
                {
                    UnLinkedComboBoxTextAndIDViewModel temp = (UnLinkedComboBoxTextAndIDViewModel)farmvm;

                    if (_farm.FarmID != temp.ID)
                    {
                        Farm_Desktop farm = new Farm_Desktop(_farm.DBInfo, temp.ID);
                        SetApp(App, _company, _grower, farm);
                    }
                }
            }
        }

        /// <summary>
        /// The SubscribedToEvents check stops a repeated call from registering the four handlers
        /// twice. WeakEventManager holds them weakly, so the notification source does not keep this
        /// view model alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FieldWorkOrder_EventArgs>.AddHandler(App.crNotificationSource, "FieldWorkOrder_Event", On_FieldWorkOrder_Event);
                WeakEventManager<CREventSource, FieldOperation_EventArgs>.AddHandler(App.crNotificationSource, "FieldOperation_Event", On_FieldOperation_Event);
                WeakEventManager<CREventSource, CompanyFarmRxandReportsNote_EventArgs>.AddHandler(App.crNotificationSource, "CompanyFarmRxandReportsNote_Event", On_CompanyFarmRxandReportsNote_Event);
                WeakEventManager<CREventSource, CompanyFarmRxOperation_EventArgs>.AddHandler(App.crNotificationSource, "CompanyFarmRxOperation_Event", On_CompanyFarmRxOperation_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Removes the same four handlers, but only while subscribed, mirroring SubscribeEvents.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FieldWorkOrder_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldWorkOrder_Event", On_FieldWorkOrder_Event);
                WeakEventManager<CREventSource, FieldOperation_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldOperation_Event", On_FieldOperation_Event);
                WeakEventManager<CREventSource, CompanyFarmRxandReportsNote_EventArgs>.RemoveHandler(App.crNotificationSource, "CompanyFarmRxandReportsNote_Event", On_CompanyFarmRxandReportsNote_Event);
                WeakEventManager<CREventSource, CompanyFarmRxOperation_EventArgs>.RemoveHandler(App.crNotificationSource, "CompanyFarmRxOperation_Event", On_CompanyFarmRxOperation_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Acts only on operations for the shown company, farm and season. Unlike the other
        /// handlers it does not compare SourceScreen. AddOperationCommand never adds a row itself,
        /// so a new operation reaches SeasonOperations only through the Create branch here.
        /// </summary>
        private void On_CompanyFarmRxOperation_Event(Object? sender, CompanyFarmRxOperation_EventArgs args)
        {
            if ((args.CompanyID == _company.CompanyID)
                && (args.FarmID == _farm.FarmID)
                && (args.Season == _season))
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    // The event carries only the ID, so the record is loaded from the farm's
                    // database before its row is built.
                    CompanyFarmRxOperation row = new CompanyFarmRxOperation(_farm.DBInfo, args.CompanyFarmRxOperationID);
                    AddCompanyRxOperationRow(row);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    // Removes the operation rows whose ID matches the destroyed record.
                    ViewModelBase_Manager.RemoveMatchingItems(this.SeasonOperations, args.CompanyFarmRxOperationID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    // On an update the record is reloaded by ID, and every field row receives the
                    // new version through UpdateOperation.
                    CompanyFarmRxOperation row = new CompanyFarmRxOperation(_farm.DBInfo, args.CompanyFarmRxOperationID);
                    //Update Operation name
                    foreach (RxandReportsLogisticsView_Row_ViewModel fieldrow in this.Fields)
                    {
                        fieldrow.UpdateOperation(row);
                    }
                }
            }
        }

        /// <summary>
        /// The operation row is created directly rather than from the service provider and is
        /// filled from the record before it is added.
        /// </summary>
        private void AddCompanyRxOperationRow(CompanyFarmRxOperation companyFarmRxOperation)
        {
            RxandReportsLogisticsView_Operation_ViewModel row = new RxandReportsLogisticsView_Operation_ViewModel();
            row.SetOperation(App, companyFarmRxOperation);

            this.SeasonOperations.Add(row);
        }

        /// <summary>
        /// Ignores changes tagged with this screen's SourceScreen. Otherwise it refreshes every
        /// field row whose FieldID matches the event's field.
        /// </summary>
        public void On_FieldWorkOrder_Event(Object Source, FieldWorkOrder_EventArgs args)
        {
            if (args.SourceScreen != this.SourceScreen)
            {
                foreach (RxandReportsLogisticsView_Row_ViewModel r in Fields)
                {
                    if (args.FieldID == r.FieldID)
                    {
                        r.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Same filter and refresh as the work order handler, triggered by field operation changes.
        /// </summary>
        public void On_FieldOperation_Event(Object Source, FieldOperation_EventArgs args)
        {
            if (args.SourceScreen != this.SourceScreen)
            {
                foreach (RxandReportsLogisticsView_Row_ViewModel r in Fields)
                {
                    if (args.FieldID == r.FieldID)
                    {
                        r.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Reloads both notes for any change to this company's and farm's notes made outside this
        /// screen. GetNotes writes only the backing fields, so this reload does not save again.
        /// </summary>
        public void On_CompanyFarmRxandReportsNote_Event(Object Source, CompanyFarmRxandReportsNote_EventArgs args)
        {
            if (args.SourceScreen != this.SourceScreen)
            {
                if (args.CompanyID == _company.CompanyID
                    && args.FarmID == _farm.FarmID)
                {
                    this.GetNotes(false);
                }
            }
        }

        /// <summary>
        /// A new command is built on every get, unlike ChooseFarmCommand. Its lambda reads the
        /// fields when it runs, so it uses whichever company is current at that moment.
        /// </summary>
        public System.Windows.Input.ICommand FarmResponsibilitiesCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    _companyFarmResponsibilitiesViewTabNavigator.DisplayCompanyFarmResponsibilitiesView(TabbedView, _company);
                });
            }
        }

        public System.Windows.Input.ICommand LogisticsRxReportCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Opens the logistics Rx report for the current company, farm and season.
                    _companyLogisticsRxReportTabNavigator.DisplayLogisticsRxReportView(TabbedView, _company, _farm, _season);
                });
            }
        }

        public System.Windows.Input.ICommand AddAnotherTabCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Opens another tab of this same screen for the current company, grower and
                    // farm.
                    _rxandReportsLogisticsViewTabNavigator.DisplayRxandReportsLogisticsView(TabbedView, _company, _grower, _farm);

                });
            }
        }

        public System.Windows.Input.ICommand SelectAllCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Only rows that are not yet selected are changed, so rows already selected
                    // see no setter call.
                    foreach(RxandReportsLogisticsView_Row_ViewModel row in this.Fields)
                    {
                        if(row.IsSelected == false)
                        {
                            row.IsSelected = true;
                        }
                    }
                });
            }
        }

        public System.Windows.Input.ICommand SelectNoneCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    foreach (RxandReportsLogisticsView_Row_ViewModel row in this.Fields)
                    {
                        // Only rows that are currently selected are cleared.
                        if (row.IsSelected == true)
                        {
                            row.IsSelected = false;
                        }
                    }
                });
            }
        }

        public ICommand AddOperationCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // The operation is saved only when both the company and the farm have an ID.
                    // It starts with an empty name and type, and no row is added here; see
                    // On_CompanyFarmRxOperation_Event.
                    if(_company.CompanyID != Guid.Empty && _farm.FarmID != Guid.Empty)
                    {
                        CompanyFarmRxOperation companyFarmRxOperation = new(_farm.DBInfo)
                        {
                            CompanyID = _company.CompanyID,
                            FarmID = _farm.FarmID,
                            Season = _season,
                            Operation = "",
                            OperationType = ""
                        };

                        companyFarmRxOperation.Save();
                    }
                });
            }
        }

        /// <summary>
        /// Clears all four lists before the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Fields);
            ViewModelBase_Manager.ClearBindingList(Farms);
            ViewModelBase_Manager.ClearBindingList(StandardPackages);
            ViewModelBase_Manager.ClearBindingList(SeasonOperations);
            base.Dispose();
        }

        /// <summary>
        /// Field rows received TabbedView when they were created in GetFields, so the current value
        /// is pushed to each of them again here.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach(RxandReportsLogisticsView_Row_ViewModel r in this.Fields)
            {
                r.TabbedView = TabbedView;
            }
        }
    }
}
