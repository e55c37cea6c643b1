/*
 * Wraps one stored harvest operation type as a bindable row in the list editor.
 * HarvestOperationTypeLoadData must run first. It keeps the entity, copies its ID and description
 * into fields and records the parent list view model. After that, edits to Description are written
 * to the entity and saved at once, and each selection change calls the parent's
 * RefreshButtonIsEnabled.
 */
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Windows;

namespace DalbeZo.Views.EditDropDowns.HarvestOperationTypes
{
    public class HarvestOperationTypesView_Row_ViewModel : ViewModelBase
    {
        HarvestOperationTypesView_ViewModel parentViewModel;

        global::CropRecordsClientDB.HarvestOperationType harvestOperationType;
        Guid harvestOperationTypeID = Guid.Empty;

        string description;

        bool isSelected;

        public HarvestOperationTypesView_Row_ViewModel()
            : base()
        {
        }

        #region Functions
        public global::CropRecordsClientDB.HarvestOperationType HarvestOperationType
        {
            get
            {
                return harvestOperationType;
            }
        }
        public Guid HarvestOperationTypeID
        {
            get
            {
                return harvestOperationTypeID;
            }
        }
        #endregion

        #region Bindings
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                this.description = value;
                this.OnPropertyChanged("Description");

                // Saves only on a real change. If the row was loaded with "A", setting "A" again
                // still raises PropertyChanged but skips Save, while setting "B" updates the
                // entity and saves it. The entity must already be set by
                // HarvestOperationTypeLoadData.
                if (this.harvestOperationType.Description != value)
                {
                    this.harvestOperationType.Description = value;
                    this.harvestOperationType.Save();
                }
            }
        }
        #endregion
        public void HarvestOperationTypeLoadData(global::CropRecordsClientDB.HarvestOperationType harvestOperationType, HarvestOperationTypesView_ViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;

            this.harvestOperationType = harvestOperationType;
            this.harvestOperationTypeID = this.harvestOperationType.HarvestOperationTypeID;
            // Assigning the field instead of the Description property keeps loading from writing
            // back to the entity and saving it.
            this.description = this.harvestOperationType.Description;

            this.OnPropertyChanged("Description");
        }
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
                // parentViewModel is only set by HarvestOperationTypeLoadData, so selection must
                // not change before the row is loaded.
                parentViewModel.RefreshButtonIsEnabled();
                this.OnPropertyChanged("IsSelected");
            }
        }
    }
}
