/*
 * Drives the product admin screen, which has a country picker, the herbicide products for the
 * chosen country, and a detail pane for the product being edited. SetApp fills CountryList from
 * the current user's permissions. Setting SelectedCountry always reloads ProductsList from the
 * database. Each row is given a select command that routes through SelectProduct, which loads the
 * detail view model and marks one active row. After SubscribeEvents, herbicide update and destroy
 * events refresh or remove matching rows. New rows are added only by the add command.
 */
using System.Collections.Generic;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.EditDropDowns.Products
{
    [SRDITransient]
    public class AdminProductsView_ViewModel : ViewModelBase
    {
        private ClientDeviceUser currentUser;
        private CRDataContext crDataContext;
        /// <summary>
        /// Starts as an empty string and holds the country filter that GetProducts passes to the
        /// herbicide query; it is written through SelectedCountry so the list reloads.
        /// </summary>
        private string selectedCountry;
        /// <summary>
        /// Created lazily by SelectProduct on first use, then reused for every later selection.
        /// </summary>
        private AdminProductsView_SelectedProductView_ViewModel selectedProduct_ViewModel;

        public AdminProductsView_ViewModel(ClientDeviceUser clientDeviceUser, CRDataContext dataContext)
        {
            currentUser = clientDeviceUser;
            crDataContext = dataContext;

            CountryList = new List<string>();
            ProductsList = new BindingList<AdminProductsView_ProductRow_ViewModel>();

            selectedCountry = "";
        }

        override public System.Type WPFViewType() { return typeof(AdminProductsView); }

        public List<string> CountryList { get; set; }
        public BindingList<AdminProductsView_ProductRow_ViewModel> ProductsList { get; set; }

        public string SelectedCountry
        {
            get { return selectedCountry; }
            set
            {
                selectedCountry = value;
                RaisePropertyChanged("SelectedCountry");
                // Any new value, even the same country, triggers a full product reload.
                GetProducts();
            }
        }

        public AdminProductsView_SelectedProductView_ViewModel SelectedProduct_ViewModel
        {
            get { return selectedProduct_ViewModel; }
            set
            {
                selectedProduct_ViewModel = value;
                RaisePropertyChanged("SelectedProduct_ViewModel");
            }
        }

        public void SetApp(CropRecordsApp app)
        {
            App = app;
            HeaderText = "Products";

            // GetCountries sets SelectedCountry, whose setter already loads products, and
            // GetProducts then runs again for that country. With a null user, GetCountries returns
            // early and products load for the country value already held.
            GetCountries();
            GetProducts();
        }

        private void GetCountries()
        {
            if (currentUser == null)
                return;

            bool isAdmin = currentUser.IsAdministrator;
            List<string> crops = currentUser.AdminCropPermissionsList;
            // Administrators, and users whose permission list holds All or ALL, see every country;
            // List.Contains compares exactly, so all in lower case grants nothing here.
            bool hasAllCropPermissions = isAdmin || crops.Contains("All") || crops.Contains("ALL");

            List<string> allCountryNames = new List<string>();
            allCountryNames.Add("Canada");
            allCountryNames.Add("USA");
            allCountryNames.Add("Australia");
            allCountryNames.Add("New Zealand");
            allCountryNames.Add("South Africa");
            allCountryNames.Add("Brazil");

            List<string> tempCountryList = new List<string>();
            if (hasAllCropPermissions)
                tempCountryList = allCountryNames;
            else
            {
                // Keeps the fixed order of allCountryNames; for example, permissions of Brazil and
                // USA give the list USA, Brazil, and USA becomes selected.
                foreach (string c in allCountryNames)
                {
                    if (crops.Contains(c))
                        tempCountryList.Add(c);
                }
            }

            CountryList.Clear();

            if (tempCountryList.Count > 0)
            {
                CountryList = tempCountryList;
                SelectedCountry = CountryList[0];
            }
            else
                SelectedCountry = "None";
        }

        public void GetProducts()
        {
            // The shared manager clears the existing rows before the list is refilled from the
            // database.
            ViewModelBase_Manager.ClearBindingList<AdminProductsView_ProductRow_ViewModel>(ProductsList);

            List<Herbicide> herbicides = Common.Herbicides(crDataContext.UserDBInfo, selectedCountry);

            foreach (Herbicide herbicide in herbicides)
            {
                AdminProductsView_ProductRow_ViewModel p = new AdminProductsView_ProductRow_ViewModel();
                p.SetHerbicide(herbicide, this);
                // Each row gets a select command that routes back to SelectProduct, so clicking
                // the row opens that product in the detail pane.
                p.OnSelectProductButtonCommand = SelectedProductButtonCommand;
                ProductsList.Add(p);
            }
        }

        public RelayCommand<AdminProductsView_ProductRow_ViewModel> SelectedProductButtonCommand
        {
            // A new command is built on every get; the async lambda has no await, so SelectProduct
            // runs synchronously when the command executes.
            get { return new(async (AdminProductsView_ProductRow_ViewModel viewModel) => { SelectProduct(viewModel); }); }
        }

        public ICommand AddButtonPressedCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    Herbicide p = new(crDataContext.UserDBInfo);
                    // New products take the currently selected country, so they appear under the
                    // filter being viewed.
                    p.Country = SelectedCountry;
                    p.Save();

                    // The row is added here directly because the Create branch of
                    // On_Herbicide_Event ignores creations.
                    AdminProductsView_ProductRow_ViewModel applicationRow = new();
                    applicationRow.SetHerbicide(p, this);
                    applicationRow.OnSelectProductButtonCommand = SelectedProductButtonCommand;
                    ProductsList.Add(applicationRow);

                    // Re-sorts the list after the append instead of leaving the new row at the
                    // end.
                    CropRecordsWPF.Helper.BindingListHelper.Sort(ProductsList);

                    // Selecting the new row loads the blank product into the detail pane for
                    // editing.
                    SelectProduct(applicationRow);
                });
            }
        }

        public ICommand DeleteButtonPressedCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    List<Herbicide> deleteApplications = new();
                    foreach (AdminProductsView_ProductRow_ViewModel applicationRow in ProductsList)
                    {
                        if (applicationRow.IsSelected)
                            deleteApplications.Add(applicationRow.Herbicide);
                    }

                    // No dialog appears when nothing is checked.
                    if (deleteApplications.Count > 0)
                    {
                        MessageBoxResult rv = MessageBox.Show("Are you sure you want to delete these products?", "Warning", MessageBoxButton.YesNo);
                        if (rv == MessageBoxResult.Yes)
                        {
                            foreach (Herbicide herbicide in deleteApplications)
                            {
                                // Rows are not removed here; the Destroy branch of
                                // On_Herbicide_Event drops rows with a matching ID.
                                herbicide.Delete();
                            }
                        }
                    }
                });
            }
        }

        private void SelectProduct(AdminProductsView_ProductRow_ViewModel productRowViewModel)
        {
            // The detail view model is created through the property on first selection so the view
            // is notified; later selections reuse it.
            if (selectedProduct_ViewModel == null)
                SelectedProduct_ViewModel = new AdminProductsView_SelectedProductView_ViewModel();

            if (productRowViewModel != null)
            {
                // The field is set by now, and it loads the chosen herbicide into the detail pane.
                selectedProduct_ViewModel.SetApp(App, currentUser, productRowViewModel.Herbicide);

                // Clearing every row's flag before setting the chosen one leaves only that row
                // active.
                foreach (AdminProductsView_ProductRow_ViewModel applicationRow in ProductsList)
                {
                    applicationRow.IsActiveRow = false;
                }
                productRowViewModel.IsActiveRow = true;
            }
            else
                SelectedProduct_ViewModel.SetApp(App, currentUser, null);
        }

        public override void SubscribeEvents()
        {
            if (SubscribedToEvents == false)
            {
                // The flag guard prevents a second registration, and the weak manager does not let
                // the event source keep this view model alive.
                WeakEventManager<CREventSource, Herbicide_EventArgs>.AddHandler(App.crNotificationSource, "Herbicide_Event", On_Herbicide_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents == true)
            {
                WeakEventManager<CREventSource, Herbicide_EventArgs>.RemoveHandler(App.crNotificationSource, "Herbicide_Event", On_Herbicide_Event);
            }
            base.UnsubscribeEvents();
        }

        public void On_Herbicide_Event(object Source, Herbicide_EventArgs args)
        {
            // Events are skipped while no user database is attached.
            if (crDataContext.UserDBInfo != null)
            {
                switch (args.EventTypeVerb)
                {
                    case CREventTypeVerb.Create:
                        // Creations are ignored because the add command inserts its own row.
                        break;
                    case CREventTypeVerb.Update:
                        // Rows whose product matches the event's ID are refreshed by the shared
                        // manager.
                        ViewModelBase_Manager.RefreshMatchingItems(ProductsList, args.HerbicideID);
                        break;
                    case CREventTypeVerb.Destroy:
                        ViewModelBase_Manager.RemoveMatchingItems(ProductsList, args.HerbicideID);
                        break;
                    default:
                        break;
                }
            }
        }

        public override void Dispose()
        {
            // Rows are released through the shared manager before the base cleanup runs.
            ViewModelBase_Manager.ClearBindingList<AdminProductsView_ProductRow_ViewModel>(ProductsList);

            base.Dispose();
        }
    }
}
