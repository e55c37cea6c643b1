/*
 * Shows a farm's general settings (name, time zone, sync folder name, UTM zone, country) and opens
 * the settings editor from a button. SetFarm stores the app and farm record and copies its values
 * into bindable properties. It has to run before SubscribeEvents, because subscribing reads
 * App.crNotificationSource. Once subscribed, a Farm_Event update for the same farm reloads the
 * record and copies the values again, so the display and header follow saves made elsewhere. The
 * edit command hands the stored farm to the injected settings navigator.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.FarmView.FarmOverview
{
    /// <summary>
    /// Interaction logic for FarmOverviewView.xaml
    /// </summary>
    public partial class FarmOverviewView : UserControl
    {
        public FarmOverviewView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Expects sender to be a Button that has a ContextMenu. The menu is enabled, anchored
        /// below that button and opened, so a left click shows a menu that WPF otherwise opens on
        /// right click.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            (sender as System.Windows.Controls.Button)!.ContextMenu.IsEnabled = true;
            (sender as System.Windows.Controls.Button)!.ContextMenu.PlacementTarget = (sender as System.Windows.Controls.Button)!;
            (sender as System.Windows.Controls.Button)!.ContextMenu.Placement = PlacementMode.Bottom;
            (sender as System.Windows.Controls.Button)!.ContextMenu.IsOpen = true;
        }
    } // end of class

    [SRDITransient]
    public class FarmOverviewView_ViewModel: ViewModelBase
    {
        private DalbeZo.Views.MainWPF.TabbedView.FarmSettingsView_TabNavigator gee;

        CropRecordsClientDB.Farm_Desktop farm;

        string farmName, timeZone, folderName, utmZone, country;

        private System.Windows.Input.ICommand editFarmGeneralSettingsCommand;

        /// <summary>
        /// The navigator is kept in gee for the edit command. The text fields start empty so
        /// bindings see no null before SetFarm runs.
        /// </summary>
        public FarmOverviewView_ViewModel(DalbeZo.Views.MainWPF.TabbedView.FarmSettingsView_TabNavigator farmSettingsViewTabNavigator)
        {
            gee = farmSettingsViewTabNavigator;

            farmName = "";
            timeZone = "";
            folderName = "";
            utmZone = "";
            country = "";
        }

        public override Type WPFViewType()
        {
            return typeof(FarmOverviewView);
        }

        public string FarmName
        {
            get { return farmName; }
            set { farmName = value; OnPropertyChanged("FarmName"); }
        }
        public string TimeZone
        {
            get { return timeZone; }
            set { timeZone = value; OnPropertyChanged("TimeZone"); }
        }

        public string FolderName
        {
            get { return folderName; }
            set { folderName = value; OnPropertyChanged("FolderName"); }
        }

        public string UTMZone
        {
            get { return utmZone; }
            set { utmZone = value; OnPropertyChanged("UTMZone"); }
        }

        public string Country
        {
            get { return country; }
            set { country = value; OnPropertyChanged("Country"); }
        }

        public void SetFarm(CropRecordsApp app, CropRecordsClientDB.Farm_Desktop farm)
        {
            App = app;
            this.farm = farm;
            this.UpdateFarmInfo();
        }

        /// <summary>
        /// Writes the backing fields directly and raises one notification per property instead of
        /// going through the setters. The header is built afterwards from FarmName, so it uses the
        /// freshly copied name: a farm named North gives the header Farm - North.
        /// </summary>
        private void UpdateFarmInfo()
        {
            farmName = farm.FarmName;
            timeZone = farm.TimeZone;
            folderName = farm.FileSyncDirectoryName;
            utmZone = farm.UTMZone;
            country = farm.Country;

            RaisePropertyChanged("FarmName");
            RaisePropertyChanged("TimeZone");
            RaisePropertyChanged("FolderName");
            RaisePropertyChanged("UTMZone");
            RaisePropertyChanged("Country");

            UpdateHeaderText(FarmName);
        }

        private void UpdateHeaderText(string farmName)
        {
            HeaderText = "Farm - " + farmName;
        }

        #region EVENTS

        public override void SubscribeEvents()
        {
            // The handler is added only while SubscribedToEvents is false, so a repeated call does
            // not register it twice. WeakEventManager holds the listener weakly, so the
            // notification source does not keep this view model alive.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.Farm_EventArgs>
                    .AddHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.Farm_EventArgs>
                    .RemoveHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
            }

            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Ignores events until SetFarm has supplied a farm, and ignores events for other farms and
        /// verbs other than Update. For a matching update, the record is reloaded before
        /// UpdateFarmInfo so the copied values are the ones Reload brings in.
        /// </summary>
        public void On_Farm_Event(object? Source, CropRecordsClientDB.Farm_EventArgs args)
        {
            if (farm != null)
            {
                if (farm.FarmID == args.FarmID)
                {
                    if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Update)
                    {
                        farm.Reload();
                        UpdateFarmInfo();


                    }
                }
            }
        }
        #endregion EVENTS

        #region COMMANDS
        public System.Windows.Input.ICommand EditFarmGeneralSettingsCommand
        {
            get
            {
                // Created on first read and cached, so every binding gets the same command
                // instance.
                if (editFarmGeneralSettingsCommand == null)
                    editFarmGeneralSettingsCommand = new DelegateCommand(EditFarmGeneralSettingsAction);

                return editFarmGeneralSettingsCommand;
            }
        }

        private void EditFarmGeneralSettingsAction()
        {
            // Does nothing until a TabbedView has been assigned, because the navigator needs it to
            // place the settings view.
            if (TabbedView != null)
            {
                gee.DisplayFarmSettingsView(TabbedView, farm);
            }
        }

        #endregion COMMANDS

        #region IDisposable
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion IDisposable
    } // end of class
} // end of namespace
