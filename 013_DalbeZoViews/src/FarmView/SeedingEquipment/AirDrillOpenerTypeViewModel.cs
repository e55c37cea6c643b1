/*
 * Exposes an air drill opener type as a bindable string. SetAirdrillOpenerTypes copies it from an
 * AirDrillOpenerType record, and the setter raises change by name for the view.
 */
using CropRecordsClientDB;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public class AirDrillOpenerTypeViewModel : ViewModelBase
    {

        #region Private backing variables

        private string openertype;

        #endregion

        #region Public view properties

        public string OpenerType
        {
            get
            {
                return openertype;
            }
            set
            {
                openertype = value;

                OnPropertyChanged("OpenerType");
            }
        }

        #endregion

        /// <summary>
        /// Overwrites OpenerType with the record's value and raises change even when the value is
        /// unchanged.
        /// </summary>
        public void SetAirdrillOpenerTypes(AirDrillOpenerType airdrillopenertype)
        {
            OpenerType = airdrillopenertype.OpenerType;
        }
        
    }

}
