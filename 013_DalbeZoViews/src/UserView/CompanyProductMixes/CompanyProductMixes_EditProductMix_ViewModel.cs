/*
 * Edits one product mix: its description and the product rows that make it up, with herbicide
 * names and rate units offered as choices for those rows. SetProductMix must be called first,
 * because it stores the mix that every setter, loader and command uses. It then fills the choice
 * lists and builds one row per stored product. New rows are saved before they are listed, row
 * deletions arrive through a weak event subscription, and deleting the whole mix closes the
 * hosting tab or window.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.CompanyProductMixes
{
    public class CompanyProductMixes_EditProductMix_ViewModel : ViewModelBase
    {

        private Guid productMixID = Guid.Empty;

        private Guid cropID = Guid.Empty;

        private ProductMix productMix;
        private Crop crop;


        public CompanyProductMixes_EditProductMix_ViewModel() : base()
        {

            Products = new BindingList<CompanyProductMixes_EditProductMix_Row_ViewModel>();
            Herbicides = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();
            RateUnits = new BindingList<UnLinkedComboBoxTextViewModel>();
            HeaderText = "Edit Mix";
        }

        public override Type WPFViewType() => typeof(CompanyProductMixes_EditProductMix_View);

        /// <summary>
        /// Read-only; it comes from the mix's crop in SetProductMix.
        /// </summary>
        public Guid CropID => cropID;

        private string cropName;

        public string CropName
        {
            get => cropName;
            set
            {
                cropName = value;
                OnPropertyChanged(nameof(CropName));
            }
        }
        private string description;

        public string Description
        {
            get => description;
            set
            {
                description = value;
                OnPropertyChanged(nameof(Description));

                // The record is reloaded before the comparison, so a save happens only when the
                // stored description differs. SetProductMix also goes through this setter, and
                // there it normally finds the two equal and saves nothing.
                productMix.Reload();
                if (productMix.Description != description)
                {
                    productMix.Description = description;
                    productMix.Save();
                }

            }
        }

        public BindingList<CompanyProductMixes_EditProductMix_Row_ViewModel> Products { get; set; }
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> Herbicides { get; set; }
        public BindingList<UnLinkedComboBoxTextViewModel> RateUnits { get; set; }

        private void GetHerbicides()
        {

            // A crop with an empty Country falls back to "Canada" for the herbicide lookup.
            var country = productMix.Crop.Country == "" ? "Canada" : productMix.Crop.Country;
            var herbicides = Common.Herbicides(this.productMix.DBInfo, country);

            ViewModelBase_Manager.ClearBindingList(Herbicides);

            foreach (var h in herbicides)
            {
                // Herbicides with an empty name are skipped, so they never appear as a choice.
                if (h.Name != "")
                {
                    Herbicides.Add(new UnLinkedComboBoxTextAndIDViewModel(h.Name, h.HerbicideID));
                }
            }

        }

        private void GetRateUnits()
        {
            var rateUnits = Common.AllHerbicideRateUnits(this.productMix.DBInfo);

            ViewModelBase_Manager.ClearBindingList(this.RateUnits);

            foreach (var r in rateUnits)
            {
                // Empty unit strings are skipped in the same way.
                if (r != "")
                {
                    this.RateUnits.Add(new UnLinkedComboBoxTextViewModel(r));
                }
            }

        }

        public void SetProductMix(CropRecordsApp App, ProductMix productMix)
        {
            this.App = App;

            // productMix is stored first because the Description setter, GetHerbicides and
            // GetRateUnits all read it.
            this.productMix = productMix;
            this.productMixID = productMix.ProductMixID;

            this.crop = productMix.Crop;
            this.CropName = crop.CropName;
            this.cropID = crop.CropID;
            this.Description = productMix.Description;


            this.GetHerbicides();

            this.GetRateUnits();


            // The rows are cleared before rebuilding, so calling SetProductMix again replaces the
            // list instead of adding to it.
            ViewModelBase_Manager.ClearBindingList(Products);
            foreach (var comp in ProductMix_Manager.ProductMixProducts(productMix))
            {
                this.AddProductMixProductToList(comp);
            }



        }




        private ICommand addProductMixProductCommand;

        public ICommand AddProductMixProductCommand
        {
            get
            {
                // The command is created on first read and then cached, so bindings get the same
                // instance every time.
                return addProductMixProductCommand ?? (addProductMixProductCommand = new DelegateCommand(AddProductMixProductAction));
            }
        }

        public void AddProductMixProductAction()
        {
            // The new product is linked to this mix and saved before its row is created, so the
            // row always wraps a stored record.
            var comp = new ProductMixProduct(productMix.DBInfo);
            comp.ProductMixID = productMix.ProductMixID;
            comp.Save();

            this.AddProductMixProductToList(comp);

        }

        private void AddProductMixProductToList(ProductMixProduct productMixProduct)
        {
            var row = new CompanyProductMixes_EditProductMix_Row_ViewModel();
            row.SetProductMixProduct(App, productMixProduct);
            Products.Add(row);
        }

        public override void SubscribeEvents()
        {
            // The flag check keeps a second call from registering the handler twice; the base call
            // runs either way.
            if (SubscribedToEvents == false)
            {

                WeakEventManager<CREventSource, ProductMixProduct_EventArgs>.AddHandler(App.crNotificationSource, "ProductMixProduct_Event", On_ProductMixProduct_Event);
            }

            base.SubscribeEvents();


        }

        public override void UnsubscribeEvents()
        {

            if (SubscribedToEvents == true)
            {
                WeakEventManager<CREventSource, ProductMixProduct_EventArgs>.RemoveHandler(App.crNotificationSource, "ProductMixProduct_Event", On_ProductMixProduct_Event);

            }
            base.UnsubscribeEvents();
        }

        public void On_ProductMixProduct_Event(object Source, ProductMixProduct_EventArgs args)
        {


            // Events for other mixes, or for products this view has no row for, are ignored. Only
            // Destroy is handled: every row with the matching product ID is removed. The rows are
            // first collected into a list, so the collection is not changed while it is being
            // queried.
            if (args.ProductMixID == productMixID && this.Products.Any(t => t.ProductMixProductID == args.ProductMixProductID) == true)
            {
                switch (args.EventTypeVerb)
                {


                    case CREventTypeVerb.Destroy:
                        var pps = (from t in this.Products where t.ProductMixProductID == args.ProductMixProductID select t).ToList();

                        foreach (var pp in pps)
                        {
                            Products.Remove(pp);
                        }

                        break;
                }
            }
        }
        private ICommand deleteProductMixCommand;

        public ICommand DeleteProductMixCommand
        {
            get
            {
                return deleteProductMixCommand ?? (deleteProductMixCommand = new DelegateCommand(DeleteProductMixAction));
            }
        }

        public void DeleteProductMixAction()
        {
            // Only OK deletes; Cancel, or closing the box, leaves the mix untouched.
            var confirm = MessageBox.Show("Are you sure you want to delete this mix?", "Confirm Delete!", MessageBoxButton.OKCancel);
            if (confirm == MessageBoxResult.OK)
            {
                productMix.Delete();

                // After deletion the view closes itself: the tab when it is hosted in a tabbed
                // view, otherwise the parent window.
                if (TabbedView != null)
                {
                    CloseTab();
                }
                else
                {
                    CloseParentWindow();
                }
            }
        }
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Products);
            ViewModelBase_Manager.ClearBindingList(Herbicides);
            ViewModelBase_Manager.ClearBindingList(RateUnits);


            base.Dispose();
        }
    }
}
