/*
 * Drives the editor for one price list: its owner, description, active and default flags, and two
 * filtered lists of price rows, one for fertilizers and one for blend fertilizers. SetPriceList
 * has to run first; it stores the list and farm, fills the two product pickers and builds the
 * price rows. The row lists are rebuilt whenever a date filter changes or a product price event
 * arrives. Each row gets the current TabbedView so its commands can open editor tabs. Choosing a
 * product in a picker creates a new price on this list and opens it in the price editor.
 */
using System;
using System.Windows;
using System.ComponentModel;
using CropRecordsWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using GeoLibrary.Model;
using DalbeZo.Views.MainWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.Pricing.PriceListEditor
{
    [SRDITransient]
    public class PriceListEditor_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Used to get a PriceListEditor_Price_ViewModel for each displayed price.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly PriceEditor_TabNavigator _priceEditorTabNavigator;

        public override Type WPFViewType()
        {
            return typeof(PriceListEditor_View);
        }

        /// <summary>
        /// Row view models for fertilizer prices and for blend fertilizer prices; both lists are
        /// cleared and refilled on each load.
        /// </summary>
        public BindingList<PriceListEditor_Price_ViewModel> Prices { get; set; } = new BindingList<PriceListEditor_Price_ViewModel>();
        public BindingList<PriceListEditor_Price_ViewModel> BlendFertilizerPrices { get; set; } = new BindingList<PriceListEditor_Price_ViewModel>();

        /// <summary>
        /// Picker entries of name and ID. Fertilizers lists the fertilizers in the farm's database,
        /// and BlendFertilizers lists the component fertilizers of every blend on the farm.
        /// </summary>
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> Fertilizers { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> BlendFertilizers { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();


        /// <summary>
        /// Set by SetPriceList; until then the PriceListActive and DefaultPriceList setters only
        /// update their fields.
        /// </summary>
        Farm_Desktop farm;
        PriceList priceList;

        string company = "";
        public string Company
        {
            get { return this.company; }
            set
            {
                this.company = value;
                this.RaisePropertyChanged("Company");
            }
        }
        string priceListDescription = "";
        public string PriceListDescription
        {
            get { return this.priceListDescription; }
            set
            {
                this.priceListDescription = value;
                this.RaisePropertyChanged("PriceListDescription");
            }
        }
        bool blendFertilizerPricesVisible = false;
        public bool BlendFertilizerPricesVisible
        {
            get { return this.blendFertilizerPricesVisible; }
            set
            {
                this.blendFertilizerPricesVisible = value;
                this.RaisePropertyChanged("BlendFertilizerPricesVisible");
            }
        }
        bool selectBlendFertilizersVisible = false;
        public bool SelectBlendFertilizersVisible
        {
            get { return this.selectBlendFertilizersVisible; }
            set
            {
                this.selectBlendFertilizersVisible = value;
                this.RaisePropertyChanged("SelectBlendFertilizersVisible");
            }
        }
        /// <summary>
        /// Changing this flag persists it. The price list is reloaded first so the comparison uses
        /// the stored value, and Save is called only when that stored value differs, so setting the
        /// same value writes nothing.
        /// </summary>
        bool priceListActive = false;
        public bool PriceListActive
        {
            get { return this.priceListActive; }
            set
            {
                this.priceListActive = value;
                this.RaisePropertyChanged("PriceListActive");
                if (this.priceList != null)
                {
                    this.priceList.Reload();
                    if (this.priceList.Active != this.priceListActive)
                    {
                        this.priceList.Active = this.priceListActive;
                        this.priceList.Save();
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same reload, compare and save pattern as PriceListActive, applied to the list's
        /// DefaultPriceList flag.
        /// </summary>
        bool defaultPriceList = false;
        public bool DefaultPriceList
        {
            get { return this.defaultPriceList; }
            set
            {
                this.defaultPriceList = value;
                this.RaisePropertyChanged("DefaultPriceList");
                if (this.priceList != null)
                {
                    this.priceList.Reload();
                    if (this.priceList.DefaultPriceList != this.defaultPriceList)
                    {
                        this.priceList.DefaultPriceList = this.defaultPriceList;
                        this.priceList.Save();
                    }
                }
            }
        }
        /// <summary>
        /// The three View flags filter rows by date; each setter rebuilds both row lists at once,
        /// so toggling one refreshes the view immediately.
        /// </summary>
        bool viewHistoricPrices = true;
        public bool ViewHistoricPrices
        {
            get { return this.viewHistoricPrices; }
            set
            {
                this.viewHistoricPrices = value;
                this.RaisePropertyChanged("ViewHistoricPrices");
                this.LoadFertilizerPrices();

            }
        }
        bool viewActivePrices = true;
        public bool ViewActivePrices
        {
            get { return this.viewActivePrices; }
            set
            {
                this.viewActivePrices = value;
                this.RaisePropertyChanged("ViewActivePrices");
                this.LoadFertilizerPrices();
            }
        }
        bool viewFuturePrices = true;
        public bool ViewFuturePrices
        {
            get { return this.viewFuturePrices; }
            set
            {
                this.viewFuturePrices = value;
                this.RaisePropertyChanged("ViewFuturePrices");
                this.LoadFertilizerPrices();
            }
        }
        /// <summary>
        /// Toggled by AddFertilizerPriceCommand to show or hide the add-price popup.
        /// </summary>
        bool addPricePopupOpen = false;
        public bool AddPricePopupOpen
        {
            get { return this.addPricePopupOpen; }
            set
            {
                this.addPricePopupOpen = value;
                this.RaisePropertyChanged("AddPricePopupOpen");
            }
        }


        public PriceListEditor_ViewModel(PriceEditor_TabNavigator priceEditorTabNavigator, ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            this._serviceProvider = serviceProvider;
            this._clientDeviceUser = clientDeviceUser;
            this._priceEditorTabNavigator = priceEditorTabNavigator;
        }

        /// <summary>
        /// Must run before any loading, since every load reads priceList and farm. Description and
        /// the two flags are written to their fields and announced by hand, bypassing the setters
        /// so that loading does not trigger the Reload and Save path. The pickers are filled before
        /// the price rows.
        /// </summary>
        public void SetPriceList(CropRecordsApp app, Farm_Desktop farm, PriceList priceList)
        {
            this.App = app;
            this.priceList = priceList;
            this.farm = farm;
            this.HeaderText = "Price List";
            this.Company = priceList.OwnerName;
            this.priceListDescription = priceList.Description;
            this.RaisePropertyChanged("PriceListDescription");
            this.priceListActive = priceList.Active;
            this.RaisePropertyChanged("PriceListActive");
            this.defaultPriceList = priceList.DefaultPriceList;
            this.RaisePropertyChanged("DefaultPriceList");
            this.GetFertilizers();
            this.LoadFertilizerPrices();
        }

        /// <summary>
        /// Rebuilds the fertilizer rows from the price list's fertilizer prices, then chains to
        /// LoadBlendFertilizerPrices so both lists reflect the same filter state and moment.
        /// </summary>
        void LoadFertilizerPrices()
        {
            ViewModelBase_Manager.ClearBindingList<PriceListEditor_Price_ViewModel>(this.Prices);
            // One UTC timestamp is taken per load so every price is classified against the same
            // moment.
            DateTime nowDate = DateTime.UtcNow;
            var allFertilizers = Common.Fertilizers(this.App.NavigationState.dbinfo);
            foreach (var productPrice in PriceList_Manager.FertilizerPrices(this.priceList))
            {
                bool add = true;
                // A price is historic when DateTo is at or before now, active when now lies
                // strictly between DateFrom and DateTo, and future when DateFrom is at or after
                // now; each cleared flag drops its class. For example, with ViewActivePrices off,
                // a price running from yesterday to tomorrow is dropped, while one that ended an
                // hour ago is kept.
                if (!viewHistoricPrices && productPrice.DateTo <= nowDate)
                {
                    add = false;
                }
                if (!viewActivePrices && productPrice.DateFrom < nowDate && productPrice.DateTo > nowDate)
                {
                    add = false;
                }
                if (!viewFuturePrices && productPrice.DateFrom >= nowDate)
                {
                    add = false;
                }

                if (add)
                {
                    // The product is built from the price list's DBInfo and the price's ProductID.
                    // The row gets this view's TabbedView so its view command opens the price
                    // editor in the same tab host.
                    var fertilizer = new Fertilizer(this.priceList.DBInfo, productPrice.ProductID);
                    var newProduct = this._serviceProvider.GetRequiredService<PriceListEditor_Price_ViewModel>();
                    newProduct.SetFertilizerPrice(this.App, this._clientDeviceUser, this.farm, fertilizer, productPrice);
                    newProduct.TabbedView = TabbedView;
                    this.Prices.Add(newProduct);
                }
            }

            this.LoadBlendFertilizerPrices();
        }
        /// <summary>
        /// Applies the same date filter as LoadFertilizerPrices to blend fertilizer prices. The
        /// blend section is hidden during the rebuild and shown again only if at least one row
        /// passes.
        /// </summary>
        void LoadBlendFertilizerPrices()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<PriceListEditor_Price_ViewModel>(this.BlendFertilizerPrices);
            this.BlendFertilizerPricesVisible = false;
            DateTime nowDate = DateTime.UtcNow;
            foreach (var productPrice in PriceList_Manager.BlendFertilizerPrices(this.priceList))
            {
                bool add = true;
                if (!viewHistoricPrices && productPrice.DateTo <= nowDate)
                {
                    add = false;
                }
                if (!viewActivePrices && productPrice.DateFrom < nowDate && productPrice.DateTo > nowDate)
                {
                    add = false;
                }
                if (!viewFuturePrices && productPrice.DateFrom >= nowDate)
                {
                    add = false;
                }

                if (add)
                {
                    var fertilizer = new BlendFertilizer(this.priceList.DBInfo, productPrice.ProductID);
                    var newProduct = this._serviceProvider.GetRequiredService<PriceListEditor_Price_ViewModel>();
                    newProduct.SetBlendFertilizerPrice(this.App, this._clientDeviceUser, this.farm, fertilizer, productPrice);
                    newProduct.TabbedView = TabbedView;
                    this.BlendFertilizerPrices.Add(newProduct);
                }
            }
            if (this.BlendFertilizerPrices.Count > 0)
            {
                this.BlendFertilizerPricesVisible = true;
            }

        }
        /// <summary>
        /// Fills the fertilizer picker from all fertilizers in the farm's database, keyed by
        /// FertilizerID, then fills the blend picker.
        /// </summary>
        void GetFertilizers()
        {
            ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextAndIDViewModel>(this.Fertilizers);
            var fertilizers = Common.Fertilizers(this.farm.DBInfo);
            foreach (var fertilizer in fertilizers)
            {
                this.Fertilizers.Add(new UnLinkedComboBoxTextAndIDViewModel(fertilizer.FertilizerName, fertilizer.FertilizerID));
            }
            this.GetBlendFertilizers();

        }
        /// <summary>
        /// Walks every blend of the farm and adds each of its component fertilizers by
        /// BlendFertilizerID; the blend picker is shown only when at least one entry was added.
        /// </summary>
        void GetBlendFertilizers()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextAndIDViewModel>(this.BlendFertilizers);
            this.SelectBlendFertilizersVisible = false;

            var blendFertilizersList = Farm_Manager.Blends(this.farm);
            foreach (var blend in blendFertilizersList)
            {
                var mixFertilizers = Blend_Manager.GetBlendFertilizers(blend);
                foreach (var cropDustFertilizer in mixFertilizers)
                {
                    this.BlendFertilizers.Add(new UnLinkedComboBoxTextAndIDViewModel(cropDustFertilizer.FertilizerName, cropDustFertilizer.BlendFertilizerID));
                }
            }
            if (this.BlendFertilizers.Count > 0)
            {
                this.SelectBlendFertilizersVisible = true;
            }
        }

        /// <summary>
        /// Runs when a fertilizer is picked. Anything other than a picker entry is ignored, and a
        /// new price is created only if a fertilizer with that ID exists in the database; the new
        /// price then opens in the price editor.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> NewFertilizerSelectedCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(
                        async (ViewModelBaseWPF vm) =>
                        {
                            if (vm is UnLinkedComboBoxTextAndIDViewModel)
                            {
                                UnLinkedComboBoxTextAndIDViewModel fertliizerVM = (UnLinkedComboBoxTextAndIDViewModel)vm;
                                var productID = fertliizerVM.ID;
                                var newFertilizer = new Fertilizer(this.farm.DBInfo, productID);
                                if (newFertilizer.ExistsInDatabase)
                                {
                                    ProductPrice productPrice = PriceList_Manager.NewFertilizerPrice(this.priceList, newFertilizer, true);
                                    this._priceEditorTabNavigator.DisplayPriceEditor(this.TabbedView, this.farm, newFertilizer, productPrice);
                                }
                            }

                        });
            }
        }
        /// <summary>
        /// Blend counterpart of NewFertilizerSelectedCommand; it resolves the picked ID as a
        /// BlendFertilizer.
        /// </summary>
        public RelayCommand<ViewModelBaseWPF> NewBlendFertilizerSelectedCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(
                        async (ViewModelBaseWPF vm) =>
                        {
                            if (vm is UnLinkedComboBoxTextAndIDViewModel)
                            {
                                UnLinkedComboBoxTextAndIDViewModel fertliizerVM = (UnLinkedComboBoxTextAndIDViewModel)vm;
                                var productID = fertliizerVM.ID;
                                var blendFertilizer = new BlendFertilizer(this.farm.DBInfo, productID);
                                if (blendFertilizer.ExistsInDatabase)
                                {
                                    ProductPrice productPrice = PriceList_Manager.NewBlendFertilizerPrice(this.priceList, blendFertilizer, true);
                                    this._priceEditorTabNavigator.DisplayPriceEditor(this.TabbedView, this.farm, blendFertilizer, productPrice);
                                }
                            }
                        });
            }
        }

        /// <summary>
        /// Flips the popup state, so a second press closes it again.
        /// </summary>
        public System.Windows.Input.ICommand AddFertilizerPriceCommand
        {
            get
            {
                return new DelegateCommand(
                async () =>
                {
                    this.AddPricePopupOpen = !this.AddPricePopupOpen;
                });
            }
        }
        /// <summary>
        /// After a Yes confirmation the price list is deleted and this tab is closed; on No nothing
        /// changes.
        /// </summary>
        public System.Windows.Input.ICommand DeletePriceListCommand
        {
            get
            {
                return new DelegateCommand(
                async () =>
                {
                    MessageBoxResult result = System.Windows.MessageBox.Show("Are you sure you want to delete this price list?", "Confirm delete!", MessageBoxButton.YesNo);
                    if (result == System.Windows.MessageBoxResult.Yes)
                    {
                        this.priceList.Delete();
                        this.CloseTab();
                    }
                });
            }
        }
        /// <summary>
        /// The SubscribedToEvents check keeps the handler from being added twice. The weak event
        /// subscription lets the notification source hold the handler without keeping this view
        /// model alive.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!base.SubscribedToEvents)
            {
                WeakEventManager<CREventSource, ProductPrice_EventArgs>.AddHandler(this.App.crNotificationSource, "ProductPrice_Event", On_ProductPrice_Event);
            }

            base.SubscribeEvents();
        }
        /// <summary>
        /// Removes the handler only if one was added, mirroring SubscribeEvents.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (base.SubscribedToEvents)
            {
                WeakEventManager<CREventSource, ProductPrice_EventArgs>.RemoveHandler(this.App.crNotificationSource, "ProductPrice_Event", On_ProductPrice_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Any product price notification triggers a full rebuild of both row lists, whichever
        /// price or list it concerns, since the arguments are not inspected.
        /// </summary>
        public void On_ProductPrice_Event(object source, ProductPrice_EventArgs args)
        {
            this.LoadFertilizerPrices();
        }
        /// <summary>
        /// Copies the current TabbedView onto every existing row so their commands keep opening
        /// editors in the current tab host.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (var fertilizer in this.Prices)
            {
                fertilizer.TabbedView = TabbedView;
            }
            foreach (var fertilizer in this.BlendFertilizerPrices)
            {
                fertilizer.TabbedView = TabbedView;
            }
            base.RefreshChildTabbedViews();
        }
        /// <summary>
        /// Clears the fertilizer rows and the fertilizer picker before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList<PriceListEditor_Price_ViewModel>(this.Prices);
            ViewModelBase_Manager.ClearBindingList<UnLinkedComboBoxTextAndIDViewModel>(this.Fertilizers);
            base.Dispose();
        }

    }
}
