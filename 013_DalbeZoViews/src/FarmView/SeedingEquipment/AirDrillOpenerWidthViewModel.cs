/*
 * Exposes an air drill opener width as bindable text. SetAirdrillOpenerWidths converts the
 * record's width with ToString, and the setter raises change by name.
 */
using CropRecordsClientDB;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public class AirDrillOpenerWidthViewModel : ViewModelBase
    {

        #region Private backing variables

        private string openerwidth;

        #endregion

        #region Public view properties

        public string OpenerWidth
        {
            get
            {
                return openerwidth;
            }
            set
            {
                openerwidth = value;

                OnPropertyChanged("OpenerWidth");
            }
        }

        #endregion

        /// <summary>
        /// Always replaces OpenerWidth and raises change. The display format is whatever ToString
        /// gives for the stored width.
        /// </summary>
        public void SetAirdrillOpenerWidths(AirDrillOpenerWidth airdrillopenerwidth)
        {

            OpenerWidth = airdrillopenerwidth.OpenerWidth.ToString();
        }
        
    }

}
