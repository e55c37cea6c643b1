/*
 * Shows whether a company has a working Climate FieldView connection and lets the user sign in or
 * open setup. SetApp must be called first: it resolves a connection from the service provider,
 * binds it to the company and user, and starts a background status check. A five-second dispatcher
 * timer repeats that check until Dispose stops it. CheckClimateFieldViewStatus runs through setup,
 * token validity, token expiry and configuration in turn, setting the status text, the two
 * existence flags and ScreenLoading. The login command confirms any refresh or reset, asks the
 * connection for a sign-in URL and opens it with the shell, while the configure command passes the
 * company to the tab navigator.
 */
using DalbeZo.Views.CFV.ClimateFieldViewSetup;
using DalbeZo.Views.MainWPF.TabbedView;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ClimateFieldView;
using CropRecordsWPF;

namespace DalbeZo.Views.CFV.CompanyClimateFieldViewSettings;

/// <summary>
/// Interaction logic for CompanyClimateFieldViewSettingsView.xaml
/// </summary>
public partial class CompanyClimateFieldViewSettingsView : System.Windows.Controls.UserControl {
    public CompanyClimateFieldViewSettingsView() {
        InitializeComponent();
    }
}

[SRDITransient]
public class CompanyClimateFieldViewSettingsView_ViewModel : ViewModelBase {
    private ClientDeviceUser _clientDeviceUser;
    private readonly IServiceProvider _serviceProvider;
    private readonly ILogger<CompanyClimateFieldViewSettingsView_ViewModel>? _logger;
    private readonly ClimateFieldViewSetupView_TabNavigator _climateFieldViewSetupViewTabNavigator;
    private readonly System.Windows.Threading.DispatcherTimer refreshTimer;
    public ClimateFieldViewConnection ClimateFieldViewConnection { get; set; }

    private string _companyName = "";
    private Company _company;
    /// <summary>
    /// Returns the view type paired with this view model.
    /// </summary>
    public override Type WPFViewType() {
        return typeof(CompanyClimateFieldViewSettingsView);
    }
    public string CompanyName
    {
        get
        {
            return _companyName;
        }
    }

    /// <summary>
    /// Holds the initial text until the first status check replaces it; the setter skips
    /// notification when the text is unchanged, so repeated polling with the same result raises no
    /// events.
    /// </summary>
    private string climateFieldViewStatus = "Checking for FieldView link...";
    public string ClimateFieldViewStatus
    {
        get
        {
            return climateFieldViewStatus;
        }
        set
        {
            if (climateFieldViewStatus == value)
            {
                return;
            }
            climateFieldViewStatus = value;
            RaisePropertyChanged("ClimateFieldViewStatus");
        }
    }

    private bool _climateFieldViewTokenExists = false;
    public bool ClimateFieldViewTokenExists
    {
        get
        {
            return _climateFieldViewTokenExists;
        }
        set
        {
            _climateFieldViewTokenExists = value;
            RaisePropertyChanged("ClimateFieldViewTokenExists");
        }
    }

    private bool _climateFieldViewConfigurationExists = false;
    public bool ClimateFieldViewConfigurationExists
    {
        get
        {
            return _climateFieldViewConfigurationExists;
        }
        set
        {
            _climateFieldViewConfigurationExists = value;
            RaisePropertyChanged("ClimateFieldViewConfigurationExists");
        }
    }

    /// <summary>
    /// Starts true, and every return path of CheckClimateFieldViewStatus sets it false.
    /// </summary>
    private bool _screenLoading = true;
    public bool ScreenLoading {
            get {
                return _screenLoading;
            }
            set {
                _screenLoading = value;
                RaisePropertyChanged("ScreenLoading");
            }
        }

