/*
 * Shows the weed severity entries as a list of selectable rows and lets the user add, reorder and
 * delete them. SetApp sets the header text and calls LoadData, which rebuilds WeedSeverityList
 * from Common.WeedSeverities and recomputes ButtonIsEnabled. The move and delete commands write
 * changes through WeedSeverity objects or weedSeverity_Manager, then reload the list; after a move
 * they select the moved rows again. Once SubscribeEvents has run, create, update and destroy
 * notifications for weed severities also trigger LoadData.
 */
using System.Linq;
using System.Windows;
using CropRecordsWPF;
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsPCL;
using System;
using System.Collections.Generic;
using System.Windows.Input;


namespace DalbeZo.Views.EditDropDowns.WeedSeverities
{
    [SRDITransient]
    public class WeedSeveritiesView_ViewModel : ViewModelBase
    {
        private ClientDeviceUser clientDeviceUser;
        private WeedSeverity_Manager weedSeverity_Manager;
        /// <summary>
        /// Database handle read from clientDeviceUser.UserDB each time data is loaded or changed.
        /// It stays null until the first such call, and On_WeedSeverity_Event ignores notifications
        /// while it is null.
        /// </summary>
        private DBInfo dbinfo;

        public WeedSeveritiesView_ViewModel(ClientDeviceUser clientDeviceUser, WeedSeverity_Manager weedSeverity_Manager)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.weedSeverity_Manager = weedSeverity_Manager;
            // The list object is created once here. LoadData only clears and refills it, so
            // anything bound to it keeps seeing the same instance.
            WeedSeverityList = new BindingList<WeedSeveritiesView_Row_ViewModel>();
        }
        public override Type WPFViewType()
        {
            return typeof(WeedSeveritiesView);
        }
        public BindingList<WeedSeveritiesView_Row_ViewModel> WeedSeverityList { get; set; }

        /// <summary>
        /// SubscribeEvents reads App.crNotificationSource, so this needs to run before it. It also
        /// performs the first load.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;

