/*
 * View model for one row of the seeding rate unit list. The parent list view model fills it
 * through SeedingRateUnitLoadData and passes itself in. This lets the row report checkbox changes
 * back, so the move and delete buttons update, and ask the parent to open the edit window.
 * Changing Unit through the property writes straight to the record and saves it.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.SeedingRateUnits {
    public class SeedingRateUnitsView_Row_ViewModel : ViewModelBase {
        private SeedingRateUnitsView_ViewModel? parentViewModel = null;
        private SeedRateUnit? seedRateUnit = null;

        private Guid seedRateUnitID = Guid.Empty;
        public SeedRateUnit? SeedRateUnit {
            get { return seedRateUnit; }
        }
        public Guid SeedRateUnitID {
            get { return seedRateUnitID; }
        }

        private String? unit = null;
        public String? Unit {
            get {
                return unit;
            }
            set {
                unit = value;
                OnPropertyChanged("Unit");
                // Saves only when the new text differs from the record's Unit, so setting the same
                // value causes no database write.
                if (seedRateUnit.Unit != unit) {
                    seedRateUnit.Unit = unit;
                    seedRateUnit.Save();
                }
            }
        }
        public void SeedingRateUnitLoadData(SeedRateUnit seedRateUnit, SeedingRateUnitsView_ViewModel? parentViewModel) {
            this.parentViewModel = parentViewModel;
            this.seedRateUnit = seedRateUnit;

            seedRateUnitID = this.seedRateUnit.SeedRateUnitID;
            // Assigns the backing field rather than the Unit property, because the setter would
            // write to and save the record during loading.
            unit = this.seedRateUnit.Unit;

            OnPropertyChanged("Unit");
        }

        #region "Events"
        private Boolean isSelected;
        public Boolean IsSelected {
            get { return isSelected; }
            set {
                // isSelected is set before the parent is told, so the parent's Any(IsSelected)
                // scan already sees the new value.
                isSelected = value;
                parentViewModel.RefreshButtonIsEnabled();
                OnPropertyChanged("IsSelected");
            }
        }

        public ICommand editCommand;
        public ICommand EditCommand {
            get { return editCommand ?? (editCommand = new DelegateCommand(EditSeedRateUnit)); }
        }

        private void EditSeedRateUnit() {
            
            parentViewModel.EditSeedingRateUnit(seedRateUnit);
        }
        #endregion
    }
}
