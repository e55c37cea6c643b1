/*
 * Exposes a fertilizer meter's manufacturer and model as two bindable strings. Both are null after
 * the parameterless constructor. LoadFertilerMeterItemlists copies them from the given meter
 * through the property setters, so notifications fire for MeterManufacturer and then for
 * MeterModel.
 */
using System;
using CropRecordsClientDB;

namespace DalbeZo.Views.FarmView.FertilizingEquipment
{
    public class FertilizerEquipmentLoadFertilizerUnitTemplateMeterdata : ViewModelBase
    {

        private String manufacturer;
        public String MeterManufacturer
        {
            get { return manufacturer; }
            set
            {
                manufacturer = value;
                OnPropertyChanged("MeterManufacturer");
            }
        }


        private String model;
        public String MeterModel
        {
            get { return model; }
            set
            {
                model = value;
                OnPropertyChanged("MeterModel");
            }
        }

        public FertilizerEquipmentLoadFertilizerUnitTemplateMeterdata()
        {
            
        }

        public void LoadFertilerMeterItemlists(FertilizerMeter fertilizermeter)
        {
            this.MeterManufacturer = fertilizermeter.Manufacturer;
            this.MeterModel = fertilizermeter.Model;
            
        }
    }
}
