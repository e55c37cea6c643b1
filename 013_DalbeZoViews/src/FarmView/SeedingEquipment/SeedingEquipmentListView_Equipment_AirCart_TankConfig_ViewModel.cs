/*
 * Holds one air-cart tank configuration and presents it as five tank rows. Each row is a tank view
 * model loaded with the same configuration object and its own one-based tank number, so each row
 * saves into its own slot of the shared record. LoadTankConfigInfo must be called first: it sets
 * App, which SubscribeEvents reads, and it sets the configuration used by the ConfigurationType
 * setter and the delete action. Picking a size preset spreads its five sizes across the rows. The
 * rates row shows only when a Pulse or Canola configuration has an inoculant tank, and matching
 * configuration notifications recompute that flag.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using static CropRecordsClientDB.Blend_Manager;
using static CropRecordsClientDB.Common;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    public class SeedingEquipmentListView_Equipment_AirCart_TankConfig_ViewModel : ViewModelBase
    {

        #region Fields

        private DBInfo dbinfo;
        private Guid airCartTankConfigurationID = Guid.Empty;
        AirCartTankConfiguration airCartTankConfiguration;
        Farm_Desktop farm1;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the aircarttanksId of the item the view-model represents.
        /// </summary>
        public Guid AirCartTankConfigurationID
        {
            get
            {
                return airCartTankConfigurationID;
            }
        }

        /// <summary>
        /// Rows are created in the constructor and cleared and refilled on each load rather than
        /// replaced.
        /// </summary>
        private BindingList<SeedingEquipmentListView_Equipment_AirCart_TankConfig_Tank_ViewModel> tanks;
        public BindingList<SeedingEquipmentListView_Equipment_AirCart_TankConfig_Tank_ViewModel> Tanks
        {
            get
            {
                return tanks;
            }
            set
            {
                tanks = value;
                OnPropertyChanged("Tanks");
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SeedingEquipmentListView_Equipment_AirCart_TankConfig_ViewModel"/> class.
        /// </summary>
        public SeedingEquipmentListView_Equipment_AirCart_TankConfig_ViewModel()
        {
            configurationType = "";
            SetConfigurationTypeLists();

            tanks = new BindingList<SeedingEquipmentListView_Equipment_AirCart_TankConfig_Tank_ViewModel>();
        }

        /// <summary>
        /// Reloading clears the existing rows before adding five new ones numbered 1 to 5.
        /// ConfigurationTypeUpdated runs last because it inspects the rows' operations.
        /// </summary>
        public void LoadTankConfigInfo(CropRecordsApp app, AirCartTankConfiguration airCartTankConfiguration, Farm_Desktop farm1, BlendsSource blendsSource)
        {
            App = app;
            dbinfo = airCartTankConfiguration.DBInfo;
            this.airCartTankConfiguration = airCartTankConfiguration;
            this.airCartTankConfigurationID = airCartTankConfiguration.AirCartTankConfigurationID;
            this.farm1 = farm1;

            // The backing field is assigned directly so that loading does not trigger a save.
            configurationType = airCartTankConfiguration.ConfigurationType;
            this.blendsSource = blendsSource;

            ViewModelBase_Manager.ClearBindingList<SeedingEquipmentListView_Equipment_AirCart_TankConfig_Tank_ViewModel>(tanks);
            for (int n = 1; n <= 5; n++)
            {
                SeedingEquipmentListView_Equipment_AirCart_TankConfig_Tank_ViewModel tank = new SeedingEquipmentListView_Equipment_AirCart_TankConfig_Tank_ViewModel();
                tank.LoadTankConfigInfo(airCartTankConfiguration, farm1, n, blendsSource);
                tanks.Add(tank);
            }
            ConfigurationTypeUpdated();
        }

        /// <summary>
        /// Clears the given list and refills it by product kind. Fert gives all fertilizer names
        /// followed by the farm's blend descriptions, Seed gives two fixed entries, and any other
        /// value leaves the list empty.
        /// </summary>
        public void LoadFertilizerFromTable(BindingList<string> ProductLists, string product)
        {
            ViewModelBase_Manager.ClearBindingList<string>(ProductLists);
            if (product == "Fert")
            {
                foreach (Fertilizer fertilizer in Common.Fertilizers(dbinfo))
                {
                    ProductLists.Add(fertilizer.FertilizerName);
                }
                foreach (Blend blend in Farm_Manager.Blends(farm1))
                {
                    ProductLists.Add(blend.Description);
                }
            }
            else if (product == "Seed")
            {
                ProductLists.Add("Seed");
                ProductLists.Add("PK");
            }
        }

        #endregion

        #region DELETE Configs

        private ICommand deletecommand;
        public ICommand DeleteCommand
        {
            get
            {
                return deletecommand ?? (deletecommand = new DelegateCommand(DeleteButtonAction));
            }
        }
        /// <summary>
        /// Deletes only after the user answers Yes, and only once a configuration has been loaded.
        /// </summary>
        public void DeleteButtonAction()
        {
            if (MessageBox.Show("Are you sure you want to delete this tank configuration?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                if (airCartTankConfiguration != null)
                {
                    airCartTankConfiguration.Delete();
                }
            }
        }

        #endregion

        #region Config subpage

        public BlendsSource blendsSource { get; set; }

        private string configurationType;
        public string ConfigurationType
        {
            get
            {
                return configurationType;
            }
            set
            {
                configurationType = value;
                OnPropertyChanged("ConfigurationType");
                // Save
                if (airCartTankConfiguration.ConfigurationType != configurationType)
                {
                    // Saved only when the new type differs from the stored one.
                    airCartTankConfiguration.ConfigurationType = configurationType;
                    airCartTankConfiguration.Save();
                }
            }
        }

        /*
         * AirCartConfigurationPage
         */

        public List<string> ConfigurationTypeLists { get; set; }
        public void SetConfigurationTypeLists()
        {
            ConfigurationTypeLists = new List<string>();
            ConfigurationTypeLists.Add("Canola Config");
            ConfigurationTypeLists.Add("Cereal Config");
            ConfigurationTypeLists.Add("Pulse Config");
        }

        private RelayCommand<ViewModelBaseWPF> chooseTankSizeCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseTankSizeCommand
        {
            get
            {
                return chooseTankSizeCommand ?? (chooseTankSizeCommand = new RelayCommand<ViewModelBaseWPF>(ChooseTankSizeAction));
            }
        }
        private async Task ChooseTankSizeAction(ViewModelBaseWPF tanksSizesViewModel)
        {
            if (tanksSizesViewModel != null && tanksSizesViewModel is SeedingEquipmentListView_Equipment_AirCart_TankSizeListItem_ViewModel)
            {
                SeedingEquipmentListView_Equipment_AirCart_TankSizeListItem_ViewModel sizesItem = (SeedingEquipmentListView_Equipment_AirCart_TankSizeListItem_ViewModel)tanksSizesViewModel;
                // Applies the preset only when it has exactly five sizes and there are five rows;
                // anything else is ignored. Each size is formatted with "0.##", so 62.456 becomes
                // "62.46" and 150 becomes "150". Each value goes through the row's TankSize
                // setter, which saves it.
                if (sizesItem.TanksSizes != null && sizesItem.TanksSizes.Length == 5 && Tanks.Count == 5)
                {
                    for (int n = 0; n < 5; n++)
                    {
                        Tanks[n].TankSize = sizesItem.TanksSizes[n].ToString("0.##");
                    }
                }
            }
        }

        private bool showTankRatesRow = false;
        public bool ShowTankRatesRow
        {
            get
            {
                return showTankRatesRow;
            }
            set
            {
                showTankRatesRow = value;
                RaisePropertyChanged("ShowTankRatesRow");
            }
        }

        /// <summary>
        /// Produces true only when the type is Pulse Config or Canola Config and at least one row's
        /// operation is Inoculant; the loop stops at the first match.
        /// </summary>
        private void ConfigurationTypeUpdated()
        {
            bool fillRow = false;
            if (configurationType == "Pulse Config" || configurationType == "Canola Config")
            {
                foreach (SeedingEquipmentListView_Equipment_AirCart_TankConfig_Tank_ViewModel tank in tanks)
                {
                    if (tank.TankOperation == "Inoculant")
                    {
                        fillRow = true;
                        break;
                    }
                }
            }
            ShowTankRatesRow = fillRow;
        }

        #endregion

        #region EventHandlers - Application Notification Events

        public override void SubscribeEvents()
        {
            // The SubscribedToEvents guard keeps a second call from adding the handler twice. The
            // weak event manager does not keep this view model alive through the notification
            // source.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, AirCartTankConfiguration_EventArgs>.AddHandler(App.crNotificationSource, "AirCartTankConfiguration_Event", On_AirCartTankConfiguration_Event);
            }
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, AirCartTankConfiguration_EventArgs>.RemoveHandler(App.crNotificationSource, "AirCartTankConfiguration_Event", On_AirCartTankConfiguration_Event);
            }
            base.UnsubscribeEvents();
        }
        public void On_AirCartTankConfiguration_Event(object? Source, AirCartTankConfiguration_EventArgs args)
        {
            // Only a Create notification for this configuration's ID recomputes the rates row; all
            // other notifications are ignored.
            if (args.EventTypeVerb == CREventTypeVerb.Create || args.EventTypeVerb == CREventTypeVerb.Create)
            {
                if (args.AirCartTankConfigurationID == airCartTankConfigurationID) { ConfigurationTypeUpdated(); return; }
            }
        }

        #endregion

    }
}
