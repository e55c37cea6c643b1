/*
 * Holds one row spacing as bindable text. SetonlyRowSpacing assigns it through the setter, which
 * raises change by name.
 */
using CropRecordsClientDB;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public class AirdrillTemplateOnlyRowSpacings : ViewModelBase
    {

       
        #region Private backing variables

        private string rowspacing;
      
        #endregion

        #region Public view properties
        public string RowSpacing
        {
            get
            {

                return rowspacing;

            }
            set
            {
                rowspacing = value;

                OnPropertyChanged("RowSpacing");
            }
        }
      

        #endregion

        /// <summary>
        /// Stores the text unchanged, with no parsing, and notifies the view.
        /// </summary>
        public void SetonlyRowSpacing(string rowspacing1)
        {
          
            RowSpacing = rowspacing1;

        }    

    }

}
