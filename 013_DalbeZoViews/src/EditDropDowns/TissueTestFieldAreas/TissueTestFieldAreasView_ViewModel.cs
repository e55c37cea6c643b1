/*
 * Backs an editable list of tissue test field areas: it loads each record for the current user
 * database into a row view model and offers add, move up, move down and delete commands. A flag
 * enables buttons whenever any row is selected. Each command writes to the database, and move and
 * delete then rebuild the whole list through LoadData, which also recomputes the flag. Rows keep a
 * reference back to this view model so that their selection changes refresh the flag.
 * SubscribeEvents reads App's notification source, which SetApp assigns, and Create, Update and
 * Destroy record events each trigger a full reload.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DalbeZo.Views.EditDropDowns.TissueTestFieldAreas
{
    [SRDITransient]
    public class TissueTestFieldAreasView_ViewModel : ViewModelBase
    {
        #region Variables
        /// <summary>
        /// Data context whose UserDBInfo selects the database for every load, add, move and delete
        /// here.
        /// </summary>
        CRDataContext c_crDataContext;
        #endregion // Variables

        #region Constructor/Destructor

        public TissueTestFieldAreasView_ViewModel(CRDataContext dataContext)
        {
            c_crDataContext = dataContext;

            // The list is created here so that bindings and RefreshButtonIsEnabled see an empty
            // list, not null, before SetApp loads any data.
            TissueTestFieldAreaList = new BindingList<TissueTestFieldAreasView_Row_ViewModel>();
        }

        /// <summary> Get the WPF view type associated with this viewModel </summary>
        /// <returns>WPF view type</returns>
        public override Type WPFViewType()
        {
            return typeof(TissueTestFieldAreasView);
        }

        #endregion // Constructor/Destructor

        #region Properties

        /// <summary>
        /// Cleared and refilled by LoadData, so row objects are replaced rather than updated on
        /// every reload.
        /// </summary>
        public BindingList<TissueTestFieldAreasView_Row_ViewModel> TissueTestFieldAreaList { get; set; }

        #endregion // Properties

        #region Data Methods

        /// <summary>
        /// Entry point after construction: stores the application, sets the header and fills the
        /// list.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            HeaderText = "Tissue Test Field Areas";

            LoadData();
        }

        public void LoadData()
        {
            // Clearing first matters because every record is added again below; skipping it would
            // duplicate rows on each reload.
            TissueTestFieldAreaList.Clear();

            // Load all the TissueTestFieldAreas for the Database Information.
            var tissueTestFieldAreaListDB = CropRecordsClientDB.Common.TissueTestFieldAreas(c_crDataContext.UserDBInfo);

            foreach (var tissueTestFieldAreas in tissueTestFieldAreaListDB)
            {
                var rowVM = new TissueTestFieldAreasView_Row_ViewModel();
                // Passing this lets each row call RefreshButtonIsEnabled when its selection
                // changes.
                rowVM.TissueTestFieldAreaLoadData(tissueTestFieldAreas, this);
                this.TissueTestFieldAreaList.Add(rowVM);
            }

            // New rows start unselected, so after a reload the flag is false until a selection is
            // restored.
            RefreshButtonIsEnabled();
        }

        #endregion // Data Methods

        #region Register Commands
        #region AddBtnPressed

        private System.Windows.Input.ICommand addBtnPressed;
        public System.Windows.Input.ICommand AddBtnPressed
        {
            get
            {
                // The command is created on first read and the same instance is reused afterwards.
                return addBtnPressed ?? (addBtnPressed = new CropRecordsWPF.DelegateCommand(AddTissueTestFieldArea));
            }
        }

        public void AddTissueTestFieldArea()
        {
            // This row is never loaded, so its FieldArea is null and the new record starts with a
            // null field area.
            var rowVM = new TissueTestFieldAreasView_Row_ViewModel();

            var newTissueTestFieldAreas = new TissueTestFieldArea(c_crDataContext.UserDBInfo)
            {
                SortOrder = DateTime.UtcNow.Ticks,
                FieldArea = rowVM.FieldArea
            };

            // The list is not reloaded here, so the new row appears only after a later LoadData,
            // such as the one On_TissueTestFieldArea_Event runs for a Create event.
            newTissueTestFieldAreas.Save();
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

        public void RefreshButtonIsEnabled()
        {
            // True when at least one row is selected; an empty list gives false.
            ButtonIsEnabled = TissueTestFieldAreaList.Any(p => p.IsSelected == true);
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

        private void MoveUpCheckViewModel()
        {
            bool needsToMove = false;
            TissueTestFieldAreasView_Row_ViewModel prev = null;


            // Populates the move up list with the selected rows.
            // Stops when a selected row is already at the top.
            var moveUpList = new List<TissueTestFieldAreasView_Row_ViewModel>();
            // Walks the rows from top to bottom. If the first selected row is the top row, the
            // loop breaks before adding anything and nothing moves. For example, with rows A, B, C
            // and B and C selected, the list is [B, C]; with A and C selected, it breaks at A and
            // the list stays empty.
            foreach (var tissueTestFieldAreas in TissueTestFieldAreaList)
            {
                if (tissueTestFieldAreas.IsSelected == true)
                {
                    if (prev == null)
                    {
                        // Can't Move Up
                        break;
                    }

                    needsToMove = true;
                    moveUpList.Add(tissueTestFieldAreas);
                }
                prev = tissueTestFieldAreas;
            }

            if (needsToMove == true)
            {
                //Iterates through the Move Up TissueTestFieldAreaList and makes it into a Tissue Test Field Areas
                foreach (var moveTissueTestFieldAreas in moveUpList)
                {
                    var MoveTissueTestFieldAreas = new TissueTestFieldArea(c_crDataContext.UserDBInfo, moveTissueTestFieldAreas.TissueTestFieldArea.TissueTestFieldAreaID);
                    // Rows are moved one call at a time in list order, so the highest selected row
                    // moves first.
                    TissueTestFieldArea_Manager.MoveUp(MoveTissueTestFieldAreas);
                }

                // Refreshes the Grid
                LoadData();

                // LoadData replaced every row object, so selection is restored by matching IDs
                // between the old rows and the new ones; each assignment also refreshes the flag
                // through the row setter.
                foreach (var moveTissueTestFieldAreas in moveUpList)
                {
                    foreach (var row in TissueTestFieldAreaList)
                    {
                        if (moveTissueTestFieldAreas.TissueTestFieldArea.TissueTestFieldAreaID == row.TissueTestFieldArea.TissueTestFieldAreaID)
                        {
                            // Set the intended IsSelected
                            row.IsSelected = true;
                        }
                    }
                }
            }

            // Runs even when nothing moved, so the flag matches the current selection.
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

        private void MoveDownCheckViewModel()
        {
            bool needsToMove = false;
            TissueTestFieldAreasView_Row_ViewModel prev = null;

            // Populates the move down list with the selected rows.
            // Stops when a selected row is already at the bottom.
            var moveDownList = new List<TissueTestFieldAreasView_Row_ViewModel>();
            // Mirrors the move up logic from the bottom: if the last row is selected, the loop
            // breaks at once and nothing moves. Otherwise the lowest selected row is listed first.
            foreach (var tissueTestFieldAreas in TissueTestFieldAreaList.Reverse())
            {
                if (tissueTestFieldAreas.IsSelected == true)
                {
                    if (prev == null)
                    {
                        // Can't Move Down
                        break;
                    }

                    needsToMove = true;
                    moveDownList.Add(tissueTestFieldAreas);
                }
                prev = tissueTestFieldAreas;
            }

            if (needsToMove == true)
            {
                //Iterates through the Move Down TissueTestFieldAreaList and makes it into a Tissue Test Field Areas
                foreach (var moveTissueTestFieldAreas in moveDownList)
                {
                    var MoveTissueTestFieldAreas = new TissueTestFieldArea(c_crDataContext.UserDBInfo, moveTissueTestFieldAreas.TissueTestFieldArea.TissueTestFieldAreaID);
                    // The lowest selected row moves before the rows above it.
                    TissueTestFieldArea_Manager.MoveDown(MoveTissueTestFieldAreas);
                }

                // Refreshes the Grid
                LoadData();

                foreach (var moveTissueTestFieldAreas in moveDownList)
                {
                    // Reversing here changes only the search order; matching by ID selects the
                    // same rows either way.
                    foreach (var row in TissueTestFieldAreaList.Reverse())
                    {
                        if (moveTissueTestFieldAreas.TissueTestFieldArea.TissueTestFieldAreaID == row.TissueTestFieldArea.TissueTestFieldAreaID)
                        {
                            //Set the intended IsSelected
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

        private void DeleteCheckViewModel()
        {
            // Only a Yes answer deletes; No, Cancel or closing the box leaves the data unchanged.
            var result = System.Windows.MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", System.Windows.MessageBoxButton.YesNoCancel);

            if (result == System.Windows.MessageBoxResult.Yes)
            {
                var deleteList = new List<TissueTestFieldAreasView_Row_ViewModel>();

                foreach (var tissueTestFieldAreas in TissueTestFieldAreaList)
                {
                    if (tissueTestFieldAreas.IsSelected == true)
                    {
                        deleteList.Add(tissueTestFieldAreas);
                    }
                }

                // Iterate through the selected Tissue Test Field Areas in the View Model and remove them from the CRDatabase
                foreach (var sampleS in deleteList)
                {
                    // The full record list is fetched again for each selected row and searched by
                    // ID, stopping at the first match, so a row whose ID is no longer present
                    // deletes nothing.
                    var tissueTestFieldAreaListDB = CropRecordsClientDB.Common.TissueTestFieldAreas(c_crDataContext.UserDBInfo);

                    foreach (var sampleType in tissueTestFieldAreaListDB)
                    {
                        if (sampleS.TissueTestFieldAreaID == sampleType.TissueTestFieldAreaID)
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
            // Checking SubscribedToEvents before adding keeps repeated calls from registering the
            // handler more than once. The weak event manager does not let the notification source
            // keep this view model alive.
            if (SubscribedToEvents == false)
            {
                System.Windows.WeakEventManager<CREventSource, TissueTestFieldArea_EventArgs>.
                    AddHandler(App.crNotificationSource, "TissueTestFieldArea_Event", On_TissueTestFieldArea_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // The handler is removed only when subscribed, and the base method runs in either
            // case.
            if (SubscribedToEvents == true)
            {
                System.Windows.WeakEventManager<CREventSource, TissueTestFieldArea_EventArgs>.
                       RemoveHandler(App.crNotificationSource, "TissueTestFieldArea_Event", On_TissueTestFieldArea_Event);
            }

            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Create, Destroy and Update all trigger the same full reload, and any other verb is
        /// ignored.
        /// </summary>
        public void On_TissueTestFieldArea_Event(object Source, TissueTestFieldArea_EventArgs args)
        {
            // LoadData queries with UserDBInfo, so returning here avoids a reload while no
            // database is set.
            if (c_crDataContext.UserDBInfo == null)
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
            // Clears the row list through the shared helper before the base disposal runs.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(TissueTestFieldAreaList);
            base.Dispose();
        }
        #endregion // Dispose      
    }
}
