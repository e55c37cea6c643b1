/*
 * Holds the farm name and formatted acre text for one statistics row; both start empty and raise a
 * change notice on every set, even when the value is unchanged.
 */
using System;

namespace DalbeZo.Views.UserView.AdminClimateFieldView
{
    public class ClimateFieldViewStatisticView_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(ClimateFieldViewStatisticView);
        }

        private string _farmName = "";

        public string FarmName
        {
            get { return this._farmName; }
            set
            {
                this._farmName = value;
                this.RaisePropertyChanged("FarmName");
            }
        }

        private string _acres = "";

        public string Acres
        {
            get { return this._acres; }
            set
            {
                this._acres = value;
                this.RaisePropertyChanged("Acres");
            }
        }
    }
}