            HeaderText = "Weed Severities";
            LoadData();
        }
        public void LoadData()
        {
            // Every reload replaces all rows, so the selection held by the old rows is lost. The
            // move commands apply it again afterwards.
            WeedSeverityList.Clear();
            dbinfo = clientDeviceUser.UserDB.dbinfo;

            foreach (WeedSeverity weedSeverity in Common.WeedSeverities(dbinfo))
            {
                WeedSeveritiesView_Row_ViewModel rv = new WeedSeveritiesView_Row_ViewModel();
                // Each row is filled from one stored severity and is handed this parent view
                // model.
                rv.WeedSeverityLoadData(weedSeverity, this);
                WeedSeverityList.Add(rv);
            }
            // Recomputed after every rebuild so that the button state matches the new rows.
            RefreshButtonIsEnabled();
        }

        private ICommand addBtnPressed;

        public ICommand AddBtnPressed => addBtnPressed ??= new DelegateCommand(AddWeedSeverity);

        /// <summary>
        /// Creates and saves a new severity record without touching WeedSeverityList.
        /// On_WeedSeverity_Event reloads the list when a Create notification arrives.
        /// </summary>
        public void AddWeedSeverity()
        {
            dbinfo = clientDeviceUser.UserDB.dbinfo;

            WeedSeveritiesView_Row_ViewModel newVM = new WeedSeveritiesView_Row_ViewModel();

            // UtcNow.Ticks counts 100-nanosecond intervals, so a severity added later gets a
            // larger SortOrder than one added earlier this way. The Severity text is taken from
            // the default of a fresh row view model.
            WeedSeverity newWeedSeverity = new WeedSeverity(dbinfo)
            {
                SortOrder = System.DateTime.UtcNow.Ticks,
                Severity = newVM.Severity
            };

            newWeedSeverity.Save();
        }

        private bool buttonIsEnabled;
        
        public bool ButtonIsEnabled
        {
            get { return buttonIsEnabled; }
            set
            {
                buttonIsEnabled = value;
                OnPropertyChanged("ButtonIsEnabled");
            }
        }
        /// <summary>
        /// True when at least one row is selected. An empty list gives false.
        /// </summary>
        public void RefreshButtonIsEnabled()
        {
            ButtonIsEnabled = WeedSeverityList.Any(p => p.IsSelected == true);
        }
        private ICommand moveUpCommand;

        public ICommand MoveUpCommand => moveUpCommand ??= new DelegateCommand(MoveUpCheckViewModel);
        
        /// <summary>
        /// Scans the rows from top to bottom and collects the selected ones. If the top row is
        /// selected, the scan stops at once and nothing moves, even when other rows are selected.
        /// With rows A, B, C: selecting B and C collects B and then C and moves each up one place,
        /// while selecting A and C breaks at A with flag still false.
        /// </summary>
        private void MoveUpCheckViewModel()
        {
            var flag = false;
            WeedSeveritiesView_Row_ViewModel lastVM = null;
            List<WeedSeveritiesView_Row_ViewModel> checkedVMs = [];

            foreach (WeedSeveritiesView_Row_ViewModel vm in WeedSeverityList)
            {
                if (vm.IsSelected)
                {
                    if (lastVM is null)     // Nothing above to move up to
                        break;

                    flag = true;
                    checkedVMs.Add(vm);
                }
                lastVM = vm;
            }
            if (flag)
            {
                // For each move, a WeedSeverity is built from the row's ID and handed to the
                // manager, rather than passing the row's own object. Rows are processed top-first.
                dbinfo = clientDeviceUser.UserDB.dbinfo;
                foreach (WeedSeveritiesView_Row_ViewModel checkedVM in checkedVMs)
                {
                    Guid weedSeverityID = checkedVM.WeedSeverity.WeedSeverityID;
                    WeedSeverity weedSeverity = new WeedSeverity(dbinfo, weedSeverityID);
                    weedSeverity_Manager.MoveUp(weedSeverity);
                }
                // Reloading shows the new order but drops the selection. The loops below select
                // again every new row whose ID matches a moved row.
                LoadData();
                foreach (WeedSeveritiesView_Row_ViewModel checkedVM in checkedVMs)
                {
                    foreach (WeedSeveritiesView_Row_ViewModel vm in WeedSeverityList)
                    {
                        if (checkedVM.WeedSeverity.WeedSeverityID == vm.WeedSeverity.WeedSeverityID)
                        {
                            vm.IsSelected = true;
                        }
                    }
                }
            }
            RefreshButtonIsEnabled();
        }
        private ICommand moveDownCommand;

        public ICommand MoveDownCommand => moveDownCommand ??= new DelegateCommand(MoveDownCheckViewModel);

        /// <summary>
        /// Mirrors the move-up scan, but walks from the bottom. checkedVMs therefore holds the
        /// selected rows bottom-first, and MoveDown is applied to the lowest one first. A selected
        /// bottom row stops the scan, so nothing moves.
        /// </summary>
        private void MoveDownCheckViewModel()
        {
            var flag = false;
            WeedSeveritiesView_Row_ViewModel lastVM = null;
            List<WeedSeveritiesView_Row_ViewModel> checkedVMs = [];

            foreach (WeedSeveritiesView_Row_ViewModel vm in WeedSeverityList.Reverse())
            {
                if (vm.IsSelected)
                {
                    if (lastVM is null) //  Nothing left to move down through
                        break;

                    flag = true;
                    checkedVMs.Add(vm);
                }
                lastVM = vm;
            }

            if (flag)
            {
                dbinfo = clientDeviceUser.UserDB.dbinfo;
                foreach (WeedSeveritiesView_Row_ViewModel checkedVM in checkedVMs)
                {
                    Guid weedSeverityID = checkedVM.WeedSeverity.WeedSeverityID;
                    WeedSeverity weedSeverity = new WeedSeverity(dbinfo, weedSeverityID);
                    weedSeverity_Manager.MoveDown(weedSeverity);
                }
                LoadData();
                foreach (WeedSeveritiesView_Row_ViewModel checkedVM in checkedVMs)
                {
                    // The scan direction here does not change the result, because every row with a
                    // matching ID is selected.
                    foreach (WeedSeveritiesView_Row_ViewModel vm in WeedSeverityList.Reverse())
                    {
                        if (checkedVM.WeedSeverity.WeedSeverityID == vm.WeedSeverity.WeedSeverityID)
                        {
                            vm.IsSelected = true;
                        }
                    }
                }
            }
            RefreshButtonIsEnabled();
        }
        public ICommand deleteCommand;

        public ICommand DeleteCommand => deleteCommand ??= new DelegateCommand(DeleteCheckViewModel);

        /// <summary>
        /// Runs only after the user answers Yes to the prompt; on No nothing is changed.
        /// </summary>
        private void DeleteCheckViewModel()
        {

            if (MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                List<WeedSeveritiesView_Row_ViewModel> checkedVMs = [];

                foreach (WeedSeveritiesView_Row_ViewModel vm in WeedSeverityList)
                {
                    if (vm.IsSelected)
                    {
                        checkedVMs.Add(vm);
                    }
                }
                dbinfo = clientDeviceUser.UserDB.dbinfo;
                // For each selected row, the stored severities are fetched again and the one with
                // the same ID is deleted. The break stops at the first match.
                foreach (WeedSeveritiesView_Row_ViewModel checkedVM in checkedVMs)
                {
                    foreach (WeedSeverity weedSeverity in Common.WeedSeverities(dbinfo))
                    {
                        if (checkedVM.WeedSeverityID == weedSeverity.WeedSeverityID)
                        {
                            weedSeverity.Delete();
                            break;
                        }
                    }
                }
                // Rebuilds the rows, and with them the button state, from whatever records remain.
                LoadData();
            }
        }

        public override void SubscribeEvents()
        {
            // The base class's SubscribedToEvents flag keeps the handler from being added twice.
            // WeakEventManager holds the handler weakly, so the event source alone does not keep
            // this view model alive.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, WeedSeverity_EventArgs>.AddHandler(App.crNotificationSource, "WeedSeverity_Event", On_WeedSeverity_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // The handler is removed only when the flag says it was added.
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, WeedSeverity_EventArgs>.RemoveHandler(App.crNotificationSource, "WeedSeverity_Event", On_WeedSeverity_Event);
            }                     
            base.UnsubscribeEvents();
        }
        /// <summary>
        /// Each of the three listed verbs causes a full reload, and any other verb is ignored.
        /// Events that arrive before dbinfo has been set are ignored as well.
        /// </summary>
        public void On_WeedSeverity_Event(object Source, WeedSeverity_EventArgs args)
        {
            if (dbinfo != null)
            {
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
        }

        /// <summary>
        /// Empties the row list through ViewModelBase_Manager before the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(WeedSeverityList);

            base.Dispose();
        }
    }
}
