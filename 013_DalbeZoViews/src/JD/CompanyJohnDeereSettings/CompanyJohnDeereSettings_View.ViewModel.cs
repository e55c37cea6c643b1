/*
 * Gives a company's John Deere settings screen the state of its MyJohnDeere link. Calling SetApp
 * binds the company and builds the JDConnection. After that, both SetApp and a five-second timer
 * start CheckMyJohnDeereStatus on a worker thread. That check fills the status text, the token and
 * configuration flags, and ScreenLoading, which the view binds to. The commands start the browser
 * login, walk organizations, farms and fields, or open the browser or setup tabs for the same
 * company. Dispose stops the timer.
 */
using System.ComponentModel;
using System.Diagnostics;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.JohnDeere;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;


namespace DalbeZo.Views.JD.CompanyJohnDeereSettings
{
    [SRDITransient]
    public class CompanyJohnDeereSettingsView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays null until SetApp assigns it. Every method that uses it dereferences it with "!",
        /// so SetApp has to run before any check or command.
        /// </summary>
        public JDConnection? JDConnection { get; set; }


        private readonly MyJohnDeereBrowserView_TabNavigator _myJohnDeereBrowserViewTabNavigator;
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly MELLAREXServerConnection _serverConnection;
        private readonly ILogger<CompanyJohnDeereSettingsView_ViewModel> _logger;
        private readonly MyJohnDeereSetupView_TabNavigator _myJohnDeereSetupViewTabNavigator;
        /// <summary>
        /// Runs on the dispatcher, so Tick fires on the UI thread. It starts in the constructor, so
        /// the first tick comes five seconds after construction, whether or not SetApp has run.
        /// </summary>
        private readonly System.Windows.Threading.DispatcherTimer refreshTimer;

        public CompanyJohnDeereSettingsView_ViewModel(

            ClientDeviceUser clientDeviceUser,
              MELLAREXServerConnection serverConnection,
              ILogger<CompanyJohnDeereSettingsView_ViewModel> logger,
              MyJohnDeereSetupView_TabNavigator myJohnDeereSetupViewTabNavigator,
              MyJohnDeereBrowserView_TabNavigator myJohnDeereBrowserViewTabNavigator

            )
        {
            _myJohnDeereBrowserViewTabNavigator = myJohnDeereBrowserViewTabNavigator;
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            _logger = logger;
            _myJohnDeereSetupViewTabNavigator = myJohnDeereSetupViewTabNavigator;

            // The timer re-checks the status every 5 seconds until Dispose stops it.
            refreshTimer = new System.Windows.Threading.DispatcherTimer();
            refreshTimer.Interval = new TimeSpan(0, 0, 5);
            refreshTimer.Tick += refreshTimer_Tick;
            refreshTimer.Start();
        }

        /// <summary>
        /// Hands the check to the thread pool so that the awaited server calls start off the UI
        /// thread. A later tick can start a new check while an earlier one is still running.
        /// </summary>
        private void refreshTimer_Tick(object? sender, EventArgs e)
        {
            Task.Run(() => { CheckMyJohnDeereStatus(); });
        }

        /// <summary>
        /// Stopping the timer first keeps Tick from starting new checks after the view model is
        /// torn down.
        /// </summary>
        public override void Dispose()
        {
            refreshTimer.Stop();
            base.Dispose();
        }

        #region -- WPF View --
        public override Type WPFViewType()
        {
            return typeof(CompanyJohnDeereSettingsView);
        }


        /// <summary>
        /// Only SetApp writes this field, and it raises CompanyName by hand because the property
        /// has no setter.
        /// </summary>
        private string _companyName = "";
        public string CompanyName { get { return _companyName; } }


        /// <summary>
        /// Shown until the first check finishes and replaces it.
        /// </summary>
        private string _myJohnDeereStatus = "Checking for MyJohnDeere link...";
        public string MyJohnDeereStatus
        {
            get { return _myJohnDeereStatus; }
            set
            {
                // Skips the change notification when the text is the same. Without this, each
                // five-second check would re-raise the same message.
                if (_myJohnDeereStatus == value) return;
                _myJohnDeereStatus = value;
                RaisePropertyChanged("MyJohnDeereStatus");
            }
        }

        private bool _myJohnDeereTokenExists = false;
        public bool MyJohnDeereTokenExists
        {
            get { return _myJohnDeereTokenExists; }
            set
            {
                _myJohnDeereTokenExists = value;
                RaisePropertyChanged("MyJohnDeereTokenExists");
            }
        }
        /// <summary>
        /// CheckMyJohnDeereStatus only ever sets this to true in the valid-token branch. If the
        /// configuration fetch fails or finds no organizations, the earlier value stays.
        /// </summary>
        private bool _myJohnDeereConfigurationExists = false;
        public bool MyJohnDeereConfigurationExists
        {
            get { return _myJohnDeereConfigurationExists; }
            set
            {
                _myJohnDeereConfigurationExists = value;
                RaisePropertyChanged("MyJohnDeereConfigurationExists");
            }
        }


        /// <summary>
        /// Starts true and is cleared only when a check gets past CheckIfSetup. If CheckIfSetup
        /// returns false, the loading state stays.
        /// </summary>
        private bool _screenLoading = true;
        public bool ScreenLoading
        {
            get { return _screenLoading; }
            set
            {
                _screenLoading = value;
                RaisePropertyChanged("ScreenLoading");
            }
        }

        private Company? _company;

        #endregion

