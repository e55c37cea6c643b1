/*
 * Wraps one NoteCategory record as a bindable row for the note category list.
 * FieldNoteTypeLoadData must run first: it stores the record and the owning list view model, and
 * copies the record's ID and name into local fields. Setting NoteCategoryName afterwards writes
 * the new name back to the record and saves it. Setting IsSelected asks the parent list view model
 * to recompute its button state.
 */
using System;
using System.Windows;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.FieldNoteTypes
{
    public class FieldNoteTypesView_Row_ViewModel : ViewModelBase
    {
        FieldNoteTypesView_ViewModel parentViewModel;
        NoteCategory noteCategory;

        public FieldNoteTypesView_Row_ViewModel()
        {

        }
        public NoteCategory NoteCategory
        {
            get { return noteCategory; }
        }

        Guid noteCategoryID = Guid.Empty;
        public Guid NoteCategoryID
        {
            get { return noteCategoryID; }
        }

        #region NoteCategoryName
        string noteCategoryName;
        public string NoteCategoryName
        {
            get { return this.noteCategoryName; }
            // Saves only when the name differs from the one held by the record, so assigning the
            // name the record already has does not write to the database.
            set
            {
                this.noteCategoryName = value;
                OnPropertyChanged("NoteCategoryName");
                // must be outside update
                if (noteCategory.NoteCategoryName != noteCategoryName)
                {
                    noteCategory.NoteCategoryName = noteCategoryName;
                    noteCategory.Save();
                }
            }
        }
        #endregion

        public void FieldNoteTypeLoadData(NoteCategory noteCategory, FieldNoteTypesView_ViewModel parentViewModel)
        {

            this.parentViewModel = parentViewModel;
            this.noteCategory = noteCategory;

            // Update the local properties of the row from the row of the DB
            this.noteCategoryID = this.noteCategory.NoteCategoryID;
            // Assigns the backing field rather than the property, so loading a record never runs
            // the setter's save; the change notification is raised by hand instead.
            this.noteCategoryName = this.noteCategory.NoteCategoryName;
            OnPropertyChanged("NoteCategoryName");
        }

        #region IsSelected
        private bool isSelected;
        public bool IsSelected
        {
            get { return this.isSelected; }
            // The setter dereferences parentViewModel, so FieldNoteTypeLoadData must have run
            // before selection changes.
            set
            {
                this.isSelected = value;
                parentViewModel.RefreshButtonIsEnabled();
                OnPropertyChanged("IsSelected");
            }
        }
        #endregion

    }
}
