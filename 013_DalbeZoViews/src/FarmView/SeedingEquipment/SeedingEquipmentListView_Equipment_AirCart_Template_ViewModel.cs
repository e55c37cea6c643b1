/*
 * Wraps an air-cart template for display, exposing its manufacturer and model as bindable
 * properties that raise change notifications when set. SetAirCartTemplateInfo stores the template
 * and copies both values. SetModelInfo copies only the model, leaving the stored template field
 * and Manufacturer as they were.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using static CropRecordsClientDB.AirCartTemplate_Manager;
namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public class SeedingEquipmentListView_Equipment_AirCart_Template_ViewModel : ViewModelBase
    {

        #region Fields

        /// <summary>
        /// Template last passed to SetAirCartTemplateInfo; SetModelInfo does not change it.
        /// </summary>
        public AirCartTemplate aircarttemplate;

        #endregion

        #region Properties

        private string manufacturer;
        public string Manufacturer
        {
            get
            {
                return manufacturer;
            }
            set
            {
                manufacturer = value;
                OnPropertyChanged("Manufacturer");
            }
        }

        private string model;
        public string Model
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
                OnPropertyChanged("Model");
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SeedingEquipmentListView_Equipment_AirCart_Template_ViewModel"/> class.
        /// </summary>
        public SeedingEquipmentListView_Equipment_AirCart_Template_ViewModel()
        {
        }

        public void SetAirCartTemplateInfo(AirCartTemplate aircarttemplate)
        {
            this.aircarttemplate = aircarttemplate;
            Manufacturer = aircarttemplate.Manufacturer;
            Model = aircarttemplate.Model;
        }
        public void SetModelInfo(AirCartTemplate aircarttemplate)
        {
            Model = aircarttemplate.Model;
        }

        #endregion

        #region Disposal

        /// <summary>
        /// Invoked when this object is being removed from the application
        /// and will be subject to garbage collection.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion

    }
}
