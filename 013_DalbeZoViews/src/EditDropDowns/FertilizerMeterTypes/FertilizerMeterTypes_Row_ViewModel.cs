/*
 * Backs one editable row of fertilizer meter types by holding a FertilizerMeterType record and
 * mirroring its MeterType, MeterMin, MeterMax and Description strings. SetMeterType must run
 * first: it stores the record, copies its four values into backing fields and raises change
 * notifications for them. After that, each property setter updates its field, raises a
 * notification, and writes the value to the record with an immediate Save when the value differs.
 * The delete command marks the record obsolete after a confirmation instead of removing it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.FertilizerMeterTypes
{
    public class FertilizerMeterTypes_Row_ViewModel : ViewModelBase
    {
        #region Variables

        FertilizerMeterType fertilizermetertype;
        CropRecordsApp _App;

        /// <summary>
        /// Falls back to Guid.Empty while no record has been attached through SetMeterType.
        /// </summary>
        public override Guid ID => FertilizerMeterTypeID;
        public Guid FertilizerMeterTypeID {
            get {
                if (fertilizermetertype != null)
                    return fertilizermetertype.FertilizerMeterTypeID;
                return Guid.Empty;
            }
        }

        string meterType;
        string meterMin;
        string meterMax;
        string description;

        public string MeterType {
            get => meterType;
            // Every setter dereferences the record, so none may run before SetMeterType. The Save
            // only happens when the new text differs, so binding the same value again writes
            // nothing.
            set {
                meterType = value;
                OnPropertyChanged("MeterType");
                if (fertilizermetertype.MeterType != meterType) {
                    fertilizermetertype.MeterType = meterType;
                    fertilizermetertype.Save();
                }
            }
        }

        public string MeterMin {
            get => meterMin;
            set {
                meterMin = value;
                OnPropertyChanged("MeterMin");
                if (fertilizermetertype.MeterMin != meterMin) {
                    fertilizermetertype.MeterMin = meterMin;
                    fertilizermetertype.Save();
                }
            }
        }

        public string MeterMax {
            get => meterMax;
            set {
                meterMax = value;
                OnPropertyChanged("MeterMax");
                if (fertilizermetertype.MeterMax != meterMax) {
                    fertilizermetertype.MeterMax = meterMax;
                    fertilizermetertype.Save();
                }
            }
        }

        public string Description {
            get => description;
            set {
                description = value;
                OnPropertyChanged("Description");
                if (fertilizermetertype.Description != description) {
                    fertilizermetertype.Description = description;
                    fertilizermetertype.Save();
                }
            }
        }
  

        #endregion
        public FertilizerMeterTypes_Row_ViewModel() {
        }
        public void SetMeterType(FertilizerMeterType fertilizermetertype, CropRecordsApp _App) {

            // Fields are filled directly, bypassing the setters, so loading a record raises
            // notifications but never triggers a Save.
            this.fertilizermetertype = fertilizermetertype;
            this._App = _App;
            meterType = fertilizermetertype.MeterType;
            meterMin = fertilizermetertype.MeterMin;
            meterMax = fertilizermetertype.MeterMax;
            description = fertilizermetertype.Description;


            RaisePropertyChanged("MeterType");
            RaisePropertyChanged("MeterMin");
            RaisePropertyChanged("MeterMax");
            RaisePropertyChanged("Description");


        }

        #region Delete

        private ICommand deletecommand;

        /// <summary>
        /// The command is created on first read and reused afterwards.
        /// </summary>
        public ICommand DeleteButtonPressed =>
          deletecommand ?? (deletecommand = new DelegateCommand(DeleteButtonCommand));
        /// <summary>
        /// Only a Yes answer changes data: the record is flagged Obsolete and saved, while this row
        /// object itself stays where it is.
        /// </summary>
        private void DeleteButtonCommand() {

            var results = MessageBox.Show("Are you sure you want to delete?", "Confirm Delete!", MessageBoxButton.YesNo);

            if (MessageBoxResult.Yes == results) {
                fertilizermetertype.Obsolete = true;
                fertilizermetertype.Save();
            }
        }

        #endregion
    }
}
