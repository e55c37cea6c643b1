/*
 * Drives the detail panel for one chosen herbicide in the products admin screen. SetApp must be
 * called first: it stores the app, user, database info and herbicide. It then calls LoadData,
 * which copies each herbicide field into a backing field, rebuilds the standard-rate rows and
 * fills the four lookup lists used by the drop-downs. After that, most editable property setters
 * write straight through to the herbicide record, and the choose commands route drop-down picks
 * into those setters. Rate rows are added and removed by HerbicideRate notifications handled once
 * SubscribeEvents has run, not by the add command itself.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace DalbeZo.Views.EditDropDowns.Products
{
    public class AdminProductsView_SelectedProductView_ViewModel : ViewModelBase
    {
        public AdminProductsView_SelectedProductView_ViewModel()
        {
        }

        /// <summary>
        /// This is a public field, not a property, so setting it raises no change notification;
        /// SetApp sets it to Guid.Empty when no herbicide is passed.
        /// </summary>
        public Guid SelectedHerbicideID = Guid.Empty;
        public Herbicide SelectedHerbicide { get { return selectedHerbicide; } }
        public BindingList<UnLinkedComboBoxTextViewModel> Surfactants { get; set; } = new BindingList<UnLinkedComboBoxTextViewModel>();
        public BindingList<UnLinkedComboBoxTextViewModel> ProductTypes { get; set; } = new BindingList<UnLinkedComboBoxTextViewModel>();
        public BindingList<UnLinkedComboBoxTextViewModel> HerbicideGroups { get; set; } = new BindingList<UnLinkedComboBoxTextViewModel>();
        public BindingList<AdminProductsView_SelectedProduct_StandardRate_ViewModel> StandardRates { get; set; } = new BindingList<AdminProductsView_SelectedProduct_StandardRate_ViewModel>();
        public BindingList<UnLinkedComboBoxTextViewModel> HerbicideRateUnits { get; set; } = new BindingList<UnLinkedComboBoxTextViewModel>();


        /// <summary>
        /// clientDeviceUser is dereferenced for its database info, so it must be non-null, while
        /// herbicide may be null, in which case LoadData leaves the panel hidden.
        /// </summary>
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Herbicide herbicide)
        {
            this.App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.dbinfo = clientDeviceUser.UserDB.dbinfo;
            this.selectedHerbicide = herbicide;
            SelectedHerbicideID = herbicide?.HerbicideID ?? Guid.Empty;
            LoadData();
        }

        ClientDeviceUser clientDeviceUser;
        DBInfo dbinfo;
        Herbicide selectedHerbicide;

        bool isActiveRow = false;
        public bool IsActiveRow
        {
            get { return isActiveRow; }
            set
            {
                isActiveRow = value;
                OnPropertyChanged("IsActiveRow");
                // Keeps ChangeBackGround in step with the flag: light sky blue when active,
                // transparent otherwise.
                if (isActiveRow)
                {
                    ChangeBackGround = Brushes.LightSkyBlue;
                    return;
                }
                ChangeBackGround = Brushes.Transparent;
            }
        }

        Brush changeBackGround;
        public Brush ChangeBackGround
        {
            get { return changeBackGround; }
            set
            {
                changeBackGround = value; OnPropertyChanged("ChangeBackGround");
            }
        }


        string productName = "";
        public string ProductName
        {
            get { return productName; }
            set
            {
                productName = value;
                RaisePropertyChanged("ProductName");
                // Reloads the record before comparing, so the check is made against the record as
                // reloaded, and Save runs only when the stored name differs; selectedHerbicide
                // must be non-null here. The saving setters below follow the same reload, compare,
                // save order.
                selectedHerbicide.Reload();
                if (selectedHerbicide.Name != productName)
                {
                    selectedHerbicide.Name = productName;
                    selectedHerbicide.Save();
                }
            }
        }


        string country = "";
        public string Country
        {
            get { return country; }
            set
            {
                // Unlike the neighbouring setters, this one only updates the displayed value and
                // raises the change; the herbicide record is not touched.
                country = value;
                RaisePropertyChanged("Country");
            }
        }


        string surfactant = "";
        public string Surfactant
        {
            get { return surfactant; }
            set
            {
                surfactant = value;
                RaisePropertyChanged("Surfactant");
                selectedHerbicide.Reload();
                if (selectedHerbicide.Surfactant != surfactant)
                {
                    selectedHerbicide.Surfactant = surfactant;
                    selectedHerbicide.Save();
                }
            }
        }

        bool additive = false;
        public bool Additive
        {
            get { return additive; }
            set
            {
                additive = value;
                RaisePropertyChanged("Additive");
                selectedHerbicide.Reload();
                if (selectedHerbicide.Additive != additive)
                {
                    selectedHerbicide.Additive = additive;
                    selectedHerbicide.Save();
                }
            }
        }


        string hoursRainfast = "";
        public string HoursRainfast
        {
            get { return hoursRainfast; }
            set
            {
                hoursRainfast = value;
                RaisePropertyChanged("HoursRainfast");
                selectedHerbicide.Reload();
                if (selectedHerbicide.HoursRainFast != hoursRainfast)
                {
                    selectedHerbicide.HoursRainFast = hoursRainfast;
                    selectedHerbicide.Save();
                }
            }
        }


        string manufacturer = "";
        public string Manufacturer
        {
            get { return manufacturer; }
            set
            {
                manufacturer = value;
                RaisePropertyChanged("Manufacturer");
                selectedHerbicide.Reload();
                if (selectedHerbicide.Manufacturer != manufacturer)
                {
                    selectedHerbicide.Manufacturer = manufacturer;
                    selectedHerbicide.Save();
                }
            }
        }


        string productType = "";
        public string ProductType
        {
            get { return productType; }
            set
            {
                productType = value;
                RaisePropertyChanged("ProductType");
                selectedHerbicide.Reload();
                if(selectedHerbicide.ProductType != productType)
                {
                    selectedHerbicide.ProductType = productType;
                    selectedHerbicide.Save();
                }
            }
        }


        string herbicideGroup = "";
        public string HerbicideGroup
        {
            get { return herbicideGroup; }
            set
            {
                herbicideGroup = value;
                RaisePropertyChanged("HerbicideGroup");
                selectedHerbicide.Reload();
                if (selectedHerbicide.HerbicideGroup != herbicideGroup)
                {
                    selectedHerbicide.HerbicideGroup = herbicideGroup;
                    selectedHerbicide.Save();
                }
            }
        }


        string tankMixes = "";
        public string TankMixes
        {
            get { return tankMixes; }
            set
            {
                tankMixes = value;
                RaisePropertyChanged("TankMixes");
                selectedHerbicide.Reload();
                if (selectedHerbicide.TankMixes != tankMixes)
                {
                    selectedHerbicide.TankMixes = tankMixes;
                    selectedHerbicide.Save();
                }
            }
        }


        string recroppingRestrictions = "";
        public string RecroppingRestrictions
        {
            get { return recroppingRestrictions; }
            set
            {
                recroppingRestrictions = value;
                RaisePropertyChanged("RecroppingRestrictions");
                selectedHerbicide.Reload();
                if (selectedHerbicide.RecroppingRestrictions != recroppingRestrictions)
                {
                    selectedHerbicide.RecroppingRestrictions = recroppingRestrictions;
                    selectedHerbicide.Save();
                }
            }
        }

        string waterVolumes = "";
        public string WaterVolumes
        {
            get { return waterVolumes; }
            set
            {
                waterVolumes = value;
                RaisePropertyChanged("WaterVolumes");
                selectedHerbicide.Reload();
                if (selectedHerbicide.WaterVolumes != waterVolumes)
                {
                    selectedHerbicide.WaterVolumes = waterVolumes;
                    selectedHerbicide.Save();
                }
            }
        }


        bool herbicideVisible;
        public bool HerbicideVisible
        {
            get { return herbicideVisible; }
            set
            {
                // LoadData sets this false when no herbicide is selected and true otherwise.
                herbicideVisible = value;
                RaisePropertyChanged("HerbicideVisible");
            }
        }


        bool doNotFreeze = false;
        public bool DoNotFreeze
        {
            get { return doNotFreeze; }
            set
            {
                doNotFreeze = value;
                RaisePropertyChanged("DoNotFreeze");
                selectedHerbicide.Reload();
                if (selectedHerbicide.DoNotFreeze != doNotFreeze)
                {
                    selectedHerbicide.DoNotFreeze = doNotFreeze;
                    selectedHerbicide.Save();
                }
            }
        }


        /// <summary>
        /// Rebuilds everything from selectedHerbicide; calling it again clears the existing rate
        /// rows and lookup items before refilling them.
        /// </summary>
        public void LoadData()
        {
            if (selectedHerbicide == null)
            {
                HerbicideVisible = false;
            }
            else
            {
                // Backing fields are assigned directly, followed by an explicit
                // RaisePropertyChanged, because going through the properties would run each
                // setter's Reload and Save for every field on load.
                productName = selectedHerbicide.Name;
                RaisePropertyChanged("ProductName");
                HerbicideVisible = true;

                country = selectedHerbicide.Country;
                // Only an empty string falls back to "Canada", and only for display; the record
                // keeps its own value, and a null Country stays null.
                if (country == "") country = "Canada";
                RaisePropertyChanged("Country");

                surfactant = selectedHerbicide.Surfactant;
                RaisePropertyChanged("Surfactant");

                hoursRainfast = selectedHerbicide.HoursRainFast;
                RaisePropertyChanged("HoursRainfast");

                manufacturer = selectedHerbicide.Manufacturer;
                RaisePropertyChanged("Manufacturer");

                productType = selectedHerbicide.ProductType;
                RaisePropertyChanged("ProductType");

                herbicideGroup = selectedHerbicide.HerbicideGroup;
                RaisePropertyChanged("HerbicideGroup");

                tankMixes = selectedHerbicide.TankMixes;
                RaisePropertyChanged("TankMixes");

                recroppingRestrictions = selectedHerbicide.RecroppingRestrictions;
                RaisePropertyChanged("RecroppingRestrictions");

                waterVolumes = selectedHerbicide.WaterVolumes;
                RaisePropertyChanged("WaterVolumes");

                doNotFreeze = selectedHerbicide.DoNotFreeze;
                RaisePropertyChanged("DoNotFreeze");

                additive = selectedHerbicide.Additive;
                RaisePropertyChanged("Additive");

                // Load all the standard rates for this herbicide
                ViewModelBase_Manager.ClearBindingList(StandardRates);
                // Each rate gets its own row view model with this panel as its parent; the
                // ClearBindingList call above runs first, so reloading does not duplicate rows.
                foreach (HerbicideRate herbicideRate in Herbicide_Manager.HerbicideRates(selectedHerbicide))
                {
                    AdminProductsView_SelectedProduct_StandardRate_ViewModel selectedProduct_StandardRate_ViewModel = new AdminProductsView_SelectedProduct_StandardRate_ViewModel();
                    selectedProduct_StandardRate_ViewModel.SetHerbicideRate(herbicideRate, this);
                    StandardRates.Add(selectedProduct_StandardRate_ViewModel);
                }
            }

            // The lookup lists are filled even when no herbicide is selected, since they depend
            // only on dbinfo, which SetApp took from the user.
            GetSurfactants();
            GetProductTypes();
            GetHerbicideGroups();
            GetHerbicideRateUnits();
        }

        /// <summary>
        /// Each Get method clears its list and refills it with one text item per name, in the order
        /// Common returns them for dbinfo.
        /// </summary>
        void GetSurfactants()
        {
            ViewModelBase_Manager.ClearBindingList(Surfactants);
            foreach (Surfactant surfactant in Common.Surfactants(dbinfo))
            {
                Surfactants.Add(new UnLinkedComboBoxTextViewModel(surfactant.SurfactantName));
            }
        }

        void GetProductTypes()
        {
            ViewModelBase_Manager.ClearBindingList(ProductTypes);
            foreach (ProductType productType in Common.ProductTypes(dbinfo))
            {
                ProductTypes.Add(new UnLinkedComboBoxTextViewModel(productType.ProductTypeName));
            }
        }

        void GetHerbicideGroups()
        {
            ViewModelBase_Manager.ClearBindingList(HerbicideGroups);
            foreach (HerbicideGroup herbicideGroup in Common.HerbicideGroups(dbinfo))
            {
                HerbicideGroups.Add(new UnLinkedComboBoxTextViewModel(herbicideGroup.HerbicideGroupName));
            }
        }


        void GetHerbicideRateUnits()
        {
            ViewModelBase_Manager.ClearBindingList(HerbicideRateUnits);
            foreach (HerbicideRateUnit herbicideRateUnit in Common.HerbicideRateUnits(dbinfo))
            {
                HerbicideRateUnits.Add(new UnLinkedComboBoxTextViewModel(herbicideRateUnit.Unit));
            }
        }

        public RelayCommand<ViewModelBaseWPF> ChooseSurfactantCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(async (viewModelBase) =>
                {
                    // Only UnLinkedComboBoxTextViewModel picks are acted on; anything else,
                    // including null, is ignored. Assigning Surfactant runs its setter, so a pick
                    // is saved immediately.
                    if (viewModelBase is UnLinkedComboBoxTextViewModel)
                    {
                        UnLinkedComboBoxTextViewModel view;
                        view = (viewModelBase as UnLinkedComboBoxTextViewModel);
                        if (view != null)
                            Surfactant = view.Text;
                    }
                });
            }
        }

        public RelayCommand<ViewModelBaseWPF> ChooseProductTypeCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(async (viewModelBase) =>
                {
                    // Filters picks the same way as ChooseSurfactantCommand; the chosen text goes
                    // through ProductType's saving setter.
                    if (viewModelBase is UnLinkedComboBoxTextViewModel)
                    {
                        UnLinkedComboBoxTextViewModel view;
                        view = (viewModelBase as UnLinkedComboBoxTextViewModel);
                        if (view != null)
                            ProductType = view.Text;
                    }
                });
            }
        }

        public RelayCommand<ViewModelBaseWPF> ChooseHerbicideGroupCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(async (viewModelBase) =>
                {
                    // Filters picks the same way; the chosen text is saved through the
                    // HerbicideGroup setter.
                    if (viewModelBase is UnLinkedComboBoxTextViewModel)
                    {
                        UnLinkedComboBoxTextViewModel view;
                        view = (viewModelBase as UnLinkedComboBoxTextViewModel);
                        if (view != null)
                            HerbicideGroup = view.Text;
                    }
                });
            }
        }

        public ICommand AddHerbicideRateCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {                   
                    // Saves a new rate linked to the selected herbicide but does not touch
                    // StandardRates; the row appears when On_HerbicideRate_Event handles a Create
                    // notification for it. A herbicide must be selected, since its ID is read
                    // here.
                    HerbicideRate herbicideRate = new HerbicideRate(dbinfo);
                    herbicideRate.HerbicideID = selectedHerbicide.HerbicideID;
                    herbicideRate.Save();
                });
            }
        }

        public override void SubscribeEvents()
        {
            // The SubscribedToEvents check keeps repeated calls from registering the handler
            // twice. WeakEventManager holds the handler weakly, so the event source alone does not
            // keep this view model alive.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, HerbicideRate_EventArgs>.AddHandler(source: App.crNotificationSource, eventName: nameof(App.crNotificationSource.HerbicideRate_Event), handler: On_HerbicideRate_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // Removes the handler only when a subscription is recorded, mirroring SubscribeEvents.
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, HerbicideRate_EventArgs>.RemoveHandler(source: App.crNotificationSource, eventName: nameof(App.crNotificationSource.HerbicideRate_Event), handler: On_HerbicideRate_Event);
            }
            base.UnsubscribeEvents();
        }

        public void On_HerbicideRate_Event(object Source, HerbicideRate_EventArgs args)
        {
            // Notifications are handled only after SetApp has supplied dbinfo and a herbicide, and
            // only for rates that belong to that herbicide; all others are ignored.
            if (dbinfo != null)
                if (SelectedHerbicide != null)
                    if (SelectedHerbicide.HerbicideID == args.HerbicideID)
                    {
                        if (args.EventTypeVerb == CREventTypeVerb.Create)
                        {
                            HerbicideRate herbicideRate = new HerbicideRate(dbinfo, args.HerbicideRateID);
                            // The rate is loaded by ID and added only if it exists, so a Create
                            // notification for a rate that is already gone adds no row.
                            if (herbicideRate.ExistsInDatabase)
                            {
                                AdminProductsView_SelectedProduct_StandardRate_ViewModel selectedProduct_StandardRate_ViewModel = new AdminProductsView_SelectedProduct_StandardRate_ViewModel();
                                selectedProduct_StandardRate_ViewModel.SetHerbicideRate(herbicideRate, this);
                                StandardRates.Add(selectedProduct_StandardRate_ViewModel);
                            }
                        }
                        else if (args.EventTypeVerb == CREventTypeVerb.Update)
                        {

                            // No Requirement
                        }
                        else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                        {
                            // Removes the rows matched by this rate ID, which each row exposes
                            // through its ID override.
                            ViewModelBase_Manager.RemoveMatchingItems(StandardRates, args.HerbicideRateID);
                        }
                    }
        }

        public override void Dispose()
        {
            // Clears all five bound lists before handing over to the base Dispose.
            ViewModelBase_Manager.ClearBindingList(Surfactants);
            ViewModelBase_Manager.ClearBindingList(ProductTypes);
            ViewModelBase_Manager.ClearBindingList(HerbicideGroups);
            ViewModelBase_Manager.ClearBindingList(StandardRates);
            ViewModelBase_Manager.ClearBindingList(HerbicideRateUnits);

            base.Dispose();
        }
    }
}