    public CompanyClimateFieldViewSettingsView_ViewModel(ClientDeviceUser clientDeviceUser, ILogger<CompanyClimateFieldViewSettingsView_ViewModel> logger, ClimateFieldViewSetupView_TabNavigator climateFieldViewSetupViewTabNavigator, IServiceProvider serviceProvider) {
        _serviceProvider = serviceProvider;
        _clientDeviceUser = clientDeviceUser;
        _logger = logger;
        _climateFieldViewSetupViewTabNavigator = climateFieldViewSetupViewTabNavigator;

        // Polls every 5 seconds so the screen notices when a sign-in finished in the browser,
        // until Dispose stops the timer.
        refreshTimer = new System.Windows.Threading.DispatcherTimer();
        refreshTimer.Interval = TimeSpan.FromSeconds(5);
        refreshTimer.Tick += refreshTimer_Tick;
        refreshTimer.Start();
    }

    /// <summary>
    /// Runs the check on a thread-pool thread so the tick handler returns at once; because the
    /// check is async void, later ticks do not wait for an earlier check to finish.
    /// </summary>
    private void refreshTimer_Tick(object? sender, EventArgs e) {
        Task.Run(() => {
            CheckClimateFieldViewStatus();
        });
    }

    /// <summary>
    /// Stops the polling timer before base disposal; a started DispatcherTimer stays referenced by
    /// its dispatcher and keeps ticking until stopped.
    /// </summary>
    public override void Dispose() {
        refreshTimer.Stop();
        base.Dispose();
    }


    /// <summary>
    /// HeaderText joins a fixed prefix with the company name, so a company named North gives
    /// "Climate FieldView - North".
    /// </summary>
    public void SetApp(CropRecordsApp app, Company company) {
        App = app;
        _company = company;
        _companyName = company.CompanyName;
        RaisePropertyChanged("CompanyName");

        HeaderText = "Climate FieldView - " + company.CompanyName;

        // The resolved connection receives the company ID and device user before any check runs,
        // and it is the only assignment of the connection that every status check reads.
        ClimateFieldViewConnection = _serviceProvider.GetRequiredService<ClimateFieldViewConnection>();
        ClimateFieldViewConnection.SetConnectionInfo(new ClimateFieldViewConnectionInfo(company.CompanyID, _clientDeviceUser));

        Task.Run(() => {
            CheckClimateFieldViewStatus();
        });
    }

    /// <summary>
    /// async void: exceptions thrown here are not seen by the caller. When setup is missing it
    /// returns early and clears ScreenLoading.
    /// </summary>
    private async void CheckClimateFieldViewStatus() {

        // When no setup exists, the status text and both flags keep whatever values they already
        // had.
        bool hasSetup = await ClimateFieldViewConnection.CheckIfSetup();
        if (!hasSetup) {
            ScreenLoading = false;
            return;
        }

        if (!ClimateFieldViewConnection.ValidToken)
        {
            ClimateFieldViewStatus = "No Climate FieldView Connection Found";
            ClimateFieldViewTokenExists = false;
            ClimateFieldViewConfigurationExists = false;
            ScreenLoading = false;
            return;
        }

        DateTime expiryTimespan;
        // A failed parse leaves expiryTimespan at DateTime.MinValue; adding 30 days still falls
        // long before tomorrow, so an unparsable TokenExpiry is reported as expired.
        DateTime.TryParse(ClimateFieldViewConnection.TokenExpiry, out expiryTimespan);
        // The displayed expiry is the parsed value plus 30 days, and it counts as expired once
        // that is within one day of UtcNow; a TokenExpiry of day D gives D+30, which is treated as
        // expired from D+29 onward.
        expiryTimespan = expiryTimespan.AddDays(30);
        if (expiryTimespan <= DateTime.UtcNow.AddDays(1))
        {
            ClimateFieldViewStatus = "Your Climate FieldView connection has expired. Please re-connect.";
            ClimateFieldViewTokenExists = false;
            ClimateFieldViewConfigurationExists = false;
            ScreenLoading = false;
            return;
        }

        ClimateFieldViewStatus = "Climate FieldView Connection found - Expires " + expiryTimespan.ToString("MMM d, yyyy");
        ClimateFieldViewTokenExists = true;

        // A failed configuration fetch leaves ClimateFieldViewConfigurationExists at its previous
        // value while the token flag is already true.
        if (!await ClimateFieldViewConnection.GetConfiguration()) {
            ScreenLoading = false;
            return;
        }
        //check if this company is linked
        var hasLinkedFields = false;
        // The flag is set when any farm either has no fields or has a field whose CFVFieldID
        // parses as a GUID; a farm whose fields all carry non-GUID IDs does not count, but an
        // empty farm does. The flag only ever becomes true here and returns to false only through
        // the token branches above.
        foreach (var org in ClimateFieldViewConnection.Configuration.Organizations) {
            foreach (var farm in org.Farms) {
                foreach (var fld in farm.Fields) {
                    var cropRecordsFieldID = Guid.Empty;
                    if (Guid.TryParse(fld.CFVFieldID, out cropRecordsFieldID)) {
                        hasLinkedFields = true;
                        break;
                    }
                }
                // The non-short-circuit | gives the same result as || here, since both operands
                // are plain bool reads.
                if ((farm.Fields.Count == 0) | (hasLinkedFields == true)) {
                    ClimateFieldViewConfigurationExists = true;
                    break;
                }
            }
        }
        ScreenLoading = false;

    }

