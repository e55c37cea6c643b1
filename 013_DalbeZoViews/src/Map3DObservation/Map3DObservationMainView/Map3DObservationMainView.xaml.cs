/*
 * Shows the 3D map records of one field as a list labelled by date and lets the user add, open and
 * delete them. SetApp must run first: it stores the farm, field and crop planting, fills the list
 * from the field's Map3D rows, and asks the base list to select its first entry.
 * ItemSelectedAction turns a picked entry into a Map3D_ViewModel and assigns it to
 * SelectedMap3DListViewModel, whose setter drives the edit and delete buttons and the base class
 * selection. While subscribed, Map3D notification events for the same field add, relabel or remove
 * list entries, so changes saved elsewhere reach the list.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.Map3DObservation.Map3DObservationAddEditView;
using DalbeZo.Views.Observations.ObservationPickerWPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace DalbeZo.Views.Map3DObservation.Map3DObservationMainView
{
    /// <summary>
    /// Interaction logic for Map3DObservationMainView.xaml
    /// </summary>
    public partial class Map3DObservationsMainView : UserControl
    {
        public Map3DObservationsMainView()
        {
            InitializeComponent();
        }
    }

    [SRDITransient]
    public class Map3DObservationsMainView_ViewModel : ObservationPickerWPFView_ViewModel
    {
        /// <summary>
        /// Opens the edit screen as a tab; received through the constructor along with the device
        /// user.
        /// </summary>
        private readonly Map3DObservationView_Tab_Navigator _map3DObservationViewTabNavigator;
        /// <summary>
        /// Gives access to the current user's service provider, from which EditAction resolves the
        /// edit view model.
        /// </summary>
        private ClientDeviceUser _clientDeviceUser;
        private Farm_Desktop farm;
        private CropRecordsClientDB.Field _field;
        /// <summary>
        /// Supplies the DBInfo, FieldID and CropPlantingID for new and loaded Map3D rows and for
        /// filtering events; it is null until SetApp runs, so SetApp must come before any action or
        /// event.
        /// </summary>
        private CropPlanting _cropPlanting;

        /// <summary>
        /// Current selection; null means no map is selected.
        /// </summary>
        private Map3D_ViewModel _selectedMap3DListViewModel;
        public override Type WPFViewType()
        {
            return typeof(Map3DObservationsMainView);
        }
        
        public Map3D_ViewModel SelectedMap3DListViewModel
        {
            get
            {
                return _selectedMap3DListViewModel;
            }
            set
            {
                this._selectedMap3DListViewModel = value;
                this.RaisePropertyChanged(nameof(SelectedMap3DListViewModel));

                // Edit and delete are enabled only while a map is selected.
                this.IsEditButtonEnabled = (_selectedMap3DListViewModel != null);
                this.IsDeleteButtonEnabled = (_selectedMap3DListViewModel != null);
                // Guid.Empty is passed when nothing is selected, otherwise the map's ID, which is
                // the same key the list entries are added with.
                Guid guid = Guid.Empty;
                if (_selectedMap3DListViewModel != null)
                    guid = _selectedMap3DListViewModel.Map3D.Map3DID;

                SelectObservation(guid);
                this.ObservationIsSelected = (_selectedMap3DListViewModel != null);
            }
        }

        public Map3DObservationsMainView_ViewModel(ClientDeviceUser clientDeviceUser, Map3DObservationView_Tab_Navigator map3DObservationViewTabNavigator) : base()
        {
            this._map3DObservationViewTabNavigator = map3DObservationViewTabNavigator;
            _clientDeviceUser = clientDeviceUser;
        }

        public void SetApp(CropRecordsApp app, Farm_Desktop farm, CropRecordsClientDB.Field field, CropPlanting cropPlanting)
        {
            base.SetApp(app);

            this.farm = farm;
            this._cropPlanting = cropPlanting;
            _field = field;
            // Loading clears the list, adds one entry per map row, then selects the first entry.
            LoadMap3DList(_field);
            // A field named North gives the header "3D Maps - North".
            this.HeaderText = String.Format("3D Maps - {0}", field.FieldName);
        }

        private void LoadMap3DList(CropRecordsClientDB.Field field)
        {
            // Clearing first keeps a repeated SetApp from duplicating entries.
            ViewModelBase_Manager.ClearBindingList<ObservationDateList_ViewModel>(ObservationDateList);

            List<Map3D> cir_ViewModelLists = CropRecordsClientDB.FieldManager.Map3DLists(field, false);
            foreach (Map3D ievm in cir_ViewModelLists)
            {
                Guid ievmId = ievm.Map3DID;
                // The ticks are read as UTC by ToLocalTime, so the label shows the local creation
                // date as month abbreviation, day and year.
                DateTime myDateTime = new DateTime(ievm.DateCreatedTicks);
                myDateTime = myDateTime.ToLocalTime();
                this.AddToHistoryList(ievmId, myDateTime.ToString("MMM dd yyyy"), false);
            }
            SelectFirstHistoryInList();
        }

        protected override void AddAction()
        {
            // The new row is tied to the current crop planting, its field and the navigation
            // state's farm contact, gets all six map type names, and is saved before it is
            // selected; this method adds no list entry itself, as On_Map3D_Event adds one when the
            // matching Create event arrives.
            Map3D x = new Map3D(_cropPlanting.DBInfo);
            x.CropPlantingID = _cropPlanting.CropPlantingID;
            x.FarmContactID = App.NavigationState.FarmContactID;
            x.FieldID = _cropPlanting.FieldID;

            x.MapType1 = "Swat";
            x.MapType2 = "Elevation";
            x.MapType3 = "EC";
            x.MapType4 = "DrainagePlan";
            x.MapType5 = "BayMap";
            x.MapType6 = "CorrelationMatrix";
            x.Save();

            var map3dViewModel = new Map3D_ViewModel();
            map3dViewModel.Set3DMap(App, x);
            this.SelectedMap3DListViewModel = map3dViewModel;
            base.AddAction();
        }

        protected override void EditAction()
        {
            // Needs a selection, since the selected map is read without a null check; the edit
            // view model comes from the current user's service provider and is given the app, crop
            // planting and selected map.
            Map3DObservationViewModel map3DobservationVM = _clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<Map3DObservationViewModel>();
            map3DobservationVM.SetMap3D(App, _cropPlanting, _selectedMap3DListViewModel.Map3D);

            // Without a tabbed host no screen is opened, but base.EditAction still runs.
            if (TabbedView is not null)
            {
                _map3DObservationViewTabNavigator.Map3DObservationView_Screen(TabbedView, this.farm, this._cropPlanting, _selectedMap3DListViewModel.Map3D);
            }
            base.EditAction();
        }

        protected override void DeleteAction()
        {
            if (_selectedMap3DListViewModel is not null)
            {
                // Delete shows a confirmation, and only a confirmed delete clears the selection,
                // which also disables edit and delete; the list entry is removed by the Destroy
                // event.
                if (_selectedMap3DListViewModel.Delete())
                    SelectedMap3DListViewModel = null;
            }
        }

        protected override async Task ItemSelectedAction(ObservationDateList_ViewModel viewModel)
        {
            // A null entry leads to a null selection; otherwise the map row is loaded by the
            // entry's RowID.
            Map3D_ViewModel map3D_ViewModel = null;
            if (viewModel is not null)
            {
                Map3D map = new Map3D(_cropPlanting.DBInfo, viewModel.RowID);
                map3D_ViewModel = new Map3D_ViewModel();
                map3D_ViewModel.Set3DMap(App, map);
            }
            SelectedMap3DListViewModel = map3D_ViewModel;
        }

        #region CRNotificationEvents
        public override void SubscribeEvents()
        {
            // The flag guard keeps the handler from being added twice, and WeakEventManager lets
            // the notification source hold the handler without keeping this view model alive.
            if (false == this.SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Map3D_EventArgs>.AddHandler(App.crNotificationSource, "Map3D_Event", new EventHandler<Map3D_EventArgs>(On_Map3D_Event));
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (this.SubscribedToEvents)
            {
                // A new delegate for the same method and target compares equal, so it removes the
                // handler added in SubscribeEvents.
                WeakEventManager<CREventSource, Map3D_EventArgs>.RemoveHandler(App.crNotificationSource, "Map3D_Event", new EventHandler<Map3D_EventArgs>(On_Map3D_Event));
            }
            base.UnsubscribeEvents();
        }
        public void On_Map3D_Event(object Source, Map3D_EventArgs args)
        {
            try
            {
                // Only events for this crop planting's field are handled; verbs other than
                // Destroy, Create and Update are ignored.
                if (args.FieldID == _cropPlanting.FieldID)
                {
                    if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                    {
                        // Removes the entry, and clears the selection if the destroyed map was the
                        // one shown.
                        RemoveFromHistoryList(args.Map3DID);
                        if ((this._selectedMap3DListViewModel is not null) && (this._selectedMap3DListViewModel.Map3D.Map3DID == args.Map3DID))
                        {
                            this.SelectedMap3DListViewModel = null;
                        }
                    }
                    else
                    {
                        if (args.EventTypeVerb == CREventTypeVerb.Create)
                        {
                            // The new row is read back by its ID to build the same local date
                            // label as LoadMap3DList.
                            Map3D map3D = new Map3D(this._cropPlanting.DBInfo, args.Map3DID);
                            var Id = args.Map3DID;
                            DateTime myDateTime = new DateTime(map3D.DateCreatedTicks);
                            myDateTime = myDateTime.ToLocalTime();
                            AddToHistoryList(Id, myDateTime.ToString("MMM dd yyyy"), true);
                        }
                        else if (args.EventTypeVerb == CREventTypeVerb.Update)
                        {
                            // Relabels the entry, then reloads the shown map if it is the one that
                            // changed.
                            CropRecordsClientDB.Map3D rowDesc = new CropRecordsClientDB.Map3D(this._cropPlanting.DBInfo, args.Map3DID);
                            var Id = args.Map3DID;
                            DateTime myDateTime = new DateTime(rowDesc.DateCreatedTicks);
                            myDateTime = myDateTime.ToLocalTime();
                            UpdateHistoryList(Id, myDateTime.ToString("MMM dd yyyy"));
                            if ((this._selectedMap3DListViewModel is not null) && (this._selectedMap3DListViewModel.Map3D.Map3DID == args.Map3DID))
                            {
                                this._selectedMap3DListViewModel.Reload();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
