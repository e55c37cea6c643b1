/*
 * Lists the bay maps of one crop planting's field by creation date and manages the selected map,
 * building on the shared observation picker. SetApp stores the planting, farm contact and user,
 * fills the date list, and calls SelectFirstHistoryInList. Choosing an entry loads that BayMap
 * into a BayMap_ViewModel held in SelectedBayMapListViewModel, whose setter also updates the
 * picker's button and selection state. Add saves a new map with fixed captions, Edit opens the
 * selected map in a separate window, and Delete clears the selection when it succeeds. While
 * subscribed, BayMap_Event notifications for the same field keep the list and the selected map
 * current.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.Observations.ObservationPickerWPF;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalbeZo.Views.BayMapObservation.BayMapObservationMainView
{
    public class BayMapObservationMainView_ViewModel : ObservationPickerWPFView_ViewModel
    {
        /// <summary>
        /// These fields stay null or empty until SetApp runs; ItemSelectedAction, AddAction,
        /// EditAction and On_BayMap_Event dereference _CropPlanting or _clientDeviceUser, so SetApp
        /// must come first.
        /// </summary>
        CropPlanting? _CropPlanting = null;
        Guid _farmContactID = Guid.Empty;
        ClientDeviceUser? _clientDeviceUser = null;
        public BayMapObservationMainView_ViewModel()
        {
        }
        BayMap_ViewModel? selectedbayMapListViewModel = null;
        public BayMap_ViewModel? SelectedBayMapListViewModel
        {
            get => selectedbayMapListViewModel;
            set
            {
                selectedbayMapListViewModel = value;
                RaisePropertyChanged(nameof(SelectedBayMapListViewModel));
                // Edit and Delete are enabled only while a bay map is selected; clearing the
                // selection passes Guid.Empty to SelectObservation.
                IsEditButtonEnabled = (selectedbayMapListViewModel != null) ? true : false;
                IsDeleteButtonEnabled = (selectedbayMapListViewModel != null) ? true : false;
                var id = Guid.Empty;
                if (selectedbayMapListViewModel != null)
                {
                    id = selectedbayMapListViewModel.bayMap.BayMapID;
                }
                SelectObservation(id);
                ObservationIsSelected = (selectedbayMapListViewModel != null) ? true : false;
            }
        }
        public void SetApp(CropRecordsApp _App, CropPlanting cropPlanting, Guid farmContactID, ClientDeviceUser clientDeviceUser)
        {
            _CropPlanting = cropPlanting;
            _farmContactID = farmContactID;
            _clientDeviceUser = clientDeviceUser;

            SetApp(_App);
            var field = cropPlanting.Field;
            LoadBayMapList(field);
            HeaderText = "BAY MAPS - " + field.FieldName;
        }

        void LoadBayMapList(Field field)
        {
            ObservationDateList.Clear();
            // Each entry is keyed by BayMapID and labelled with its creation date; false is passed
            // so no entry is selected while it is added, and SelectFirstHistoryInList then picks
            // the first one.
            var bayMapList = FieldManager.BayMapObservationLists(field, false);
            foreach (var obs in bayMapList)
            {
                var id = obs.BayMapID;
                // A DateTime built from ticks has unspecified kind, which ToLocalTime treats as
                // UTC; the label then shows the abbreviated month, two-digit day and four-digit
                // year in the current culture.
                var dt = new DateTime(obs.DateCreatedTicks);
                dt = dt.ToLocalTime();
                var bdate = dt.ToString("MMM dd yyyy");
                AddToHistoryList(id, bdate, false);
            }
            SelectFirstHistoryInList();
        }
        /// <summary>
        /// A new BayMap_ViewModel is built from the database row named by RowID on every selection;
        /// a null item clears the selection through the same setter.
        /// </summary>
        protected override async System.Threading.Tasks.Task ItemSelectedAction(ObservationDateList_ViewModel? viewModel)
        {
            BayMap_ViewModel? bayMap_ViewModel = null;
            if (viewModel != null)
            {
                bayMap_ViewModel = new BayMap_ViewModel();
                var bayMap = new BayMap(_CropPlanting.DBInfo, viewModel.RowID);
                bayMap_ViewModel.SetBayMap(App, bayMap);
            }
            SelectedBayMapListViewModel = bayMap_ViewModel;
        }

        protected override void AddAction()
        {
            // Links the new map to the current planting, field and farm contact; the three
            // captions are fixed starting values.
            BayMap bayMap = new BayMap(_CropPlanting.DBInfo)
            {
                CropPlantingID = _CropPlanting.CropPlantingID,
                FarmContactID = _farmContactID,
                FieldID = _CropPlanting.FieldID,
                MapCaption1 = "UAV NDVI",
                MapCaption2 = "4 Average Years 30 meter Satellite Merged",
                MapCaption3 = "Bay Maps Yield Protential"
            };
            // The map is saved first, then wrapped in a view model and made the selection, which
            // enables Edit and Delete.
            bayMap.Save();
            BayMap_ViewModel viewModel = new BayMap_ViewModel();
            viewModel.SetBayMap(App, bayMap);
            SelectedBayMapListViewModel = viewModel;
            base.AddAction();
        }

        protected override void EditAction()
        {
            // Requires a selected bay map and a prior SetApp call, because
            // selectedbayMapListViewModel and _clientDeviceUser are both dereferenced; the editor
            // view model is resolved from the current user's service provider.
            var viewModel = _clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<BayMapObservationView_ViewModel>();
            viewModel.SetBayMap(App, _CropPlanting, selectedbayMapListViewModel.bayMap);
            // The editor window is 40 units narrower and 40 units shorter than the main form, and
            // it can be resized with a grip.
            App.DisplayWPFWindow(null, true, "Bay Map", System.Windows.ResizeMode.CanResizeWithGrip, new DalbeZo.Views.BayMapObservation.BayMapObservationAddEditView.BayMapObservationView(), viewModel, App.MainForm.Width - 40, App.MainForm.Height - 40);
            base.EditAction();
        }

        protected override void DeleteAction()
        {
            if (selectedbayMapListViewModel != null)
            {
                // The selection stays in place when Delete does not return true.
                var deleted = selectedbayMapListViewModel.Delete();
                if (deleted == true)
                {
                    SelectedBayMapListViewModel = null;
                }
            }
        }

        #region EVENTS
        public override void SubscribeEvents()
        {
            // The SubscribedToEvents check stops the handler from being added twice; the flag is
            // read before the base call, which runs in both cases. The weak handler does not keep
            // this view model alive through App.crNotificationSource.
            if (SubscribedToEvents == false)
            {
                System.Windows.WeakEventManager<CREventSource, BayMap_EventArgs>.AddHandler(App.crNotificationSource, "BayMap_Event", On_BayMap_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // Mirrors SubscribeEvents: the handler is removed only while subscribed, and this
            // happens before the base call.
            if (SubscribedToEvents == true)
            {
                System.Windows.WeakEventManager<CREventSource, BayMap_EventArgs>.RemoveHandler(App.crNotificationSource, "BayMap_Event", On_BayMap_Event);
            }
            base.UnsubscribeEvents();
        }

        public void On_BayMap_Event(object Source, BayMap_EventArgs args)
        {
            // _CropPlanting is dereferenced here, so this handler needs SetApp to have run; events
            // for other fields are ignored.
            if (args.FieldID == _CropPlanting.FieldID) //if currently loaded Field.
            {
                if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    // A destroyed map is removed from the list. If it was selected, the selection
                    // is cleared and the handler returns; otherwise neither the Create nor the
                    // Update branch below matches, so nothing else happens.
                    RemoveFromHistoryList(args.BayMapID);
                    if (selectedbayMapListViewModel != null && selectedbayMapListViewModel.bayMap.BayMapID == args.BayMapID)  //if loaded in this view
                    {
                        SelectedBayMapListViewModel = null;  //clear fields
                        return;
                    }
                }
                if (args.EventTypeVerb == CREventTypeVerb.Create)  //if BayMap created
                {
                    //add to list
                    var BayMap = new BayMap(_CropPlanting.DBInfo, args.BayMapID);
                    var id = args.BayMapID;
                    // The date is converted and formatted the same way as in LoadBayMapList, so
                    // new labels match the existing ones.
                    var dt = new DateTime(BayMap.DateCreatedTicks);
                    dt = dt.ToLocalTime();
                    var bdate = dt.ToString("MMM dd yyyy");
                    AddToHistoryList(id, bdate, true);  //true = select the new item
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)  //update BayMap listed
                {
                    var bayMap = new BayMap(_CropPlanting.DBInfo, args.BayMapID);
                    var id = args.BayMapID;
                    var dt = new DateTime(bayMap.DateCreatedTicks);
                    dt = dt.ToLocalTime();
                    var bdate = dt.ToString("MMM dd yyyy");
                    // Only the date label in the list is refreshed; if this map is selected, its
                    // view model's Reload is also called.
                    UpdateHistoryList(id, bdate);
                    if (selectedbayMapListViewModel != null && selectedbayMapListViewModel.bayMap.BayMapID == args.BayMapID)
                    {
                        selectedbayMapListViewModel.Reload();
                    }
                }
            }
        }
        #endregion

    }
}
