/*
 * Drives the editor for field note categories: it loads each field-note category into a row view
 * model and lets the user add, reorder and delete them. Selection lives on the rows, and
 * ButtonIsEnabled shows whether any row is selected, recomputed after each reload or move. Moves
 * and deletes go to the database first, and LoadData then rebuilds the whole list; after a move,
 * selection is restored by category ID. Once SubscribeEvents has run, note category create, update
 * and destroy events also trigger a reload.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DalbeZo.Views.EditDropDowns.FieldNoteTypes
{
    [CropRecordsPCL.SRDITransient]
    public class FieldNoteTypesView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Supplies the user database info that every query and save in this class uses.
        /// </summary>
        private CRDataContext glo;
        public FieldNoteTypesView_ViewModel(CRDataContext dataContext)
        {
            glo = dataContext;
            FieldNoteTypeList = new BindingList<FieldNoteTypesView_Row_ViewModel>();
        }
        public override Type WPFViewType()
        {
            return typeof(FieldNoteTypesView);
        }
        public BindingList<FieldNoteTypesView_Row_ViewModel> FieldNoteTypeList { get; set; }
        public void SetApp(CropRecordsApp app)
        {
            // SetApp must run before SubscribeEvents, because subscribing reads
            // App.crNotificationSource.
            this.App = app;
            this.HeaderText = "Field Note Types";
            LoadData();
        }
        public void LoadData()
        {
            // The list is emptied and rebuilt, so row objects from before a reload are no longer
            // in it.
            FieldNoteTypeList.Clear();
            foreach (var currentNoteType in CropRecordsClientDB.Note_Manager.FieldNoteCategories(glo.UserDBInfo))
            {
                var vm = new FieldNoteTypesView_Row_ViewModel();
                vm.FieldNoteTypeLoadData(currentNoteType, this);
                FieldNoteTypeList.Add(vm);
            }
            // Recomputed here because the rows it depended on have just been replaced.
            RefreshButtonIsEnabled();
        }

        private System.Windows.Input.ICommand addBtnPressed;
        public System.Windows.Input.ICommand AddBtnPressed
        {
            get
            {
                if (addBtnPressed == null)
                {
                    addBtnPressed = new DelegateCommand(AddFieldNoteType);
                }
                return addBtnPressed;
            }
        }
        public void AddFieldNoteType()
        {
            var newFieldNoteType = new FieldNoteTypesView_Row_ViewModel();
            
            // The category is saved straight to the database, and this method adds no row to the
            // list; LoadData, which the Create event handler calls, rebuilds it.
            var newNote = new NoteCategory(glo.UserDBInfo);
            newNote.NoteType = NoteType.FieldNote;
            // UTC ticks grow over time, so a category added later gets a larger SortOrder than one
            // added earlier.
            newNote.SortOrder = DateTime.UtcNow.Ticks;
            // The name comes from a fresh row view model, so it is whatever that class starts
            // with.
            newNote.NoteCategoryName = newFieldNoteType.NoteCategoryName;
            newNote.Save();
        }


        private bool buttonIsEnabled;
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
            ButtonIsEnabled = FieldNoteTypeList.Any(p => p.IsSelected == true);
        }

        private System.Windows.Input.ICommand moveUpCommand;
        public System.Windows.Input.ICommand MoveUpCommand
        {
            get
            {
                if (moveUpCommand == null)
                {
                    moveUpCommand = new DelegateCommand(MoveUpCheckViewModel);
                }
                return moveUpCommand;
            }
        }
        private void MoveUpCheckViewModel()
        {
            var getPreviousRow = false;
            FieldNoteTypesView_Row_ViewModel prev = null;
            var SelectedRows = new List<FieldNoteTypesView_Row_ViewModel>();
            // Example, top to bottom with selected rows starred: with A, B*, C*, both B and C are
            // collected, because prev stays at A after each selected row. With A* first, prev is
            // still null, the loop stops at once and nothing moves, even if later rows are
            // selected.
            foreach (var row in FieldNoteTypeList)
            {
                if (row.IsSelected == true)
                {
                    // Move checked to previous row
                    if (prev == null)
                    {
                        break;
                    }
                    getPreviousRow = true;
                    SelectedRows.Add(row);
                    continue;
                }
                prev = row;
            }
            if (getPreviousRow)
            {
                foreach (var currentSelectedRow in SelectedRows)
                {
                    var currentNoteCategoryid = currentSelectedRow.NoteCategory.NoteCategoryID;
                    // Each selected category moves one place up in the database, through a fresh
                    // NoteCategory built from its ID.
                    CropRecordsClientDB.NoteCategory_Manager.MoveUp(new CropRecordsClientDB.NoteCategory(glo.UserDBInfo, currentNoteCategoryid));
                }
                // LoadData replaces every row, so selection is put back by matching category IDs
                // against the new rows.
                LoadData();
                foreach (var currentSelectedRow in SelectedRows)
                {
                    foreach (var row in FieldNoteTypeList)
                    {
                        if (currentSelectedRow.NoteCategory.NoteCategoryID == row.NoteCategory.NoteCategoryID)
                        {
                            row.IsSelected = true;
                        }
                    }
                }
            }
            RefreshButtonIsEnabled();
        }
        private System.Windows.Input.ICommand moveDownCommand;
        public System.Windows.Input.ICommand MoveDownCommand
        {
            get
            {
                if (moveDownCommand == null)
                {
                    moveDownCommand = new DelegateCommand(MoveDownCheckViewModel);
                }
                return moveDownCommand;
            }
        }
        private void MoveDownCheckViewModel()
        {
            bool getnextRow = false;
            FieldNoteTypesView_Row_ViewModel prev = null;
            var SelectedRows = new List<FieldNoteTypesView_Row_ViewModel>();
            // Mirrors the move up, walking from bottom to top: if the bottom row is selected,
            // nothing moves.
            foreach (FieldNoteTypesView_Row_ViewModel row in FieldNoteTypeList.Reverse())
            {
                if (row.IsSelected == true)
                {
                    if (prev == null)
                    {
                        break;
                    }
                    getnextRow = true;
                    SelectedRows.Add(row);
                    continue;
                }
                prev = row;
            }
            if (getnextRow)
            {
                foreach (var currentSelectedRow in SelectedRows)
                {
                    var currentNoteCategoryid = currentSelectedRow.NoteCategory.NoteCategoryID;
                    // Selected categories are moved down in bottom-to-top order.
                    CropRecordsClientDB.NoteCategory_Manager.MoveDown(new CropRecordsClientDB.NoteCategory(glo.UserDBInfo, currentNoteCategoryid));
                }
                LoadData();
                foreach (var currentSelectedRow in SelectedRows)
                {
                    foreach (var row in FieldNoteTypeList.Reverse())
                    {
                        if (currentSelectedRow.NoteCategory.NoteCategoryID == row.NoteCategory.NoteCategoryID)
                        {
                            row.IsSelected = true;
                        }
                    }
                }
            }
            RefreshButtonIsEnabled();
        }

        public System.Windows.Input.ICommand deleteCommand;
        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                if (deleteCommand == null)
                {
                    deleteCommand = new DelegateCommand(DeleteCheckViewModel);
                }
                return deleteCommand;
            }
        }
        private void DeleteCheckViewModel()
        {
            var dr = System.Windows.MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", System.Windows.MessageBoxButton.YesNo);
            if (dr == System.Windows.MessageBoxResult.Yes)
            {
                // All selected rows are gathered before any database change is made.
                List<FieldNoteTypesView_Row_ViewModel> seletedRows = new List<FieldNoteTypesView_Row_ViewModel>();
                foreach (FieldNoteTypesView_Row_ViewModel row in FieldNoteTypeList)
                {
                    if (row.IsSelected == true)
                    {
                        seletedRows.Add(row);
                    }
                }
                foreach (var row in seletedRows)
                {
                    // The category list is read again from the database for each selected row, and
                    // the first category whose ID matches is deleted.
                    var currentNoteCategoryList = CropRecordsClientDB.Note_Manager.FieldNoteCategories(glo.UserDBInfo);
                    foreach (var currentNoteCategory in currentNoteCategoryList)
                    {
                        if (row.NoteCategoryID == currentNoteCategory.NoteCategoryID)
                        {
                            currentNoteCategory.Delete();
                            break;
                        }
                    }
                }
                // One reload at the end rebuilds the list from the database.
                LoadData();
            }
        }

        public override void SubscribeEvents()
        {
            if (SubscribedToEvents == false)
            {
                // WeakEventManager holds the handler weakly, so the notification source does not
                // keep this view model alive; the SubscribedToEvents check keeps the handler from
                // being added twice.
                System.Windows.WeakEventManager<CREventSource, NoteCategory_EventArgs>
                    .AddHandler(App.crNotificationSource,
                    nameof(App.crNotificationSource.NoteCategory_Event),
                    On_NoteCategory_Event);
            }
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents == true)
            {
                // Removes the same handler, but only when SubscribedToEvents is true.
                System.Windows.WeakEventManager<CREventSource, NoteCategory_EventArgs>
                    .RemoveHandler(App.crNotificationSource,
                    nameof(App.crNotificationSource.NoteCategory_Event),
                    On_NoteCategory_Event);
            }
            base.UnsubscribeEvents();
        }
        public void On_NoteCategory_Event(object Source, NoteCategory_EventArgs args)
        {
            // Events are ignored while there is no user database info to load from.
            if (glo.UserDBInfo != null)
            {
                // Create, update and destroy each trigger a full reload; other verbs are ignored.
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    LoadData();
                    return;
                }
                if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    LoadData();
                    return;
                }
                if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    LoadData();
                    return;
                }
            }
        }

        public override void Dispose()
        {
            // The row list is cleared through the manager before the base cleanup runs.
            ViewModelBase_Manager.ClearBindingList(this.FieldNoteTypeList);
            base.Dispose();
        }

    }
}
