/*
 * Loads a company's mapping price list and splits it into lists: its product prices go into six
 * group lists and its discounts into two band lists. Each row is a child view model tied to its
 * own record. SetApp stores the company and the header, then calls LoadPriceList, which clears and
 * rebuilds every list; the add-list command calls it again afterwards. Child rows save their own
 * edits, so this view model only builds, sorts and clears the collections.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.UserView.CompanyMappingPriceLists
{
    /// <summary>
    /// Shows a company's mapping price list, grouped by product group, with its volume and LORBEBEX
    /// discount bands.
    /// </summary>
    [SRDITransient]
    public class CompanyMappingPriceLists_ViewModel : ViewModelBase
    {

        /// <summary>
        /// Comes from the constructor and is passed to every child row's SetApp.
        /// </summary>
        private ClientDeviceUser hpb;
        private Company company;

        /// <summary>
        /// Null when there is no company, when the company is not yet in the database, or when the
        /// manager returns none; PriceListLoaded mirrors this.
        /// </summary>
        private PriceList? priceList;
        private string companyName;

        /// <summary>
        /// Creates all eight collections empty, so bindings have lists to attach to before SetApp
        /// loads anything.
        /// </summary>
        public CompanyMappingPriceLists_ViewModel(ClientDeviceUser clientDeviceUser) : base()
        {
            hpb = clientDeviceUser;
            this.companyName = "";

            NewAcresRegularMappingList = new BindingList<CompanyMappingPriceLists_Price_ViewModel>();
            NewAcresTECList = new BindingList<CompanyMappingPriceLists_Price_ViewModel>();
            LorbeBexAcresList = new BindingList<CompanyMappingPriceLists_Price_ViewModel>();
            ReOccuringAcresList = new BindingList<CompanyMappingPriceLists_Price_ViewModel>();
            ScoutingAcresList = new BindingList<CompanyMappingPriceLists_Price_ViewModel>();
            OtherList = new BindingList<CompanyMappingPriceLists_Price_ViewModel>();

            VolumeDiscounts = new BindingList<CompanyMappingPriceLists_Discount_ViewModel>();
            LorbeBexDiscounts = new BindingList<CompanyMappingPriceLists_Discount_ViewModel>();
        }

        public override Type WPFViewType() => typeof(CompanyMappingPriceLists_View);

        /// <summary>
        /// Read-only; the value changes only in SetApp, which raises the notice itself.
        /// </summary>
        public string CompanyName
        {
            get => companyName;
        }
        private bool priceListLoaded;

        /// <summary>
        /// Set on every LoadPriceList call to whether priceList is non-null.
        /// </summary>
        public bool PriceListLoaded
        {
            get => priceListLoaded;
            set
            {
                priceListLoaded = value;
                RaisePropertyChanged(nameof(PriceListLoaded));
            }
        }

        public BindingList<CompanyMappingPriceLists_Price_ViewModel> NewAcresRegularMappingList { get; set; }
        public BindingList<CompanyMappingPriceLists_Price_ViewModel> NewAcresTECList { get; set; }
        public BindingList<CompanyMappingPriceLists_Price_ViewModel> LorbeBexAcresList { get; set; }

        public BindingList<CompanyMappingPriceLists_Price_ViewModel> ReOccuringAcresList { get; set; }

        public BindingList<CompanyMappingPriceLists_Price_ViewModel> ScoutingAcresList { get; set; }
        public BindingList<CompanyMappingPriceLists_Price_ViewModel> OtherList { get; set; }

        public BindingList<CompanyMappingPriceLists_Discount_ViewModel> VolumeDiscounts { get; set; }
        public BindingList<CompanyMappingPriceLists_Discount_ViewModel> LorbeBexDiscounts { get; set; }

        /// <summary>
        /// Order matters: the company must be stored before LoadPriceList runs, because
        /// LoadPriceList reads it.
        /// </summary>
        public void SetApp(CropRecordsApp app, Company company)
        {
            this.App = app;

            this.company = company;

            this.companyName = company.CompanyName;
            this.RaisePropertyChanged(nameof(CompanyName));
            this.HeaderText = string.Format("Mapping Price Lists - {0}", company.CompanyName);

            LoadPriceList();
        }

        public void LoadPriceList()
        {
            // exists stays false unless the company is present and saved. In that case priceList
            // is forced to null, rather than keeping a value from an earlier load.
            bool exists = false;

            if (this.company != null)
            {
                if (this.company.ExistsInDatabase == true)
                {
                    this.priceList = PriceList_Manager.MappingPriceList(this.company);
                    exists = true;
                }
            }

            if (exists == false)
            {
                this.priceList = null;
            }

            PriceListLoaded = priceList != null;

            // All eight lists are cleared on every load, so calling LoadPriceList again rebuilds
            // them rather than appending duplicate rows.
            ViewModelBase_Manager.ClearBindingList(NewAcresRegularMappingList);
            ViewModelBase_Manager.ClearBindingList(NewAcresTECList);
            ViewModelBase_Manager.ClearBindingList(LorbeBexAcresList);
            ViewModelBase_Manager.ClearBindingList(ReOccuringAcresList);
            ViewModelBase_Manager.ClearBindingList(ScoutingAcresList);
            ViewModelBase_Manager.ClearBindingList(OtherList);


            ViewModelBase_Manager.ClearBindingList(VolumeDiscounts);
            ViewModelBase_Manager.ClearBindingList(LorbeBexDiscounts);

            if (priceList !=null)
            {
                // Each price gets its own row view model tied to its ProductPrice, so edits in
                // that row save straight to that record.
                foreach (var productPrice in PriceList_Manager.MappingPrices(this.priceList))
                {
                    var vm = new CompanyMappingPriceLists_Price_ViewModel();
                    vm.SetApp(this.App, this.hpb, this.company, productPrice);

                    // Groups match exact strings. A price whose ProductGroup is any other value,
                    // including the same text in a different case, gets a view model but is placed
                    // in no list.
                    switch (productPrice.ProductGroup)
                    {
                        case "New Acres Regular Mapping":
                            NewAcresRegularMappingList.Add(vm);
                            break;

                        case "New Acres TEC":
                            NewAcresTECList.Add(vm);
                            break;

                        case "LORBEBEX":
                            LorbeBexAcresList.Add(vm);
                            break;

                        case "Re-Occuring Acres":
                            ReOccuringAcresList.Add(vm);
                            break;

                        case "Scouting Acres":
                            ScoutingAcresList.Add(vm);
                            break;

                        case "Other":
                            OtherList.Add(vm);
                            break;
                    }
                }

                // Each product list is sorted after it is filled; the row type's CompareTo orders
                // rows by Description.
                BindingListHelper.Sort(NewAcresRegularMappingList);
                BindingListHelper.Sort(NewAcresTECList);
                BindingListHelper.Sort(LorbeBexAcresList);
                BindingListHelper.Sort(ReOccuringAcresList);
                BindingListHelper.Sort(ScoutingAcresList);
                BindingListHelper.Sort(OtherList);


                // Discount rows are built the same way, each tied to its own PriceListDiscount.
                foreach (var pld in PriceList_Manager.PriceListDiscounts(this.priceList))
                {
                    var vm = new CompanyMappingPriceLists_Discount_ViewModel();

                    vm.SetApp(this.App, this.hpb, this.company, pld);

                    // Discount groups also match exact strings. Note that "LorbeBex" uses a
                    // different case from the "LORBEBEX" product group. Discount lists are not
                    // sorted here.
                    switch (pld.DiscountGroup)
                    {
                        case "Volume":
                            VolumeDiscounts.Add(vm);
                            break;

                        case "LorbeBex":
                            LorbeBexDiscounts.Add(vm);
                            break;
                    }
                }
            }
        }
        #region Test data
        /// <summary>
        /// Each read of this property builds a new command. Running it adds a mapping price list
        /// for the company and then reloads, so PriceListLoaded and the rows reflect the new list.
        /// </summary>
        public ICommand AddNewMappingPriceListCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    PriceList_Manager.AddNewMappingPriceList(this.company);
                    this.LoadPriceList();
                });
            }
        }

        /// <summary>
        /// Adds four Volume bands (1000–5000 at 10, 5000–10000 at 15, 10000–20000 at 20,
        /// 20000–1000000 at 25) and four LorbeBex bands over the same ranges, all at 20. It does
        /// this only when a price list is loaded, and it does not call LoadPriceList, so the band
        /// lists are not rebuilt by this command.
        /// </summary>
        public ICommand Test1Command
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (this.priceList != null)
                    {
                        var group = "Volume";
                        PriceList_Manager.AddDiscount(priceList, group, 1000, 5000, 10);
                        PriceList_Manager.AddDiscount(priceList, group, 5000, 10000, 15);
                        PriceList_Manager.AddDiscount(priceList, group, 10000, 20000, 20);
                        PriceList_Manager.AddDiscount(priceList, group, 20000, 1000000, 25);


                        group = "LorbeBex";
                        PriceList_Manager.AddDiscount(priceList, group, 1000, 5000, 20);
                        PriceList_Manager.AddDiscount(priceList, group, 5000, 10000, 20);
                        PriceList_Manager.AddDiscount(priceList, group, 10000, 20000, 20);
                        PriceList_Manager.AddDiscount(priceList, group, 20000, 1000000, 20);
                    }
                });
            }
        }
        #endregion

        /// <summary>
        /// Clears all eight collections before the base disposal, in the same way LoadPriceList
        /// clears them at its start.
        /// </summary>
        public override void Dispose()
        {

            ViewModelBase_Manager.ClearBindingList(NewAcresRegularMappingList);
            ViewModelBase_Manager.ClearBindingList(NewAcresTECList);
            ViewModelBase_Manager.ClearBindingList(LorbeBexAcresList);
            ViewModelBase_Manager.ClearBindingList(ReOccuringAcresList);
            ViewModelBase_Manager.ClearBindingList(ScoutingAcresList);
            ViewModelBase_Manager.ClearBindingList(OtherList);


            ViewModelBase_Manager.ClearBindingList(VolumeDiscounts);
            ViewModelBase_Manager.ClearBindingList(LorbeBexDiscounts);
            base.Dispose();
        }
    }
}
