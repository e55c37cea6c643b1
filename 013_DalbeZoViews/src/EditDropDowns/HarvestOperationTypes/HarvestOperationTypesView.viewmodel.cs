/*
 * Drives the harvest operation types editor: it shows each HarvestOperationType as a row view
 * model in HarvestOperationTypeList and offers add, delete, move up and move down commands. SetApp
 * must come first, because it stores the app, sets the header and loads the rows. Reordering goes
 * through the injected HarvestOperationType_Manager. After a move that takes place or a confirmed
 * delete, the list is rebuilt from Common.HarvestOperationTypes, and moved rows are selected
 * again. After SubscribeEvents, create, update and destroy notifications for harvest operation
 * types also rebuild the list, while ButtonIsEnabled tracks whether any row is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;
using CropRecordsPCL;

namespace DalbeZo.Views.EditDropDowns.HarvestOperationTypes
{
    [SRDISingleton]
    public class HarvestOperationTypesView_ViewModel : ViewModelBase
    {
        #region Constructor, ViewModel factory, Data Loader, WPF Type, General Properties

        private CRDataContext dataContext;
        private HarvestOperationType_Manager harvestOperationTypeManager;

        /// <summary>
        /// Both dependencies are injected; the manager instance handles all reordering, and the
        /// list stays empty until LoadData runs.
        /// </summary>
        public HarvestOperationTypesView_ViewModel(CRDataContext dataContext, HarvestOperationType_Manager harvestOperationTypeManager)
        {
            // Injection
            this.dataContext = dataContext;
            this.harvestOperationTypeManager = harvestOperationTypeManager;

            // Default
            this.HarvestOperationTypeList = new BindingList<HarvestOperationTypesView_Row_ViewModel>();

        }

        public override Type WPFViewType()
        {
            return typeof(HarvestOperationTypesView);
        }

        public BindingList<HarvestOperationTypesView_Row_ViewModel> HarvestOperationTypeList { get; set; }

        /// <summary>
        /// Sets App before anything reads App.crNotificationSource in SubscribeEvents, then fills
        /// the list.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            this.App = app;
            HeaderText = "Harvest Operation Types";
            LoadData();
        }

        /// <summary>
        /// Discards all current rows and creates one new row per HarvestOperationType, in the order
        /// Common.HarvestOperationTypes yields them, so selection state held by the old rows is not
        /// carried over.
        /// </summary>
        public void LoadData()
        {
            HarvestOperationTypeList.Clear();

            foreach (HarvestOperationType HarvestOperationType in Common.HarvestOperationTypes(dataContext.UserDBInfo))
            {
                HarvestOperationTypesView_Row_ViewModel row_VM = new HarvestOperationTypesView_Row_ViewModel();
                row_VM.HarvestOperationTypeLoadData(HarvestOperationType, this);
                this.HarvestOperationTypeList.Add(row_VM);
            }

            this.RefreshButtonIsEnabled();
        }
        #endregion Constructor, ViewModel factory, Data Loader, WPF Type, General Properties

        #region Add Button
        ICommand addBtnPressed;
        public ICommand AddBtnPressed
        {
            get
            {
                return this.addBtnPressed ?? (this.addBtnPressed = new DelegateCommand(AddHarvestOperationType));
            }
        }
        /// <summary>
        /// Saves a new record only; HarvestOperationTypeList stays as it is until LoadData runs,
        /// for example through On_HarvestOperationType_Event.
        /// </summary>
        public void AddHarvestOperationType()
        {
            HarvestOperationTypesView_Row_ViewModel HarvestOperationTypeAdded = new HarvestOperationTypesView_Row_ViewModel();

            // SortOrder takes the current UTC tick count, which increases over time, so each later
            // addition gets a larger value than the earlier ones.
            HarvestOperationType newHarvestOperationType = new HarvestOperationType(dataContext.UserDBInfo)
            {
                SortOrder = DateTime.UtcNow.Ticks,
                Description = HarvestOperationTypeAdded.Description,
            };
            newHarvestOperationType.Save();
        }
        #endregion

        #region Move and Up and Down Buttons

        #region IsEnabled Methods
        bool buttonIsEnabled;
        public bool ButtonIsEnabled
        {
            get
            {
                return this.buttonIsEnabled;
            }
            set
            {
                this.buttonIsEnabled = value;
                OnPropertyChanged("ButtonIsEnabled");
            }
        }
        /// <summary>
        /// ButtonIsEnabled becomes true as soon as any row reports IsSelected, and false for an
        /// empty list.
        /// </summary>
        public void RefreshButtonIsEnabled()
        {
            ButtonIsEnabled = HarvestOperationTypeList.Any(p => p.IsSelected);
        }
        #endregion

        #region Commands Private Methods
        ICommand moveUpCommand;
        public ICommand MoveUpCommand
        {
            get
            {
                return this.moveUpCommand ?? (this.moveUpCommand = new DelegateCommand(MoveUpCheckViewModel));
            }
        }
        /// <summary>
        /// Moves all selected rows one step up, or none. The scan runs top to bottom and only the
        /// first row has no previous, so a selected first row breaks the loop before foundSelected
        /// is set. For rows A, B, C, D with C and D selected, C and then D are moved up; with A and
        /// D selected, nothing moves.
        /// </summary>
        private void MoveUpCheckViewModel()
        {
            bool foundSelected = false;
            HarvestOperationTypesView_Row_ViewModel previous = null;
            List<HarvestOperationTypesView_Row_ViewModel> HarvestOperationTypesToMove = new List<HarvestOperationTypesView_Row_ViewModel>();
            foreach (HarvestOperationTypesView_Row_ViewModel current in HarvestOperationTypeList)
            {
                if (current.IsSelected)
                {
                    // if previous does not exist
                    if (previous == null)
                        break; // If we cannot move up, we cannot move anything

                    foundSelected = true;
                    HarvestOperationTypesToMove.Add(current);
                }
                previous = current;
            }
            if (foundSelected)
            {
                foreach (HarvestOperationTypesView_Row_ViewModel currentVM in HarvestOperationTypesToMove)
                {
                    Guid HarvestOperationTypeID = currentVM.HarvestOperationType.HarvestOperationTypeID;
                    // The manager receives a HarvestOperationType constructed from the ID, not the
                    // row's own HarvestOperationType object.
                    HarvestOperationType HarvestOperationType = new HarvestOperationType(dataContext.UserDBInfo, HarvestOperationTypeID);
                    harvestOperationTypeManager.MoveUp(HarvestOperationType);
                }
                // The reload creates new row objects, so the next loop finds the moved records by
                // HarvestOperationTypeID and marks them selected again.
                LoadData();

                // Keep positions
                foreach (HarvestOperationTypesView_Row_ViewModel prevVM in HarvestOperationTypesToMove)
                {
                    // prevVM = the old ViewModel, vm = the viewModel just loaded
                    foreach (HarvestOperationTypesView_Row_ViewModel vm in HarvestOperationTypeList)
                    {
                        if (prevVM.HarvestOperationType.HarvestOperationTypeID == vm.HarvestOperationType.HarvestOperationTypeID)
                        {                            
                            vm.IsSelected = true;
                        }
                    }
                }
            }
            // Called even when nothing moved, and after reselection, so the button state reflects
            // the restored selection.
            RefreshButtonIsEnabled();
        }

        ICommand moveDownCommand;
        public ICommand MoveDownCommand
        {
            get
            {
                return this.moveDownCommand ?? (this.moveDownCommand = new DelegateCommand(MoveDownCheckViewModel));
            }
        }

        /// <summary>
        /// Same rules as moving up, but scanned from the bottom with LINQ's Reverse, which leaves
        /// the list itself untouched: a selected last row stops everything. The collected rows are
        /// in bottom-up order, so for A, B, C, D with B and C selected, C is moved down before B.
        /// </summary>
        private void MoveDownCheckViewModel()
        {
            bool foundSelected = false;
            HarvestOperationTypesView_Row_ViewModel next = null;
            List<HarvestOperationTypesView_Row_ViewModel> HarvestOperationTypesToMove = new List<HarvestOperationTypesView_Row_ViewModel>();
            foreach (HarvestOperationTypesView_Row_ViewModel current in HarvestOperationTypeList.Reverse())
            {
                if (current.IsSelected)
                {
                    // if next does not exist
                    if (next == null)
                        break; // If we cannot move down, we cannot move anything

                    foundSelected = true;
                    HarvestOperationTypesToMove.Add(current);
                }
                next = current;
            }
            if (foundSelected)
            {
                foreach (HarvestOperationTypesView_Row_ViewModel currentVM in HarvestOperationTypesToMove)
                {
                    Guid HarvestOperationTypeID = currentVM.HarvestOperationType.HarvestOperationTypeID;
                    HarvestOperationType HarvestOperationType = new HarvestOperationType(dataContext.UserDBInfo, HarvestOperationTypeID);
                    harvestOperationTypeManager.MoveDown(HarvestOperationType);
                }
                LoadData();
                
                // Keep positions
                foreach (HarvestOperationTypesView_Row_ViewModel prevVM in HarvestOperationTypesToMove)
                {
                    // prevVM = the old ViewModel, vm = the viewModel just loaded
                    foreach (HarvestOperationTypesView_Row_ViewModel vm in HarvestOperationTypeList.Reverse())
                    {
                        if (prevVM.HarvestOperationType.HarvestOperationTypeID == vm.HarvestOperationType.HarvestOperationTypeID)
                        {                            
                            vm.IsSelected = true;
                        }
                    }
                }
            }
            RefreshButtonIsEnabled();
        }
        #endregion

        #endregion
        public ICommand deleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                return this.deleteCommand ?? (this.deleteCommand = new DelegateCommand(DeleteCheckViewModel));
            }
        }
        /// <summary>
        /// Runs only after a Yes in the confirmation box. Selected rows are gathered into
        /// deleteList first. For each one, the records are read again from
        /// Common.HarvestOperationTypes, the first with a matching ID is deleted, and the inner
        /// loop stops. A single LoadData at the end rebuilds the rows.
        /// </summary>
        void DeleteCheckViewModel()
        {
            if (System.Windows.MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
            {
                List<HarvestOperationTypesView_Row_ViewModel> deleteList = new List<HarvestOperationTypesView_Row_ViewModel>();
                foreach (HarvestOperationTypesView_Row_ViewModel vm in HarvestOperationTypeList)
                {
                    if (vm.IsSelected)
                    {
                        deleteList.Add(vm);
                    }
                }
                foreach (HarvestOperationTypesView_Row_ViewModel viewModel in deleteList)
                {
                    foreach (HarvestOperationType HarvestOperationType in Common.HarvestOperationTypes(dataContext.UserDBInfo))
                    {
                        if (viewModel.HarvestOperationTypeID == HarvestOperationType.HarvestOperationTypeID)
                        {
                            HarvestOperationType.Delete();
                            break;
                        }
                    }
                }
                LoadData();
            }
        }
        #region SubscribeEvents
        /// <summary>
        /// Adds a weak handler for the event named HarvestOperationType_Event on
        /// App.crNotificationSource only while SubscribedToEvents is false. The event is looked up
        /// by that name, and the weak reference lets this view model be collected even while the
        /// source lives.
        /// </summary>
        public override void SubscribeEvents()
        {
            // Subscribe to notifications
            if (!SubscribedToEvents)
                System.Windows.WeakEventManager<CREventSource, HarvestOperationType_EventArgs>.AddHandler(App.crNotificationSource, "HarvestOperationType_Event", On_HarvestOperationType_Event);
            base.SubscribeEvents();
        }
        /// <summary>
        /// Removes the same handler, so the source, the event name and the method must match those
        /// used in SubscribeEvents.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
                System.Windows.WeakEventManager<CREventSource, HarvestOperationType_EventArgs>.RemoveHandler(App.crNotificationSource, "HarvestOperationType_Event", On_HarvestOperationType_Event);
            base.UnsubscribeEvents();
        }
        /// <summary>
        /// Each of Create, Update and Destroy reloads the whole list, discarding the old rows; any
        /// other verb, or a null UserDBInfo, leaves the list as it is.
        /// </summary>
        public void On_HarvestOperationType_Event(object Source, HarvestOperationType_EventArgs args)
        {
            if (dataContext.UserDBInfo == null)
            {
                return;
            }
            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                LoadData();
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                LoadData();
            }
            else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                LoadData();
            }
        }
        #endregion
        /// <summary>
        /// Clears the rows via ViewModelBase_Manager before base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<HarvestOperationTypesView_Row_ViewModel>(HarvestOperationTypeList);
            base.Dispose();
        }
    }
}
