/*
 * Backs the farm fields screen: SetFarm loads one farm's non-deleted, stored field settings into
 * the bindable Fields list as row view models, then derives the totals, the sharing access and the
 * report button title. After that, notifications from App.crNotificationSource keep the list
 * current: field and field-setting events refresh, add or remove rows, and each of those handlers
 * ends in RecalculateTotals, which also sets the visibility flags the view binds to. Commands add,
 * edit, delete, print, share and map fields, mostly by handing off to App display methods or
 * injected services. Most members read _Farm, which only SetFarm assigns, so it has to be called
 * first.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsClientDB.Models;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using NLog.LayoutRenderers;
using OxyPlot;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.FarmView.FieldSharing;

namespace DalbeZo.Views.FarmView.Fields
{
    [SRDITransient]
    public class FarmFields_View_WPF_ViewModel : ViewModelBase
    {
        /// <summary>
        /// _fieldRepository saves new fields, _serverConnection is only used to check the server
        /// can be reached before adding one, and the report loader and launcher serve PrintCommand.
        /// </summary>
        private readonly IFieldRepository _fieldRepository;
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly MELLAREXServerConnection _serverConnection;
        private readonly FieldFileSyncDirectoryNameManager _fieldFileSyncDirectoryNameManager;
        private readonly FarmAcreageReportLoader _farmAcreageReportLoader;
        private readonly ReportsLauncher _reportsLauncher;
        private readonly IServiceProvider _serviceProvider;
        private readonly ILogger<FarmFields_View_WPF_ViewModel> _logger;
        private readonly FarmFieldsMap_View_TabNavigator _farmFieldsMapViewTabNavigator;

        public FarmFields_View_WPF_ViewModel(IFieldRepository fieldRepository,
            ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection,
            FieldFileSyncDirectoryNameManager fieldFileSyncDirectoryNameManager,
            FarmAcreageReportLoader farmAcreageReportLoader, ReportsLauncher reportsLauncher,
            IServiceProvider serviceProvider, ILogger<FarmFields_View_WPF_ViewModel> logger,
            FarmFieldsMap_View_TabNavigator farmFieldsMapViewTabNavigator
            )
        {
            _fieldRepository = fieldRepository;
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _fieldFileSyncDirectoryNameManager = fieldFileSyncDirectoryNameManager;
            _farmAcreageReportLoader = farmAcreageReportLoader;
            _reportsLauncher = reportsLauncher;
            _serviceProvider = serviceProvider;
            _logger = logger;
            _farmFieldsMapViewTabNavigator = farmFieldsMapViewTabNavigator;
            // Placeholder header until SetFarm replaces it with "Fields-" plus the farm name.
            this.HeaderText = "Farm Fields";
           
        }

        /// <summary>
        /// Returns the WPF view type paired with this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(FarmFields_View_WPF);
        }
        /// <summary>
        /// Set only by SetFarm; its AcresUnit is the target unit for the area totals and its FarmID
        /// filters field-setting events.
        /// </summary>
        private Farm_Desktop _Farm;
        private string _FarmName = "";
        public string FarmName { get { return this._FarmName; } set { this._FarmName = value; RaisePropertyChanged("FarmName"); } }
        /// <summary>
        /// Starts as lowercase "acres" until SetFarm sets it to "Hectares" or "Acres".
        /// </summary>
        private string _AreaUnit = "acres";
        public string AreaUnit { get { return this._AreaUnit; } set { this._AreaUnit = value; RaisePropertyChanged("AreaUnit"); } }
        private long _TotalFields = 0;
        public long TotalFields { get { return this._TotalFields; } set { this._TotalFields = value; RaisePropertyChanged("TotalFields"); } }
        /// <summary>
        /// TotalArea values are in the farm's unit, while the TotalAcres and TotalHectares values
        /// sum only the fields recorded in that unit.
        /// </summary>
        private double _TotalAreaNominal = 0;
        public double TotalAreaNominal { get { return this._TotalAreaNominal; } set { this._TotalAreaNominal = value; RaisePropertyChanged("TotalAreaNominal"); } }
        private double _TotalAreaGPS = 0;
        public double TotalAreaGPS { get { return this._TotalAreaGPS; } set { this._TotalAreaGPS = value; RaisePropertyChanged("TotalAreaGPS"); } }
        private double _TotalAcresNominal = 0;
        public double TotalAcresNominal { get { return this._TotalAcresNominal; } set { this._TotalAcresNominal = value; RaisePropertyChanged("TotalAcresNominal"); } }
        private double _TotalAcresGPS = 0;
        public double TotalAcresGPS { get { return this._TotalAcresGPS; } set { this._TotalAcresGPS = value; RaisePropertyChanged("TotalAcresGPS"); } }
        private double _TotalHectaresNominal = 0;
        public double TotalHectaresNominal { get { return this._TotalHectaresNominal; } set { this._TotalHectaresNominal = value; RaisePropertyChanged("TotalHectaresNominal"); } }
        private double _TotalHectaresGPS = 0;
        public double TotalHectaresGPS { get { return this._TotalHectaresGPS; } set { this._TotalHectaresGPS = value; RaisePropertyChanged("TotalHectaresGPS"); } }
        /// <summary>
        /// The map button is visible only when GlobalFlags.IsDebug() returns true at construction,
        /// unless the property is set later.
        /// </summary>
        private bool _ShowMapOfFieldsButton = GlobalFlags.IsDebug();
        public bool ShowMapOfFieldsButton { get { return this._ShowMapOfFieldsButton; } set { this._ShowMapOfFieldsButton = value; RaisePropertyChanged("ShowMapOfFieldsButton"); } }
        /// <summary>
        /// The Show flags are set by RecalculateTotals from whether each matching total is above
        /// zero.
        /// </summary>
        private bool _showTotalHectaresNominal = false;
        public bool ShowTotalHectaresNominal { get { return this._showTotalHectaresNominal; } set { this._showTotalHectaresNominal = value; RaisePropertyChanged("ShowTotalHectaresNominal"); } }
        private bool _showTotalHectaresGPS = false;
        public bool ShowTotalHectaresGPS { get { return this._showTotalHectaresGPS; } set { this._showTotalHectaresGPS = value; RaisePropertyChanged("ShowTotalHectaresGPS"); } }
        private bool _showTotalAcresNominal = false;
        public bool ShowTotalAcresNominal { get { return this._showTotalAcresNominal; } set { this._showTotalAcresNominal = value; RaisePropertyChanged("ShowTotalAcresNominal"); } }
        private bool _showTotalAcresGPS = false;
        /// <summary>
        /// Only this setter triggers updatePipeline, so changing any of the other three Show flags
        /// on its own leaves the separator flag as it was.
        /// </summary>
        public bool ShowTotalAcresGPS { get { return this._showTotalAcresGPS; } set { this._showTotalAcresGPS = value; RaisePropertyChanged("ShowTotalAcresGPS"); updatePipeline(); } }
        private string _farmAcreageReportButtonTitle = "Farm Acreage Report";
        public string FarmAcreageReportButtonTitle { get { return this._farmAcreageReportButtonTitle; } set { this._farmAcreageReportButtonTitle = value; RaisePropertyChanged("FarmAcreageReportButtonTitle"); } }

        /// <summary>
        /// Shows the separator only when at least one hectares total and at least one acres total
        /// are visible; for example, hectares nominal shown with acres GPS shown gives true, while
        /// hectares alone gives false.
        /// </summary>
        private void updatePipeline()
        {         
                if(ShowTotalHectaresNominal || ShowTotalHectaresGPS)
                {
                    if(ShowTotalAcresNominal || ShowTotalAcresGPS)
                    {
                        ShowPipeBecauseIHaveBothHectaresAndGPSFields = true;
                    }
                    else
                    {
                        ShowPipeBecauseIHaveBothHectaresAndGPSFields = false;
                    }
                }
                else
                {
                    ShowPipeBecauseIHaveBothHectaresAndGPSFields = false;
                } 
        }
        private bool _showPipeBecauseIHaveBothHectaresAndGPSFields = false;
        public bool ShowPipeBecauseIHaveBothHectaresAndGPSFields { get { return this._showPipeBecauseIHaveBothHectaresAndGPSFields; } set { this._showPipeBecauseIHaveBothHectaresAndGPSFields = value; RaisePropertyChanged("ShowPipeBecauseIHaveBothHectaresAndGPSFields"); } }
        /// <summary>
        /// Rows the grid shows; only these count toward the totals.
        /// </summary>
        public BindingList<FarmFields_View_WPF_Field_ViewModel> Fields { get; set; } = new BindingList<FarmFields_View_WPF_Field_ViewModel>();

        /// <summary>
        /// Rows for field settings whose field is not yet in the database; they stay out of the
        /// totals until a Field Create or Update event moves them into Fields.
        /// </summary>
        public List<FarmFields_View_WPF_Field_ViewModel> TemporaryFields { get; set; } = new List<FarmFields_View_WPF_Field_ViewModel>();

        /// <summary>
        /// The SubscribedToEvents check stops the handlers from being added a second time;
        /// WeakEventManager holds them weakly, so the notification source does not keep this view
        /// model alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Field_EventArgs>.AddHandler(App.crNotificationSource, "Field_Event", On_Field_Event);
                WeakEventManager<CREventSource, FarmFieldSetting_EventArgs>.AddHandler(App.crNotificationSource, "FarmFieldSetting_Event", On_FarmFieldSetting_Event);
                WeakEventManager<CREventSource, FieldRegion_EventArgs>.AddHandler(App.crNotificationSource, "FieldRegion_Event", On_FieldRegion_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Removes the same three handlers, only while SubscribedToEvents is true.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Field_EventArgs>.RemoveHandler(App.crNotificationSource, "Field_Event", On_Field_Event);
                WeakEventManager<CREventSource, FarmFieldSetting_EventArgs>.RemoveHandler(App.crNotificationSource, "FarmFieldSetting_Event", On_FarmFieldSetting_Event);
                WeakEventManager<CREventSource, FieldRegion_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldRegion_Event", On_FieldRegion_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Matches rows by FieldID in both lists. Create and Update refresh the matching grid rows,
        /// and Destroy queues them for removal after the loop. A matching temporary row is
        /// refreshed and promoted into Fields on Create or Update, while Destroy leaves temporary
        /// rows alone. Totals are recomputed on every event, even when nothing matched.
        /// </summary>
        public void On_Field_Event(object Source, Field_EventArgs args)
        {
            List<FarmFields_View_WPF_Field_ViewModel> FieldMatches = Fields.Where(t => t.FieldID == args.FieldID).ToList();
            List<FarmFields_View_WPF_Field_ViewModel> FieldMatchesFromTemporaryFields = TemporaryFields.Where(t => t.FieldID == args.FieldID).ToList();
            List<FarmFields_View_WPF_Field_ViewModel> removeme = new List<FarmFields_View_WPF_Field_ViewModel>();
            if (FieldMatches != null)
            {
                foreach (FarmFields_View_WPF_Field_ViewModel FieldRow in FieldMatches)
                {
                    if (args.EventTypeVerb == CREventTypeVerb.Create || args.EventTypeVerb == CREventTypeVerb.Update)
                    {
                        FieldRow.Refresh();
                    }
                    else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                    {
                        removeme.Add(FieldRow);
                    }
                }
            }

            if (FieldMatchesFromTemporaryFields != null)
            {
                foreach (FarmFields_View_WPF_Field_ViewModel FieldRow in FieldMatchesFromTemporaryFields)
                {
                    if (args.EventTypeVerb == CREventTypeVerb.Create || args.EventTypeVerb == CREventTypeVerb.Update)
                    {
                        FieldRow.Refresh();
                        // Removing from TemporaryFields inside this loop works because the loop
                        // walks the ToList copy, not the list itself.
                        TemporaryFields.Remove(FieldRow);
                        Fields.Add(FieldRow);
                    }
                }
            }

            foreach (FarmFields_View_WPF_Field_ViewModel FieldRow in removeme)
            {
                Fields.Remove(FieldRow);
            }
            RecalculateTotals();
        }

        /// <summary>
        /// Acts only on field-setting events for this farm, matching rows by FarmFieldSettingID,
        /// and ignores the rest. Any exception, including the one thrown when _Farm is still null
        /// before SetFarm, is logged here rather than escaping this async void handler.
        /// </summary>
        public async void On_FarmFieldSetting_Event(object Source, FarmFieldSetting_EventArgs args)
        {
            try
            {
                if (_Farm.FarmID == args.FarmID)
                {
                    List<FarmFields_View_WPF_Field_ViewModel> FieldMatches = Fields.Where(t => t.FarmFieldSettingID == args.FarmFieldSettingID).ToList();
                    List<FarmFields_View_WPF_Field_ViewModel> removeme = new List<FarmFields_View_WPF_Field_ViewModel>();
                    if (FieldMatches != null)
                    {
                        foreach (FarmFields_View_WPF_Field_ViewModel FieldRow in FieldMatches)
                        {
                            if (args.EventTypeVerb == CREventTypeVerb.Create || args.EventTypeVerb == CREventTypeVerb.Update)
                            {
                                FieldRow.Refresh();
                            }
                            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                            {
                                removeme.Add(FieldRow);
                            }
                        }
                        // No existing row means the setting is new to this view: it is loaded from
                        // the database by ID, a deleted field is skipped, and a field not yet
                        // stored goes to TemporaryFields so it shows up once its Field Create or
                        // Update event arrives.
                        if (FieldMatches.Count == 0)
                        {
                            FarmFieldSetting_Desktop FieldSetting = new FarmFieldSetting_Desktop(_Farm.DBInfo, args.FarmFieldSettingID);
                            Field field = FieldSetting.Field;

                            FarmFieldSettingAndField redirectionBrand = new FarmFieldSettingAndField();
                            redirectionBrand.FarmFieldSettingDesktop = FieldSetting;
                            redirectionBrand.Field = FieldSetting.Field;

                            if (!FieldSetting.Field.Deleted)
                            {
                                FarmFields_View_WPF_Field_ViewModel vm = new FarmFields_View_WPF_Field_ViewModel();
                                vm.UpdateData(_Farm, field, FieldSetting);
                                if (!FieldSetting.Field.ExistsInDatabase)
                                {
                                    TemporaryFields.Add(vm);
                                }
                                else
                                {
                                    Fields.Add(vm);
                                }
                            }
                        }
                    }
                    foreach (FarmFields_View_WPF_Field_ViewModel FieldRow in removeme)
                    {
                        Fields.Remove(FieldRow);
                    }
                    RecalculateTotals();
                }
            }
            catch (Exception ex)
            {
                _logger?.LogError("Failed to update farm field setting error: " + ex.ToString());
            }
        }

        /// <summary>
        /// Region changes only refresh rows matching the FieldID; the list and the totals are not
        /// recomputed.
        /// </summary>
        public void On_FieldRegion_Event(object Source, FieldRegion_EventArgs args)
        {
            ViewModelBase_Manager.RefreshMatchingItems<FarmFields_View_WPF_Field_ViewModel>(Fields, args.FieldID);
        }

        /// <summary>
        /// Binds the view model to a farm and rebuilds everything from it. App and _Farm are set
        /// first because RecalculateTotals and GetFieldSharingStatus read _Farm. Any AcresUnit
        /// other than exactly "hectares" is displayed as "Acres".
        /// </summary>
        public async Task SetFarm(CropRecordsApp app, Farm_Desktop farm)
        {
            this.App = app;
            _Farm = farm;
            _FarmName = farm.FarmName;
            this.HeaderText = "Fields-" + farm.FarmName;

            if (farm.AcresUnit == "hectares")
            {
                AreaUnit = "Hectares";
            }
            else
            {
                AreaUnit = "Acres";
            }

            // Rebuilds the rows from scratch. Only settings whose field is not deleted and already
            // exists in the database are kept, and they are sorted by FarmFieldSettingAndField's
            // own ordering before rows are created, so the grid starts in that order.
            ViewModelBase_Manager.ClearBindingList<FarmFields_View_WPF_Field_ViewModel>(Fields);
            List<FarmFieldSettingAndField> farmFieldSettingAndFields = new List<FarmFieldSettingAndField>();
            foreach (var farmFieldSetting in Farm_Manager.FarmFieldSettings(farm))
            {
                FarmFieldSettingAndField redirectionBrand = new FarmFieldSettingAndField();
                redirectionBrand.FarmFieldSettingDesktop = farmFieldSetting;
                redirectionBrand.Field = farmFieldSetting.Field;

                if (!redirectionBrand.Field.Deleted)
                {
                    if(redirectionBrand.Field.ExistsInDatabase)
                    {
                        farmFieldSettingAndFields.Add(redirectionBrand);
                    }                    
                }
            }
            farmFieldSettingAndFields.Sort();
            foreach (FarmFieldSettingAndField brand in farmFieldSettingAndFields)
            {
                FarmFields_View_WPF_Field_ViewModel vm = new FarmFields_View_WPF_Field_ViewModel();
                vm.UpdateData(_Farm, brand.Field, brand.FarmFieldSettingDesktop);
                Fields.Add(vm);
            }
            // Totals are computed after the list is complete, so they cover every loaded row.
            RecalculateTotals();

            GetFieldSharingStatus();

            UpdateFarmAcreageReportButtonTitle(farm);
        }

        /// <summary>
        /// Uses the same exact "hectares" test as AreaUnit, so both labels switch together.
        /// </summary>
        private void UpdateFarmAcreageReportButtonTitle(Farm_Desktop farm)
        {
            FarmAcreageReportButtonTitle = (farm.AcresUnit == "hectares") ? "Farm Hectares Report": "Farm Acreage Report";
        }

        /// <summary>
        /// Treats a null reply to the farm-fields server request as no connection: it shows an
        /// error and returns false. Any non-null reply allows adding, whatever it contains.
        /// </summary>
        private async Task<bool> CanAddField()
        {
            var result = await FarmGetFields_ServerRequest.FarmGetFields(_serverConnection, _Farm.FarmID);
            if (result == null)
            {
                MessageBox.Show("Error: Need server connection to add a new field", "");
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Creates a field only after CanAddField succeeds. The setting gets a fresh Guid as
        /// FieldID and is saved first. The field then takes that same ID, which links the two, and
        /// is saved through the repository before the edit screen opens for it. Returns false when
        /// the server check fails.
        /// </summary>
        private async Task<bool> AddField()
        {
            bool CanAdd = await CanAddField();
            if (CanAdd)
            {
                Field newField = new Field(this.App.NavigationState.dbinfo);
                newField.FieldName = "New Field";
                newField.AcresUnit = _Farm.AcresUnit;
                FarmFieldSetting_Desktop newSetting = new FarmFieldSetting_Desktop(newField.DBInfo);
                newSetting.FarmID = _Farm.FarmID;
                newSetting.FieldID = Guid.NewGuid();
                newSetting.Active = true;
                newSetting.Save();

                newField.FieldID = newSetting.FieldID;
                _fieldRepository.Save(newField);
                await App.DisplayEditFieldScreen(TabbedView, _clientDeviceUser, newField, _Farm);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A new command object is built on every read. The try/catch logs failures from the server
        /// check, the saves or the screen display, since nothing awaits the async lambda itself.
        /// </summary>
        public ICommand AddFieldCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        await AddField();

                    }
                    catch (Exception ex)
                    {
                        _logger?.LogError("Failed to add field error: " + ex.ToString());
                    }
                });
            }
        }
        /// <summary>
        /// Builds the acreage report for this farm alone, passed as a one-item list, and hands it
        /// to the launcher to produce and open a PDF.
        /// </summary>
        public ICommand PrintCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    var farms = new List<IFarm> { _Farm };
                    FarmAcreageReportXML report = _farmAcreageReportLoader.LoadReport(_clientDeviceUser, farms);
                    _reportsLauncher.PrintAndLaunchPDF(report);
                });
            }
        }
        /// <summary>
        /// Ignores any press within 1000 ms of the last accepted one; lastTimeEditFieldPressed
        /// starts at DateTime.MinValue, so the first press passes. Example: presses at 0 ms, 600 ms
        /// and 1200 ms open the editor at 0 and 1200 only, because the gap is measured from the
        /// last accepted press. The field and farm come from the row's setting, not from _Farm.
        /// </summary>
        public ICommand EditFieldCommand
        {
            get
            {
                return new RelayCommand<FarmFields_View_WPF_Field_ViewModel>(async (FarmFields_View_WPF_Field_ViewModel farmFields_View_WPF_Field_ViewModel) =>
                {
                    DateTime TimeOfEditFieldPress = DateTime.UtcNow;
                    if ((TimeOfEditFieldPress - lastTimeEditFieldPressed).TotalMilliseconds > 1000)
                    {//fix for bug issue with datagrid three pixel border, and image rendering on top of grid, so you need to click 3-4 pixels away from the image to get the edit to work
                        lastTimeEditFieldPressed = TimeOfEditFieldPress;
                        Field @field = farmFields_View_WPF_Field_ViewModel.FarmFieldSettingDesktop.Field;
                        Farm_Desktop farm = farmFields_View_WPF_Field_ViewModel.FarmFieldSettingDesktop.Farm;
                        await App.DisplayEditFieldScreen(TabbedView, _clientDeviceUser, @field, farm);
                    }
                });
            }
        }
        /// <summary>
        /// Asks for confirmation, then runs the file sync directory name update before Delete, and
        /// does nothing if the row's setting has no field. Fields is not changed here; rows are
        /// only removed by On_Field_Event on a Destroy event.
        /// </summary>
        public ICommand DeleteFieldCommand
        {
            get
            {
                return new RelayCommand<FarmFields_View_WPF_Field_ViewModel>(async (FarmFields_View_WPF_Field_ViewModel farmFields_View_WPF_Field_ViewModel) =>
                {
                    if (MessageBox.Show("Are you sure you want to delete this field for all users?", "Confirm Delete", MessageBoxButton.YesNo) ==
   MessageBoxResult.Yes)
                    {
                        if (farmFields_View_WPF_Field_ViewModel.FarmFieldSettingDesktop.Field != null)
                        {
                            _fieldFileSyncDirectoryNameManager.UpdateFileSyncDirectoryNameBeforeDeletingField(farmFields_View_WPF_Field_ViewModel.FarmFieldSettingDesktop.Field);
                            farmFields_View_WPF_Field_ViewModel.FarmFieldSettingDesktop.Field.Delete();
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Does nothing when CurrentUser is null. The sharing view model is resolved from that
        /// user's own service provider and given the app and this farm before the window opens with
        /// a new FieldSharingView.
        /// </summary>
        public ICommand FieldSharingCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    var currentUser = _clientDeviceUser.CurrentUser;
                    if (currentUser == null) return;
                    var viewmodel = currentUser.ServiceProvider.GetRequiredService<FieldSharing_ViewModel>();
                    viewmodel.SetApp(App, _Farm);
                    App.DisplayWPFWindow(null, "Field Sharing", ResizeMode.CanResizeWithGrip, new FieldSharingView(), viewmodel, 700, 800);
                });
            }
        }

        private bool _fieldSharingEnabled;
        public bool FieldSharingEnabled
        {
            get
            {
                return _fieldSharingEnabled;
            }
            set
            {
                _fieldSharingEnabled = value;
                RaisePropertyChanged("FieldSharingEnabled");
            }
        }

        /// <summary>
        /// Enables field sharing only when the contact's farm contact record for this farm marks
        /// them as consultant or farmer.
        /// </summary>
        private void GetFieldSharingStatus()
        {
            var contact = _clientDeviceUser.Contact;
            var farmContact = Farm_Manager.FarmContactsForContact(_Farm, contact);
            FieldSharingEnabled = farmContact.IsConsultant || farmContact.IsFarmer;
        }

        /// <summary>
        /// Without a TabbedView, opens the map as a dialog window 50 units smaller than the main
        /// form in each direction, with no tab close button, taking the farm from
        /// App.NavigationState.Farm. With a TabbedView, it opens as a tab for _Farm.
        /// </summary>
        public ICommand MapOfFieldsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (TabbedView == null)
                    {
                        int horizontal_size = App.MainForm.Width - 50;
                        int vertical_size = App.MainForm.Height - 50;
                        var viewmodel = _serviceProvider.GetRequiredService<FarmFieldsMapView_ViewModel>();
                        viewmodel.SetApp(this.App, this.App.NavigationState.Farm);
                        viewmodel.ShowTabCloseButton = false;
                        App.DisplayWPFTabbedWindow(showDialog: true, "Farm Fields" , ResizeMode.CanResizeWithGrip, viewmodel, horizontal_size, vertical_size);
                    }
                    else
                    {
                        _farmFieldsMapViewTabNavigator.DisplayFarmFieldsMap_View(TabbedView, _Farm);
                    }
                });
            }
        }

        /// <summary>
        /// Exceptions while clearing the rows are swallowed, so base.Dispose always runs.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                ViewModelBase_Manager.ClearBindingList<FarmFields_View_WPF_Field_ViewModel>(Fields);
            }
            catch
            { }
            base.Dispose();
        }

        /// <summary>
        /// Time of the last accepted edit press, read and updated by EditFieldCommand.
        /// </summary>
        private DateTime lastTimeEditFieldPressed = DateTime.MinValue;

        /// <summary>
        /// Counts and sums only Active rows. Area totals are in the farm's unit, converting any row
        /// in another unit. Acres totals add only rows whose unit is "acres", and hectares totals
        /// only rows in "hectares", both ignoring case, so a row in any other unit counts only in
        /// the area totals. Example: an acres farm with active rows of 100 acres and 40 hectares
        /// nominal gives TotalFields 2, TotalAreaNominal of 100 plus the converted 40,
        /// TotalAcresNominal 100, and TotalHectaresNominal from the 40-hectare row.
        /// </summary>
        private void RecalculateTotals()
        {
            long TotalFields = 0;
            double TotalAreaNominal = 0;
            double TotalAreaGPS = 0;

            double TotalAcresNominal = 0;
            double TotalAcresGPS = 0;

            double TotalHectaresNominal = 0;
            double TotalHectaresGPS = 0;


            foreach (FarmFields_View_WPF_Field_ViewModel vm in Fields)
            {
                if (vm.Active)
                {
                    TotalFields = TotalFields + 1;
                    // This comparison is case-sensitive, unlike the acres and hectares checks
                    // below; a row whose unit differs from the farm's goes through AcresConverter.
                    if (vm.AcresUnit == _Farm.AcresUnit)
                    {
                        TotalAreaNominal = TotalAreaNominal + vm.AcresNominalLong;
                        TotalAreaGPS = TotalAreaGPS + vm.AcresGPSDouble;
                    }
                    else
                    {
                        TotalAreaNominal = TotalAreaNominal + AcresConverter.ConvertUnits(vm.AcresNominalLong, vm.AcresUnit, _Farm.AcresUnit);
                        TotalAreaGPS = TotalAreaGPS + AcresConverter.ConvertUnits(vm.AcresGPSDouble, vm.AcresUnit, _Farm.AcresUnit);
                    }


                    if (vm.AcresUnit.ToLower() == "acres")
                    {
                        TotalAcresNominal = TotalAcresNominal + vm.AcresNominalLong;
                        TotalAcresGPS = TotalAcresGPS + vm.AcresGPSDouble;
                    }

                    if (vm.AcresUnit.ToLower() == "hectares")
                    {
                        TotalHectaresNominal = TotalHectaresNominal + AcresConverter.ConvertUnits(vm.AcresNominalLong, vm.AcresUnit, "hectares");
                        TotalHectaresGPS = TotalHectaresGPS + AcresConverter.ConvertUnits(vm.AcresGPSDouble, vm.AcresUnit, "hectares");
                    }
                }
            }
            // The locals shadow the properties, so results are published through this only after
            // the loop, raising one change notification per total.
            this.TotalFields = TotalFields;
            this.TotalAreaNominal = TotalAreaNominal;
            this.TotalAreaGPS = TotalAreaGPS;

            this.TotalAcresNominal = TotalAcresNominal;
            this.TotalAcresGPS = TotalAcresGPS;

            this.TotalHectaresNominal = TotalHectaresNominal;
            this.TotalHectaresGPS = TotalHectaresGPS;


            // Each Show flag is true only when its total is above zero, so a unit whose rows all
            // have zero area stays hidden. ShowTotalAcresGPS is set last, so its setter's
            // updatePipeline sees the three flags already updated.
            if(TotalHectaresNominal > 0)
            {
                ShowTotalHectaresNominal = true; //if they ever hit one of the hectares fields, then this will display
            }
            else
            {
                ShowTotalHectaresNominal = false;
            }
            if (TotalHectaresGPS > 0)
            {
                ShowTotalHectaresGPS = true; //if they ever hit one of the hectares fields, then this will display
            }
            else
            {
                ShowTotalHectaresGPS = false;
            }
            if (TotalAcresNominal > 0)
            {
                ShowTotalAcresNominal = true;
            }
            else
            {
                ShowTotalAcresNominal = false;
            }
            if (TotalAcresGPS > 0)
            {
                ShowTotalAcresGPS = true;
            }
            else
            {
                ShowTotalAcresGPS = false;
            }
        }
    }
}
