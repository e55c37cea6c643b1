/*
 * Drives the editable list of soil test field areas, much like the seeding rate unit list.
 * LoadData builds one row view model per record, rows report checkbox changes back, and move up,
 * move down and delete act on the checked rows and then rebuild the list. Adding works
 * differently: a record is created and saved at once with no window, and that call does not reload
 * the list. Reloads also come from create, update and destroy notifications, which need SetApp to
 * have set App before SubscribeEvents runs.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.SoilTestFieldAreas {
    [SRDITransient]
    public class SoilTestFieldAreasView_ViewModel : ViewModelBase {

        /// <summary>
        /// Data context whose UserDBInfo is passed to every query and record constructor here.
        /// </summary>
        private CRDataContext gkr;
        public BindingList<SoilTestFieldAreasView_Row_ViewModel> SoilTestFieldAreaList { get; set; }

        private ICommand addBtnPressed;
        private Boolean buttonIsEnabled;

        private ICommand moveUpCommand;
        private ICommand moveDownCommand;
        public ICommand deleteCommand;

        public SoilTestFieldAreasView_ViewModel(CRDataContext dataContext) {
            gkr = dataContext;

            SoilTestFieldAreaList = new BindingList<SoilTestFieldAreasView_Row_ViewModel>();
        }

        public override Type WPFViewType() {
            return typeof(SoilTestFieldAreasView);
        }

        /// <summary>
        /// Sets App and the header text, then performs the first load.
        /// </summary>
        public void SetApp(CropRecordsApp app) {
            App = app;
            HeaderText = "Soil Test Field Areas";
            LoadData();
        }

        /// <summary>
        /// Rebuilds the rows from scratch, so all checkboxes start unchecked and ButtonIsEnabled
        /// ends up false.
        /// </summary>
        public void LoadData() {
            SoilTestFieldAreaList.Clear();

            foreach (SoilTestFieldArea soilTestFieldArea in CropRecordsClientDB.Common.SoilTestFieldAreas(gkr.UserDBInfo)) {
                SoilTestFieldAreasView_Row_ViewModel soilTestFieldAreaRowViewModel = new();
                soilTestFieldAreaRowViewModel.SoilTestFieldAreaLoadData(soilTestFieldArea, this);
                SoilTestFieldAreaList.Add(soilTestFieldAreaRowViewModel);
            }
            RefreshButtonIsEnabled();
        }

        #region"events"
        // adds a new empty soil test field area
        public ICommand AddBtnPressed {
            get {
                return addBtnPressed ?? (addBtnPressed = new DelegateCommand(AddSoilTestFieldArea));
            }
        }

        /// <summary>
        /// The row view model is created only to read its default FieldArea. SortOrder uses the
        /// current UTC tick count, so later additions get larger keys. No LoadData follows the
        /// save, so the new row appears on the next reload, such as the one the Create notification
        /// handler performs.
        /// </summary>
        public void AddSoilTestFieldArea() {
            SoilTestFieldAreasView_Row_ViewModel soilTestFieldAreaRowViewModel = new();
            var stfa = new SoilTestFieldArea(gkr.UserDBInfo) {
                SortOrder = DateTime.UtcNow.Ticks,
                FieldArea = soilTestFieldAreaRowViewModel.FieldArea
            };
            stfa.Save();
        }

        // Used for the visibility of move and delete events. Show button when checkbox is checked
        public Boolean ButtonIsEnabled {
            get {
                return buttonIsEnabled;
            }
            set {
                buttonIsEnabled = value;
                OnPropertyChanged("ButtonIsEnabled");
            }
        }

        // refreshes the button for when a user clicks the check box
        public void RefreshButtonIsEnabled() {
            // False for an empty list or when no row is checked.
            ButtonIsEnabled = SoilTestFieldAreaList.Any(p => p.IsSelected);
        }

        #region "SoilTestFieldArea MOVE UP/DOWN"

        public ICommand MoveUpCommand {
            get {
                return moveUpCommand ?? (moveUpCommand = new DelegateCommand(MoveUpCheckViewModel));
            }
        }

        /// <summary>
        /// Collects checked rows top to bottom; a checked top row ends the loop before anything is
        /// collected. Example: with rows A, B, C, D and B and D checked, B and then D are collected
        /// and each gets one MoveUp call. With A and C checked, nothing moves.
        /// </summary>
        void MoveUpCheckViewModel() {
            var selectedItemFound = false;
            SoilTestFieldAreasView_Row_ViewModel soilTestFieldAreaRowViewModelItemToCheck = null;
            List<SoilTestFieldAreasView_Row_ViewModel> soilTestFieldAreaRowViewModelSelectedItemsList = new();
            foreach (var soilTestFieldAreaRowViewModel in SoilTestFieldAreaList) {
                if (soilTestFieldAreaRowViewModel.IsSelected) {
                    if (soilTestFieldAreaRowViewModelItemToCheck == null) {
                        break;
                    }
                    selectedItemFound = true;
                    soilTestFieldAreaRowViewModelSelectedItemsList.Add(soilTestFieldAreaRowViewModel);
                }
                soilTestFieldAreaRowViewModelItemToCheck = soilTestFieldAreaRowViewModel;
            }
            if (selectedItemFound) {
                foreach (SoilTestFieldAreasView_Row_ViewModel soilTestFieldAreaRowViewModel in soilTestFieldAreaRowViewModelSelectedItemsList) {
                    // Each record is reloaded by ID before being passed to the manager.
                    Guid ID = soilTestFieldAreaRowViewModel.SoilTestFieldArea.SoilTestFieldAreaID;
                    SoilTestFieldArea_Manager.MoveUp(new SoilTestFieldArea(gkr.UserDBInfo, ID));
                }
                // The reload makes new row objects, so checks are restored by matching IDs; each
                // assignment also refreshes ButtonIsEnabled.
                LoadData();
                foreach (SoilTestFieldAreasView_Row_ViewModel fieldAreaRow in soilTestFieldAreaRowViewModelSelectedItemsList) {
                    foreach (var stfaRow in SoilTestFieldAreaList) {
                        if (fieldAreaRow.SoilTestFieldArea.SoilTestFieldAreaID == stfaRow.SoilTestFieldArea.SoilTestFieldAreaID) {
                            stfaRow.IsSelected = true;
                        }
                    }
                }
            }
            RefreshButtonIsEnabled();
        }

        public ICommand MoveDownCommand {
            get {
                return moveDownCommand ?? (moveDownCommand = new DelegateCommand(MoveDownCheckViewModel));
            }
        }

        /// <summary>
        /// Same scan as MoveUpCheckViewModel but from the bottom. A checked bottom row stops it;
        /// otherwise rows are moved down, starting with the lowest checked one.
        /// </summary>
        void MoveDownCheckViewModel() {
            var selectedItemFound = false;
            SoilTestFieldAreasView_Row_ViewModel soilTestFieldAreaRowViewModelItemToCheck = null;
            List<SoilTestFieldAreasView_Row_ViewModel> soilTestFieldAreaRowViewModelSelectedItemsList = new();
            // Reverse here is the LINQ extension, which returns a reversed sequence and leaves the
            // list order unchanged.
            foreach (var soilTestFieldAreaRowViewModel in SoilTestFieldAreaList.Reverse()) {
                if (soilTestFieldAreaRowViewModel.IsSelected) {
                    if (soilTestFieldAreaRowViewModelItemToCheck == null) {
                        break;
                    }
                    selectedItemFound = true;
                    soilTestFieldAreaRowViewModelSelectedItemsList.Add(soilTestFieldAreaRowViewModel);
                }
                soilTestFieldAreaRowViewModelItemToCheck = soilTestFieldAreaRowViewModel;
            }
            if (selectedItemFound) {
                foreach (SoilTestFieldAreasView_Row_ViewModel soilTestFieldAreaRowViewModel in soilTestFieldAreaRowViewModelSelectedItemsList) {
                    Guid ID = soilTestFieldAreaRowViewModel.SoilTestFieldArea.SoilTestFieldAreaID;
                    SoilTestFieldArea_Manager.MoveDown(new SoilTestFieldArea(gkr.UserDBInfo, ID));
                }
                LoadData();
                foreach (SoilTestFieldAreasView_Row_ViewModel fieldAreaRow in soilTestFieldAreaRowViewModelSelectedItemsList) {
                    foreach (var stfaRow in SoilTestFieldAreaList.Reverse()) {
                        if (fieldAreaRow.SoilTestFieldArea.SoilTestFieldAreaID == stfaRow.SoilTestFieldArea.SoilTestFieldAreaID) {
                            stfaRow.IsSelected = true;
                        }
                    }
                }
            }
            RefreshButtonIsEnabled();
        }

        public ICommand DeleteCommand {
            get {
                return deleteCommand ?? (deleteCommand = new DelegateCommand(DeleteCheckViewModel));
            }
        }

        /// <summary>
        /// Asks for confirmation; on No nothing changes. Checked rows are gathered, then for each
        /// ID the records are re-read and the first match is deleted. One LoadData at the end
        /// rebuilds the list.
        /// </summary>
        void DeleteCheckViewModel() {
            //delete confirm
            if (System.Windows.MessageBox.Show("Are you sure you want to delete!!!",
                    "Confirmation", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes) {
                //collect all the items to be deleted
                List<SoilTestFieldAreasView_Row_ViewModel> deleteItemsList = new();
                foreach (var soilTestFieldAreaRowViewModel in SoilTestFieldAreaList) {
                    if (soilTestFieldAreaRowViewModel.IsSelected) {
                        deleteItemsList.Add(soilTestFieldAreaRowViewModel);
                    }
                }
                //use the deleteItemsList to delete items from db
                foreach (SoilTestFieldAreasView_Row_ViewModel deleteItem in deleteItemsList) {
                    foreach (SoilTestFieldArea soilTestFieldArea in CropRecordsClientDB.Common.SoilTestFieldAreas(gkr.UserDBInfo)) {
                        if (deleteItem.SoilTestFieldAreaID == soilTestFieldArea.SoilTestFieldAreaID) {
                            soilTestFieldArea.Delete();
                            break;
                        }
                    }
                }
                LoadData();
            }
        }
        #endregion
        #endregion

        #region "LOAD DATA"
        /// <summary>
        /// Guarded by SubscribedToEvents, so the weak handler is added once. It reads
        /// App.crNotificationSource, so SetApp must have run.
        /// </summary>
        public override void SubscribeEvents() {
            if (!SubscribedToEvents) {
                WeakEventManager<CREventSource, SoilTestFieldArea_EventArgs>.AddHandler(App.crNotificationSource, "SoilTestFieldArea_Event", On_SoilTestFieldArea_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents() {
            // Removes the handler only when it is recorded as subscribed.
            if (SubscribedToEvents) {
                WeakEventManager<CREventSource, SoilTestFieldArea_EventArgs>.RemoveHandler(App.crNotificationSource, "SoilTestFieldArea_Event", On_SoilTestFieldArea_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Any of the three verbs reloads the whole list; events that arrive while UserDBInfo is
        /// null are ignored.
        /// </summary>
        public void On_SoilTestFieldArea_Event(object Source, SoilTestFieldArea_EventArgs args) {
            if (gkr.UserDBInfo != null) {
                if (args.EventTypeVerb == CREventTypeVerb.Create) {
                    LoadData();
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update) {
                    LoadData();
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy) {
                    LoadData();
                }
            }
        }
        #endregion

        /// <summary>
        /// Clears the row list before base disposal.
        /// </summary>
        public override void Dispose() {
            ViewModelBase_Manager.ClearBindingList(SoilTestFieldAreaList);
            base.Dispose();
        }
    }
}
