/*
 * Backs the add/edit window for one seed rate unit. SeedingRateUnitLoadData copies the record's
 * Unit, UnitOf and UnitPer into bindable properties, and the window edits those copies. OkCommand
 * then writes the changed values back to the same record object and saves it. The record is held
 * by reference, so a caller that still uses that object sees the edits at once. Cancel closes the
 * window without touching the record. SeedingRateUnitLoadData must run before OK, because OK
 * dereferences the stored record.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.SeedingRateUnits {
    public class SeedingRateUnitsView_AddEditView_ViewModel : ViewModelBase {

        /// <summary>
        /// Record under edit; set only by SeedingRateUnitLoadData and changed in place by
        /// OkSeedRateUnit.
        /// </summary>
        private SeedRateUnit? seedRateUnit = null;
        public Guid SeedRateUnitID = Guid.Empty;

        private String unitOf;
        public String UnitOf {
            get {
                return unitOf;
            }
            set
            {
                unitOf = value;
                OnPropertyChanged("UnitOf");
            }
        }

        private String unitPer;
        public String UnitPer {
            get {
                return unitPer;
            }
            set
            {
                unitPer = value;
                OnPropertyChanged("UnitPer");
            }
        }

        private String unit;
        public String Unit {
            get {
                return unit;
            }
            set
            {
                unit = value;
                OnPropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Copies the record's values into the bound properties. SeedRateUnitID is kept as a plain
        /// field and raises no change notification.
        /// </summary>
        public void SeedingRateUnitLoadData(SeedRateUnit seedRateUnit) {
            this.seedRateUnit = seedRateUnit;
            SeedRateUnitID = this.seedRateUnit.SeedRateUnitID;
            UnitOf = this.seedRateUnit.UnitOf;
            UnitPer = this.seedRateUnit.UnitPer;
            Unit = this.seedRateUnit.Unit;

            OnPropertyChanged("UnitOf");
            OnPropertyChanged("UnitPer");
            OnPropertyChanged("Unit");
        }

        #region "events"
        public ICommand okCommand;
        public ICommand OkCommand {
            get { return okCommand ?? (okCommand = new DelegateCommand(OkSeedRateUnit)); }
        }

        /// <summary>
        /// Writes back only the fields that differ and calls Save only if at least one did, so
        /// pressing OK with no change closes the window without a database write. An empty Unit
        /// string shows a message and leaves the window open.
        /// </summary>
        private void OkSeedRateUnit() {
            if (Unit != "") {
                var isEdited = false;
                if (seedRateUnit.Unit != Unit) {
                    seedRateUnit.Unit = Unit;
                    isEdited = true;
                }
                if (seedRateUnit.UnitOf != UnitOf) {
                    seedRateUnit.UnitOf = UnitOf;
                    isEdited = true;
                }
                if (seedRateUnit.UnitPer != UnitPer) {
                    seedRateUnit.UnitPer = UnitPer;
                    isEdited = true;
                }
                if (isEdited) {
                    seedRateUnit.Save();
                }
                CloseParentWindow();
            }
            else {
                _ = MessageBox.Show("Please enter Unit Name to proceed");
            }
        }

        public ICommand cancelCommand;
        public ICommand CancelCommand {
            get { return cancelCommand ?? (cancelCommand = new DelegateCommand(CancelSeedRateUnit)); }
        }

        private void CancelSeedRateUnit() {
            CloseParentWindow();
        }
        #endregion
    }
}
