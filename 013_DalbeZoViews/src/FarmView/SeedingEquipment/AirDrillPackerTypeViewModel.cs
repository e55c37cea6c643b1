/*
 * Wraps a single packer type string as a bindable property. SetAirdrillPackerTypes assigns it,
 * which raises change by name.
 */
using CropRecordsClientDB;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public class AirDrillPackerTypeViewModel : ViewModelBase
    {

        #region Private backing variables

        private string packer;

        #endregion

        #region Public view properties

        public string Packer
        {
            get
            {
                return packer;
            }
            set
            {
                packer = value;

                OnPropertyChanged("Packer");
            }
        }

        #endregion

        /// <summary>
        /// Takes the text as given, null included, with no checking.
        /// </summary>
        public void SetAirdrillPackerTypes(string packerType)
        {
            Packer = packerType;
        }
    }

}
