/*
 * Backs one row in a price list editor, showing a fertilizer or blend fertilizer name, its price
 * with unit and its date range. The parent list view model fills it through SetFertilizerPrice or
 * SetBlendFertilizerPrice. Each records its product and then hands off to SetPrices for the shared
 * price fields. The commands use the stored farm, product and price: one opens the price editor
 * tab through the injected navigator, and the other deletes the price after a Yes/No confirmation.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using System.Windows;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using DalbeZo.Views.MainWPF;

namespace DalbeZo.Views.Pricing.PriceListEditor
{
    [SRDITransient]
    public class PriceListEditor_Price_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Opens the price editor tab; it is supplied by the constructor and used by
        /// ViewFertilizerPriceCommand.
        /// </summary>
        private readonly PriceEditor_TabNavigator _priceEditorTabNavigator;

        public override Type WPFViewType()
        {
            return typeof(PriceListEditor_Price_View);
        }

        string fertilizerName = "";
        public string FertilizerName
        {
            get { return fertilizerName; }
            set
            {
                this.fertilizerName = value;
                this.RaisePropertyChanged("FertilizerName");
            }
        }
        string price = "";
        public string Price
        {
            get { return price; }
            set
            {
                this.price = value;
                this.RaisePropertyChanged("Price");
            }
        }
        string dateRange = "";
        public string DateRange
        {
            get { return dateRange; }
            set
            {
                this.dateRange = value;
                this.RaisePropertyChanged("DateRange");
            }
        }
        ClientDeviceUser clientDeviceUser;
        Farm_Desktop farm;
        /// <summary>
        /// Each public setter fills only one of these two; whichever is non-null decides which
        /// DisplayPriceEditor overload the view command calls.
        /// </summary>
        Fertilizer fertilizer;
        BlendFertilizer blendFertilizer;
        ProductPrice productPrice;

        public PriceListEditor_Price_ViewModel(PriceEditor_TabNavigator priceEditorTabNavigator)
        {
            this._priceEditorTabNavigator = priceEditorTabNavigator;
        }

        public void SetFertilizerPrice(CropRecordsApp app, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.Fertilizer fertilizer, CropRecordsClientDB.ProductPrice productPrice)
        {
            this.FertilizerName = fertilizer.FertilizerName;
            this.fertilizer = fertilizer;
            this.SetPrices(app, clientDeviceUser, farm, productPrice);
        }
        public void SetBlendFertilizerPrice(CropRecordsApp app, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.BlendFertilizer blendFertilizer, CropRecordsClientDB.ProductPrice productPrice)
        {
            this.FertilizerName = blendFertilizer.FertilizerName;
            this.blendFertilizer = blendFertilizer;
            this.SetPrices(app, clientDeviceUser, farm, productPrice);
        }
        /// <summary>
        /// Stores the app, user, farm and price that the commands use later, then derives the
        /// display strings from productPrice.
        /// </summary>
        void SetPrices(CropRecordsApp app, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, CropRecordsClientDB.Farm_Desktop farm, CropRecordsClientDB.ProductPrice productPrice)
        {
            this.App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.farm = farm;
            this.productPrice = productPrice;

            var priceString = productPrice.Price.ToString();

            // The price text is the number followed by the unit, so 12.5 with unit kg gives "12.5
            // kg"; it is left blank only when the number's text is exactly "0".
            this.Price = string.Compare(priceString, "0") == 0 ? "" : priceString + " " + productPrice.PriceUnit;
            // The date range is hidden when the numeric price equals zero.
            this.DateRange = productPrice.Price == 0 ? "" : productPrice.DateRangeString;
        }

        /// <summary>
        /// A new command is built on each get; it opens the editor for the fertilizer or the blend
        /// fertilizer, using the tabbed view the parent copied onto this row.
        /// </summary>
        public System.Windows.Input.ICommand ViewFertilizerPriceCommand
        {
            get
            {
                return new DelegateCommand(
                async () =>
                {
                    if (this.fertilizer != null)
                    {
                        this._priceEditorTabNavigator.DisplayPriceEditor(this.TabbedView, this.farm, this.fertilizer, this.productPrice);
                    }
                    if (this.blendFertilizer != null)
                    {
                        this._priceEditorTabNavigator.DisplayPriceEditor(this.TabbedView, this.farm, this.blendFertilizer, this.productPrice);
                    }
                });
            }
        }
        /// <summary>
        /// Deletes the stored price only when the user answers Yes; the row itself is not removed
        /// from any list here.
        /// </summary>
        public System.Windows.Input.ICommand DeletePriceCommand
        {
            get
            {
                return new DelegateCommand(
                async () =>
                {
                    MessageBoxResult result = System.Windows.MessageBox.Show("Are you sure you want to delete this price?", "Confirm delete!", MessageBoxButton.YesNo);
                    if (result == System.Windows.MessageBoxResult.Yes)
                    {
                        this.productPrice.Delete();
                    }
                });
            }
        }
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