        #region -- this assigns objects --
        /// <summary>
        /// Builds a fresh JDConnection for the company's ID from the injected user and server
        /// connection, then runs the first check right away instead of waiting for the timer.
        /// </summary>
        public void SetApp(CropRecordsApp app, Company company)
        {
            App = app;
            _company = company;
            _companyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");

            HeaderText = "JD - " + company.CompanyName;

            JDConnection = new JDConnection(
              new JDConnectionInfo(company.CompanyID, _clientDeviceUser, _serverConnection)
            );

            Task.Run(() => { CheckMyJohnDeereStatus(); });
        }



        #endregion


        #region - john deere fuctions -
        /// <summary>
        /// Being async void, any exception thrown here is not awaited by the Task.Run caller. It
        /// leaves the state unchanged only when CheckIfSetup returns false.
        /// </summary>
        private async void CheckMyJohnDeereStatus()
        {

            if (!await JDConnection!.CheckIfSetup()) return;

            if (!JDConnection.ValidToken)
            {
                MyJohnDeereStatus = $"No John Deere Connection Found";
                MyJohnDeereTokenExists = false;
                MyJohnDeereConfigurationExists = false;
                ScreenLoading = false;
            }
            else
            {
                DateTime expiry = DateTime.Now;
                // A string that fails to parse does not throw, and the message below is still
                // built.
                _ = DateTime.TryParse(JDConnection.TokenExpiry, out expiry);

                // The expiry is shown in a form such as "Mar 4, 2025".
                MyJohnDeereStatus = $"John Deere Connection found - Expires {expiry.ToString("MMM d, yyyy")}";
                MyJohnDeereTokenExists = true;
                // need to check for configuration

                if (await JDConnection.GetConfiguration())
                {
                    // For example, a configuration with 2 organizations sets the flag, and one
                    // with 0 leaves it as it was.
                    if (JDConnection.Configuration!.Organizations.Count > 0)
                    {

                        MyJohnDeereConfigurationExists = true;
                    }
                }

                ScreenLoading = false;
            }

        }



        /// <summary>
        /// Each read returns a new command. Any exception from the login flow is caught here, shown
        /// as a message box and logged, so it never reaches the dispatcher.
        /// </summary>
        public System.Windows.Input.ICommand LoginToJDCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        await TryLoginToJDCommand();
                    }
                    catch (Exception ex)
                    {
                        System.Windows.MessageBox.Show($"An error occurred connecting to MyJohnDeere. Please try again later.", "MyJohnDeere Linking");
                        _logger?.LogError($"CropRecordsServer-Login Error:{ex.ToString()}");
                    }
                });
            }
        }
        /// <summary>
        /// With a token, a No to the first question stops everything. A No to the second question
        /// keeps the link and still opens the login page. A Yes calls ResetLinking first.
        /// </summary>
        private async Task TryLoginToJDCommand()
        {
            if (_myJohnDeereTokenExists)
            {
                if (System.Windows.MessageBox.Show($"Are you sure you want to refresh your MyJohnDeere connection?", "A valid connection already exists", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.No)
                {
                    return;
                }
            }
            bool isResetLinking = false;
            // check for reset linking if we already have a token
            if (_myJohnDeereTokenExists)
            {
                if (System.Windows.MessageBox.Show($"Reset your linking with MyJohnDeere? This is necessary if you are changing MyJohnDeere accounts.", "Reset MyJohnDeere Linking", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.No) == System.Windows.MessageBoxResult.Yes)
                {
                    isResetLinking = true;
                    await JDConnection!.ResetLinking();
                }
            }
            // The explanation appears for a first link or a reset, but not for a plain refresh of
            // an existing link.
            if (!_myJohnDeereTokenExists || isResetLinking)
            {
                System.Windows.MessageBox.Show($"Once you have signed in to MyJohnDeere it will take a moment to connect JALMEDOR to MyJohnDeere. The Configure button will be enabled once the connection is established.", "MyJohnDeere Linking");
            }

            string webUri = await JDConnection!.GetLoginURL();
            // An empty URL from GetLoginURL means nothing is opened. UseShellExecute lets the
            // operating system open the URL in the default browser.
            if (webUri != "")
            {
                System.Diagnostics.Process.Start(new ProcessStartInfo
                {
                    FileName = webUri,
                    UseShellExecute = true
                });
            }
        }

        /// <summary>
        /// Refreshes organizations, then farms for each one, then fields for each farm, one await
        /// at a time. If an organization's farm refresh returns false, its farms are skipped. The
        /// results only stay on the JDConnection objects and are not shown.
        /// </summary>
        public System.Windows.Input.ICommand TestGetOrganizationsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    if (!await JDConnection!.RefreshOrganizations())
                    {
                        return;
                    }

                    List<MJD_Organization> resultOrgs = JDConnection.Organizations;
                    foreach (MJD_Organization org in resultOrgs)
                    {
                        if (await org.RefreshFarms())
                        {
                            BindingList<MJD_Farm> farms = org.Farms;
                            foreach (MJD_Farm farm in farms)
                            {
                                await farm.RefreshFields();                            
                            }
                        }
                    }
                });
            }
        }

        public System.Windows.Input.ICommand BrowseMyJohnDeereCommand
        {
            get
            {
                // Like the setup command below, this passes the current TabbedView and the company
                // set by SetApp, so it relies on SetApp having run.
                return new DelegateCommand(() =>
                {
                    // navigate to Browse view
                    _myJohnDeereBrowserViewTabNavigator.DisplayMyJohnDeereBrowserView(TabbedView, _company!);

                });
            }
        }

        public System.Windows.Input.ICommand ConfigureJDSettingsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // navigate to MyJohnDeereSetupViewTabNavigator
                    _myJohnDeereSetupViewTabNavigator.DisplayMyJohnDeereSetupView(TabbedView, _company!);
                });
            }
        }
        #endregion
    }
}
