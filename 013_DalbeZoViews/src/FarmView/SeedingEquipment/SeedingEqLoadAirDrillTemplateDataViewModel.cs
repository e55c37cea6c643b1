/*
 * Holds an air drill template and shows its manufacturer and model as bindable properties.
 * LoadAirDrillTemplateInfoData keeps the template and copies both values. SetModelInfo then
 * updates only the model shown, taking it from another template without replacing the stored one.
 */
using CropRecordsClientDB;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public class SeedingEqLoadAirDrillTemplateDataViewModel : ViewModelBase        
    {

        
        /// <summary>
        /// The template most recently passed to LoadAirDrillTemplateInfoData. SetModelInfo leaves
        /// it unchanged.
        /// </summary>
        public AirDrillTemplate airdrilltemplate;
        
        #region Private backing variables

        private string manufacturer;
        private string model;
       
        #endregion

        #region Public view properties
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
        

        public void LoadAirDrillTemplateInfoData(AirDrillTemplate airdrilltemplate)
        {
            this.airdrilltemplate = airdrilltemplate;

            Manufacturer = airdrilltemplate.Manufacturer;
            Model = airdrilltemplate.Model;
     }

        /// <summary>
        /// Changes only Model, so Manufacturer and the stored template still reflect the earlier
        /// load.
        /// </summary>
        public void SetModelInfo(AirDrillTemplate airdrilltemplate1)
        {
            Model = airdrilltemplate1.Model;
        }

        public override void Dispose()
        {
            // Adds no cleanup of its own and defers to the base class.
            base.Dispose();
            
        }
    }

}
