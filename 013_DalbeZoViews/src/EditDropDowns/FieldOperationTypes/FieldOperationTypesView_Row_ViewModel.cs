/*
 * Presents one FieldWorkType record as an editable, selectable row in the field operation types
 * list. FieldOperationTypeLoadData links the row to its record and to the owning list view model,
 * and both the Description and IsSelected setters dereference what it stores, so it must be called
 * before either is set. Edits to Description are written to the record and saved at once.
 * Selection changes make the parent recompute ButtonIsEnabled.
 */
using System;
using System.Windows;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.FieldOperationTypes
{
    public class FieldOperationTypesView_Row_ViewModel : ViewModelBase
    {
        FieldOperationTypesView_ViewModel parentViewModel;
        FieldWorkType fieldWorkType;

        public FieldOperationTypesView_Row_ViewModel()
        {

        }

        public FieldWorkType FieldWorkType
        {
            get { return fieldWorkType; }
        }

        Guid fieldWorkTypeID = Guid.Empty;
        public Guid FieldWorkTypeID
        {
            get { return fieldWorkTypeID; }
        }

        #region Description
        string description;
        public string Description
        {
            get { return this.description; }
            // Updates the local value and notifies the UI first, then saves only when the record's
            // Description actually differs, so reassigning unchanged text causes no database
            // write.
            set
            {
                this.description = value;
                OnPropertyChanged("Description");
                // must be outside update
                if (fieldWorkType.Description != description)
                {
                    fieldWorkType.Description = description;
                    fieldWorkType.Save();
                }
            }
        }
        #endregion

        public void FieldOperationTypeLoadData(FieldWorkType fieldWorkType, FieldOperationTypesView_ViewModel parentViewModel)
        {

            this.parentViewModel = parentViewModel;
            this.fieldWorkType = fieldWorkType;

            // Update the local properties of the row from the row of the DB
            this.fieldWorkTypeID = this.fieldWorkType.FieldWorkTypeID;
            // Writes the backing field directly, so loading a record does not pass through the
            // setter and save it again.
            this.description = this.fieldWorkType.Description;
            OnPropertyChanged("Description");
        }

        #region IsSelected
        private bool isSelected;
        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                // The flag is stored before calling the parent, because RefreshButtonIsEnabled
                // reads IsSelected across all rows, including this one.
                this.isSelected = value;
                parentViewModel.RefreshButtonIsEnabled();
                OnPropertyChanged("IsSelected");
            }
        }
        #endregion

    }
}
