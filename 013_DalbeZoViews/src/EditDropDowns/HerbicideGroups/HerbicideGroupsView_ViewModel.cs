/*
 * Backs the herbicide groups editor: a list of row view models built from
 * CropRecordsClientDB.Common.HerbicideGroups, plus add, move up, move down and delete commands.
 * SetApp must be called first. It stores App, sets the header and runs LoadData, and
 * SubscribeEvents reads App. Each change goes straight to the database. The list is then rebuilt
 * by LoadData, either directly or through On_HerbicideGroup_Event. Rows call
 * RefreshButtonIsEnabled whenever their selection changes, which keeps ButtonIsEnabled true while
 * at least one row is selected.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;


namespace DalbeZo.Views.EditDropDowns.HerbicideGroups
{
    [CropRecordsPCL.SRDITransient]
    public class HerbicideGroupsView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Data context whose UserDBInfo scopes every query, new entity and manager call in this
        /// class.
        /// </summary>
        CRDataContext hdc;
        System.Windows.Input.ICommand addBtnPressed;
        bool buttonIsEnabled;
        System.Windows.Input.ICommand moveUpCommand;
        System.Windows.Input.ICommand moveDownCommand;
        public System.Windows.Input.ICommand deleteCommand;

        /// <summary>
        /// Only stores the data context and creates an empty list. Rows appear once SetApp calls
        /// LoadData.
        /// </summary>
        public HerbicideGroupsView_ViewModel(CRDataContext dataContext)
            : base()
        {
            hdc = dataContext;

            HerbicideGroupList = new System.ComponentModel.BindingList<HerbicideGroupsView_Row_ViewModel>();
        }
        public override System.Type WPFViewType()
        {
            return typeof(HerbicideGroupsView);
        }

        #region Bindings
        public System.ComponentModel.BindingList<HerbicideGroupsView_Row_ViewModel> HerbicideGroupList { get; set; }
        #endregion
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            HeaderText = "Herbicide Groups";

            LoadData();
        }
        /// <summary>
        /// Rebuilds the list from scratch. Each call replaces the row objects, so selection is lost
        /// and must be restored by the caller, as the move commands do. Fresh rows start unselected
        /// and loading them never touches IsSelected, so RefreshButtonIsEnabled has to be called
        /// explicitly at the end.
        /// </summary>
        public void LoadData()
        {
            HerbicideGroupList.Clear();
            foreach (HerbicideGroup harvestOperationType in CropRecordsClientDB.Common.HerbicideGroups(this.hdc.UserDBInfo))
            {
                HerbicideGroupsView_Row_ViewModel rtvm = new HerbicideGroupsView_Row_ViewModel();
                rtvm.HerbicideGroupLoadData(harvestOperationType, this);
                HerbicideGroupList.Add(rtvm);
            }
            RefreshButtonIsEnabled();
        }

        #region Buttons
        public System.Windows.Input.ICommand AddBtnPressed
        {
            get
            {
                // Created on first read and cached, so bindings always get the same command
                // instance.
                return (addBtnPressed == null) ? addBtnPressed = new DelegateCommand(AddHerbicideGroup) : addBtnPressed;
            }
        }
        /// <summary>
        /// Saves a new database entry without touching the list. The list changes only when
        /// LoadData runs, which On_HerbicideGroup_Event does for a Create event.
        /// </summary>
        public void AddHerbicideGroup()
        {
            HerbicideGroupsView_Row_ViewModel newViewModel = new HerbicideGroupsView_Row_ViewModel();

            // The unloaded row view model's name field still holds its default, and that becomes
            // the new entry's name. DateTime.UtcNow.Ticks grows over time, so an entry added later
            // gets a larger SortOrder than earlier ones.
            HerbicideGroup newDBEntry = new HerbicideGroup(this.hdc.UserDBInfo) { SortOrder = DateTime.UtcNow.Ticks, HerbicideGroupName = newViewModel.HerbicideGroupName };
            newDBEntry.Save();
        }
        public bool ButtonIsEnabled
        {
            get
            {
                return this.buttonIsEnabled;
            }
            set
            {
                this.buttonIsEnabled = value;
                this.OnPropertyChanged("ButtonIsEnabled");
            }
        }
        public void RefreshButtonIsEnabled()
        {
            // False for an empty list or when no row is selected.
            ButtonIsEnabled = HerbicideGroupList.Any(p => p.IsSelected == true);
        }
        /// <summary>
        /// Button: Move Up
        /// </summary>
        public System.Windows.Input.ICommand MoveUpCommand
        {
            get
            {
                return (moveUpCommand == null) ? moveUpCommand = new DelegateCommand(MoveUpCheckViewModel) : moveUpCommand;
            }
        }
        /// <summary>
        /// Collects selected rows top to bottom. previousHerbicideGroup only tells whether the
        /// current row is the first. For rows A, B, C, D with B and D selected, it moves [B, D].
        /// With A and C selected, it stops at A and moves nothing.
        /// </summary>
        void MoveUpCheckViewModel()
        {
            bool itemFoundToMove = false;
            HerbicideGroupsView_Row_ViewModel previousHerbicideGroup = null;
            List<HerbicideGroupsView_Row_ViewModel> HerbicideGroupsToMoveUp = new List<HerbicideGroupsView_Row_ViewModel>();
            foreach (HerbicideGroupsView_Row_ViewModel hdplvm in this.HerbicideGroupList)
            {
                if (hdplvm.IsSelected == true)
                {
                    if (previousHerbicideGroup == null)
                        break;

                    itemFoundToMove = true;
                    HerbicideGroupsToMoveUp.Add(hdplvm);
                }
                previousHerbicideGroup = hdplvm;
            }

            if (itemFoundToMove == true)
            {
                foreach (HerbicideGroupsView_Row_ViewModel HerbicideGroup in HerbicideGroupsToMoveUp)
                {
                    Guid harvestOperationTypeID = HerbicideGroup.HerbicideGroup.HerbicideGroupID;
                    // Each move runs on a new entity built from the user DB info and the row's ID,
                    // in the order collected.
                    global::CropRecordsClientDB.HerbicideGroup_Manager.MoveUp(new global::CropRecordsClientDB.HerbicideGroup(this.hdc.UserDBInfo, harvestOperationTypeID));
                }

                // LoadData replaces every row, so the moved rows are found again by ID and
                // reselected. Each IsSelected set also calls RefreshButtonIsEnabled.
                LoadData();
                foreach (HerbicideGroupsView_Row_ViewModel good in HerbicideGroupsToMoveUp)
                {
                    foreach (HerbicideGroupsView_Row_ViewModel hdplvm in this.HerbicideGroupList)
                    {
                        if (good.HerbicideGroup.HerbicideGroupID == hdplvm.HerbicideGroup.HerbicideGroupID)
                        {
                            hdplvm.IsSelected = true;
                        }
                    }
                }
            }

            RefreshButtonIsEnabled();
        }
        /// <summary>
        /// Button: Move Down
        /// </summary>
        public System.Windows.Input.ICommand MoveDownCommand
        {
            get
            {
                return (moveDownCommand == null) ? moveDownCommand = new DelegateCommand(MoveDownCheckViewModel) : moveDownCommand;
            }
        }
        /// <summary>
        /// Mirrors MoveUpCheckViewModel over the reversed list. A selected bottom row stops the
        /// loop and nothing moves; otherwise selected rows are collected bottom to top. For A, B,
        /// C, D with A and C selected, the order is [C, A].
        /// </summary>
        void MoveDownCheckViewModel()
        {
            bool itemFoundToMove = false;
            HerbicideGroupsView_Row_ViewModel previousHerbicideGroup = null;
            List<HerbicideGroupsView_Row_ViewModel> HerbicideGroupsToMoveDown = new List<HerbicideGroupsView_Row_ViewModel>();
            foreach (HerbicideGroupsView_Row_ViewModel hdplvm in this.HerbicideGroupList.Reverse<HerbicideGroupsView_Row_ViewModel>())
            {
                if (hdplvm.IsSelected == true)
                {
                    if (previousHerbicideGroup == null)
                        break;

                    itemFoundToMove = true;
                    HerbicideGroupsToMoveDown.Add(hdplvm);
                }
                previousHerbicideGroup = hdplvm;
            }

            if (itemFoundToMove == true)
            {
                foreach (HerbicideGroupsView_Row_ViewModel HerbicideGroup in HerbicideGroupsToMoveDown)
                {
                    Guid harvestOperationTypeID = HerbicideGroup.HerbicideGroup.HerbicideGroupID;
                    global::CropRecordsClientDB.HerbicideGroup_Manager.MoveDown(new global::CropRecordsClientDB.HerbicideGroup(this.hdc.UserDBInfo, harvestOperationTypeID));
                }

                LoadData();
                foreach (HerbicideGroupsView_Row_ViewModel good in HerbicideGroupsToMoveDown)
                {
                    foreach (HerbicideGroupsView_Row_ViewModel hdplvm in this.HerbicideGroupList.Reverse<HerbicideGroupsView_Row_ViewModel>())
                    {
                        if (good.HerbicideGroup.HerbicideGroupID == hdplvm.HerbicideGroup.HerbicideGroupID)
                        {
                            hdplvm.IsSelected = true;
                        }
                    }
                }
            }

            RefreshButtonIsEnabled();
        }
        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                return (this.deleteCommand == null) ? this.deleteCommand = new DelegateCommand(DeleteCheckViewModel) : this.deleteCommand;
            }
        }
        /// <summary>
        /// On Yes, deletes the database entry of every selected row and then reloads the list, even
        /// when no row was selected. On No, nothing changes.
        /// </summary>
        void DeleteCheckViewModel()
        {
            MessageBoxResult result = MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                List<HerbicideGroupsView_Row_ViewModel> HerbicideGroupsViewmodelsToDelete = new List<HerbicideGroupsView_Row_ViewModel>();

                foreach (HerbicideGroupsView_Row_ViewModel _HerbicideGroupsViewmodel in HerbicideGroupList)
                {
                    if (_HerbicideGroupsViewmodel.IsSelected == true)
                    {
                        HerbicideGroupsViewmodelsToDelete.Add(_HerbicideGroupsViewmodel);
                    }
                }

                foreach(HerbicideGroupsView_Row_ViewModel viewModelToDelete in HerbicideGroupsViewmodelsToDelete)
                {
                    // For each selected row, the stored groups are fetched again and the first one
                    // with a matching ID is deleted. A row with no match is skipped.
                    foreach (HerbicideGroup hp in CropRecordsClientDB.Common.HerbicideGroups(this.hdc.UserDBInfo))
                    {
                        if (viewModelToDelete.HerbicideGroupID == hp.HerbicideGroupID)
                        {
                            hp.Delete();
                            break;
                        }
                    }
                }

                LoadData();
            }
        }
        #endregion
        /// <summary>
        /// Adds the handler only while SubscribedToEvents is false, then calls the base. App must
        /// already be set by SetApp. WeakEventManager holds the handler weakly, so
        /// App.crNotificationSource does not keep this view model alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, HerbicideGroup_EventArgs>.AddHandler(App.crNotificationSource, "HerbicideGroup_Event", On_HerbicideGroup_Event);
            }
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, HerbicideGroup_EventArgs>.RemoveHandler(App.crNotificationSource, "HerbicideGroup_Event", On_HerbicideGroup_Event);
            }
            base.UnsubscribeEvents();
        }
        /// <summary>
        /// Does nothing without a user database. Create, Update and Destroy each rebuild the list,
        /// which clears the current selection. Any other verb is ignored.
        /// </summary>
        public void On_HerbicideGroup_Event(object Source, HerbicideGroup_EventArgs args)
        {
            if (this.hdc.UserDBInfo == null)
                return;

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
        /// <summary>
        /// Hands the row list to ViewModelBase_Manager.ClearBindingList before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(this.HerbicideGroupList);
            base.Dispose();
        }
    }
}
