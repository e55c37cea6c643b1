/*
 * Presents one price-list discount band as three editable text fields: range minimum, range
 * maximum and discount. SetApp copies the stored PriceListDiscount values into the text fields.
 * Each setter then parses its text and, when the number differs from the freshly reloaded record,
 * writes it and saves. Instances compare by the numeric range minimum so that band rows can be
 * ordered.
 */
using CropRecordsClientDB;
using System;

namespace DalbeZo.Views.UserView.CompanyMappingPriceLists
{
    public class CompanyMappingPriceLists_Discount_ViewModel : ViewModelBase, IComparable<CompanyMappingPriceLists_Discount_ViewModel>
    {
        private ClientDeviceUser cdu;
        private Company company;
        private PriceListDiscount priceListDiscount;

        public override Type WPFViewType() => typeof(CompanyMappingPriceLists_Discount_View);


        private string rangeMin = "";
        /// <summary>
        /// Numeric copy of the minimum, read only by CompareTo; it is set in SetApp and refreshed
        /// after a saved RangeMin change.
        /// </summary>
        private double rangeMinDouble;
        public string RangeMin
        {
            get => rangeMin;
            set
            {
                rangeMin = value;
                RaisePropertyChanged(nameof(RangeMin));

                double x = 0;
                // Text that doesn't parse, such as "abc" or an empty box, stays in the field but
                // nothing is saved; parsing follows the current culture. Reload runs before the
                // comparison, so the check is made against the stored record: typing "5000" when
                // 5000 is already stored skips the save.
                var ok = double.TryParse(rangeMin, out x);
                if (ok == true)
                {
                    priceListDiscount.Reload();

                    if (priceListDiscount.RangeMin != x)
                    {
                        priceListDiscount.RangeMin = x;
                        priceListDiscount.Save();
                        rangeMinDouble = priceListDiscount.RangeMin;
                    }
                }
            }
        }
        private string rangeMax = "";
        public string RangeMax
        {
            get => rangeMax;
            set
            {
                rangeMax = value;
                RaisePropertyChanged(nameof(RangeMax));

                double x = 0;
                var ok = double.TryParse(rangeMax, out x);
                if (ok == true)
                {
                    priceListDiscount.Reload();

                    if (priceListDiscount.RangeMax != x)
                    {
                        priceListDiscount.RangeMax = x;
                        priceListDiscount.Save();
                    }
                }
            }
        }

        private string discount = "";

        public string Discount
        {
            get => discount;
            set
            {
                discount = value;
                RaisePropertyChanged(nameof(Discount));

                double x = 0;
                var ok = double.TryParse(discount, out x);
                if (ok == true)
                {
                    priceListDiscount.Reload();

                    if (priceListDiscount.Discount != x)
                    {
                        priceListDiscount.Discount = x;
                        priceListDiscount.Save();
                    }
                }
            }
        }

        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Company company, PriceListDiscount priceListDiscount)
        {
            this.App = app;
            this.cdu = clientDeviceUser;
            this.company = company;

            this.priceListDiscount = priceListDiscount;

            // The fields are assigned directly rather than through the setters, so loading never
            // triggers a reload or a save; the change notices only refresh the bound text.
            this.rangeMin = priceListDiscount.RangeMin.ToString();
            this.rangeMinDouble = priceListDiscount.RangeMin;
            RaisePropertyChanged(nameof(RangeMin));
            this.rangeMax = priceListDiscount.RangeMax.ToString();
            RaisePropertyChanged(nameof(RangeMax));
            this.discount = priceListDiscount.Discount.ToString();
            RaisePropertyChanged(nameof(Discount));

        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public int CompareTo(CompanyMappingPriceLists_Discount_ViewModel other)
        {
            // A lower minimum sorts first: a band starting at 1000 compared with one starting at
            // 5000 gives a negative result.
            return this.rangeMinDouble.CompareTo(other.rangeMinDouble);
        }
    }
}
