/*
 * Wraps one FertilizerMeter for editing as a list row. SetMeter stores the record, copies its five
 * text fields into backing fields without saving, and then raises a change notification for each
 * field. It must run before any setter, because every setter writes through to the record and
 * saves it when the new value differs. The choose command copies values from a
 * FertilizerMeters_MeterType_ViewModel through those setters. The delete command marks the record
 * Obsolete after a confirmation.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.FertilizerMeters
{
	public class FertilizerMeters_Row_ViewModel : ViewModelBase
    {
        private FertilizerMeter? fertilizermeter = null;

        private CropRecordsApp _App;

        /// <summary>
        /// Guid.Empty until SetMeter supplies a record.
        /// </summary>
        public Guid FertilizerMeterID
        {
            get
            {
                if (fertilizermeter != null) return fertilizermeter.FertilizerMeterID;
                return Guid.Empty;
            }
        }

        private string manufacturer;
        public string Manufacturer
        {
            get { return manufacturer; }
            set
            {
                manufacturer = value;
                OnPropertyChanged("Manufacturer");
                // Compares with the record, not the old backing field, so a value equal to the
                // stored one is not saved again. Model, MeterType, MeterMin and MeterMax follow
                // the same pattern.
                if (fertilizermeter!.Manufacturer != manufacturer)
                {
                    fertilizermeter.Manufacturer = manufacturer;
                    fertilizermeter.Save();
                }
            }
        }

        private string model;
        public string Model
        {
            get { return model; }
            set
            {
                model = value;
                OnPropertyChanged("Model");
                if (fertilizermeter!.Model != model)
                {
                    fertilizermeter.Model = model;
                    fertilizermeter.Save();
                }
            }
        }

        private string meterType;
        public string MeterType
        {
            get { return meterType; }
            set
            {
                meterType = value;
                OnPropertyChanged("MeterType");
                if (fertilizermeter!.MeterType != meterType)
                {
                    fertilizermeter.MeterType = meterType;
                    fertilizermeter.Save();
                }
            }
        }

        private string meterMin;
        public string MeterMin
        {
            get { return meterMin; }
            set
            {
                meterMin = value;
                OnPropertyChanged("MeterMin");
                if (fertilizermeter!.MeterMin != meterMin)
                {
                    fertilizermeter.MeterMin = meterMin;
                    fertilizermeter.Save();
                }
            }
        }

        private string meterMax;
        public string MeterMax
        {
            get { return meterMax; }
            set
            {
                meterMax = value;
                OnPropertyChanged("MeterMax");
                if (fertilizermeter!.MeterMax != meterMax)
                {
                    fertilizermeter.MeterMax = meterMax;
                    fertilizermeter.Save();
                }
            }
        }

        #region ChooseMeterType
        private RelayCommand<ViewModelBaseWPF>? chooseMeterTypeCommand = null;
        public RelayCommand<ViewModelBaseWPF> ChooseMeterTypeCommand
        {
            get
            {
                return chooseMeterTypeCommand ?? (chooseMeterTypeCommand
                  = new RelayCommand<ViewModelBaseWPF>(ChooseMeterTypeAction));
            }
        }

        private async Task ChooseMeterTypeAction(ViewModelBaseWPF meterTypesViewModel)
        {
            // A parameter that is null, or that is not a FertilizerMeters_MeterType_ViewModel, is
            // ignored.
            if (meterTypesViewModel != null && (meterTypesViewModel as FertilizerMeters_MeterType_ViewModel) != null)
            {
                FertilizerMeters_MeterType_ViewModel meterType = (FertilizerMeters_MeterType_ViewModel)meterTypesViewModel;
                // Going through the setters means each differing value triggers its own Save. For
                // example, choosing a type whose MeterMax alone differs from this meter saves
                // once, and one differing in all three fields saves three times. The values are
                // copied, so later edits to the meter type do not reach this meter.
                MeterType = meterType.MeterType;
                MeterMax = meterType.MeterMax;
                MeterMin = meterType.MeterMin;
            }
        }

        #endregion

        public FertilizerMeters_Row_ViewModel() { }

        public void SetMeter(FertilizerMeter fertilizermeter, CropRecordsApp _App)
        {
            this.fertilizermeter = fertilizermeter;
            this._App = _App;

            // The backing fields are set directly, so loading the record performs no Save.
            manufacturer = fertilizermeter.Manufacturer;
            model = fertilizermeter.Model;
            meterType = fertilizermeter.MeterType;
            meterMin = fertilizermeter.MeterMin;
            meterMax = fertilizermeter.MeterMax;

            RaisePropertyChanged("Manufacturer");
            RaisePropertyChanged("Model");
            RaisePropertyChanged("MeterType");
            RaisePropertyChanged("MeterMin");
            RaisePropertyChanged("MeterMax");
        }

        #region deletebutton
        private ICommand? deletecommand = null;
        public ICommand DeleteButtonPressed
        {
            get
            {
                return deletecommand ?? (deletecommand
                  = new DelegateCommand(DeleteButtonCommand));
            }
        }
        private void DeleteButtonCommand()
        {
            // Only a Yes answer marks the record Obsolete and saves it. The row is not removed
            // here; the list view model drops rows whose record is Obsolete when it handles an
            // Update notification.
            MessageBoxResult result = MessageBox.Show("Are you sure you want to delete?", "Confirm Delete!", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                fertilizermeter!.Obsolete = true;
                fertilizermeter.Save();
            }
        }
        #endregion
    }
}
