/*
 * Backs one price row for a fertilizer or a blend fertilizer on a farm. The row shows the product
 * name, a price with its unit and the date range the price is valid for, each as a string property
 * that raises a change notification for binding. A caller fills the row through SetFertilizerPrice
 * or SetBlendFertilizerPrice. Both store the app, user, farm and price through SetPrice and then
 * record which kind of product the row is for. ViewFertilizerPriceCommand uses that stored product
 * to open the tab listing that product's prices for the farm.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows.Input;

namespace DalbeZo.Views.Pricing.FarmFertilizerPrices
{
    [SRDITransient]
    public partial class FarmFertilizerPrices_FertilizerPrice_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Opens the per-product price tab; it comes in through the constructor from dependency
        /// injection.
        /// </summary>
        private readonly FarmSingleFertilizerPrices_TabNavigator _farmSingleFertilizerPricesTabNavigator;

        ClientDeviceUser _clientDeviceUser;

        Farm_Desktop _farm;
        Fertilizer _fertilizer;
        BlendFertilizer _blendFertilizer;
        ProductPrice _productPrice;

        string _fertilizerName;
        string _bestPrice;
        string _priceValidFor;
        string _supplier;
        public FarmFertilizerPrices_FertilizerPrice_ViewModel(FarmSingleFertilizerPrices_TabNavigator farmSingleFertilizerPricesTabNavigator)
        {
            _farmSingleFertilizerPricesTabNavigator = farmSingleFertilizerPricesTabNavigator;

            // All display strings start empty, so bindings show blanks rather than null until a
            // Set method runs.
            _fertilizerName = "";
            _bestPrice = "";
            _priceValidFor = "";
            _supplier = "";
        }

        public override Type WPFViewType()
        {
            return typeof(FarmFertilizerPrices_FertilizerPrice_View);
        }

        public string FertilizerName
        {
            get => _fertilizerName;
            set
            {
                _fertilizerName = value;
                RaisePropertyChanged(nameof(FertilizerName));
            }
        }

        public string BestPrice
        {
            get => _bestPrice;
            set
            {
                _bestPrice = value;
                RaisePropertyChanged(nameof(BestPrice));
            }
        }

        public string PriceValidFor
        {
            get => _priceValidFor;
            set
            {
                _priceValidFor = value;
                RaisePropertyChanged(nameof(PriceValidFor));
            }
        }

        public string Supplier
        {
            get => _supplier;
            set
            {
                _supplier = value;
                RaisePropertyChanged(nameof(Supplier));
            }
        }

        /// <summary>
        /// Only _fertilizer is set here, so ViewFertilizerPriceCommand treats the row as a plain
        /// fertilizer.
        /// </summary>
        public void SetFertilizerPrice(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, Fertilizer fertilizer, ProductPrice productPrice)
        {
            SetPrice(app, clientDeviceUser, farm, productPrice);
            this._fertilizer = fertilizer;
            FertilizerName = fertilizer.FertilizerName;
        }

        /// <summary>
        /// Only _blendFertilizer is set here, so ViewFertilizerPriceCommand opens the blend
        /// fertilizer overload of the navigator.
        /// </summary>
        public void SetBlendFertilizerPrice(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, BlendFertilizer blendFertilizer, ProductPrice productPrice)
        {
            SetPrice(app, clientDeviceUser, farm, productPrice);
            this._blendFertilizer = blendFertilizer;
            FertilizerName = blendFertilizer.FertilizerName;
        }

        /// <summary>
        /// Shared by both public Set methods; it stores the context the command needs and derives
        /// the two price display strings.
        /// </summary>
        private void SetPrice(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, ProductPrice productPrice)
        {
            App = app;
            this._clientDeviceUser = clientDeviceUser;
            this._farm = farm;
            this._productPrice = productPrice;
            
            var price3 = productPrice.Price.ToString();
            // BestPrice stays blank only when the price's text is exactly "0". Otherwise it is the
            // price followed by its unit; for example, Price 12.5 with PriceUnit "t" gives "12.5
            // t".
            BestPrice = string.Compare(price3, "0") == 0 ? "" : $"{price3} {productPrice.PriceUnit}";
            // The validity range is hidden for a zero price, so an unpriced row shows no dates.
            PriceValidFor = productPrice.Price == 0 ? "" : productPrice.DateRangeString;
        }

        public ICommand ViewFertilizerPriceCommand
        {
            get
            {
                // A new command is built on each read. If neither Set method has run, both product
                // fields are null and executing the command does nothing.
                return new DelegateCommand(async () =>
                {
                    if (_fertilizer != null)
                    {
                        _farmSingleFertilizerPricesTabNavigator.DisplayFarmSingleFertilizerPrices(TabbedView, _farm, _fertilizer);
                    }

                    if (_blendFertilizer != null)
                    {
                        _farmSingleFertilizerPricesTabNavigator.DisplayFarmSingleFertilizerPrices(TabbedView, _farm, _blendFertilizer);
                    }
                });
            }
        }
    }

}
