/*
 * Drives the editable list of seed rate units. LoadData rebuilds one row view model per record
 * from Common.SeedRateUnits, and the rows call back into this class when a checkbox changes or an
 * edit is requested. Add and Edit open a WPF window with a fresh add/edit view model. Move up,
 * move down and delete act on the checked rows, call the data layer, then rebuild the list. SetApp
 * must run first: it sets App, which the add, edit and event code read, and it performs the first
 * load. Create, update and destroy notifications also trigger a full reload.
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

namespace DalbeZo.Views.EditDropDowns.SeedingRateUnits {
    [SRDITransient]
    public class SeedingRateUnitsView_ViewModel : ViewModelBase {

        /// <summary>
        /// Data context whose UserDBInfo is passed to every query and record constructor in this
        /// class.
        /// </summary>
        private CRDataContext gks;
        /// <summary>
        /// Rows shown in the view; LoadData clears and rebuilds it, so row objects do not survive a
        /// reload.
        /// </summary>
        public BindingList<SeedingRateUnitsView_Row_ViewModel> SeedingRateUnitList { get; set; }
        SeedingRateUnitsView_AddEditView_ViewModel addEditViewModel = null;

        private ICommand addBtnPressed;
        private Boolean buttonIsEnabled;

        private ICommand moveUpCommand;
        private ICommand moveDownCommand;

        public SeedingRateUnitsView_ViewModel(CRDataContext dataContext) {
            gks = dataContext;
            addEditViewModel = new SeedingRateUnitsView_AddEditView_ViewModel();
            SeedingRateUnitList = new BindingList<SeedingRateUnitsView_Row_ViewModel>();
        }

        public override Type WPFViewType() {
            return typeof(SeedingRateUnitsView);
        }

        /// <summary>
        /// Sets App before LoadData; the header and first load happen here, while the constructor
        /// only receives the data context.
        /// </summary>
        public void SetApp(CropRecordsApp app) {
            App = app;
            HeaderText = "Seeding Rate Units";
            LoadData();
        }

        /// <summary>
        /// Clears the list first, so each call gives one row per record with every checkbox
        /// unchecked. It then recomputes ButtonIsEnabled, which ends up false.
        /// </summary>
        public void LoadData() {
            SeedingRateUnitList.Clear();

            foreach (var unit in Common.SeedRateUnits(gks.UserDBInfo)) {
                SeedingRateUnitsView_Row_ViewModel unitRowViewModel = new();
                unitRowViewModel.SeedingRateUnitLoadData(unit, this);
                SeedingRateUnitList.Add(unitRowViewModel);
            }
            RefreshButtonIsEnabled();
        }

        #region"events"
        // opens the window to add a new seed rate unit
        public ICommand AddBtnPressed {
            get {
                return addBtnPressed ?? (addBtnPressed = new DelegateCommand(AddSeedingRateUnit));
            }
        }

        /// <summary>
        /// Does nothing until SetApp has set App. The new record is not saved here; the window's OK
        /// saves it only if a field was changed from its initial value.
        /// </summary>
        public void AddSeedingRateUnit() {
            if (App != null) {
                var newSeedRateUnit = new SeedRateUnit(gks.UserDBInfo);
                SeedingRateUnitsView_AddEditView_ViewModel seedingrateunitVM = new SeedingRateUnitsView_AddEditView_ViewModel();
                seedingrateunitVM.TabbedView = TabbedView;
                seedingrateunitVM.SeedingRateUnitLoadData(newSeedRateUnit);
                App.DisplayWPFWindow(TabbedView, "Add Seed Rate Unit", ResizeMode.NoResize, new SeedingRateUnitsView_AddEditView(), seedingrateunitVM);
            }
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
            // True when at least one row is checked; an empty list gives false.
            ButtonIsEnabled = SeedingRateUnitList.Any(p => p.IsSelected);
        }

        #region "SeedRateUnit MOVE UP/DOWN"

        public ICommand MoveUpCommand {
            get {
                return moveUpCommand ?? (moveUpCommand = new DelegateCommand(MoveUpCheckViewModel));
            }
        }

        /// <summary>
        /// Walks the rows top to bottom, remembering the previous row. If the top row is checked,
        /// the loop stops at once and nothing moves. Otherwise every checked row is collected.
        /// Example: with rows A, B, C and B and C checked, B and then C are collected, and MoveUp
        /// is called for B and then for C. With A and C checked, nothing moves.
        /// </summary>
        void MoveUpCheckViewModel() {
            var selectedItemFound = false;
            SeedingRateUnitsView_Row_ViewModel seedingRateUnitRowViewModelItemToCheck = null;
            List<SeedingRateUnitsView_Row_ViewModel> seedingRateUnitRowViewModelSelectedItemsList = new();
            foreach (var seedingRateUnitRowViewModel in SeedingRateUnitList) {
                if (seedingRateUnitRowViewModel.IsSelected) {
                    if (seedingRateUnitRowViewModelItemToCheck == null) {
                        break;
                    }
                    selectedItemFound = true;
                    seedingRateUnitRowViewModelSelectedItemsList.Add(seedingRateUnitRowViewModel);
                }
                seedingRateUnitRowViewModelItemToCheck = seedingRateUnitRowViewModel;
            }
            if (selectedItemFound) {
                foreach (SeedingRateUnitsView_Row_ViewModel seedingRateUnitRowViewModel in seedingRateUnitRowViewModelSelectedItemsList) {
                    // Each move gets a new record instance loaded by ID instead of the row's held
                    // object.
                    Guid ID = seedingRateUnitRowViewModel.SeedRateUnit.SeedRateUnitID;
                    SeedRateUnit_Manager.MoveUp(new SeedRateUnit(gks.UserDBInfo, ID));
                }
                // LoadData replaces all row objects and clears their checks, so the old rows are
                // matched to the new ones by ID to restore the selection. Each re-check also calls
                // RefreshButtonIsEnabled.
                LoadData();
                foreach (SeedingRateUnitsView_Row_ViewModel furitem in seedingRateUnitRowViewModelSelectedItemsList) {
                    foreach (var stfaRow in SeedingRateUnitList) {
                        if (furitem.SeedRateUnit.SeedRateUnitID == stfaRow.SeedRateUnit.SeedRateUnitID) {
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
        /// Mirrors MoveUpCheckViewModel over Enumerable.Reverse, which yields a reversed sequence
        /// without reordering the list. A checked bottom row stops the loop. Otherwise the checked
        /// rows are moved down, starting with the lowest one.
        /// </summary>
        void MoveDownCheckViewModel() {
            var selectedItemFound = false;
            SeedingRateUnitsView_Row_ViewModel seedingRateUnitRowViewModelItemToCheck = null;
            List<SeedingRateUnitsView_Row_ViewModel> seedingRateUnitRowViewModelSelectedItemsList = new();
            foreach (var seedingRateUnitRowViewModel in SeedingRateUnitList.Reverse()) {
                if (seedingRateUnitRowViewModel.IsSelected) {
                    if (seedingRateUnitRowViewModelItemToCheck == null) {
                        break;
                    }
                    selectedItemFound = true;
                    seedingRateUnitRowViewModelSelectedItemsList.Add(seedingRateUnitRowViewModel);
                }
                seedingRateUnitRowViewModelItemToCheck = seedingRateUnitRowViewModel;
            }
            if (selectedItemFound) {
                foreach (SeedingRateUnitsView_Row_ViewModel seedingRateUnitRowViewModel in seedingRateUnitRowViewModelSelectedItemsList) {
                    Guid ID = seedingRateUnitRowViewModel.SeedRateUnit.SeedRateUnitID;
                    SeedRateUnit_Manager.MoveDown(new SeedRateUnit(gks.UserDBInfo, ID));
                }
                LoadData();
                foreach (SeedingRateUnitsView_Row_ViewModel furitem in seedingRateUnitRowViewModelSelectedItemsList) {
                    foreach (var stfaRow in SeedingRateUnitList.Reverse()) {
                        if (furitem.SeedRateUnit.SeedRateUnitID == stfaRow.SeedRateUnit.SeedRateUnitID) {
                            stfaRow.IsSelected = true;
                        }
                    }
                }
            }

            RefreshButtonIsEnabled();
        }

        public ICommand deleteCommand;
        public ICommand DeleteCommand {
            get {
                return deleteCommand ?? (deleteCommand = new DelegateCommand(DeleteCheckViewModel));
            }
        }

        /// <summary>
        /// Acts only on Yes. Checked rows are gathered first. Then, for each one, the records are
        /// re-read through Common.SeedRateUnits and the one with the same ID is deleted; the break
        /// stops after the first match. The list is rebuilt once at the end.
        /// </summary>
        void DeleteCheckViewModel() {
            //delete confirm
            if (MessageBox.Show("Are you sure you want to delete!!!",
                    "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes) {
                //collect all the items to be deleted
                List<SeedingRateUnitsView_Row_ViewModel> deleteItemsList = new();
                foreach (var seedingRateUnitRowViewModel in SeedingRateUnitList) {
                    if (seedingRateUnitRowViewModel.IsSelected) {
                        deleteItemsList.Add(seedingRateUnitRowViewModel);
                    }
                }
                //use the deleteItemsList to delete items from db
                foreach (SeedingRateUnitsView_Row_ViewModel deleteItem in deleteItemsList) {
                    foreach (var seedRateUnit in Common.SeedRateUnits(gks.UserDBInfo)) {
                        if (deleteItem.SeedRateUnitID == seedRateUnit.SeedRateUnitID) {
                            seedRateUnit.Delete();
                            break;
                        }
                    }
                }
                LoadData();
            }
        }

        /// <summary>
        /// Passes the row's own record object, so the window's OK changes it in place before
        /// saving.
        /// </summary>
        public void EditSeedingRateUnit(SeedRateUnit seedRateUnit) {
            if (App != null) {
                SeedingRateUnitsView_AddEditView_ViewModel seedingrateunitVM = new SeedingRateUnitsView_AddEditView_ViewModel();
                seedingrateunitVM.TabbedView = TabbedView;
                seedingrateunitVM.SeedingRateUnitLoadData(seedRateUnit);
                App.DisplayWPFWindow(TabbedView, "Edit Seed Rate Unit", ResizeMode.NoResize, new SeedingRateUnitsView_AddEditView(), seedingrateunitVM);
            }
        }

        #endregion
        #endregion

        #region "LOAD DATA"
        /// <summary>
        /// The SubscribedToEvents check keeps the handler from being registered twice.
        /// WeakEventManager holds the handler weakly, so the source does not keep this view model
        /// alive. App.crNotificationSource is read here, so App must be set first.
        /// </summary>
        public override void SubscribeEvents() {
            if (!SubscribedToEvents) {
                WeakEventManager<CREventSource, SeedRateUnit_EventArgs>.AddHandler(App.crNotificationSource, "SeedRateUnit_Event", On_SeedRateUnit_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents() {
            if (SubscribedToEvents) {
                WeakEventManager<CREventSource, SeedRateUnit_EventArgs>.RemoveHandler(App.crNotificationSource, "SeedRateUnit_Event", On_SeedRateUnit_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Create, update and destroy all trigger a full reload. Other verbs are ignored, and so
        /// are all events while UserDBInfo is null.
        /// </summary>
        public void On_SeedRateUnit_Event(object Source, SeedRateUnit_EventArgs args) {
            if (gks.UserDBInfo != null) {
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
        /// Empties the rows through ViewModelBase_Manager before the base dispose runs.
        /// </summary>
        public override void Dispose() {
            ViewModelBase_Manager.ClearBindingList(SeedingRateUnitList);
            base.Dispose();
        }
    }
}
