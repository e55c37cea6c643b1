using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DalbeZo.Views.EditDropDowns.WeedDistributions
{
    /// <summary>
    /// View model for the weed distribution pick-list screen; rows are rebuilt from the database on
    /// every load and on every weed distribution change event.
    /// </summary>
    [SRDITransient]
    public class WeedDistributionsView_ViewModel : ViewModelBase
    {
        private ClientDeviceUser c_clientDeviceUser;
        private WeedDistribution_Manager c_weedDistributionmanager;
        private DBInfo dbinfo;

        public WeedDistributionsView_ViewModel(ClientDeviceUser clientDeviceUser, WeedDistribution_Manager weedDistributionManager)
        {
            c_clientDeviceUser = clientDeviceUser;
            c_weedDistributionmanager = weedDistributionManager;
            this.WeedDistributionList = new BindingList<WeedDistributionsView_Row_ViewModel>();
        }

        /// <summary> Get the WPF view type associated with this viewModel </summary>
        /// <returns>WPF view type</returns>
        public override Type WPFViewType()
        {
            return typeof(WeedDistributionsView);
        }

        public BindingList<WeedDistributionsView_Row_ViewModel> WeedDistributionList { get; set; }

        public void SetApp(CropRecordsApp app)
        {
            App = app;
            HeaderText = "Weed Distributions";

            LoadData();
        }

        /// <summary>
        /// Rebuilds every row from the database, so row view models and their selection are
        /// replaced each time; callers that need selection kept must reapply it afterwards.
        /// </summary>
        public void LoadData()
        {
            WeedDistributionList.Clear();

            // Update Database Information to the information for the Client Device User
            dbinfo = c_clientDeviceUser.UserDB.dbinfo;

            // Load all the WeedDistributions for the Database Information.
            var weedDistributionList = CropRecordsClientDB.Common.WeedDistributions(dbinfo);

            // Rows are added in the order the database call returns them, which is the order the
            // move commands act on.
            foreach (var sampleType in weedDistributionList)
            {
                var dropdownVM = new WeedDistributionsView_Row_ViewModel();
                dropdownVM.WeedDistributionLoadData(sampleType, this);
                WeedDistributionList.Add(dropdownVM);
            }

            // Clearing the list leaves no row selected, so the buttons must be refreshed here or
            // they stay enabled from the previous load.
            RefreshButtonIsEnabled();
        }

        #region Register Commands
        #region AddBtnPressed

        private System.Windows.Input.ICommand addBtnPressed;
        public System.Windows.Input.ICommand AddBtnPressed
        {
            get
            {
                return addBtnPressed ?? (addBtnPressed = new CropRecordsWPF.DelegateCommand(AddWeedDistribution));
            }
        }

        /// <summary>
        /// Only saves the new record; the list is refreshed by the add event that
        /// On_WeedDistribution_Event reacts to, not by this method.
        /// </summary>
        public void AddWeedDistribution()
        {
            // Update Database Information to the information for the Client Device User
            dbinfo = c_clientDeviceUser.UserDB.dbinfo;

            // A fresh row view model is created only to read the default Distribution for the new
            // record.
            var dropdownVM = new WeedDistributionsView_Row_ViewModel();

            var newWeedDistribution = new WeedDistribution(dbinfo)
            {
                SortOrder = DateTime.UtcNow.Ticks,
                Distribution = dropdownVM.Distribution
            };

            newWeedDistribution.Save();
        }
        #endregion // AddBtnPressed

        #region ButtonIsEnabled

        bool buttonIsEnabled;
        public bool ButtonIsEnabled
        {
            get
            {
                return buttonIsEnabled;
            }
            set
            {
                buttonIsEnabled = value;
                OnPropertyChanged("ButtonIsEnabled");
            }
        }

        /// <summary>
        /// Move Up, Move Down and Delete are enabled only while at least one row is selected.
        /// </summary>
        public void RefreshButtonIsEnabled()
        {
            ButtonIsEnabled = WeedDistributionList.Any(p => p.IsSelected == true);
        }

        #endregion // ButtonIsEnabled

        #region MoveUpCommand

        private System.Windows.Input.ICommand moveUpCommand;
        public System.Windows.Input.ICommand MoveUpCommand
        {
            get
            {
                return moveUpCommand ?? (moveUpCommand = new CropRecordsWPF.DelegateCommand(MoveUpCheckViewModel));
            }
        }

        /// <summary>
        /// Moves every selected row up one place, unless a selected row already sits at the top.
        /// </summary>
        private void MoveUpCheckViewModel()
        {
            bool needsToMove = false;
            WeedDistributionsView_Row_ViewModel prev = null;


            // Populates the move up list with the selected rows.
            // Stops when a selected row is already at the top.
            var moveUpList = new List<WeedDistributionsView_Row_ViewModel>();
            foreach (var weedDistribution in WeedDistributionList)
            {
                if (weedDistribution.IsSelected == true)
                {
                    // A null prev means this selected row is the first row; the whole move is
                    // abandoned, so no selected row moves at all.
                    if (prev == null)
                    {
                        // Can't Move Up
                        break;
                    }

                    needsToMove = true;
                    moveUpList.Add(weedDistribution);
                }
                // Unselected rows also set prev, so a selected row is blocked only when it is the
                // very first one.
                prev = weedDistribution;
            }

            if (needsToMove == true)
            {
                // Update Database Information to the information for the Client Device User
                dbinfo = c_clientDeviceUser.UserDB.dbinfo;

                //Iterates through the Move Up WeedDistribution List and makes it into a Weed Distribution
                foreach (var moveWeedDistribution in moveUpList)
                {
                    var MoveWeedDistribution = new WeedDistribution(dbinfo, moveWeedDistribution.WeedDistribution.WeedDistributionID);
                    c_weedDistributionmanager.MoveUp(MoveWeedDistribution);
                }

                // Refreshes the Grid
                LoadData();

                foreach (var moveWeedDistribution in moveUpList)
                {
                    foreach (var row in WeedDistributionList)
                    {
                        if (moveWeedDistribution.WeedDistribution.WeedDistributionID == row.WeedDistribution.WeedDistributionID)
                        {
                            // Set the intended IsSelected
                            row.IsSelected = true;
                        }
                    }
                }
            }

            RefreshButtonIsEnabled();
        }


        #endregion // MoveUpCommand

        #region MoveDownCommand

        private System.Windows.Input.ICommand moveDownCommand;
        public System.Windows.Input.ICommand MoveDownCommand
        {
            get
            {
                return moveDownCommand ?? (moveDownCommand = new CropRecordsWPF.DelegateCommand(MoveDownCheckViewModel));
            }
        }

        /// <summary>
        /// Mirror of MoveUpCheckViewModel, walking the list from the bottom so the lowest selected
        /// row is checked first.
        /// </summary>
        private void MoveDownCheckViewModel()
        {
            bool needsToMove = false;
            WeedDistributionsView_Row_ViewModel prev = null;

            // Populates the move down list with the selected rows.
            // Stops when a selected row is already at the bottom.
            var moveDownList = new List<WeedDistributionsView_Row_ViewModel>();
            foreach (var weedDistribution in WeedDistributionList.Reverse())
            {
                if (weedDistribution.IsSelected == true)
                {
                    // A null prev means this selected row is the last row; nothing is moved.
                    if (prev == null)
                    {
                        // Can't Move Down
                        break;
                    }

                    needsToMove = true;
                    moveDownList.Add(weedDistribution);
                }
                prev = weedDistribution;
            }

            if (needsToMove == true)
            {
                // Update Database Information to the information for the Client Device User
                dbinfo = c_clientDeviceUser.UserDB.dbinfo;

                //Iterates through the Move Down WeedDistribution List and makes it into a Weed Distribution
                foreach (var moveWeedDistribution in moveDownList)
                {
                    var MoveWeedDistribution = new WeedDistribution(dbinfo, moveWeedDistribution.WeedDistribution.WeedDistributionID);
                    c_weedDistributionmanager.MoveDown(MoveWeedDistribution);
                }

                // Refreshes the Grid
                LoadData();

                foreach (var moveCollectionType in moveDownList)
                {
                    foreach (var row in WeedDistributionList.Reverse())
                    {
                        if (moveCollectionType.WeedDistribution.WeedDistributionID == row.WeedDistribution.WeedDistributionID)
                        {
                            // Set the intended IsSelected
                            row.IsSelected = true;
                        }
                    }
                }
            }

            RefreshButtonIsEnabled();
        }

        #endregion // MoveDownCommand

        #region DeleteCommand

        public System.Windows.Input.ICommand deleteCommand;
        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                return deleteCommand ?? (deleteCommand = new CropRecordsWPF.DelegateCommand(DeleteCheckViewModel));
            }
        }

        /// <summary>
        /// Deletes the selected rows only after the user picks Yes; No and Cancel leave everything
        /// unchanged.
        /// </summary>
        private void DeleteCheckViewModel()
        {
            var result = System.Windows.MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", System.Windows.MessageBoxButton.YesNoCancel);

            if (result == System.Windows.MessageBoxResult.Yes)
            {
                // Selected rows are collected first because each deletion may reload the bound
                // list through the delete event.
                var deleteList = new List<WeedDistributionsView_Row_ViewModel>();

                foreach (var weedDistribution in WeedDistributionList)
                {
                    if (weedDistribution.IsSelected == true)
                    {
                        deleteList.Add(weedDistribution);
                    }
                }

                // Update Database Information to the information for the Client Device User
                dbinfo = c_clientDeviceUser.UserDB.dbinfo;

                // Iterate through the selected Weed Distributions in the View Model and remove them from the CRDatabase
                foreach (var weedDistribution in deleteList)
                {
                    // The records are read again from the database for each deletion, and only a
                    // record whose ID still matches is deleted; an ID already gone is skipped.
                    var weedDistributionList = CropRecordsClientDB.Common.WeedDistributions(dbinfo);

                    foreach (var sampleType in weedDistributionList)
                    {
                        if (weedDistribution.WeedDistributionID == sampleType.WeedDistributionID)
                        {
                            sampleType.Delete();

                            // Break the loop
                            break;
                        }
                    }

                }

                // Reloads the View Model list
                LoadData();
            }
        }
        #endregion // DeleteCommand
        #endregion // Register Commands

        #region Events
        /// <summary>
        /// For MessageBoxes, when an event gets called immediately after the viewmodel is created the viewmodel won't be
        /// done being constructed before the event call, so to prevent this we subscribe to the events after we were
        /// constructed.
        /// </summary>
        public override void SubscribeEvents()
        {
            // The guard prevents adding the handler twice if SubscribeEvents is called again.
            if (SubscribedToEvents == false)
            {
                System.Windows.WeakEventManager<CREventSource, WeedDistribution_EventArgs>.
                       AddHandler(App.crNotificationSource, "WeedDistribution_Event", On_WeedDistribution_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents == true)
            {

                System.Windows.WeakEventManager<CREventSource, WeedDistribution_EventArgs>.
                    RemoveHandler(App.crNotificationSource, "WeedDistribution_Event", On_WeedDistribution_Event);
            }

            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Add, delete and modify events all cause a full reload; other verbs are ignored.
        /// </summary>
        public void On_WeedDistribution_Event(object Source, WeedDistribution_EventArgs args)
        {
            // dbinfo is set only by LoadData or a command, so events that arrive before the first
            // load are ignored.
            if (dbinfo == null)
            {
                // Exit if there is still no default database setup
                return;
            }

            if (args.EventTypeVerb == CREventTypeVerb.Create)
            {
                LoadData();
                return;
            }

            if (args.EventTypeVerb == CREventTypeVerb.Destroy)
            {
                LoadData();
                return;
            }

            if (args.EventTypeVerb == CREventTypeVerb.Update)
            {
                LoadData();
                return;
            }
        }

        #endregion // Events

        #region Dispose
        public override void Dispose()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(WeedDistributionList);
            base.Dispose();
        }
        #endregion // Dispose      
    }
}
