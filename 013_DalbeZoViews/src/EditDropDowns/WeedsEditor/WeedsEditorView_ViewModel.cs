/*
 * Drives the weeds editor screen: a country list limited by the user's weed permissions, the weed
 * types, the weeds of the chosen type and country as row view models, and a detail view model for
 * the chosen weed. SetApp starts a cascade. Choosing a country reloads the types and clears the
 * type, and clearing or choosing a type rebuilds the weed rows. Each rebuild resets the detail
 * view and recomputes the menu and add-button state. Rows report checks and selections back
 * through commands this class hands them, and weed events from the app's notification source keep
 * rows and detail in step.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

using NLog;

namespace DalbeZo.Views.EditDropDowns.WeedsEditor
{
    [SRDITransient]
    public class WeedsEditorView_ViewModel : ViewModelBase
    {
        #region Public Members
        #region Public Properties

        /// <summary>
        /// Filled by GetCountries, which may replace the list object rather than fill the existing
        /// one.
        /// </summary>
        public List<string> CountryList { get; set; } = new List<string>();

        public List<WeedType> WeedTypeList { get; set; } = new List<WeedType>();
        /// <summary>
        /// A BindingList, so clears and additions raise list-change notices to bound controls;
        /// rebuilt on every GetWeeds call.
        /// </summary>
        public BindingList<WeedsEditorView_WeedRow_ViewModel> WeedList { get; set; } = new BindingList<WeedsEditorView_WeedRow_ViewModel>();

        public string SelectedCountry
        {
            get => this.selectedCountry;
            set
            {
                this.selectedCountry = value;
                this.RaisePropertyChanged(nameof(SelectedCountry));
                // Each country change reloads the weed types, which in turn clears the selected
                // type and the weed rows.
                this.GetWeedTypes();
            }
        }

        public WeedType SelectedWeedType
        {
            get
            {
                return selectedWeedType;
            }
            set
            {
                selectedWeedType = value;
                this.RaisePropertyChanged(nameof(SelectedWeedType));
                // Also runs on null, which empties the rows and hides the add button.
                GetWeeds();
            }
        }


        public string SelectedWeedTypeName
        {
            get
            {
                return selectedWeedTypeName;
            }
            set
            {
                selectedWeedTypeName = value;
                this.RaisePropertyChanged(nameof(SelectedWeedTypeName));
                // Rebuilds the rows by the same path as SelectedWeedType; GetWeeds looks weeds up
                // by SelectedWeedType, not by this name.
                this.GetWeeds();
            }
        }

    


        /// <summary>
        /// True while at least one weed row is checked; only RefreshMenuIsEnabled sets it.
        /// </summary>
        public bool MenuIsEnabled { get=> menuIsEnabled; set
        {
            menuIsEnabled = value;
            OnPropertyChanged("MenuIsEnabled");
        }
        }

        public bool AddButtonVisible
        {
            get => this.addButtonVisible;
            set
            {
                this.addButtonVisible = value;
                this.RaisePropertyChanged(nameof(AddButtonVisible));
            }
        }

        public WeedsEditorView_SelectedWeedView_ViewModel SelectedWeed_ViewModel
        {
            get => this._selectedWeed_ViewModel;
            set
            {
                _selectedWeed_ViewModel = value;
                this.RaisePropertyChanged(nameof(SelectedWeed_ViewModel));
            }
        }


        #endregion
        #region Public Actions

        public override Type WPFViewType()
        {
            return typeof(WeedsEditorView);
        }
        public void SetApp(CropRecordsApp app)
        {
            // dbInfo is stored before GetCountries because selecting a country runs GetWeedTypes,
            // which reads it; SelectWeed(null) then resets the detail view to no weed.
            App = app;
            this.dbInfo = _clientDeviceUser.UserDB.dbinfo;
            this.HeaderText = $"Weeds Editor";
            this.GetCountries();
            this.SelectWeed(null);
        }
        private void GetCountries()
        {
           
            if (_clientDeviceUser != null)
            {
                bool adminCountryAll = _clientDeviceUser.IsAdministrator;

                bool adminAccessToAllCountries = _clientDeviceUser.AdminWeedPermissions != "";

                List<string> adminCountryList = _clientDeviceUser.AdminWeedPermissionsList;

                // The user gets every country when they are an administrator or when the
                // permission list holds "All" or "ALL"; Contains compares exactly, so other
                // casings do not match.
                adminCountryAll = adminCountryAll || adminCountryList.Contains("All") || adminCountryList.Contains("ALL");

                List<string> allCountries = new List<string>();
                allCountries.Add("Canada");
                allCountries.Add("USA");
                allCountries.Add("Australia");
                allCountries.Add("New Zealand");
                allCountries.Add("South Africa");
                allCountries.Add("Brazil");

                List<string> addCountries = new List<string>();
                if (adminCountryAll)
                {
                    addCountries = allCountries;
                }
                else
                {
                    // Kept countries follow the fixed order above, not the permission order: a
                    // list of "Brazil" and "Canada" gives Canada then Brazil, and Canada becomes
                    // selected.
                    foreach (string c in allCountries)
                    {
                        if (adminCountryList.Contains(c))
                        {
                            addCountries.Add(c);
                        }
                    }
                }

                CountryList.Clear();
                if (addCountries.Count > 0)
                {
                    CountryList = addCountries;
                    // Setting the country runs GetWeedTypes, so the first permitted country's
                    // types load at once.
                    SelectedCountry = CountryList[0];
                    
                }
                else
                {
                    // With no permitted country the list stays empty, yet the setter still runs
                    // GetWeedTypes.
                    SelectedCountry = "None";

                }

            }
        }

        public void GetWeedTypes()
        {
            WeedTypeList.Clear();
            // Reloaded from the database on each country change; no country is passed to the
            // lookup.
            WeedTypeList = Common.WeedTypes(dbInfo);

            // Clearing the type runs GetWeeds, which empties the rows and hides the add button.
            SelectedWeedType = null;

            this.SelectWeed(null);

            AddButtonVisible = false;

            RefreshMenuIsEnabled();
        }
        private void GetWeeds()
        {
            WeedList.Clear();
            if (SelectedWeedType != null)
            {
                // Weeds are looked up by both type and country. Each row gets the two commands
                // before its data is loaded, so its checks and selections report back here.
                List<Weed> weedList = WeedType_Manager.Weeds(SelectedWeedType, SelectedCountry);
                foreach (Weed w in weedList)
                {
                    WeedsEditorView_WeedRow_ViewModel viewModel = new WeedsEditorView_WeedRow_ViewModel();
                    viewModel.OnRefreshButtonIsEnabledCommand = this.RefreshButtonButtonIsEnabledCommand;
                    viewModel.OnSelectWeedButtonCommand = this.SelectWeedButtonCommand;
                    viewModel.WeedLoadData(w);
                    WeedList.Add(viewModel);
                }

            }

            // Any rebuild leaves no weed in the detail view.
            this.SelectWeed(null);
            // Shown only while a weed type is selected, since GetWeeds also runs when the type is
            // cleared.
            AddButtonVisible = SelectedWeedType != null;

            RefreshMenuIsEnabled();
        }



        /// <summary>
        /// Created once on first read and shared by every row, which executes it with itself as the
        /// argument.
        /// </summary>
        public RelayCommand<WeedsEditorView_WeedRow_ViewModel> SelectWeedButtonCommand
        {
            get
            {
                return selectWeedButtonCommand
                       ?? (selectWeedButtonCommand = new RelayCommand<WeedsEditorView_WeedRow_ViewModel>(SelectWeed)
                       );
            }
        }

        /// <summary>
        /// Resolves a detail view model from the service provider if none exists. It then either
        /// shows the given row's weed and highlights only that row, or, given null, shows an empty
        /// detail view.
        /// </summary>
        private async Task SelectWeed(WeedsEditorView_WeedRow_ViewModel viewModel)
        {
            if (SelectedWeed_ViewModel == null)
            {
                SelectedWeed_ViewModel = _serviceProvider.GetRequiredService<WeedsEditorView_SelectedWeedView_ViewModel>();
            }

            if (viewModel != null)
            {
                SelectedWeed_ViewModel.SetApp(App, viewModel.Weed);


                // Clearing every row first keeps at most one row highlighted.
                foreach (WeedsEditorView_WeedRow_ViewModel row in WeedList)
                {
                    row.IsActiveRow = false;
                }

                viewModel.IsActiveRow = true;

            }
            else
            {

                SelectedWeed_ViewModel.SetApp(App, null);
            }

        }
        public RelayCommand<WeedsEditorView_WeedRow_ViewModel> RefreshButtonButtonIsEnabledCommand
        {
            get
            {
                return refreshButtonButtonIsEnabledCommand
                       ?? (refreshButtonButtonIsEnabledCommand = new RelayCommand<WeedsEditorView_WeedRow_ViewModel>(RefreshButtonButtonIsEnabledAction)
                       );
            }
        }

        private async Task RefreshButtonButtonIsEnabledAction(WeedsEditorView_WeedRow_ViewModel childViewModel)
        {
            RefreshMenuIsEnabled();
        }
        public void RefreshMenuIsEnabled()
        {

            // Example: three rows with one checked gives true; no checked rows, or no rows at all,
            // gives false.
            MenuIsEnabled = WeedList.Any(p => p.IsChecked);
        }

        public ICommand AddButtonPressedCommand
        {
            get
            {
                if (addButtonPressedCommand == null)
                {
                    addButtonPressedCommand = new DelegateCommand(AddWeed);
                }
                return addButtonPressedCommand;
            }
        }

        public void AddWeed()
        {
            dbInfo = _clientDeviceUser.UserDB.dbinfo;
            if (App != null)
            {
                Weed weed = new Weed(_clientDeviceUser.UserDB.dbinfo);

                // SelectedWeedType must be non-null here; AddButtonVisible is true only while a
                // type is selected.
                weed.WeedTypeID = SelectedWeedType.WeedTypeID;
                weed.Country = SelectedCountry;
                // The new weed is not saved in this method; it is handed to the add window's view
                // model with the current type and country and an empty name.
                weed.WeedName = "";

                WeedsEditorView_AddWeedView_ViewModel viewModel = new WeedsEditorView_AddWeedView_ViewModel();
                viewModel.TabbedView = TabbedView;
                viewModel.WeedLoadData(weed);
                App.DisplayWPFWindow(TabbedView, "Add Weed", ResizeMode.NoResize, new WeedsEditorView_AddWeedView(), viewModel);
            }
        }
        #endregion
        #endregion


        #region Private 

        /// <summary>
        /// Set by SetApp; until then On_Weed_Event ignores every event.
        /// </summary>
        private CropRecordsClientDB.DBInfo dbInfo;
        private CropRecordsClientDB.WeedType selectedWeedType;
        private string selectedCountry = "";
        private string selectedWeedTypeName = "";

        private bool menuIsEnabled;
        private bool addButtonVisible;
        private WeedsEditorView_SelectedWeedView_ViewModel _selectedWeed_ViewModel;

        private RelayCommand<WeedsEditorView_WeedRow_ViewModel> selectWeedButtonCommand;
        private RelayCommand<WeedsEditorView_WeedRow_ViewModel> refreshButtonButtonIsEnabledCommand;

        private ICommand addButtonPressedCommand;
        public ICommand deleteButtonPressedCommand;

        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Both dependencies come from the service provider, and the detail view model is resolved
        /// at once, so SelectWeed normally finds one already present.
        /// </summary>
        public WeedsEditorView_ViewModel(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
            _selectedWeed_ViewModel = _serviceProvider.GetRequiredService<WeedsEditorView_SelectedWeedView_ViewModel>();
        }

        public ICommand DeleteButtonPressedCommand
        {
            get
            {
                return deleteButtonPressedCommand ?? (deleteButtonPressedCommand = new DelegateCommand(DeleteButtonPressedAction));
            }
        }

        private void DeleteButtonPressedAction()
        {
            if (MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // Checked rows are gathered first. Each weed is then flagged Obsolete and saved
                // rather than removed, and the rows are rebuilt from the database.
                List<WeedsEditorView_WeedRow_ViewModel> lc = new List<WeedsEditorView_WeedRow_ViewModel>();

                foreach (WeedsEditorView_WeedRow_ViewModel child in WeedList)
                {
                    if (child.IsChecked)
                    {
                        lc.Add(child);
                    }
                }

                foreach (WeedsEditorView_WeedRow_ViewModel vm in lc)
                {
                    CropRecordsClientDB.Weed weed = vm.Weed;
                    weed.Obsolete = true;
                    weed.Save();
                }

                GetWeeds();
                this.SelectWeed(null);
            }

        }


        #region Events
        public override void SubscribeEvents()
        {
            // The handler is added only while SubscribedToEvents is false; WeakEventManager holds
            // it weakly, so the event source does not keep this view model alive.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CropRecordsClientDB.Weed_EventArgs>.AddHandler(App.crNotificationSource, "Weed_Event", On_Weed_Event);
            }
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            // Mirrors SubscribeEvents: the handler is removed only while SubscribedToEvents is
            // true.
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, CropRecordsClientDB.Weed_EventArgs>.RemoveHandler(App.crNotificationSource, "Weed_Event", On_Weed_Event);
            }
            base.UnsubscribeEvents();
        }
        /// <summary>
        /// Fires when anything happens to any Weed object in any form anywhere.
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="args"></param>
        public void On_Weed_Event(Object Source, CropRecordsClientDB.Weed_EventArgs args)
        {

            // A null dbInfo means SetApp has not run yet.
            if (dbInfo != null)
            {
                if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Create)
                {
                    // After the rebuild, the row carrying the new weed's ID is selected, so a weed
                    // just added shows in the detail view.
                    this.GetWeeds();

                    foreach (WeedsEditorView_WeedRow_ViewModel child in WeedList)
                    {
                        if (child.WeedID == args.WeedID)
                        {
                            SelectWeed(child);
                        }
                    }

                }
                else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update)
                {
                    // The updated weed is read once from the database by ID and shared by the
                    // matching row and, if it is the weed on show, by the detail view.
                    CropRecordsClientDB.Weed plant = new CropRecordsClientDB.Weed(_clientDeviceUser.UserDB.dbinfo, args.WeedID);

                    foreach (WeedsEditorView_WeedRow_ViewModel child in WeedList)
                    {
                        if (child.WeedID == args.WeedID)
                        {
                            child.WeedLoadData(plant);

                            if (SelectedWeed_ViewModel != null)
                            {

                                if (SelectedWeed_ViewModel.SelectedWeedID == args.WeedID)
                                {
                                    SelectedWeed_ViewModel.SetApp(App, plant);
                                }
                            }

                        }

                    }

                }
                else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Destroy)
                {
                    // A destroyed weed is handled by rebuilding the rows, which also clears the
                    // detail view.
                    this.GetWeeds();
                }
            }

        }

        #endregion
        public override void Dispose()
        {
            // Collections are emptied before the base dispose, with WeedList going through
            // ViewModelBase_Manager.
            this.CountryList.Clear();
            this.WeedTypeList.Clear();
            ViewModelBase_Manager.ClearBindingList<WeedsEditorView_WeedRow_ViewModel>(WeedList);
            base.Dispose();
        }
        #endregion
    }



}
