/*
 * Lists all fertilizer rate units as row view models and handles adding, editing, reordering and
 * deleting them. SetApp stores the app and calls LoadData, which rebuilds the BindingList from the
 * database and links each row back to this object. Rows report selection changes here, and
 * ButtonIsEnabled follows whether any row is selected. Reorder and delete act on the selected rows
 * through the data layer and then reload the whole list. Database notifications received after
 * SubscribeEvents also trigger a full reload.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.FertilizerRateUnits {

    [CropRecordsPCL.SRDITransient()]
    public class FertilizerRateUnitsView_ViewModel : ViewModelBase
    {
        FertilizerRateUnitsView_AddEditView_ViewModel addEditViewModel;
        /// <summary>
        /// Data context whose UserDBInfo is passed to every query, constructor and event check
        /// below.
        /// </summary>
        CRDataContext glq;
        public FertilizerRateUnitsView_ViewModel(CRDataContext dataContext) {
            glq = dataContext;
            addEditViewModel = new FertilizerRateUnitsView_AddEditView_ViewModel();
            FertilizerRateUnitList = new BindingList<FertilizerRateUnitsView_Row_ViewModel>();
        }
        public override Type WPFViewType() {
            return typeof(FertilizerRateUnitsView);
        }
        public BindingList<FertilizerRateUnitsView_Row_ViewModel> FertilizerRateUnitList { get; set; }

        public void SetApp(CropRecordsApp app) {
           App = app;
            this.HeaderText = "Fertilizer Rate Units";
            LoadData();

        }

        /// <summary>
        /// Clearing and rebuilding creates fresh row objects, so any selection is lost on every
        /// reload. Callers that need the selection back must reapply it afterwards, as the move
        /// methods do.
        /// </summary>
        public void LoadData() {
            FertilizerRateUnitList.Clear();
            IEnumerable<FertilizerRateUnit> lorus = Common.FertilizerRateUnits(glq.UserDBInfo);
            foreach (FertilizerRateUnit fertilizerRateUnit in lorus) {
                var viewModel = new FertilizerRateUnitsView_Row_ViewModel();
                viewModel.FertilizerRateUnitLoadData(fertilizerRateUnit, this);
                FertilizerRateUnitList.Add(viewModel);
            }
            // New rows start unselected, so after a reload this turns ButtonIsEnabled off.
            RefreshButtonIsEnabled();
        }

        #region Add

        private ICommand addBtnPressed;
        /// <summary>
        /// The command is created on first read and reused, as with the move and delete commands.
        /// </summary>
        public ICommand AddBtnPressed {
            get {
                if (addBtnPressed == null) {
                    addBtnPressed = new DelegateCommand(AddFertilizerRateUnit);
                }
                return addBtnPressed;
            }
        }

        /// <summary>
        /// Does nothing until SetApp has set App. The new record is only built in memory here; it
        /// reaches the database only if the dialog's OK path finds a field that differs from it.
        /// </summary>
        public void AddFertilizerRateUnit() {
            if (App!=null) {
                FertilizerRateUnit fertilizerRateUnit = new FertilizerRateUnit(glq.UserDBInfo);

                FertilizerRateUnitsView_AddEditView_ViewModel viewModel = new FertilizerRateUnitsView_AddEditView_ViewModel();
                viewModel.TabbedView = this.TabbedView;
                viewModel.FertilizerRateUnitLoadData(fertilizerRateUnit);

                App.DisplayWPFWindow(this.TabbedView, "Add Fertilizer Rate Unit", ResizeMode.NoResize, new FertilizerRateUnitsView_AddEditView(), viewModel);
            }
        }

        bool buttonIsEnabled = false;
        public bool ButtonIsEnabled {
            get => buttonIsEnabled;
            set {
                buttonIsEnabled = value;

                OnPropertyChanged("ButtonIsEnabled");
            }
        }

        public void RefreshButtonIsEnabled() {
            // Example: three rows with only the second selected gives true; clearing that
            // selection gives false.
            ButtonIsEnabled = FertilizerRateUnitList.Any(p => p.IsSelected);
        }

        #endregion

        #region Move
        private ICommand moveUpCommand;
        public ICommand MoveUpCommand {
            get {
                if (moveUpCommand == null) {
                    moveUpCommand = new DelegateCommand(MoveUpCheckViewModel);
                }
                return moveUpCommand;
            }
        }
        /// <summary>
        /// Scans top to bottom while remembering the previous row. A selected top row breaks the
        /// scan before anything is collected, so no row moves, including other selected rows.
        /// Example: rows A, B, C with B and C selected collects [B, C] and calls MoveUp for B, then
        /// for C. With A and C selected, nothing moves.
        /// </summary>
        private void MoveUpCheckViewModel() {

            bool selectedFound = false;
            FertilizerRateUnitsView_Row_ViewModel previousRowViewModel = null;

            List<FertilizerRateUnitsView_Row_ViewModel> list = new List<FertilizerRateUnitsView_Row_ViewModel>();
            foreach (FertilizerRateUnitsView_Row_ViewModel rowViewModel in this.FertilizerRateUnitList) {
                if (rowViewModel.IsSelected) {
                    if (previousRowViewModel == null) {
                        break;
                    }
                    else {
                        selectedFound = true;
                        list.Add(rowViewModel);
                    }
                }
                previousRowViewModel = rowViewModel;
            }
            if (selectedFound) {
                foreach (FertilizerRateUnitsView_Row_ViewModel rowViewModel in list) {
                    Guid selectedGuid = rowViewModel.FertilizerRateUnit.FertilizerRateUnitID;
                    // Each move call gets a record freshly constructed from the selected row's ID
                    // rather than the row's own object.
                    FertilizerRateUnit_Manager.MoveUp(new FertilizerRateUnit(glq.UserDBInfo, selectedGuid));
                }
                // Reload to show the new order, then reselect the moved rows by matching IDs,
                // since the reload discarded the old selection.
                LoadData();
                foreach (FertilizerRateUnitsView_Row_ViewModel rowViewModel in list) {
                    foreach (FertilizerRateUnitsView_Row_ViewModel newRowViewModel in FertilizerRateUnitList) {
                        if (rowViewModel.FertilizerRateUnit.FertilizerRateUnitID == newRowViewModel.FertilizerRateUnit.FertilizerRateUnitID) {
                            newRowViewModel.IsSelected = true;
                        }
                    }
                }
            }
            RefreshButtonIsEnabled();
        }

        private ICommand moveDownCommand;
        public ICommand MoveDownCommand {
            get {
                if (moveDownCommand == null) {
                    moveDownCommand = new DelegateCommand(MoveDownCheckViewModel);
                }
                return moveDownCommand;
            }
        }
        /// <summary>
        /// Mirror of MoveUpCheckViewModel working from the bottom. The list is walked in reverse,
        /// so a selected bottom row stops the scan and nothing moves, and MoveDown is called
        /// starting with the lowest selected row.
        /// </summary>
        private void MoveDownCheckViewModel() {
            bool selectedFound = false;
            FertilizerRateUnitsView_Row_ViewModel previousRowViewModel = null;

            List<FertilizerRateUnitsView_Row_ViewModel> list = new List<FertilizerRateUnitsView_Row_ViewModel>();
            foreach (FertilizerRateUnitsView_Row_ViewModel rowViewModel in this.FertilizerRateUnitList.Reverse()) {
                if (rowViewModel.IsSelected) {
                    if (previousRowViewModel == null) {
                        break;
                    }
                    else {
                        selectedFound = true;
                        list.Add(rowViewModel);
                    }
                }
                previousRowViewModel = rowViewModel;
            }
            if (selectedFound) {
                foreach (FertilizerRateUnitsView_Row_ViewModel rowViewModel in list) {
                    Guid selectedGuid = rowViewModel.FertilizerRateUnit.FertilizerRateUnitID;
                    FertilizerRateUnit_Manager.MoveDown(new FertilizerRateUnit(glq.UserDBInfo, selectedGuid));
                }
                LoadData();
                foreach (FertilizerRateUnitsView_Row_ViewModel rowViewModel in list) {
                    foreach (FertilizerRateUnitsView_Row_ViewModel newRowViewModel in this.FertilizerRateUnitList.Reverse()) {
                        if (rowViewModel.FertilizerRateUnit.FertilizerRateUnitID == newRowViewModel.FertilizerRateUnit.FertilizerRateUnitID) {
                            newRowViewModel.IsSelected = true;
                        }
                    }
                }
            }
            RefreshButtonIsEnabled();
        }
        #endregion

        #region Delete
        public ICommand deleteCommand;
        public ICommand DeleteCommand {
            get {
                if (deleteCommand == null) {
                    deleteCommand = new DelegateCommand(DeleteCheckViewModel);
                }
                return deleteCommand;
            }
        }

        /// <summary>
        /// Asks once for confirmation even when nothing is selected; in that case the method only
        /// reloads.
        /// </summary>
        private void DeleteCheckViewModel() {
            MessageBoxResult result = MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes) {
                List<FertilizerRateUnitsView_Row_ViewModel> list = new List<FertilizerRateUnitsView_Row_ViewModel>();
                foreach (FertilizerRateUnitsView_Row_ViewModel rowViewModel in FertilizerRateUnitList) {
                    if (rowViewModel.IsSelected) {
                        list.Add(rowViewModel);
                    }
                }
                foreach (FertilizerRateUnitsView_Row_ViewModel rowViewModel in list) {
                    // For each selected row, the records are fetched again and the one with the
                    // same ID is deleted; break stops the search after the first match.
                    foreach (FertilizerRateUnit fertilizerRateUnit in Common.FertilizerRateUnits(glq.UserDBInfo)) {
                        if (rowViewModel.FertilizerRateUnitID == fertilizerRateUnit.FertilizerRateUnitID) {
                            fertilizerRateUnit.Delete();
                            break;
                        }
                    }
                }
                LoadData();
            }
        }
        #endregion 

        /// <summary>
        /// Called by a row's EditCommand. The dialog gets the same record object as the row, and
        /// nothing happens until App is set.
        /// </summary>
        public void EditFertilizerRateUnit(FertilizerRateUnit fertilizerRateUnit) {

            if (App != null) {
                FertilizerRateUnitsView_AddEditView_ViewModel viewModel = new FertilizerRateUnitsView_AddEditView_ViewModel();
                viewModel.TabbedView = this.TabbedView;
                viewModel.FertilizerRateUnitLoadData(fertilizerRateUnit);

                App.DisplayWPFWindow(this.TabbedView, "Edit Fertilizer Rate Unit", ResizeMode.NoResize, new FertilizerRateUnitsView_AddEditView(), viewModel);
            }


        }


        /// <summary>
        /// App must already be set, since its notification source is used. The handler is added
        /// only while SubscribedToEvents is false, and WeakEventManager holds it weakly, so the
        /// source alone does not keep this view model alive.
        /// </summary>
        public override void SubscribeEvents() {

            if (this.SubscribedToEvents == false) {
                WeakEventManager<CropRecordsClientDB.CREventSource, FertilizerRateUnit_EventArgs>.AddHandler(App.crNotificationSource, "FertilizerRateUnit_Event", On_FertilizerRateUnit_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Removal mirrors SubscribeEvents and only happens while SubscribedToEvents is true.
        /// </summary>
        public override void UnsubscribeEvents() {

            if (this.SubscribedToEvents == true) {
                WeakEventManager<CropRecordsClientDB.CREventSource, FertilizerRateUnit_EventArgs>.RemoveHandler(App.crNotificationSource, "FertilizerRateUnit_Event", On_FertilizerRateUnit_Event);
            }
            base.UnsubscribeEvents();

        }
        /// <summary>
        /// Create, Update and Destroy all reload the whole list, dropping any selection; other
        /// verbs and a null UserDBInfo are ignored.
        /// </summary>
        public void On_FertilizerRateUnit_Event(object? Source, FertilizerRateUnit_EventArgs args) {

            if (glq.UserDBInfo is not null) {
                if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Create) {
                    LoadData();
                    return;
                }
                if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update) {
                    LoadData();
                    return;
                }
                if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Destroy) {
                    LoadData();
                }
            }


        }
        /// <summary>
        /// Empties the row list through ViewModelBase_Manager before the base disposal runs.
        /// </summary>
        public override void Dispose() {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<FertilizerRateUnitsView_Row_ViewModel>(this.FertilizerRateUnitList);
            base.Dispose();
        }


    }
}
