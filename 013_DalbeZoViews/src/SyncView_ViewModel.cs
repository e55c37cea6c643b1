/*
 * Runs the sync screen's work and exposes it as bindable state. SyncCommand checks, in order, that
 * the internet is reachable, that no EULA is pending, that company agreements allow it and that no
 * required update is waiting. It then starts a SyncController that writes into the shared
 * _syncStatus, and a one-second DispatcherTimer copies that status and the controller's message
 * queue into the string and flag properties and the SyncResults rows. SetApp must run first: it
 * assigns _dbInfo, which the SyncComplete setter reads when set to true, and it starts the update
 * check whose outcome gates SyncButtonEnabled2. Dispose stops both the timer and the controller.
 */
using DalbeZo.Helper;
using DalbeZo.Updates;
using DalbeZo.Views.AutoUpdate;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.VisualBasic;

namespace DalbeZo.Views
{
    /// <summary>
    /// Implements IPasswordEntry because SyncCommand passes this instance to
    /// SyncController.Configure, which lets the controller prompt through GetUserToEnterPassword.
    /// </summary>
    [SRDITransient]
    public class SyncView_ViewModel : ViewModelBase
                                        
        , IPasswordEntry
    {
        /// <summary>
        /// The controller writes into this object and RefreshSyncStatus reads it on every tick. The
        /// same instance is handed to every controller that SyncCommand creates.
        /// </summary>
        readonly SyncStatus _syncStatus = new SyncStatus();

        /// <summary>
        /// Built in the constructor but not started there. SyncCommand starts it once a sync
        /// begins, and nothing in this class stops it except Dispose, so it keeps ticking after the
        /// sync completes.
        /// </summary>
        DispatcherTimer timerRefreshStatusListBox;

        ClientDeviceUser _clientDeviceUser;
        readonly AdminSyncSettingsView_Tab_Navigator? _adminSyncSettingsViewTabNavigator;
        readonly CompanyAdminAgreementsService? _companyAdminAgreementsService;
        readonly IServiceProvider? _serviceProvider;

        public override Type WPFViewType()
        {
            return typeof(SyncView);
        }

        /// <summary>
        /// Like the other bound properties below, the setter raises PropertyChanged on every
        /// assignment, even when the value is unchanged. The timer therefore re-raises these four
        /// counters every second.
        /// </summary>
        public string ChangesUploaded
        {
            get => _changesUploaded;
            set
            {
                _changesUploaded = value;
                RaisePropertyChanged(nameof(ChangesUploaded));
            }
        }
        public string ChangesDownloaded
        {
            get => _changesDownloaded;
            set
            {
                _changesDownloaded = value; 
                RaisePropertyChanged(nameof(ChangesDownloaded));
            }
        }
        public string FilesUploaded
        {
            get => _filesUploaded;
            set
            {
                _filesUploaded = value; 
                RaisePropertyChanged(nameof(FilesUploaded));
            }
        }
        public string FilesDownloaded
        {
            get => _filesDownloaded;
            set
            {
                _filesDownloaded = value; 
                RaisePropertyChanged(nameof(FilesDownloaded));
            }
        }
        public string SyncTime
        {
            get => _syncTime;
            set
            {
                _syncTime = value;
                RaisePropertyChanged(nameof(SyncTime));
            }
        }
        /// <summary>
        /// Also raises SyncButtonEnabled2, because that read-only property is derived from this
        /// field and would otherwise show a stale value in the view.
        /// </summary>
        public bool SyncButtonEnabled
        {
            get => _syncButtonEnabled;
            set
            {
                _syncButtonEnabled = value;
                RaisePropertyChanged(nameof(SyncButtonEnabled));
                RaisePropertyChanged(nameof(SyncButtonEnabled2));
            }
        }

        //Used to disable the sync button while we check for updates as well as prevent users from syncing if there is a required update waiting
        public bool SyncButtonEnabled2  
        {
            // Example: with _syncButtonEnabled true, RequiredUpdate false and CheckingForUpdates
            // false, this gives true, and RequiredUpdate true turns it false. _checkingForUpdates
            // starts true, so this stays false until CheckForUpdates finishes without errors. On
            // the no-internet path the continuation returns before clearing it.
            get => _syncButtonEnabled && !RequiredUpdate && !CheckingForUpdates;
        }

        public bool SyncError
        {
            get => _syncError;
            set
            {
                _syncError = value;
                RaisePropertyChanged(nameof(SyncError));
            }
        }
        public string SyncErrorMessage
        {
            get => _syncErrorMessage;
            set
            {
                _syncErrorMessage = value;
                RaisePropertyChanged(nameof(SyncErrorMessage));
            }
        }
        public bool Synchronizing
        {
            get => _synchronizing;
            set
            {
                _synchronizing = value;
                RaisePropertyChanged(nameof(Synchronizing));
            }
        }
        public bool SyncComplete
        {
            get => _syncComplete;
            set
            {
                _syncComplete = value;
                RaisePropertyChanged(nameof(SyncComplete));
                
                // Notifies the event source only on a transition to true. Setting false never
                // touches _dbInfo because the && test stops at the first operand.
                if( _syncComplete && _dbInfo.CREventSource != null)
                {
                    _dbInfo.CREventSource.SyncState_Changed("Complete");
                }
            }
        }

        public bool CheckingForUpdates
        {
            get => _checkingForUpdates;
            set
            {
                _checkingForUpdates = value;
                RaisePropertyChanged(nameof(CheckingForUpdates));
                // Raised for the same reason as in SyncButtonEnabled: SyncButtonEnabled2 reads
                // this flag.
                RaisePropertyChanged(nameof(SyncButtonEnabled2));

            }
        }

        public bool UpdatesAvailable
        {
            get => _updatesAvailable;
            set
            {
                _updatesAvailable = value;
                RaisePropertyChanged(nameof(UpdatesAvailable));
            }
        }

        public bool NoInternet
        {
            get => _noInternet;
            set
            {
                _noInternet = value;
                RaisePropertyChanged(nameof(NoInternet));
            }
        }

        public bool RequiredUpdate
        {
            get => _requiredUpdate;
            set
            {
                _requiredUpdate = value;
                RaisePropertyChanged(nameof(RequiredUpdate));
                // RequiredUpdate also feeds SyncButtonEnabled2, so its change is raised as well.
                RaisePropertyChanged(nameof(SyncButtonEnabled2));
            }
        }

        public string UpdateVersion
        {
            get => _updateVersion;
            set
            {
                _updateVersion = value;
                RaisePropertyChanged(nameof(UpdateVersion));
            }
        }

        public bool ShowAdminSyncSettingsButton
        {
            get => _showAdminSyncSettingsButton;
            set
            {
                _showAdminSyncSettingsButton = value;
                RaisePropertyChanged(nameof(ShowAdminSyncSettingsButton));
            }
        }

        /// <summary>
        /// Rows are added only through AddToSyncResults. SyncCommand clears the list after the
        /// internet and null-user checks, so a "Cannot connect" row from the first check is
        /// appended to the previous run's rows.
        /// </summary>
        public BindingList<SyncView_Result_Row_ViewModel> SyncResults { get; set; } = [];

        private string _changesUploaded = "";
        private string _changesDownloaded = "";
        private string _filesUploaded = "";
        private string _filesDownloaded = "";
        private string _syncTime = "";
        private bool _syncButtonEnabled = true;
        private string _syncErrorMessage = "";
        /// <summary>
        /// Starts true so that the sync button stays disabled until the first update check has
        /// reported.
        /// </summary>
        private bool _checkingForUpdates = true;

        private string _updateVersion = "";

        private readonly IEulaStatusService _eulaStatusService;
        private bool _syncError;
        private bool _synchronizing;
        private bool _syncComplete;
        private bool _updatesAvailable;
        private bool _noInternet;
        private bool _requiredUpdate;

        /// <summary>
        /// Wires the timer but does not start it. _dbInfo is left unset here and is assigned later
        /// in SetApp.
        /// </summary>
        public SyncView_ViewModel(ILogger<SyncView_ViewModel> logger,
                                  IEulaStatusService eulaStatusService,
                                  CropRecordsApp app, 
                                  ClientDeviceUser clientDeviceUser,
                                  AdminSyncSettingsView_Tab_Navigator adminSyncSettingsViewTabNavigator,
                                  CompanyAdminAgreementsService companyAdminAgreementsService,
                                  IServiceProvider serviceProvider)
        {
            _logger = logger;
            _eulaStatusService = eulaStatusService; 
            timerRefreshStatusListBox = new DispatcherTimer();
            this.timerRefreshStatusListBox.Tick += new EventHandler(this.DispatcherTimer_Tick);
            // A one-second interval, so the counters and messages shown lag the controller by at
            // most about a second.
            this.timerRefreshStatusListBox.Interval = new TimeSpan(0, 0, 1);

            App = app;
            _clientDeviceUser = clientDeviceUser;
            _adminSyncSettingsViewTabNavigator = adminSyncSettingsViewTabNavigator;
            _companyAdminAgreementsService = companyAdminAgreementsService;
            _serviceProvider = serviceProvider;
        }

        private void DispatcherTimer_Tick(object? sender, EventArgs e)
        {
            this.RefreshSyncStatus();
        }

        /// <summary>
        /// Uses the Visual Basic InputBox, which returns an empty string when the user cancels.
        /// </summary>
        public  string GetUserToEnterPassword(string caption)
        {
            return Interaction.InputBox(caption);
        }

        /// <summary>
        /// Assigns _dbInfo before anything else so that a SyncComplete = true raised by an
        /// auto-started sync can reach the event source. The update check is started after the
        /// command and runs alongside it.
        /// </summary>
        public void SetApp(bool autoStartSync = false)
        {
            _dbInfo = _clientDeviceUser.UserDB.dbinfo;

            HeaderText = "Sync";

            if (autoStartSync)
            {
                SyncCommand.Execute(null);
            }

            CheckForUpdates();
        }

        /// <summary>
        /// Created lazily on first read by the ??= below and reused afterwards, unlike the other
        /// commands, which build a new DelegateCommand on every get.
        /// </summary>
        ICommand _syncCommand = null!;
        const string CannotConnectMessage = "Cannot connect to server!";

        public ICommand SyncCommand
        {
            get
            {
                return _syncCommand ??= new DelegateCommand(async () =>
                {
                    // Checked before any state is reset, so the error row lands on top of whatever
                    // results are already listed.
                    if (!Network.InternetAvailable())
                    {
                        CantSyncLogMessage(CannotConnectMessage);
                        return;
                    }

                    if (_clientDeviceUser == null) return;

                    SyncErrorMessage = "";
                    SyncResults.Clear();

                    //Check EULA status first (since now this needs a logged in user, we moved this to the sync screen - and require the user be logged in before they can access the sync screen)
                    if (!await CheckEulaStatusForUser())
                    {
                        return;
                    }
                    
                    //Check if there are any admin agreements that prevent us from logging in, OR just need to give a warning
                    bool hasAgreements = await CheckCompanyAgreementsForUser();
                    // False covers two cases: the agreements could not be fetched, or they set
                    // PreventLogin.
                    if (!hasAgreements)
                    {
                        return;
                    }

                    // The await on the ContinueWith task below rethrows anything thrown inside the
                    // continuation. Such an error is logged here and shown as a "Sync Error" row.
                    try
                    {
                        //Normally you should not have any code in the .ContinueWith() because that code will run on the TaskScheduler that was
                        //passed in, if there was one. In our case, it was the ScheduleFromCurrentSynchronizationContext. This means that this
                        //code will run on the UI thread. If you need the code to run on a different thread, then you can create a new Task
                        //and start it from the .ContinueWith(), but in our case, this could be all the code that is needed, so I left it in
                        //place.

                        UpdateController? syncUpdateController= null;
                        // These flags are captured by both lambdas. They are written on a
                        // thread-pool thread and read in the continuation, which runs only after
                        // that task has finished.
                        bool errorGettingSyncUpdates = false;
                        bool couldNotConnect = false;

                        // Any exception inside is swallowed, so the antecedent task always
                        // completes normally and the continuation decides only from the flags.
                        await Task.Run(async () =>
                        {
                            try
                            {                                
                                if (Network.InternetAvailable())
                                {
                                    syncUpdateController = new UpdateController();
                                    errorGettingSyncUpdates = syncUpdateController.GetUpdates(App, _clientDeviceUser);
                                }
                                else
                                {
                                    couldNotConnect = true;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }).ContinueWith((Task a) =>
                        {
                            // The continuation runs on the synchronization context captured when
                            // ContinueWith is called. That is the UI context where this command
                            // resumed after its awaits, so the bound properties can be set
                            // directly.
                            if (couldNotConnect)
                            {
                                CantSyncLogMessage(CannotConnectMessage);
                                return;
                            }

           
                            var cantSync = false; 

                            // GetUpdates' return value is stored as the error flag, and only when
                            // it is false are the controller's own flags consulted. Example:
                            // Errors false, UpdatesAvailable true and UpdatesRequired true block
                            // the sync, while UpdatesRequired false lets it proceed.
                            if(!errorGettingSyncUpdates)
                            {
                                #pragma warning disable CS8602 // Dereference of a possibly null reference.
                                if (!syncUpdateController.Errors && syncUpdateController.UpdatesAvailable && syncUpdateController.UpdatesRequired)
#pragma warning restore CS8602 // Dereference of a possibly null reference.
                                {
                                    AddToSyncResults(SyncView_Result_Row_Type.Error, "Could not sync, update required!");
                                    SyncError = true;
                                    SyncComplete = false;
                                    SyncTime = "";
                                    Synchronizing = false;
                                    SyncErrorMessage = "Could not sync, update required!";
                                    cantSync = true;
                                }
                            }

                            if( !cantSync   )
                            {
                                SyncComplete = false;
                                // Resets the completion latch so that RefreshSyncStatus reports
                                // the next completed status once.
                                _syncCompleteHistory = false;

                                // Disabled for the duration of the sync. RefreshSyncStatus
                                // re-enables it on a reported error or on the first tick that sees
                                // completion.
                                SyncButtonEnabled = false;

                                _logger.LogDebug("Starting Sync: username=" + _clientDeviceUser.UserTimeZone + ", userid=" + _clientDeviceUser.UserID);
                                // A new controller is resolved for each run and replaces the field
                                // read by RefreshSyncStatus and Dispose. The shared status object
                                // is supplied through Configure rather than through the
                                // constructor.
                                _syncController = _serviceProvider.GetRequiredService<SyncController>(); //v3.110-new kind of a workaround, but instead of passing in _syncStatus in the constructor will instead handle this through the Configure() method
                                _syncController.Configure(new CropRecordsPCL.Sync.ServerInfo(_clientDeviceUser.ServerName), 20, true, _syncStatus, this);

                                _syncController.Start();
                                
                                // Started after Start so that the first tick already has a
                                // controller to drain.
                                timerRefreshStatusListBox.Start();
                            }
                                 
                        }, TaskScheduler.FromCurrentSynchronizationContext());
                    }
                    catch ( Exception ex )
                    {
                        _logger.LogError(ex.ToString());
                        AddToSyncResults(SyncView_Result_Row_Type.Error, "\nSync Error");
                    }
                    
                });
            }
        }

        /// <summary>
        /// Works in two stages. The service result can open the EULA page on the UI thread, and
        /// then the locally stored status decides whether to block. A null result at either stage
        /// counts as nothing pending.
        /// </summary>
        private async Task<bool> CheckEulaStatusForUser()
        {
            //Check EULA status first (since now this needs a logged in user, we moved this to the sync screen - and require the user be logged in before they can access the sync screen)
            var eulaStatusResult = await _eulaStatusService.CheckEulaStatus();
            if (eulaStatusResult != null && eulaStatusResult.UserEulaStatus.IsEulaPending)
            {
                RunOnUIThread(() =>
                {
                    App.DisplayUserLoginEulaPage(eulaStatusResult, _eulaStatusService);
                });
            }

            //Because the code above is cached CheckEulaStatus() returns quickly but launches a background process that updates the cached version
            //So we'll check the cache EULA status here to make sure we know. If there is a pending EULA, just log the message, and notify the user
            //to contact their company admin - this prevents us from spamming the user with multiple dialogs asking them to sign EULAs on their own accord
            var eulaStatus = _eulaStatusService.GetLocalDbUserEulaStatus();
            // A pending EULA here both logs an error row and shows a message box, and the sync
            // does not start.
            if (eulaStatus != null && eulaStatus.IsEulaPending)
            {
                CantSyncLogMessage(@"Before you can sync the app, please accept the End User License Agreement (EULA).");
                ViewModelBaseHelper.ShowMessage(this, @"Before you can sync the app, please accept the End User License Agreement (EULA).", "Action Required");
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Both branches add one Warning row per agreement warning; only the return value differs.
        /// A null result is the only case that raises the error state.
        /// </summary>
        private async Task<bool> CheckCompanyAgreementsForUser()
        {
            //Check if there are any admin agreements that prevent us from logging in, OR just need to give a warning
            var agreementsResults      = await _companyAdminAgreementsService!.CheckForAdminAgreements();

            if (agreementsResults == null)
            {
                CantSyncLogMessage(@"Failed to retrieve company admin agreements status");
                return false;
            }
            
            if (agreementsResults.PreventLogin)
            {
                //Display an error message
                foreach (var a in agreementsResults.CompanyAgreementWarnings)
                {
                    AddToSyncResults(SyncView_Result_Row_Type.Warning, a.WarningMessage);
                }

                return false;
            }
            else
            {
                //Just record caution or warning in the log
                foreach (var a in agreementsResults.CompanyAgreementWarnings)
                {
                    AddToSyncResults(SyncView_Result_Row_Type.Warning, a.WarningMessage);
                }
            }
            
            return true;
        }
        
        //v3.92-this code updates the inital sync status class an then allows the timer to update the UI while the sync is occuring
        SyncController? _syncController;

        /// <summary>
        /// Latch for RefreshSyncStatus. Because the timer keeps ticking while the status stays
        /// complete, this keeps the success row, the duration and the button re-enable to once per
        /// sync.
        /// </summary>
        private bool _syncCompleteHistory;
        private readonly ILogger<SyncView_ViewModel> _logger;
        /// <summary>
        /// Assigned in SetApp; read only by the SyncComplete setter.
        /// </summary>
        private DBInfo _dbInfo;

        /// <summary>
        /// Puts the view into the error state and logs one Error row. It leaves SyncButtonEnabled
        /// untouched.
        /// </summary>
        private void CantSyncLogMessage(string message)
        {
            SyncError = true;
            SyncComplete = false;
            Synchronizing = false;
            SyncErrorMessage = message;
            // Reads the field just assigned through SyncErrorMessage, so the row text equals
            // message.
            AddToSyncResults(SyncView_Result_Row_Type.Error, _syncErrorMessage);
        }

        /// <summary>
        /// Called by the timer every second. It drains the controller's queue into Info rows,
        /// copies the four counters as strings, then picks one of three states in order: error,
        /// complete, or in progress.
        /// </summary>
        private void RefreshSyncStatus()
        {
            if (_syncController != null)
            {
                // Uses TryDequeue so that a message removed by another consumer between the Count
                // check and the dequeue is simply skipped.
                while (_syncController.ErrorMessages.Count > 0)
                {
                    string statusMessage = "";
                    if (_syncController.ErrorMessages.TryDequeue(out statusMessage))
                    {
                        AddToSyncResults(SyncView_Result_Row_Type.Info, statusMessage);
                    }
                }

            }

            if (_syncStatus != null)
            {
                ChangesDownloaded = _syncStatus.ChangesDownloaded.ToString();
                ChangesUploaded = _syncStatus.ChangesUploaded.ToString();
                FilesDownloaded = _syncStatus.FilesDownloaded.ToString();
                FilesUploaded = _syncStatus.FilesUploaded.ToString();

                // Checked before SyncComplete, so an error wins if both are set. The button is
                // re-enabled on every tick while the error persists.
                if (_syncStatus.SyncError)
                {
                    SyncError = true;
                    SyncComplete = false;
                    Synchronizing = false;
                    SyncErrorMessage = _syncStatus.SyncErrorMessage;
                    SyncButtonEnabled = true;
                }
                else if (_syncStatus.SyncComplete)
                {
                    SyncError = false;
                    SyncComplete = true;
                    Synchronizing = false;

                    var contact = _clientDeviceUser.Contact;
                    if (contact != null && contact.ExistsInDatabase)
                    {
                        var company = contact.Company;
                        if (company != null && company.ExistsInDatabase)
                        {
                            // Saves only when the cached company name differs, so repeated
                            // completed ticks do not write each second.
                            if (_clientDeviceUser.CompanyNameCached != company.CompanyName)
                            {
                                _clientDeviceUser.CompanyNameCached = company.CompanyName;
                                _clientDeviceUser.Save();
                            }
                        }
                    }                    

                    // Runs on the first completed tick only. Example: with start and end stamps
                    // 12.34 seconds apart, "0.0" formatting gives SyncTime "Completed in 12.3
                    // seconds" and the row "Sync Completed in 12.3 seconds".
                    if (!_syncCompleteHistory)
                    {
                        SyncButtonEnabled = true;

                        bool VREnabled = _clientDeviceUser.VREnabled();
                        if (App.NavigationState.VREnabled != VREnabled)
                        {
                            App.NavigationState.VREnabled = VREnabled;
                        }

                        TimeSpan ts = _syncStatus.SyncEndTimeStamp - _syncStatus.SyncStartTimeStamp;
                        SyncTime = "Completed in " + ts.TotalSeconds.ToString("0.0") + " seconds";
                        AddToSyncResults(SyncView_Result_Row_Type.Success, $"Sync " + SyncTime);
                    }

                    _syncCompleteHistory = true;
                }
                else
                {
                    // Still running or not started. Synchronizing follows the status object, and
                    // the latch is cleared so that a later completion is reported.
                    SyncError = false;
                    SyncComplete = false;
                    Synchronizing = _syncStatus.SyncInProgress;
                    _syncCompleteHistory = false;
                }
            }
        }

        /// <summary>
        /// Not awaited: the check runs on the thread pool and its continuation updates the
        /// properties on the UI context. The flags are shared through closures as in SyncCommand.
        /// </summary>
        private void CheckForUpdates()
        {
            UpdatesAvailable = false;
			UpdateController? updatecontroller = null;
			bool errorsGettingUpdates = false;
            bool noInternetFound = false;
            
            Task.Run(() =>
            {
                try
                {
                    if (Network.InternetAvailable())
                    {
                        updatecontroller = new UpdateController();                  
                        errorsGettingUpdates = updatecontroller.GetUpdates(App, _clientDeviceUser);
                    }
                    else
                    {
                        noInternetFound = true;
                    }
                }
                catch (Exception)
                {
                }
            }).ContinueWith(t =>
            {
				//Normally you should not have any code in the .ContinueWith() because that code will run on the TaskScheduler that was
				//passed in, if there was one. In our case, it was the ScheduleFromCurrentSynchronizationContext. This means that this
				//code will run on the UI thread. If you need the code to run on a different thread, then you can create a new Task
				//and start it from the .ContinueWith(), but in our case, this could be all the code that is needed, so I left it in
				//place.

                if (noInternetFound)
                {
                    NoInternet = noInternetFound;

                    return;
                }

                // CheckingForUpdates is cleared only here, so an error from GetUpdates or from the
                // controller leaves the sync button disabled.
                if (!errorsGettingUpdates && !updatecontroller.Errors )
                {
                    CheckingForUpdates = false;

                    if (updatecontroller.UpdatesAvailable)
                    {
						UpdatesAvailable = true;

                        // Shows only the file-name part of the setup download path; for example, a
                        // path ending in "\setup.exe" shows "setup.exe".
                        UpdateVersion = Path.GetFileName(updatecontroller.SetupFileDownloadPath);

						RequiredUpdate = updatecontroller.UpdatesRequired;
					}
                }
              
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Opens the update window modally, so this command's lambda waits until that window
        /// closes.
        /// </summary>
        public ICommand InstallUpdatesNowCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var installUpdates = new AutoUpdates_View();
                    installUpdates.SetApp(App, _clientDeviceUser);
                    installUpdates.ShowDialog();
                });
            }
        }

        public ICommand AdminSyncSettingsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Relies on TabbedView and the injected navigator being set; both are forced
                    // non-null here.
                    _adminSyncSettingsViewTabNavigator!.ShowSync_Screen(TabbedView!);
                });
            }
        }

