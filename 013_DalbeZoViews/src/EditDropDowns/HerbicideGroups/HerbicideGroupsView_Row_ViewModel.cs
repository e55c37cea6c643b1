/*
 * Wraps one stored herbicide group as a bindable row in HerbicideGroupsView_ViewModel's list.
 * HerbicideGroupLoadData must run first to keep the entity, its ID, its name and the parent. After
 * that, name edits are written to the entity and saved immediately. Each selection change calls
 * the parent's RefreshButtonIsEnabled, so the parent's buttons follow the selection.
 */
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Windows;

namespace DalbeZo.Views.EditDropDowns.HerbicideGroups
{
    public class HerbicideGroupsView_Row_ViewModel : ViewModelBase
    {
        HerbicideGroupsView_ViewModel parentViewModel;

        CropRecordsClientDB.HerbicideGroup herbicideGroup;
        Guid herbicideGroupID = Guid.Empty;

        string herbicideGroupName;

        bool isSelected;

        public HerbicideGroupsView_Row_ViewModel()
            : base()
        {
        }

        #region Functions
        public CropRecordsClientDB.HerbicideGroup HerbicideGroup
        {
            get
            {
                return herbicideGroup;
            }
        }
        public Guid HerbicideGroupID
        {
            get
            {
                return herbicideGroupID;
            }
        }
        #endregion

        #region Bindings
        public string HerbicideGroupName
        {
            get
            {
                return herbicideGroupName;
            }
            set
            {
                this.herbicideGroupName = value;
                this.OnPropertyChanged("HerbicideGroupName");

                // Saves only when the name differs from the entity's. If the row was loaded with
                // "A", setting "A" again just raises PropertyChanged, while "B" updates the entity
                // and saves it.
                if (this.herbicideGroup.HerbicideGroupName != value)
                {
                    this.herbicideGroup.HerbicideGroupName = value;
                    this.herbicideGroup.Save();
                }
            }
        }
        #endregion
        public void HerbicideGroupLoadData(CropRecordsClientDB.HerbicideGroup harvestOperationType, HerbicideGroupsView_ViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;

            this.herbicideGroup = harvestOperationType;
            this.herbicideGroupID = this.herbicideGroup.HerbicideGroupID;
            // Set through the field, so loading does not trigger the setter's save.
            this.herbicideGroupName = this.herbicideGroup.HerbicideGroupName;

            this.OnPropertyChanged("HerbicideGroupName");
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
                // Runs before PropertyChanged, so ButtonIsEnabled already counts this row when the
                // change is announced. parentViewModel must have been set by
                // HerbicideGroupLoadData.
                parentViewModel.RefreshButtonIsEnabled();
                this.OnPropertyChanged("IsSelected");
            }
        }
    }
}
