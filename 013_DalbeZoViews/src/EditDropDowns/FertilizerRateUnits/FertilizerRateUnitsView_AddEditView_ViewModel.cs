/*
 * Drives the add or edit dialog for one fertilizer rate unit. FertilizerRateUnitLoadData attaches
 * the record and copies its fields into bindable properties, and edits stay in those properties
 * until OK. The OK command compares each property with the record, copies changes back, saves once
 * if anything differed and closes the window. Cancel closes the window without touching the
 * record.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.FertilizerRateUnits
{
    public class FertilizerRateUnitsView_AddEditView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Set from the loaded record; stays Guid.Empty until FertilizerRateUnitLoadData runs.
        /// </summary>
        public Guid FertilizerRateUnitID = Guid.Empty;

        FertilizerRateUnit _fertilizerRateUnit;
        string _unitOf;
        string _unitPer;
        string _unit;
        string _measurementSystem;

        public string UnitOf {
            get => _unitOf;
            set {
                _unitOf = value;
                RaisePropertyChanged("UnitOf");
            }
        }
        public string UnitPer {
            get => _unitPer;
            set {
                _unitPer = value;
                RaisePropertyChanged("UnitPer");
            }
        }
        public string Unit {
            get => _unit;
            set {
                _unit = value;
                RaisePropertyChanged("Unit");
            }
        }
        public string MeasurementSystem {
            get => _measurementSystem;
            set {
                // Only this setter skips the notification when the value is unchanged; the other
                // three always raise it.
                if (value == _measurementSystem) return;
                _measurementSystem = value;
                RaisePropertyChanged("MeasurementSystem");
            }
        }

        public void FertilizerRateUnitLoadData(FertilizerRateUnit fertilizerRateUnit) {
            _fertilizerRateUnit = fertilizerRateUnit;
            FertilizerRateUnitID = _fertilizerRateUnit.FertilizerRateUnitID;

            UnitOf = _fertilizerRateUnit.UnitOf;
            UnitPer = _fertilizerRateUnit.UnitPer;
            Unit = _fertilizerRateUnit.Unit;
            // An empty stored system is shown as "Imperial". Because the record still holds "", a
            // later OK sees a difference and writes "Imperial" back, even if nothing else changed.
            MeasurementSystem = _fertilizerRateUnit.MeasurementSystem == "" ? "Imperial" : _fertilizerRateUnit.MeasurementSystem;
        }

        #region Commands
        public ICommand OkCommand {
            get {
                return new DelegateCommand(SaveFertilizerRateUnit);
            }
        }
        void SaveFertilizerRateUnit()
        {
            // An empty Unit blocks saving with a message and leaves the dialog open.
            if (Unit != "")
            {
                // Dirty records whether any of the four fields changed, so the record is saved at
                // most once per OK.
                bool Dirty = false;
                if (_fertilizerRateUnit.Unit != Unit)
                {
                    _fertilizerRateUnit.Unit = Unit;
                    Dirty = true;
                }

                if (_fertilizerRateUnit.UnitOf != UnitOf)
                {
                    _fertilizerRateUnit.UnitOf = UnitOf;
                    Dirty = true;
                }

                if (_fertilizerRateUnit.UnitPer != UnitPer)
                {
                    _fertilizerRateUnit.UnitPer = UnitPer;
                    Dirty = true;
                }

                if (_fertilizerRateUnit.MeasurementSystem != MeasurementSystem)
                {
                    _fertilizerRateUnit.MeasurementSystem = MeasurementSystem;
                    Dirty = true;
                }

                if (Dirty)
                {
                    _fertilizerRateUnit.Save();
                }

                CloseParentWindow();
            }
            else
            {
                MessageBox.Show("Please enter Unit Name to proceed");
            }
        }
        public ICommand CancelCommand {
            get {
                return new DelegateCommand(this.CloseParentWindow);
            }
        }


        #endregion


    }
}
