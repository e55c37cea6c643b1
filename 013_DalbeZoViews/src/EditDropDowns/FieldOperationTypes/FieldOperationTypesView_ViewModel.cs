/*
 * Drives the field operation types editor: it lists every FieldWorkType as a row view model and
 * lets the user add, delete and reorder them. SetApp stores the app, sets the header and calls
 * LoadData, which rebuilds FieldOperationTypeList from Common.FieldWorkTypes. A move that takes
 * place and a confirmed delete change records in the database and then reload the list; add saves
 * a record without reloading. Each row keeps a reference back to this view model and calls
 * RefreshButtonIsEnabled when its selection changes. Once SubscribeEvents has run, create, update
 * and destroy notifications for FieldWorkType also reload the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CropRecordsClientDB;
using System.ComponentModel;
using CropRecordsWPF;
using CropRecordsPCL;

namespace DalbeZo.Views.EditDropDowns.FieldOperationTypes
{
    [SRDITransient]
    public class FieldOperationTypesView_ViewModel : ViewModelBase
    {
        #region Constructor, ViewModel factory, Data Loader, WPF Type, General Properties

        private CRDataContext dataContext;

        /// <summary>
        /// The list starts empty and is filled only by LoadData, which SetApp triggers.
        /// </summary>
        public FieldOperationTypesView_ViewModel(CRDataContext dataContext)
        {
            this.dataContext = dataContext;

            // Default
            this.FieldOperationTypeList = new BindingList<FieldOperationTypesView_Row_ViewModel>();
        }
        public override Type WPFViewType()
        {
            return typeof(FieldOperationTypesView);
        }

        public BindingList<FieldOperationTypesView_Row_ViewModel> FieldOperationTypeList { get; set; }

        /// <summary>
        /// Must run before SubscribeEvents, which reads App.crNotificationSource.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            this.App = app;
            HeaderText = "Field Operation Types";
            LoadData();
        }

        /// <summary>
        /// Rebuilds the rows from scratch: every existing row view model is dropped and a new one
        /// is made per FieldWorkType, so IsSelected is false on all rows afterwards. The list order
        /// is the order in which Common.FieldWorkTypes yields the records.
        /// </summary>
        public void LoadData()
        {
            FieldOperationTypeList.Clear();

            foreach (FieldWorkType fieldWorkType in Common.FieldWorkTypes(dataContext.UserDBInfo))
            {
                FieldOperationTypesView_Row_ViewModel row_VM = new FieldOperationTypesView_Row_ViewModel();
                row_VM.FieldOperationTypeLoadData(fieldWorkType, this);
                this.FieldOperationTypeList.Add(row_VM);
            }

            // With every row freshly unselected, this sets ButtonIsEnabled to false unless a
            // caller reselects rows afterwards.
            this.RefreshButtonIsEnabled();
        }
        #endregion Constructor, ViewModel factory, Data Loader, WPF Type, General Properties

        #region Add Button
        private ICommand addBtnPressed;
        public ICommand AddBtnPressed
        {
            get
            {
                return this.addBtnPressed ?? (this.addBtnPressed = new DelegateCommand(AddFieldOperationType));
            }
        }
        /// <summary>
        /// Creates and saves a new FieldWorkType but leaves FieldOperationTypeList alone; the rows
        /// change only when LoadData runs again, for instance from On_FieldWorkType_Event.
        /// </summary>
        public void AddFieldOperationType()
        {
            FieldOperationTypesView_Row_ViewModel FieldOperationTypeAdded = new FieldOperationTypesView_Row_ViewModel();
            
            // DateTime.UtcNow.Ticks grows with time, so a type added later this way gets a larger
            // SortOrder than one added earlier.
            FieldWorkType newFieldOperationType = new FieldWorkType(dataContext.UserDBInfo)
            {
                SortOrder = DateTime.UtcNow.Ticks,
                Description = FieldOperationTypeAdded.Description,
            };
            newFieldOperationType.Save();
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
        /// True when at least one row is selected; each row's IsSelected setter calls this, so
        /// ButtonIsEnabled follows the selection as it changes.
        /// </summary>
        public void RefreshButtonIsEnabled()
        {
            ButtonIsEnabled = FieldOperationTypeList.Any(p => p.IsSelected);
        }
        #endregion

        #region Commands Private Methods
        private ICommand moveUpCommand;
        public ICommand MoveUpCommand
        {
            get
            {
                return this.moveUpCommand ?? (this.moveUpCommand = new DelegateCommand(MoveUpCheckViewModel));
            }
        }
        /// <summary>
        /// Moves every selected row up one place, or none at all. Rows are scanned top to bottom,
        /// and previous is null only for the first row, so a selected first row breaks the loop
        /// with foundSelected still false. Example: for rows A, B, C with B and C selected, the
        /// list to move is [B, C] and each is moved up in that order; with A and C selected,
        /// nothing moves.
        /// </summary>
        private void MoveUpCheckViewModel()
        {
            bool foundSelected = false;
            FieldOperationTypesView_Row_ViewModel previous = null;
            List<FieldOperationTypesView_Row_ViewModel> FieldOperationTypesToMove = new List<FieldOperationTypesView_Row_ViewModel>();
            foreach (FieldOperationTypesView_Row_ViewModel current in FieldOperationTypeList)
            {
                if (current.IsSelected)
                {
                    // if previous does not exist
                    if (previous == null)
                        break; // If we cannot move up, we cannot move anything

                    foundSelected = true;
                    FieldOperationTypesToMove.Add(current);
                }
                previous = current;
            }
            if (foundSelected)
            {
                foreach (FieldOperationTypesView_Row_ViewModel currentVM in FieldOperationTypesToMove)
                {
                    Guid fieldOperationTypeID = currentVM.FieldWorkType.FieldWorkTypeID;
                    // A fresh FieldWorkType is built from the ID and handed to
                    // FieldWorkType_Manager.MoveUp, instead of the row's cached record.
                    FieldWorkType fieldNoteType = new FieldWorkType(dataContext.UserDBInfo, fieldOperationTypeID);
                    FieldWorkType_Manager.MoveUp(fieldNoteType);
                }
                // The reload replaces every row view model, so the moved rows lose their selection
                // until the loop below restores it.
                LoadData();

                // Keep positions
                foreach (FieldOperationTypesView_Row_ViewModel prevVM in FieldOperationTypesToMove)
                {
                    // prevVM = the old ViewModel, vm = the viewModel just loaded
                    foreach (FieldOperationTypesView_Row_ViewModel vm in FieldOperationTypeList)
                    {
                        // Rows are matched by FieldWorkTypeID because the reloaded rows are new
                        // objects; each match sets IsSelected, which also calls
                        // RefreshButtonIsEnabled.
                        if (prevVM.FieldWorkType.FieldWorkTypeID == vm.FieldWorkType.FieldWorkTypeID)
                        {                            
                            vm.IsSelected = true;
                        }
                    }
                }
            }
            // Runs on every path, including when nothing moved.
            RefreshButtonIsEnabled();
        }

        private ICommand moveDownCommand;
        public ICommand MoveDownCommand
        {
            get
            {
                return this.moveDownCommand ?? (this.moveDownCommand = new DelegateCommand(MoveDownCheckViewModel));
            }
        }

        /// <summary>
        /// Mirror of MoveUpCheckViewModel scanning from the bottom: a selected last row means
        /// nothing moves. The rows to move are gathered bottom first, so for A, B, C with A and B
        /// selected, MoveDown is called for B before A.
        /// </summary>
        private void MoveDownCheckViewModel()
        {
            bool foundSelected = false;
            FieldOperationTypesView_Row_ViewModel next = null;
            List<FieldOperationTypesView_Row_ViewModel> FieldOperationTypesToMove = new List<FieldOperationTypesView_Row_ViewModel>();
            // LINQ's Reverse yields the rows in reverse order without changing the BindingList
            // itself.
            foreach (FieldOperationTypesView_Row_ViewModel current in FieldOperationTypeList.Reverse())
            {
                if (current.IsSelected)
                {
                    // if next does not exist
                    if (next == null)
                        break; // If we cannot move down, we cannot move anything

                    foundSelected = true;
                    FieldOperationTypesToMove.Add(current);
                }
                next = current;
            }
            if (foundSelected)
            {
                foreach (FieldOperationTypesView_Row_ViewModel currentVM in FieldOperationTypesToMove)
                {
                    Guid fieldOperationTypeID = currentVM.FieldWorkType.FieldWorkTypeID;
                    FieldWorkType fieldNoteType = new FieldWorkType(dataContext.UserDBInfo, fieldOperationTypeID);
                    FieldWorkType_Manager.MoveDown(fieldNoteType);
                }
                LoadData();
                
                // Keep positions
                foreach (FieldOperationTypesView_Row_ViewModel prevVM in FieldOperationTypesToMove)
                {
                    // prevVM = the old ViewModel, vm = the viewModel just loaded
                    foreach (FieldOperationTypesView_Row_ViewModel vm in FieldOperationTypeList.Reverse())
                    {
                        if (prevVM.FieldWorkType.FieldWorkTypeID == vm.FieldWorkType.FieldWorkTypeID)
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
        /// Does nothing unless the user answers Yes. Selected rows are collected first; then, for
        /// each one, the current FieldWorkTypes are fetched again and the record with the same ID
        /// is deleted, and an ID with no match is skipped. The list is reloaded once at the end.
        /// </summary>
        void DeleteCheckViewModel()
        {
            if (System.Windows.MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
            {
                System.Collections.Generic.List<FieldOperationTypesView_Row_ViewModel> deleteList = new System.Collections.Generic.List<FieldOperationTypesView_Row_ViewModel>();
                foreach (FieldOperationTypesView_Row_ViewModel vm in FieldOperationTypeList)
                {
                    if (vm.IsSelected)
                    {
                        deleteList.Add(vm);
                    }
                }
                foreach (FieldOperationTypesView_Row_ViewModel viewModel in deleteList)
                {
                    foreach (FieldWorkType fieldItem in CropRecordsClientDB.Common.FieldWorkTypes(dataContext.UserDBInfo))
                    {
                        if (viewModel.FieldWorkTypeID == fieldItem.FieldWorkTypeID)
                        {
                            fieldItem.Delete();
                            break;
                        }
                    }
                }
                LoadData();
            }
        }
        #region SubscribeEvents
        /// <summary>
        /// WeakEventManager finds the event on CREventSource by the name given, so the string must
        /// match that event's name; the weak subscription also keeps the source from holding this
        /// view model alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            // Subscribe to notifications
            if (!SubscribedToEvents)
                System.Windows.WeakEventManager<CREventSource, FieldWorkType_EventArgs>.AddHandler(App.crNotificationSource, "FieldWorkType_Event", On_FieldWorkType_Event);
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
                System.Windows.WeakEventManager<CREventSource, FieldWorkType_EventArgs>.RemoveHandler(App.crNotificationSource, "FieldWorkType_Event", On_FieldWorkType_Event);
            base.UnsubscribeEvents();
        }
        /// <summary>
        /// Create, Update and Destroy all trigger a full reload, which clears any selection; other
        /// verbs are ignored, and so is every event while UserDBInfo is null.
        /// </summary>
        public void On_FieldWorkType_Event(object Source, FieldWorkType_EventArgs args)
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
        /// Clears the rows through ViewModelBase_Manager before base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<FieldOperationTypesView_Row_ViewModel>(FieldOperationTypeList);
            base.Dispose();
        }
    }
}
