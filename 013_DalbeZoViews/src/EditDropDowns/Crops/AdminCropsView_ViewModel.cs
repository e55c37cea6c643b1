/*
 * Lets a user edit crops country by country, limited to the countries their admin crop permissions
 * allow. Setting SelectedCountry rebuilds the crop rows for that country and clears the detail
 * pane. Each row carries a command that loads its crop into one shared detail view model, taken
 * from the service provider, and marks that row active. Adding creates and saves a crop for the
 * current country, then inserts its row, sorts the list and selects it. Deleting removes the
 * checked crops, and their rows leave the list when Destroy events arrive; Update events refresh
 * matching rows.
 */
using CropRecordsClientDB;
using DalbeZo;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;
using System.ServiceProcess;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsCore;
using CropRecordsWPF.Helper;


namespace DalbeZo.Views.EditDropDowns.Crops
{
    [CropRecordsPCL.SRDITransient]//ViewModel
    public class AdminCropsView_ViewModel : ViewModelBase
    {
        private ClientDeviceUser clientDeviceUser;
        private IServiceProvider serviceProvider;
        private DBInfo dbinfo;
        private string selectedCountry;
        private AdminCropsView_SelectedCropView_ViewModel selectedCrop_ViewModel;

        /// <summary>
        /// The detail view model is not created here; SelectCrop resolves it from serviceProvider
        /// when first needed.
        /// </summary>
        public AdminCropsView_ViewModel(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.serviceProvider = serviceProvider;
            CountryList = new List<string>();
            CropsList = new System.ComponentModel.BindingList<AdminCropsView_CropRow_ViewModel>();
            selectedCountry = "";
        }

        public override System.Type WPFViewType()
        {
            return typeof(AdminCropsView);
        }

        // list of countries for combo box
        public List<string> CountryList { get; set; }
        public BindingList<AdminCropsView_CropRow_ViewModel> CropsList { get; set; }

        public string SelectedCountry
        {
            get { return selectedCountry; }
            // Every assignment, even of the same country, reloads the crop list through GetCrops,
            // which needs dbinfo and App to be set already.
            set
            {
                selectedCountry = value;
                RaisePropertyChanged("SelectedCountry");
                GetCrops();
            }
        }

        public AdminCropsView_SelectedCropView_ViewModel SelectedCrop_ViewModel
        {
            get { return selectedCrop_ViewModel; }
            set
            {
                selectedCrop_ViewModel = value;
                RaisePropertyChanged("SelectedCrop_ViewModel");
            }
        }

        public void SetApp(CropRecordsApp app)
        {
            App = app;
            // dbinfo is set before GetCountries because choosing the first country runs GetCrops,
            // which reads crops with it. App is set first because SelectCrop passes it to the
            // detail view model.
            dbinfo = clientDeviceUser.UserDB.dbinfo;
            HeaderText = "Crops";

            GetCountries();
            SelectCrop(null);
        }

        public void LoadData()
        {
            CropsList.Clear();
            // Empties the rows and rereads the database info; the rows are filled again only when
            // GetCrops runs.
            dbinfo = clientDeviceUser.UserDB.dbinfo;
        }

        // Get the countries the user can edit
        private void GetCountries()
        {
            if(clientDeviceUser != null)
            {
                bool isAdmin = clientDeviceUser.IsAdministrator;
                List<string> permLst = clientDeviceUser.AdminCropPermissionsList;

                // Administrators, and users whose permission list holds "All" or "ALL", get every
                // country. Otherwise each country must appear in the permission list exactly as
                // spelled here.
                bool all = isAdmin || permLst.Contains("All") || permLst.Contains("ALL");

                List<string> allCountries = new List<string>();
                allCountries.Add("Canada");
                allCountries.Add("USA");
                allCountries.Add("Australia");
                allCountries.Add("New Zealand");
                allCountries.Add("South Africa");
                allCountries.Add("Brazil");

                List<string> countries = new List<string>();
                if (all)
                {
                    countries = allCountries;
                }
                else
                {
                    // Keeps the fixed order above. Permissions of "Brazil" and "USA" give the list
                    // USA, Brazil, and USA becomes selected.
                    foreach (string country in allCountries)
                    {
                        if (permLst.Contains(country))
                        {
                            countries.Add(country);
                        }
                    }
                }

                CountryList.Clear();
                if (countries.Count > 0)
                {
                    CountryList = countries;
                    SelectedCountry = CountryList[0];
                }
                else
                {
                    // With no permitted country the selection is "None", which GetCrops passes on
                    // unchanged as the country to query.
                    SelectedCountry = "None";
                }
            }
        }

        // Get the crops for the country
        private void GetCrops()
        {
            // The helper empties the old rows before the new country's crops are added.
            ViewModelBase_Manager.ClearBindingList<AdminCropsView_CropRow_ViewModel>(CropsList);

            string Ctry = selectedCountry;
            // An empty selection, as set in the constructor, falls back to Canada.
            if (Ctry == "")
            {
                Ctry = "Canada";
            }
            List<Crop> crops = Common.Crops(dbinfo, Ctry);
            foreach (Crop crop in crops)
            {
                AdminCropsView_CropRow_ViewModel vmodel = new AdminCropsView_CropRow_ViewModel();
                vmodel.SetCrop(crop);
                // Each row receives the selection command, so pressing its button calls SelectCrop
                // with that row.
                vmodel.OnSelectCropButtonCommand = SelectCropButtonCommand;
                CropsList.Add(vmodel);
            }

            // Changing country always clears the detail pane.
            SelectCrop(null);
        }

