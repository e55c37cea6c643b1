/*
 * Lists farm note categories for editing and supports adding, deleting and reordering them.
 * LoadData rebuilds FarmNoteTypeList from Note_Manager.FarmNoteCategories, and each row keeps a
 * reference back to this view model so its IsSelected setter can update ButtonIsEnabled. The move
 * commands collect the selected rows and call NoteCategory_Manager.MoveUp or MoveDown for each
 * one. They then reload the list and reselect the moved rows by ID. Any create, update or destroy
 * notice for note categories from App.crNotificationSource reloads the whole list, so selections
 * are cleared whenever one arrives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using CropRecordsClientDB;

using CropRecordsPCL;
using CropRecordsPCL.Models;

using CropRecordsWPF;


using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace DalbeZo.Views.EditDropDowns.FarmNoteTypes
{
    /// <summary>
    /// Row counterpart for one NoteCategory: FarmNoteTypeLoadData fills the fields without saving,
    /// NoteCategoryName saves the record when the text differs, and IsSelected reports each change
    /// to the parent.
    /// </summary>
    public class FarmNoteTypesView_Row_ViewModel : ViewModelBase
    {
        #region private and public fields
        /// <summary>
        /// Assigned by FarmNoteTypeLoadData; the IsSelected setter dereferences it, so a row must
        /// be loaded before it is selected.
        /// </summary>
        private FarmNoteTypesView_ViewModel parentViewModel;

        /// <summary>
        /// The backing record; the move commands read its NoteCategoryID to build fresh records and
        /// to find rows again after a reload.
        /// </summary>
        private CropRecordsClientDB.NoteCategory noteCategory;
        private Guid noteCategoryID = Guid.Empty;
        private string noteCategoryName;

        private bool isSelected;

        #endregion


        public FarmNoteTypesView_Row_ViewModel()
        {
        }


        #region public parameters

        public NoteCategory NoteCategory
        {
            get { return noteCategory; }
        }

        public Guid NoteCategoryID
        {
            get { return noteCategoryID; }
        }

        public string NoteCategoryName
        {
            get { return noteCategoryName; }
            set
            {
                noteCategoryName = value;
                OnPropertyChanged("NoteCategoryName");

                // save everything to the Database

                if (noteCategory.NoteCategoryName != noteCategoryName)
                {
                    // Only a value that differs from the record's causes a Save, so a binding that
                    // echoes the loaded text writes nothing.
                    noteCategory.NoteCategoryName = noteCategoryName;
                    noteCategory.Save();
                }
            }
        }

        #endregion


        /// <summary>
        /// Fields are set directly instead of through the NoteCategoryName setter, so loading never
        /// writes to the database.
        /// </summary>
        public void FarmNoteTypeLoadData(NoteCategory noteCategory, FarmNoteTypesView_ViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;
            this.noteCategory = noteCategory;

            noteCategoryID = this.noteCategory.NoteCategoryID;
            noteCategoryName = this.noteCategory.NoteCategoryName;

            //SignalPropertyChanges all the Field Variables

            OnPropertyChanged("NoteCategoryName");
        }


        #region IsSelected has to do with being able to drag the mouse to select all the different rows

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                // The field is stored before the refresh so that the parent's scan of all rows
                // sees the new value.
                parentViewModel.RefreshButtonIsEnabled();
                OnPropertyChanged("IsSelected");
            }
        }
        #endregion
    }

    /// <summary>
    /// Page view model for farm note categories; App must be set, as SetApp does, before
    /// SubscribeEvents reads App.crNotificationSource.
    /// </summary>
    [SRDITransient]
    public class FarmNoteTypesView_ViewModel : ViewModelBase
    {
        #region private fields

        /// <summary>
        /// Injected data context; its UserDBInfo is passed to each query and record constructor in
        /// this class.
        /// </summary>
        private CRDataContext glr;

        private ICommand addBtnPressed;

        private bool buttonIsEnabled;

        private ICommand moveUpCommand;
        private ICommand moveDownCommand;
        public ICommand deleteCommand;

        #endregion

        /// <summary>
        /// The list object is created once and only cleared and refilled in this class, so bindings
        /// keep the same collection.
        /// </summary>
        public FarmNoteTypesView_ViewModel(CRDataContext dataContext)
        {
            glr = dataContext;
            FarmNoteTypeList = new BindingList<FarmNoteTypesView_Row_ViewModel>();
        }

        public override Type WPFViewType()
        {
            return typeof(FarmNoteTypesView);
        }

        public BindingList<FarmNoteTypesView_Row_ViewModel> FarmNoteTypeList
        {
            get;
            set;
        }

        /// <summary>
        /// Sets the header and loads the rows at once.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            HeaderText = "Farm Note Types";
            LoadData();
        }

        /// <summary>
        /// Each call builds new row view models, so any earlier selection is dropped; the move
        /// commands restore selection afterwards by ID.
        /// </summary>
        public void LoadData()
        {
            FarmNoteTypeList.Clear();

            foreach (NoteCategory noteCategory in Note_Manager.FarmNoteCategories(glr.UserDBInfo))
            {
                FarmNoteTypesView_Row_ViewModel row = new FarmNoteTypesView_Row_ViewModel();
                row.FarmNoteTypeLoadData(noteCategory, this);
                FarmNoteTypeList.Add(row);
            }

            // New rows start unselected, so at this point ButtonIsEnabled always becomes false.
            RefreshButtonIsEnabled();

        }

        public ICommand AddBtnPressed
        {
            get
            {
                // Created lazily on first read and then reused, so the view binds to a single
                // command instance.
                if (addBtnPressed == null)
                {
                    addBtnPressed = new DelegateCommand(AddFarmNoteType);
                }
                return addBtnPressed;
            }
        }

        /// <summary>
        /// Saves a new farm note category without touching FarmNoteTypeList; the list changes when
        /// On_NoteCategory_Event reloads on a Create notice, or on the next LoadData.
        /// </summary>
        public void AddFarmNoteType()
        {
            // virvm is never loaded, so the NoteCategoryName copied from it below is its field
            // default, null.
            FarmNoteTypesView_Row_ViewModel virvm = new FarmNoteTypesView_Row_ViewModel();

            NoteCategory noteCategory = new NoteCategory(glr.UserDBInfo);
            noteCategory.NoteType = NoteType.FarmNote;
            // Current UTC ticks used as SortOrder give later additions larger values while the
            // clock moves forward; one second equals 10,000,000 ticks.
            noteCategory.SortOrder = DateTime.UtcNow.Ticks;
            noteCategory.NoteCategoryName = virvm.NoteCategoryName;
            noteCategory.Save();
        }

        #region ButtonIsEnabled

        public bool ButtonIsEnabled
        {
            get { return buttonIsEnabled; }
            set
            {
                buttonIsEnabled = value;
                OnPropertyChanged("ButtonIsEnabled");
            }
        }

        public void RefreshButtonIsEnabled()
        {
            // True when any row is selected: four rows with the third selected gives true, and an
            // empty list gives false.
            ButtonIsEnabled = FarmNoteTypeList.Any(p => p.IsSelected);
        }
        #endregion


        public ICommand MoveUpCommand
        {
            get
            {
                // Lazily created once and reused.
                if (moveUpCommand == null)
                {
                    moveUpCommand = new DelegateCommand(MoveUpCheckViewModel);
                }
                return moveUpCommand;
            }
        }

        /// <summary>
        /// Moves every selected row up one place in the stored order unless the first row is
        /// selected, in which case nothing moves. With rows A, B, C and B and C selected, it
        /// collects B then C, calls MoveUp for each in that order, reloads and reselects B and C.
        /// With A and C selected, the loop stops at A and no row moves.
        /// </summary>
        private void MoveUpCheckViewModel()
        {
            bool performedMoveOps = false;
            // Holds the row before the current one in list order; it is null only while the first
            // row is examined.
            FarmNoteTypesView_Row_ViewModel? upperRow = null;
            List<FarmNoteTypesView_Row_ViewModel> performMoveOpsList = new List<FarmNoteTypesView_Row_ViewModel>();
            foreach (FarmNoteTypesView_Row_ViewModel row in FarmNoteTypeList)
            {
                if (row.IsSelected)
                {

                    //If there is no upper row to move existing rows down...
                    if (upperRow == null)
                    {
                        // A selected first row has no row above it; breaking here also skips any
                        // later selected rows, so the whole command moves nothing.
                        break;
                    }
                    performedMoveOps = true;
                    performMoveOpsList.Add(row);
                }
                upperRow = row;
            }
            if (performedMoveOps)
            {
                foreach (FarmNoteTypesView_Row_ViewModel movingRow in performMoveOpsList)
                {
                    // Each MoveUp receives a NoteCategory newly constructed from the ID rather
                    // than the row's cached object.
                    Guid noteCategoryID = movingRow.NoteCategory.NoteCategoryID;
                    NoteCategory_Manager.MoveUp(new NoteCategory(glr.UserDBInfo, noteCategoryID));
                }


                // The reload replaces every row, so the moved rows are found again by
                // NoteCategoryID and reselected; each IsSelected assignment also refreshes
                // ButtonIsEnabled.
                LoadData();

                //Check all the View models that were just moved
                foreach (var movingViewModel in performMoveOpsList)
                {
                    foreach (var viewModel in FarmNoteTypeList)
                    {
                        if (movingViewModel.NoteCategory.NoteCategoryID == viewModel.NoteCategory.NoteCategoryID)
                        {
                            viewModel.IsSelected = true;
                        }
                    }
                }
            }

            // Needed for the path where nothing moved and no reload or reselection ran.
            RefreshButtonIsEnabled();

        }

        public ICommand MoveDownCommand
        {
            get
            {
                if (moveDownCommand == null)
                {
                    // Lazily created once and reused.
                    moveDownCommand = new DelegateCommand(MoveDownCheckViewModel);
                }
                return moveDownCommand;
            }
        }

        /// <summary>
        /// Mirrors MoveUpCheckViewModel, working from the bottom. If the last row is selected,
        /// nothing moves. Otherwise each selected row goes to NoteCategory_Manager.MoveDown,
        /// starting with the lowest. With rows A, B, C and A and B selected, MoveDown is called for
        /// B and then for A.
        /// </summary>
        private void MoveDownCheckViewModel()
        {
            bool performedMoveOps = false;
            // In this reversed pass, upperRow holds the row that follows the current one in list
            // order; it is null only while the last row is examined.
            FarmNoteTypesView_Row_ViewModel? upperRow = null;
            List<FarmNoteTypesView_Row_ViewModel> performMoveOpsList = new List<FarmNoteTypesView_Row_ViewModel>();
            // Enumerable.Reverse yields the rows bottom to top without reordering FarmNoteTypeList
            // itself.
            foreach (FarmNoteTypesView_Row_ViewModel row in FarmNoteTypeList.Reverse())
            {
                if (row.IsSelected)
                {
                    //If there is no upper row to move existing rows down...
                    if (upperRow == null)
                    {
                        // A selected last row has no row below it, so the command stops without
                        // moving anything.
                        break;
                    }
                    performedMoveOps = true;
                    performMoveOpsList.Add(row);
                }
                upperRow = row;
            }
            if (performedMoveOps)
            {
                foreach (FarmNoteTypesView_Row_ViewModel movingRow in performMoveOpsList)
                {
                    Guid noteCategoryID = movingRow.NoteCategory.NoteCategoryID;
                    // A NoteCategory newly constructed from the ID is passed, as in the move-up
                    // path.
                    NoteCategory_Manager.MoveDown(new NoteCategory(glr.UserDBInfo, noteCategoryID));
                }

                // After the reload, the moved rows are located by ID and reselected, which also
                // re-enables ButtonIsEnabled.
                LoadData();

                //Check all the View models that were just moved
                foreach (var movingViewModel in performMoveOpsList)
                {
                    // Every row with a matching ID is marked, so the direction of this scan does
                    // not change the result.
                    foreach (var viewModel in FarmNoteTypeList.Reverse())
                    {
                        if (movingViewModel.NoteCategory.NoteCategoryID == viewModel.NoteCategory.NoteCategoryID)
                        {
                            viewModel.IsSelected = true;
                        }
                    }
                }
            }

            // Covers the path where nothing moved.
            RefreshButtonIsEnabled();

        }

        public ICommand DeleteCommand
        {
            get
            {
                if (deleteCommand == null)
                {
                    // Lazily created once and reused.
                    deleteCommand = new DelegateCommand(DeleteCheckViewModel);
                }
                return deleteCommand;
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes the category behind each selected row and rebuilds
        /// the list; choosing No changes nothing.
        /// </summary>
        private void DeleteCheckViewModel()
        {
            #region Delete the entries that user wants to delete
            //A viewModel commonly is defined as just the the frontend of the class
            //A model acts as the backend of a class. It's the model of the data in the class

            MessageBoxResult result = System.Windows.MessageBox.Show("Are you sure you want to delete!!!", "Confirmation",
                                                                    MessageBoxButton.YesNo);

            if (result == MessageBoxResult.Yes)
            {

                #region Delete all the records that were selected
                #region Populate a list with all the records that were selected
                // The selected rows are gathered first because the LoadData call at the end
                // replaces every row object.
                List<FarmNoteTypesView_Row_ViewModel> selectedViewModelList = new List<FarmNoteTypesView_Row_ViewModel>();

                foreach (FarmNoteTypesView_Row_ViewModel viewModel in FarmNoteTypeList)
                {
                    if (viewModel.IsSelected)
                    {
                        selectedViewModelList.Add(viewModel);
                    }
                }
                #endregion

                foreach (FarmNoteTypesView_Row_ViewModel viewModel in selectedViewModelList)
                {
                    // Categories are fetched again for each selected row and matched by ID; a
                    // selected row with no matching category is skipped.
                    foreach (NoteCategory noteCategory in Note_Manager.FarmNoteCategories(glr.UserDBInfo))
                    {
                        if (viewModel.NoteCategoryID == noteCategory.NoteCategoryID)
                        {
                            noteCategory.Delete();
                            // Stops at the first match, so each selected row deletes at most one
                            // category.
                            break;
                        }
                    }
                }
                #endregion
                // Runs even if nothing was selected, and it clears every selection and
                // ButtonIsEnabled.
                LoadData();
            }
            #endregion
        }

        #region Event and notification event handlers

        /// <summary>
        /// The flag check prevents a double registration; the weak handler lets the notification
        /// source avoid keeping this view model alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (SubscribedToEvents == false)
            {
                WeakEventManager<CREventSource, NoteCategory_EventArgs>.AddHandler
                                            (App.crNotificationSource, "NoteCategory_Event", On_NoteCategory_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // The handler is removed only if the flag shows it was added.
            if (SubscribedToEvents == true)
            {
                WeakEventManager<CREventSource, NoteCategory_EventArgs>.RemoveHandler
                                             (App.crNotificationSource, "NoteCategory_Event", On_NoteCategory_Event);
            }
            base.UnsubscribeEvents();
        }
        /// <summary>
        /// Every verb triggers a full LoadData, so any notice clears the current selections;
        /// notices are ignored while UserDBInfo is null because LoadData needs it.
        /// </summary>
        public void On_NoteCategory_Event(Object Source, NoteCategory_EventArgs args)
        {
            if (glr.UserDBInfo != null)
            {
                #region Reload the viewmodel when a record is created, updated or deleted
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
                #endregion
            }
        }
        #endregion


        #region Dispose

        /// <summary>
        /// Passes the row list to ViewModelBase_Manager.ClearBindingList before the base class
        /// disposes.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(FarmNoteTypeList);
            base.Dispose();
        }

        #endregion

    }
}