    /// <summary>
    /// Each read of the property builds a new command; exceptions from the login flow are caught
    /// here, shown in a message box and logged, so they do not escape the async lambda.
    /// </summary>
    public ICommand LoginToCFVCommand {
        get {
            return new DelegateCommand(async () => {
                try {
                    await TryLoginToCFVCommand();
                } catch (Exception ex) {
                    MessageBox.Show("An error occurred connecting to FieldView. Please try again later.", "FieldView Linking");
                    _logger?.LogError("CropRecordsServer-Login Error:" + ex.ToString());
                }
            });
        }
    }

    /// <summary>
    /// With a valid token the user confirms twice: first whether to refresh at all, then whether to
    /// reset linking, which defaults to No. A reset awaits ResetLinking before a sign-in URL is
    /// requested.
    /// </summary>
    async Task TryLoginToCFVCommand()
    {
        if (_climateFieldViewTokenExists == true)
        {
            var confirmResult = MessageBox.Show("Are you sure you want to refresh your Climate FieldView connection?", "A valid connection already exists", System.Windows.MessageBoxButton.YesNo);
            if (confirmResult == MessageBoxResult.No)
            {
                return;
            }
        }

        bool isResetLinking = false;
        if (_climateFieldViewTokenExists == true)
        {
            var confirmResult = MessageBox.Show("Reset your linking with FieldView? This is necessary if you are changing FieldView accounts.", "Reset FieldView Linking", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            
            if (confirmResult == MessageBoxResult.Yes)
            {
                isResetLinking = true;
                await ClimateFieldViewConnection.ResetLinking();
            }
        }

        // The wait notice appears for first-time sign-ins and for resets, not for a plain refresh.
        if ((_climateFieldViewTokenExists == false) | isResetLinking)
        {
            MessageBox.Show("Once you have signed in to FieldView it will take a moment to connect CropRecords to FieldView. The Configure button will be enabled once the connection is established.", "FieldView Linking");
        }

        var googleUrl = await ClimateFieldViewConnection.GetLoginURL();

        // An empty URL ends the flow without a message; otherwise UseShellExecute lets the
        // operating system open the URL with its default handler.
        if (googleUrl == "")
        {
            return;
        }
        System.Diagnostics.Process.Start(new ProcessStartInfo
        {
            FileName = googleUrl,
            UseShellExecute = true
        });
    }

    public ICommand BrowseClimateFieldViewCommand {
        get {
            return new DelegateCommand(() => {
            });
        }
    }

    
    /// <summary>
    /// Passes the TabbedView this view model belongs to and the company stored by SetApp to the
    /// navigator's DisplayClimateFieldViewSetupView.
    /// </summary>
    public ICommand ConfigureCFVSettingsCommand {
        get {
            return new DelegateCommand(() => {
                _climateFieldViewSetupViewTabNavigator.DisplayClimateFieldViewSetupView(TabbedView, _company);
            });
        }
    }
}