        private void SelectCrop(AdminCropsView_CropRow_ViewModel? cropRowViewModel)
        {
            // The detail view model is resolved once and then reused for every later selection.
            if(selectedCrop_ViewModel == null)
            {
                selectedCrop_ViewModel = serviceProvider.GetRequiredService<AdminCropsView_SelectedCropView_ViewModel>();
            }
            if(cropRowViewModel != null)
            {
                selectedCrop_ViewModel.SetApp(App, cropRowViewModel.Crop);
                // Only the chosen row ends up with IsActiveRow set.
                foreach(AdminCropsView_CropRow_ViewModel vmodel in CropsList)
                {
                    vmodel.IsActiveRow = false;
                }
                cropRowViewModel.IsActiveRow = true;
            }
            else
            {
                SelectedCrop_ViewModel.SetApp(App, null);
            }
        }

        public RelayCommand<AdminCropsView_CropRow_ViewModel> SelectCropButtonCommand
        {
            get
            {
                // A new command object is built on each read, and the handler runs SelectCrop
                // synchronously.
                return new RelayCommand<AdminCropsView_CropRow_ViewModel>(async (viewModel) => {
                    SelectCrop(viewModel);
                });
            }
        }

        public ICommand AddButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    Crop crop = new Crop(dbinfo);
                    // The new crop takes the current country, so it belongs in the list being
                    // shown. Its row is added here directly, since On_Crop_Event does not handle
                    // Create events.
                    crop.Country = this.SelectedCountry;
                    crop.Save();
                    AdminCropsView_CropRow_ViewModel vmodel = new AdminCropsView_CropRow_ViewModel();
                    vmodel.SetCrop(crop);
                    vmodel.OnSelectCropButtonCommand = SelectCropButtonCommand;
                    CropsList.Add(vmodel);
                    // Sorts with BindingListHelper so the new row takes its place among the
                    // others, then loads it into the detail pane.
                    BindingListHelper.Sort<AdminCropsView_CropRow_ViewModel>(CropsList);
                    SelectCrop(vmodel);
                });
            }
        }

        public ICommand DeleteButtonPressedCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    // Get a list of all the crops that are checked:
                    List<Crop> cropsToDelete = new List<Crop>();
                    foreach (AdminCropsView_CropRow_ViewModel vmodel in CropsList)
                    {
                        if(vmodel.IsSelected == true)
                        {
                            cropsToDelete.Add(vmodel.Crop);
                        }
                    }

                    // The confirmation appears only when at least one row is checked. Rows are not
                    // removed here; On_Crop_Event removes them when Destroy events for the deleted
                    // crops arrive.
                    if(cropsToDelete.Count > 0)
                    {
                        if (MessageBox.Show("Are you sure you want to delete these crops?","Warning", MessageBoxButton.YesNo)
                            == MessageBoxResult.Yes)
                        {
                            // Now delete the checked crops:
                            foreach(Crop crop in cropsToDelete)
                            {
                                crop.Delete();
                            }
                        }
                    }
                });
            }
        }

        public override void SubscribeEvents()
        {
            // The guard attaches the handler only once.
            if(SubscribedToEvents == false)                
            {
                WeakEventManager<CREventSource, Crop_EventArgs>.AddHandler(App.crNotificationSource, "Crop_Event", On_Crop_Event);
            }
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            if(SubscribedToEvents == true)
            {
                WeakEventManager<CREventSource, Crop_EventArgs>.RemoveHandler(App.crNotificationSource, "Crop_Event", On_Crop_Event);
            }
            base.UnsubscribeEvents();
        }

        public void On_Crop_Event(object? Source, Crop_EventArgs args)
        {
            // Events that arrive before SetApp has set dbinfo are ignored.
            if (dbinfo != null)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    // Refreshes the rows whose crop matches the event's CropID.
                    ViewModelBase_Manager.RefreshMatchingItems<AdminCropsView_CropRow_ViewModel>(CropsList, args.CropID);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    ViewModelBase_Manager.RemoveMatchingItems<AdminCropsView_CropRow_ViewModel>(CropsList, args.CropID);
                    // The detail pane is cleared only when it was showing the destroyed crop.
                    if (selectedCrop_ViewModel != null && selectedCrop_ViewModel.SelectedCrop != null && selectedCrop_ViewModel.SelectedCropID == args.CropID)
                    {
                        SelectCrop(null);
                    }
                }
            }
        }
        
        public override void Dispose()
        {
            // Clears the rows through the shared helper before the base cleanup runs.
            ViewModelBase_Manager.ClearBindingList<AdminCropsView_CropRow_ViewModel>(CropsList);
            base.Dispose();
        }
    }
}
