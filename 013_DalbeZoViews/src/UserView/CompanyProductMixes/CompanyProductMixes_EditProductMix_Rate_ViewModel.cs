/*
 * Holds one herbicide application rate as a rate string and a unit, for use as a choice in the
 * rate picker. SetHerbicideRate fills both from a rate record, and any change to either also
 * raises RateDescription, which is built from them.
 */
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.CompanyProductMixes
{
    public class CompanyProductMixes_EditProductMix_Rate_ViewModel : ViewModelBase
    {
        private string rate;
        public string Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                RaisePropertyChanged("Rate");
                RaisePropertyChanged("RateDescription");
            }
        }

        private string rateUnit;
        public string RateUnit
        {
            get { return rateUnit; }
            set
            {
                rateUnit = value;
                RaisePropertyChanged("RateUnit");
                RaisePropertyChanged("RateDescription");
            }
        }

        public string RateDescription
        {
            // The two parts are joined with one space, so Rate "2.5" and RateUnit "L/ac" give "2.5
            // L/ac".
            get { return string.Format("{0} {1}", rate, rateUnit); }
        }

        public CompanyProductMixes_EditProductMix_Rate_ViewModel()
        {
        }

        public void SetHerbicideRate(HerbicideRate rate)
        {
            // Formats with at most three decimals and no trailing zeros: 2.5 gives "2.5", 3 gives
            // "3" and 1.23456 gives "1.235".
            this.rate = rate.Rate.ToString("0.###");
            this.rateUnit = rate.HerbicideRateUnit;
            RaisePropertyChanged("Rate");
            RaisePropertyChanged("RateUnit");
            RaisePropertyChanged("RateDescription");
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
