/*
 * Holds a copy of one FertilizerMeterType's MeterType, MeterMin and MeterMax for use as a
 * choosable item. Unlike the row view models, its setters raise change notifications but never
 * save. SetMeterType fills the fields and announces them. Refresh reloads the record and runs
 * SetMeterType again, so the copies match the stored values.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;

namespace DalbeZo.Views.EditDropDowns.FertilizerMeters
{
	public class FertilizerMeters_MeterType_ViewModel : ViewModelBase
    {
        private FertilizerMeterType? fertilizermetertype = null;

        /// <summary>
        /// Exposes the meter type's ID through the base ID property. It is Guid.Empty before
        /// SetMeterType has run.
        /// </summary>
        public override Guid ID
        {
            get
            {
                return FertilizerMeterTypeID;
            }
        }

        public Guid FertilizerMeterTypeID
        {
            get
            {
                if (fertilizermetertype != null) return fertilizermetertype.FertilizerMeterTypeID;
                return Guid.Empty;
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
            }
        }

        public FertilizerMeters_MeterType_ViewModel() { }

        public override void Refresh()
        {
            // Reload runs before the copy, so the refreshed fields come from the stored record
            // rather than the in-memory one.
            fertilizermetertype?.Reload();
            SetMeterType(fertilizermetertype!, App);
        }

        public void SetMeterType(FertilizerMeterType fertilizermetertype, CropRecordsApp _App)
        {
            this.fertilizermetertype = fertilizermetertype;
            App = _App;

            // The fields are assigned directly and then announced together, one notification per
            // property.
            meterType = fertilizermetertype.MeterType;
            meterMin = fertilizermetertype.MeterMin;
            meterMax = fertilizermetertype.MeterMax;

            RaisePropertyChanged("MeterType");
            RaisePropertyChanged("MeterMin");
            RaisePropertyChanged("MeterMax");
        }
    }
}