        //Display or hide the button to show the Advanced Sync Settings by clicking the Changes button 8 times
        private int _numberOfTimesChangesButtonHasBeenPressed;
        private bool _showAdminSyncSettingsButton;

        public ICommand ChangesButtonPressedCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // The counter never resets, and the button is never hidden again. Example:
                    // presses 1 to 7 leave it hidden, press 8 shows it, and later presses only set
                    // it to true again.
                    _numberOfTimesChangesButtonHasBeenPressed++;
                    if (_numberOfTimesChangesButtonHasBeenPressed >= 8)
                    {
                        ShowAdminSyncSettingsButton = true;
                    }

                });
            }
        }

        /// <summary>
        /// Stops the timer first so that no tick reads the controller while it is being stopped,
        /// then stops the latest controller, if any.
        /// </summary>
        public override void Dispose()
        {
            timerRefreshStatusListBox?.Stop();
            _syncController?.Stop();

            base.Dispose();
        }

        private void AddToSyncResults(SyncView_Result_Row_Type rowType, string description)
        {
            // Each row is a fresh instance resolved from the service provider, so row view models
            // can take their own dependencies.
            var newResultRow = _serviceProvider!.GetRequiredService<SyncView_Result_Row_ViewModel>();
            newResultRow.Description = description;
            newResultRow.StatusType = RowTypeToStatusType(rowType);
            SyncResults.Add(newResultRow);
        }

        private string RowTypeToStatusType(SyncView_Result_Row_Type rowType)
        {
            switch (rowType)
            {
                case SyncView_Result_Row_Type.Info:
                    return "Info";

                case SyncView_Result_Row_Type.Warning:
                    return "Warning";

                case SyncView_Result_Row_Type.Error:
                    return "Error";

                case SyncView_Result_Row_Type.Success:
                    return "Success";
            }

            // Reached only for values without a case above, which are shown as "Info".
            return "Info";
        }
    }
}
