/*
 * Presents one product price from a price list. The description and unit are display text, while
 * Price is editable and is saved back to the ProductPrice record when its parsed value changes.
 * SetApp loads all three fields from the record and sets the header, and CompareTo orders rows by
 * Description.
 */
using CropRecordsClientDB;
using System;
using System.ComponentModel;

namespace DalbeZo.Views.UserView.CompanyMappingPriceLists
{
    public class CompanyMappingPriceLists_Price_ViewModel : ViewModelBase, IComparable<CompanyMappingPriceLists_Price_ViewModel>
    {
        private ClientDeviceUser _clientDeviceUser;
        private Company _company;
        private ProductPrice _productPrice;

        public CompanyMappingPriceLists_Price_ViewModel() : base()
        {
            
        }

        public override Type WPFViewType() => typeof(CompanyMappingPriceLists_Price_View);

        private string _description = "";

        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                this.RaisePropertyChanged(nameof(Description));
            }
        }

        private string _price = "";

        public string Price
        {
            get => _price;
            set
            {
                _price = value;
                this.RaisePropertyChanged(nameof(Price));

                double x = 0;
                var ok = double.TryParse(_price, out x);
                // Non-numeric text is kept but not saved. The record is reloaded before the
                // comparison, so a save happens only when the stored price really differs.
                if (ok == true)
                {
                    _productPrice.Reload();

                    if (_productPrice.Price != x)
                    {
                        _productPrice.Price = x;
                        _productPrice.Save();
                    }
                }
            }
        }

        private string _productPriceUnit ="";

        public string ProductPriceUnit
        {
            get => _productPriceUnit;
            set
            {
                _productPriceUnit = value;
                this.RaisePropertyChanged(nameof(ProductPriceUnit));
            }
        }

        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Company company, ProductPrice productPrice)
        {
            this.App = app;
            this._clientDeviceUser = clientDeviceUser;
            this._company = company;

            this._productPrice = productPrice;

            // The price is shown with two decimals, so 12.5 appears as "12.50". Because that text
            // parses back to 12.5, committing it again unchanged does not save.
            _price = productPrice.Price.ToString("0.00");
            this.RaisePropertyChanged(nameof(Price));

            _description = productPrice.Description;
            this.RaisePropertyChanged(nameof(Description));

            _productPriceUnit = productPrice.PriceUnit;
            this.RaisePropertyChanged(nameof(ProductPriceUnit));

            this.HeaderText = "Mapping Price Lists - " + company.CompanyName;
        }

        public int CompareTo(CompanyMappingPriceLists_Price_ViewModel other)
        {
            // string.CompareTo is culture-sensitive, so rows sort alphabetically by description
            // under the current culture.
            return this.Description.CompareTo(other.Description);
        }

    }
}
