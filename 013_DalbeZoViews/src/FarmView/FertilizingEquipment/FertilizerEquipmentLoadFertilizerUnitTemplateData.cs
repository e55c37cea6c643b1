/*
 * Wraps one fertilizing unit template for display. Loaddata stores the template in the public
 * field and sets FertilizerManufacturer, whose setter raises a change notification so bound
 * controls refresh.
 */
using System;
using CropRecordsClientDB;

namespace DalbeZo.Views.FarmView.FertilizingEquipment
{
    public class FertilizerEquipmentLoadFertilizerUnitTemplateData : ViewModelBase
    {
        public FertilizingUnitTemplate fertilizingunittemplate;

        private String fertilizermanufacturer;
        public String FertilizerManufacturer
        {
            get { return fertilizermanufacturer; }
            set
            {
                fertilizermanufacturer = value;
                OnPropertyChanged("FertilizerManufacturer");
            }
        }

        public FertilizerEquipmentLoadFertilizerUnitTemplateData()
        {

        }

        public void Loaddata(FertilizingUnitTemplate fertilizingunittemplate, DBInfo dbinfo, FertilizingEquipment_Equipment_FertilizingUnit_ViewModel fertilizerEquipmentFertilizingUnitViewModel)
        {
            this.fertilizingunittemplate = fertilizingunittemplate;
            // Manufacturer and model are joined by one space, so a template with Manufacturer "M"
            // and Model "200" shows "M 200". A null part concatenates as empty, so a missing model
            // gives "M " with a trailing space.
            this.FertilizerManufacturer = (fertilizingunittemplate.Manufacturer + " " + fertilizingunittemplate.Model);

        }
    }
}
