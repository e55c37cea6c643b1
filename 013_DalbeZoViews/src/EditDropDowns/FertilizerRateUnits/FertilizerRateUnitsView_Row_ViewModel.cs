/*
 * Represents one fertilizer rate unit row in the list owned by FertilizerRateUnitsView_ViewModel.
 * FertilizerRateUnitLoadData links the row to its record and its parent. Afterwards, the Unit and
 * MeasurementSystem setters write changes straight to the record and save it, IsSelected reports
 * selection changes to the parent, and the edit command hands the record back to the parent to
 * open the edit dialog.
 */
using System;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.FertilizerRateUnits
{
    public class FertilizerRateUnitsView_Row_ViewModel : ViewModelBase
    {
        public Guid FertilizerRateUnitID { get; private set; } = Guid.Empty;

        FertilizerRateUnitsView_ViewModel _parentViewModel;
        FertilizerRateUnit _fertilizerRateUnit;
        string _unit;
        string _measurementSystem;

        bool _isSelected;

        public FertilizerRateUnit FertilizerRateUnit => _fertilizerRateUnit;

        public string Unit {
            get => _unit;
            set {
                _unit = value;
                OnPropertyChanged("Unit");
                // Saves only when the value actually differs from the record, so a notification
                // alone causes no write.
                if (_fertilizerRateUnit.Unit != _unit) {
                    _fertilizerRateUnit.Unit = _unit;
                    _fertilizerRateUnit.Save();

                }
            }
        }

        public string MeasurementSystem {
            get => _measurementSystem;
            set {
                _measurementSystem = value;
                OnPropertyChanged("MeasurementSystem");
                if (_fertilizerRateUnit.MeasurementSystem != _measurementSystem) {
                    _fertilizerRateUnit.MeasurementSystem = _measurementSystem;
                    _fertilizerRateUnit.Save();

                }
            }
        }

        public bool IsSelected {
            get => _isSelected;
            set {
                _isSelected = value;
                // The parent is told before the notification so that its ButtonIsEnabled reflects
                // the new selection; this requires FertilizerRateUnitLoadData to have set the
                // parent.
                _parentViewModel.RefreshButtonIsEnabled();

                OnPropertyChanged("IsSelected");
            }
        }

        public void FertilizerRateUnitLoadData(FertilizerRateUnit fertilizerRateUnit,FertilizerRateUnitsView_ViewModel parentViewModel) {

            _parentViewModel = parentViewModel;
            _fertilizerRateUnit = fertilizerRateUnit;
            FertilizerRateUnitID = _fertilizerRateUnit.FertilizerRateUnitID;
            _unit = _fertilizerRateUnit.Unit;
            // Backing fields are set directly, so an empty stored system shows as "Imperial"
            // without saving. The record keeps "" until the MeasurementSystem setter runs with a
            // different value.
            _measurementSystem = _fertilizerRateUnit.MeasurementSystem == "" ? "Imperial" : _fertilizerRateUnit.MeasurementSystem;

            OnPropertyChanged("Unit");
            
        }
        #region EDIT

        public ICommand EditCommand {
            get {
                return new DelegateCommand(EditFertilizerRateUnit);
            }
        }
        void EditFertilizerRateUnit()
        {
            _parentViewModel.EditFertilizerRateUnit(_fertilizerRateUnit);
        }



        #endregion

    }
}
