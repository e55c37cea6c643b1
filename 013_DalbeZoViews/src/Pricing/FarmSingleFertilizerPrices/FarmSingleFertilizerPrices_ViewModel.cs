/*
 * Drives the screen listing the prices that one fertilizer or blend fertilizer has for one farm,
 * together with the price lists the farm has permission to use. A caller picks the product with
 * SetFarmFertilizer or SetFarmBlendFertilizer. That call stores the app, farm, user and product,
 * sets the tab header, and fills PriceLists and FertilizerPrices with child view models resolved
 * from the service provider. Price and price list events from the app's notification source reload
 * the price rows for whichever product is set. AddToPriceListCommand creates a new price for the
 * product in a chosen list and opens it in the price editor.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.Pricing.FarmSingleFertilizerPrices
{
    [SRDITransient]
    public partial class FarmSingleFertilizerPrices_ViewModel : ViewModelBase
    {
        private readonly PriceEditor_TabNavigator _priceEditorTabNavigator;
        private readonly IServiceProvider _serviceProvider;
        private Farm_Desktop _farm1;
        /// <summary>
        /// SetFarmFertilizer fills this field and SetFarmBlendFertilizer fills the next one. The
        /// load, event and add paths each branch on which of the two is non-null.
        /// </summary>
        private Fertilizer? _fertilizer;
        private BlendFertilizer? _blendFertilizer;
        private ClientDeviceUser _clientDeviceUser;
        private string _farmName;
        private string _fertilizerName;
        private DateTime _priceDate;
        private bool _newPricePopupOpen;
        public FarmSingleFertilizerPrices_ViewModel(PriceEditor_TabNavigator priceEditorTabNavigator, IServiceProvider serviceProvider)
        {
            _priceEditorTabNavigator = priceEditorTabNavigator;
            _serviceProvider = serviceProvider;

            FertilizerPrices = new BindingList<FarmSingleFertilizerPrices_FertilizerPrice_ViewModel>();
            PriceLists = new BindingList<FarmSingleFertilizerPrices_PriceList_ViewModel>();

            _farmName = "";
            _fertilizerName = "";
            // PriceDate defaults to the moment the view model is built.
            _priceDate = DateTime.Now;
        }

        public override Type WPFViewType()
        {
            return typeof(FarmSingleFertilizerPrices_View);
        }

        public BindingList<FarmSingleFertilizerPrices_FertilizerPrice_ViewModel> FertilizerPrices { get;
            set; }
        public BindingList<FarmSingleFertilizerPrices_PriceList_ViewModel> PriceLists { get;
            set; }

        public string FarmName
        {
            get => _farmName;
            set
            {
                _farmName = value;
                RaisePropertyChanged(nameof(FarmName));
            }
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

        public DateTime PriceDate
        {
            get => _priceDate;
            set
            {
                _priceDate = value;
                RaisePropertyChanged(nameof(PriceDate));
            }
        }

        public string PriceDateString
        {
            // This uses DateTime's default ToString, so the text follows the current culture's
            // date and time format.
            get => _priceDate.ToString();
        }

        public bool NewPricePopupOpen
        {
            get => _newPricePopupOpen;
            set
            {
                // Equal values are ignored, so repeated opens or closes raise no change
                // notification.
                if (_newPricePopupOpen == value)
                    return;
                _newPricePopupOpen = value;
                RaisePropertyChanged(nameof(NewPricePopupOpen));
            }
        }

        /// <summary>
        /// App is assigned here, and SubscribeEvents reads App.crNotificationSource. The header is
        /// the product name after a dollar sign; for example, a fertilizer named Urea gives "$
        /// Urea".
        /// </summary>
        public void SetFarmFertilizer(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm1, Fertilizer fertilizer)
        {
            App = app;
            this._farm1 = farm1;
            this._fertilizer = fertilizer;
            this._clientDeviceUser = clientDeviceUser;

            FarmName = farm1.FarmName;
            FertilizerName = fertilizer.FertilizerName;
            HeaderText = $"$ {FertilizerName}";

            // Price lists load before prices, and both loads use _farm1 and the product stored
            // just above.
            LoadPriceLists();
            LoadFertilizerPrices();
        }

        /// <summary>
        /// This mirrors SetFarmFertilizer but stores _blendFertilizer, so later reloads and
        /// additions take the blend branches.
        /// </summary>
        public void SetFarmBlendFertilizer(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm1, BlendFertilizer blendFertilizer)
        {
            App = app;
            this._farm1 = farm1;
            this._blendFertilizer = blendFertilizer;
            this._clientDeviceUser = clientDeviceUser;

            FarmName = farm1.FarmName;
            FertilizerName = _blendFertilizer.FertilizerName;
            HeaderText = $"$ {FertilizerName}";

            LoadPriceLists();
            LoadBlendFertilizerPrices();
        }

        /// <summary>
        /// The list is emptied first, so a reload after an event does not duplicate rows.
        /// Farm-specific prices are added before the default prices, so they come first in the
        /// list.
        /// </summary>
        private void LoadFertilizerPrices()
        {
            ViewModelBase_Manager.ClearBindingList(FertilizerPrices);

            List<ProductPrice> productPriceList = Fertilizer_Manager.GetPricesForFarm(_fertilizer, _farm1.FarmID);
            foreach (ProductPrice productPrice in productPriceList)
            {
                AddFertilizerPrice(productPrice);
            }

            List<ProductPrice> generalProductPriceList = Fertilizer_Manager.GetDefaultPrices(_fertilizer, _farm1);
            foreach (ProductPrice productPrice in generalProductPriceList)
            {
                AddFertilizerPrice(productPrice);
            }
        }

        /// <summary>
        /// This follows the same clear-then-add order as LoadFertilizerPrices, using the blend
        /// fertilizer manager.
        /// </summary>
        private void LoadBlendFertilizerPrices()
        {
            ViewModelBase_Manager.ClearBindingList(FertilizerPrices);

            List<ProductPrice> productPriceList = BlendFertilizer_Manager.GetPricesForFarm(_blendFertilizer, _farm1.FarmID);
            foreach (ProductPrice productPrice in productPriceList)
            {
                AddBlendFertilizerPrice(productPrice);
            }

            List<ProductPrice> generalProductPriceList = BlendFertilizer_Manager.GetDefaultPrices(_blendFertilizer, _farm1);
            foreach (ProductPrice productPrice in generalProductPriceList)
            {
                AddBlendFertilizerPrice(productPrice);
            }
        }

        private void AddBlendFertilizerPrice(ProductPrice productPrice)
        {
            // Each price row is a fresh instance from the service provider. It receives this
            // view's TabbedView so that its own navigation opens tabs in the same place.
            var viewModel = _serviceProvider.GetRequiredService<FarmSingleFertilizerPrices_FertilizerPrice_ViewModel>();
            viewModel.SetBlendFertilizerPrice(App, _clientDeviceUser, _blendFertilizer, _farm1, productPrice);
            viewModel.TabbedView = TabbedView;
            FertilizerPrices.Add(viewModel);
        }

        private void AddFertilizerPrice(ProductPrice productPrice)
        {
            // This works the same as AddBlendFertilizerPrice but fills the row through
            // SetFertilizerPrice with the plain fertilizer.
            var viewModel = _serviceProvider.GetRequiredService<FarmSingleFertilizerPrices_FertilizerPrice_ViewModel>();
            viewModel.SetFertilizerPrice(App, _clientDeviceUser, _fertilizer, _farm1, productPrice);
            viewModel.TabbedView = TabbedView;
            FertilizerPrices.Add(viewModel);
        }

        /// <summary>
        /// Adds one PriceLists row per permission returned for the farm. It runs only from the two
        /// Set methods.
        /// </summary>
        private void LoadPriceLists()
        {
            List<PriceListPermission> pricelistpermissionlist = Farm_Manager.PriceListPermissions(_farm1);
            foreach (PriceListPermission pricelistpermission in pricelistpermissionlist)
            {
                AddPriceListPermission(pricelistpermission);
            }
        }

        private void AddPriceListPermission(PriceListPermission pricelistpermission)
        {
            // Each price list row also gets this view's TabbedView, so that its own commands
            // navigate in the same tabbed view.
            var viewModel = _serviceProvider.GetRequiredService<FarmSingleFertilizerPrices_PriceList_ViewModel>();
            viewModel.SetPriceListPermission(App, _clientDeviceUser, pricelistpermission);
            viewModel.TabbedView = TabbedView;
            PriceLists.Add(viewModel);
        }

        public ICommand NewPriceCommand
        {
            get
            {
                // This only opens the new-price popup; AddToPriceListCommand creates the price and
                // closes the popup.
                return new DelegateCommand(async () =>
                {
                    NewPricePopupOpen = true;
                });
            }
        }

        public RelayCommand<FarmSingleFertilizerPrices_PriceList_ViewModel> AddToPriceListCommand
        {
            get
            {
                return new RelayCommand<FarmSingleFertilizerPrices_PriceList_ViewModel>(async (viewModel) =>
                {
                    // The popup closes first, so it is shut even when the chosen row has no price
                    // list and nothing is created.
                    NewPricePopupOpen = false;

                    PriceList? priceList = viewModel.priceList;

                    if (priceList == null)
                        return;

                    // The new price gets the farm's database info, the chosen list's ID and the
                    // category "Fertilizer" for both plain and blend products; only ProductID
                    // tells them apart.
                    ProductPrice productPrice = new ProductPrice(_farm1.DBInfo);
                    productPrice.PriceListID = priceList.PriceListID;
                    productPrice.ProductCategory = "Fertilizer";

                    if (_fertilizer != null)
                    {
                        productPrice.ProductID = _fertilizer!.FertilizerID;
                        // The price is saved before the editor tab opens, so the editor receives a
                        // record that is already stored.
                        productPrice.Save();
                        _priceEditorTabNavigator.DisplayPriceEditor(TabbedView, _farm1, _fertilizer, productPrice);
                    }

                    if (_blendFertilizer != null)
                    {
                        productPrice.ProductID = _blendFertilizer!.BlendFertilizerID;
                        productPrice.Save();
                        _priceEditorTabNavigator.DisplayPriceEditor(TabbedView, _farm1, _blendFertilizer, productPrice);
                    }
                });
            }
        }

        /// <summary>
        /// WeakEventManager handlers do not keep this view model alive through the notification
        /// source. Handlers are added only while SubscribedToEvents is false, and
        /// base.SubscribeEvents runs either way.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (SubscribedToEvents == false)
            {
                WeakEventManager<CREventSource, ProductPrice_EventArgs>.AddHandler(source: App.crNotificationSource, eventName: "ProductPrice_Event", this.On_ProductPrice_Event);
                WeakEventManager<CREventSource, PriceList_EventArgs>.AddHandler(source: App.crNotificationSource, eventName: "PriceList_Event", this.On_PriceList_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // The same two handlers are removed only when SubscribedToEvents is true;
            // base.UnsubscribeEvents runs in both cases.
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, ProductPrice_EventArgs>.RemoveHandler(source: App.crNotificationSource, eventName: "ProductPrice_Event", On_ProductPrice_Event);
                WeakEventManager<CREventSource, PriceList_EventArgs>.RemoveHandler(source: App.crNotificationSource, eventName: "PriceList_Event", On_PriceList_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Every product price event reloads this view's price rows regardless of which price it
        /// concerns, because args is not read. PriceLists is left unchanged.
        /// </summary>
        private void On_ProductPrice_Event(object? source, ProductPrice_EventArgs args)
        {
            if (_fertilizer != null)
            {
                LoadFertilizerPrices();
            }

            if (_blendFertilizer != null)
            {
                LoadBlendFertilizerPrices();
            }
        }

        /// <summary>
        /// A price list event is handled the same way as a price event: args is not read and only
        /// the price rows are rebuilt.
        /// </summary>
        private void On_PriceList_Event(object? source, PriceList_EventArgs args)
        {
            if (_fertilizer != null)
            {
                LoadFertilizerPrices();
            }

            if (_blendFertilizer != null)
            {
                LoadBlendFertilizerPrices();
            }
        }

        /// <summary>
        /// Children receive TabbedView when they are created. This method pushes the current
        /// TabbedView to every existing row, so rows made before it was assigned navigate in the
        /// right view.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (FarmSingleFertilizerPrices_FertilizerPrice_ViewModel viewModel in FertilizerPrices)
            {
                viewModel.TabbedView = TabbedView;
            }

            foreach (FarmSingleFertilizerPrices_PriceList_ViewModel viewModel in PriceLists)
            {
                viewModel.TabbedView = TabbedView;
            }
            base.RefreshChildTabbedViews();
        }

        public override void Dispose()
        {
            // Both child collections are emptied through ViewModelBase_Manager before the base
            // disposal runs.
            ViewModelBase_Manager.ClearBindingList(FertilizerPrices);
            ViewModelBase_Manager.ClearBindingList(PriceLists);
            base.Dispose();
        }
    }

}
