/*
 * Shows one user's file-sync status screen in WPF and lets the user control the sync service from
 * it. SetApp must run first: it stores the user, prepares the sync client, starts two background
 * loops and loads the local sync settings. One loop checks the installed Windows service and the
 * other polls the sync service over IPC; both push their results onto the UI thread through
 * bindable properties and stop once Dispose cancels their shared token. The commands start or stop
 * either the installed service or an injected in-process wrapper, send auto-sync and sync requests
 * over the IPC client, and open related file-sync tabs. Update events for the loaded sync setting
 * trigger a reload of the configured flag.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Helper;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Helper;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.User_FileSync_View
{
    /// <summary>
    /// Every bound property below follows one pattern: the setter stores the value and raises
    /// PropertyChanged under a hard-coded name, without comparing old and new values. The polling
    /// loops therefore re-notify bindings about once a second even when nothing changed. A renamed
    /// property needs its string changed too, or its bindings stop updating.
    /// </summary>
    [SRDITransient]
    public class User_FileSync_Status_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Each navigator opens one related file-sync tab inside TabbedView and is used by exactly
        /// one command further down.
        /// </summary>
        readonly UserFileSyncEditConfigurationView_TabNavigator _userFileSyncEditConfigurationViewTabNavigator;
        readonly User_FileSync_SpeedTest_View_TabNavigator _userFileSyncSpeedTestViewTabNavigator;
        readonly User_FileSync_TroubleShooting_View_TabNavigator _userFileSyncTroubleShootingViewTabNavigator;
        readonly UserFileSyncFileBrowserView_TabNavigator _userFileSyncFileBrowserViewTabNavigator;
        readonly UserFileSyncSetup_Tab_Navigator _userFileSyncSetupTabNavigator;
        readonly UserFileSyncConfigureServerView_TabNavigator _userFileSyncConfigureServerViewTabNavigator;
        /// <summary>
        /// Assigned only in SetApp. The polling loops, GetFileSyncConfigStatus and nearly every
        /// command dereference it, so SetApp has to run before any of them.
        /// </summary>
        ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Cached sync settings for this user's FileSyncDB. Its FileSyncSettingID decides which
        /// incoming setting events On_FileSyncSetting_Event reacts to.
        /// </summary>
        private FileSyncSetting_Desktop _filesyncSettingDesktop;
        private CRFileSyncClient _fileSyncClient;
        /// <summary>
        /// Optional in-process service. Whether it is present decides _useActualService, which
        /// routes the start and stop commands and changes how the buttons are enabled.
        /// </summary>
        private FileSyncServiceWrapper _fileSyncServiceWrapper;
        private readonly IServiceProvider _serviceProvider;
        /// <summary>
        /// Collects the ErrorMessages of every status poll, appended in the order they arrive.
        /// </summary>
        public BindingList<string> SyncProgressErrors { get; set; } = new BindingList<string>();
        /// <summary>
        /// One source shared by both polling loops. Dispose cancels it, and each loop then exits
        /// after its current iteration.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        private CancellationToken _cancellationToken;
        bool _serviceStartEnabled;
        bool _serviceStopEnabled;
        private bool _showSyncDetails;
        private bool _enableAutoFileSyncEnabled;
        private bool _disableAutoFileSyncEnabled;
        private bool _fileSyncIsConfigured;
        private bool _showLocalChangesDiagnosticsButton;
        private bool _showTestRestartServiceButton;
        /// <summary>
        /// IPC connection to the sync service. It is used for status polling and for every sync,
        /// auto-sync, diagnostics, snapshot and restart command.
        /// </summary>
        private readonly IFileSyncService_IPCClient _fileSyncServiceIpcClient;

        /// <summary>
        /// Tells the view framework which WPF view pairs with this view model.
        /// </summary>
        public override Type WPFViewType()
        {
            return typeof(User_FileSync_Status_View);
        }
        /// <summary>
        /// Name used for every lookup, status query, start and stop of the installed Windows
        /// service.
        /// </summary>
        string JalmeDorWindowsServiceName = "JALMEDOR Service";
        /// <summary>
        /// True means the start and stop commands go to the installed Windows service. False means
        /// they go to _fileSyncServiceWrapper. The constructor recomputes it.
        /// </summary>
        private bool _useActualService = true;

        public User_FileSync_Status_View_ViewModel(
            UserFileSyncFileBrowserView_TabNavigator userFileSyncFileBrowserViewTabNavigator,
            UserFileSyncSetup_Tab_Navigator userFileSyncSetupTabNavigator,
            UserFileSyncConfigureServerView_TabNavigator userFileSyncConfigureServerViewTabNavigator,
            CRFileSyncClient fileSyncClient,
            IFileSyncService_IPCClient fileSyncServiceIpcIpcClient, UserFileSyncEditConfigurationView_TabNavigator userFileSyncEditConfigurationViewTabNavigator,
            User_FileSync_SpeedTest_View_TabNavigator userFileSyncSpeedTestViewTabNavigator,
            User_FileSync_TroubleShooting_View_TabNavigator userFileSyncTroubleShootingViewTabNavigator,
            IServiceProvider serviceProvider,
            FileSyncServiceWrapper? fileSyncServiceWrapper = null)
        {
            this._serviceProvider = serviceProvider;


            _userFileSyncEditConfigurationViewTabNavigator = userFileSyncEditConfigurationViewTabNavigator;
            _userFileSyncSpeedTestViewTabNavigator = userFileSyncSpeedTestViewTabNavigator;
            _userFileSyncTroubleShootingViewTabNavigator = userFileSyncTroubleShootingViewTabNavigator;

            _userFileSyncFileBrowserViewTabNavigator = userFileSyncFileBrowserViewTabNavigator;
            _userFileSyncSetupTabNavigator = userFileSyncSetupTabNavigator;
            _userFileSyncConfigureServerViewTabNavigator = userFileSyncConfigureServerViewTabNavigator;
            _fileSyncClient = fileSyncClient;
            _fileSyncServiceIpcClient = fileSyncServiceIpcIpcClient;
            _fileSyncServiceWrapper = fileSyncServiceWrapper;
            // Example: when the container omits the wrapper, it is null, this becomes true and the
            // installed service is controlled. When a wrapper is passed, this becomes false and
            // the in-process service is used.
            _useActualService = _fileSyncServiceWrapper is null;

            // The help text is built once as four paragraphs, each pair separated by two NewLines
            // so a blank line shows between them. ServiceHelp exposes it read-only.
            _serviceHelp = $@"The Windows FileSync Service is a windows service.  If the service cannot be started and stopped from this window it is because the CropRecords program doesn't have sufficient access permissions.  There are two options to start and stop the service.";
            _serviceHelp += Environment.NewLine;
            _serviceHelp += Environment.NewLine;
            _serviceHelp += $@"1.Restart CropRecords with Administrator Permissions.  To do this right - click on the CropRecords icon and select ""Run as administrator""";
            _serviceHelp += Environment.NewLine;
            _serviceHelp += Environment.NewLine;
            _serviceHelp += $@"2.Open windows services and stop and start the service from there.";
            _serviceHelp += Environment.NewLine;
            _serviceHelp += Environment.NewLine;
            _serviceHelp += $@"User's should not normally have to control this service, it should be always running in the background.";

            // CancellationToken is a struct tied to its source, so this copy sees the cancellation
            // that Dispose later requests on _cancellationTokenSource.
            _cancellationToken = _cancellationTokenSource.Token;
        }

        string _companyName = "";
        /// <summary>
        /// No shown code assigns _companyName, so this stays the empty string.
        /// </summary>
        public string CompanyName
        {
            get { return _companyName; }
        }

        /// <summary>
        /// Filled by CheckServiceStatus with "Not Installed" or one of seven words matching
        /// ServiceControllerStatus.
        /// </summary>
        string _serviceStatus = "";
        public string ServiceStatus
        {
            get
            {
                return _serviceStatus;
            }
            set
            {
                _serviceStatus = value;
                RaisePropertyChanged("ServiceStatus");
            }
        }
        string _serviceHelp = "";

        /// <summary>
        /// Read-only, because the text is fixed when the constructor runs.
        /// </summary>
        public string ServiceHelp
        {
            get { return _serviceHelp; }
        }


        /// <summary>
        /// Rewritten by CheckServiceStatus on every service poll, so a value set anywhere else is
        /// replaced within about a second.
        /// </summary>
        public bool ServiceStartEnabled
        {
            get
            {
                return _serviceStartEnabled;
            }
            set
            {
                _serviceStartEnabled = value;
                RaisePropertyChanged("ServiceStartEnabled");
            }
        }

        public bool ServiceStopEnabled
        {
            get
            {
                return _serviceStopEnabled;
            }
            set
            {
                _serviceStopEnabled = value;
                RaisePropertyChanged("ServiceStopEnabled");
            }
        }

        /// <summary>
        /// Reads "Auto File Sync Enabled" or "Auto File Sync Disabled" while statuses arrive, and
        /// "Auto File Sync" when the poll returns none.
        /// </summary>
        string _autoFileSyncStatus = "";
        public string AutoFileSyncStatus
        {
            get
            {
                return _autoFileSyncStatus;
            }
            set
            {
                _autoFileSyncStatus = value;
                RaisePropertyChanged("AutoFileSyncStatus");
            }
        }
        /// <summary>
        /// Takes the first status's FileSyncStageString, or "Errors" when the poll returns no
        /// statuses.
        /// </summary>
        string _fileSyncStatus = "";
        public string FileSyncStatus
        {
            get
            {
                return _fileSyncStatus;
            }
            set
            {
                _fileSyncStatus = value;
                RaisePropertyChanged("FileSyncStatus");
            }
        }

        /// <summary>
        /// Copied from SyncTimeString of the first status, and blanked when there are none.
        /// </summary>
        string _syncTime = "";
        public string SyncTime
        {
            get
            {
                return _syncTime;
            }
            set
            {
                _syncTime = value;
                RaisePropertyChanged("SyncTime");
            }
        }

        /// <summary>
        /// DirectoryName of the first status. CurrentDirectory below shows that status's
        /// LastFileCrawled.
        /// </summary>
        string _directory = "";
        public string Directory
        {
            get
            {
                return _directory;
            }
            set
            {
                _directory = value;
                RaisePropertyChanged("Directory");
            }
        }
        string _currentDirectory = "";
        public string CurrentDirectory
        {
            get
            {
                return _currentDirectory;
            }
            set
            {
                _currentDirectory = value;
                RaisePropertyChanged("CurrentDirectory");
            }
        }
        /// <summary>
        /// The counter properties hold text already formatted from GetCounterValue. They start as
        /// "" and some are reset to "0" when a poll returns no statuses.
        /// </summary>
        string _filesIndexed = "";
        public string FilesIndexed
        {
            get
            {
                return _filesIndexed;
            }
            set
            {
                _filesIndexed = value;
                RaisePropertyChanged("FilesIndexed");
            }
        }
        string _filesCached = "";
        public string FilesCached
        {
            get
            {
                return _filesCached;
            }
            set
            {
                _filesCached = value;
                RaisePropertyChanged("FilesCached");
            }
        }
        /// <summary>
        /// Reads like "7 (size)" once TotalBytesUploaded is above zero, and just "7" otherwise. The
        /// size text comes from BytesToFileSizeString.
        /// </summary>
        string _filesUploaded = "";
        public string FilesUploaded
        {
            get
            {
                return _filesUploaded;
            }
            set
            {
                _filesUploaded = value;
                RaisePropertyChanged("FilesUploaded");
            }
        }
        string _uploadErrors = "";
        public string UploadErrors
        {
            get
            {
                return _uploadErrors;
            }
            set
            {
                _uploadErrors = value;
                RaisePropertyChanged("UploadErrors");
            }
        }
        string _alreadyOnServer = "";
        public string AlreadyOnServer
        {
            get
            {
                return _alreadyOnServer;
            }
            set
            {
                _alreadyOnServer = value;
                RaisePropertyChanged("AlreadyOnServer");
            }
        }
        string _filesDownloaded = "";

        public string FilesDownloaded
        {
            get
            {
                return _filesDownloaded;
            }
            set
            {
                _filesDownloaded = value;
                RaisePropertyChanged("FilesDownloaded");
            }
        }



        string _downloadErrors = "";

        public string DownloadErrors
        {
            get
            {
                return _downloadErrors;
            }
            set
            {
                _downloadErrors = value;
                RaisePropertyChanged("DownloadErrors");
            }
        }

        /// <summary>
        /// Not among the fields reset on an empty poll, so it keeps its last value. The same holds
        /// for the change, file and directory counters and FilesCopiedFromCache.
        /// </summary>
        string _numberUnavailable = "";

        public string NumberUnavailable
        {
            get { return _numberUnavailable; }
            set
            {
                _numberUnavailable = value;
                RaisePropertyChanged("NumberUnavailable");
            }
        }
        /// <summary>
        /// Holds the long date and time of the last completed full sync, or a not-yet-completed
        /// message.
        /// </summary>
        string _lastFileSyncStatus = "";

        public string LastFileSyncStatus
        {
            get { return _lastFileSyncStatus; }
            set
            {
                _lastFileSyncStatus = value;
                RaisePropertyChanged("LastFileSyncStatus");
            }
        }
        string _numberOfChangesDownloaded = "";
        public string NumberOfChangesDownloaded
        {
            get { return _numberOfChangesDownloaded; }
            set
            {
                _numberOfChangesDownloaded = value;
                RaisePropertyChanged("NumberOfChangesDownloaded");
            }
        }
        string _numberOfChangesProcessed = "";
        public string NumberOfChangesProcessed
        {
            get { return _numberOfChangesProcessed; }
            set
            {
                _numberOfChangesProcessed = value;
                RaisePropertyChanged("NumberOfChangesProcessed");
            }
        }
        /// <summary>
        /// Filled from the NumberOfServerFilesChanged counter. The property name and the counter
        /// key differ.
        /// </summary>
        string _numberOfFilesThatNeedUpdated = "";
        public string NumberOfFilesThatNeedUpdated
        {
            get { return _numberOfFilesThatNeedUpdated; }
            set
            {
                _numberOfFilesThatNeedUpdated = value;
                RaisePropertyChanged("NumberOfFilesThatNeedUpdated");
            }
        }
        string _numberOfFilesWithCaseChanges = "";
        public string NumberOfFilesWithCaseChanges
        {
            get { return _numberOfFilesWithCaseChanges; }
            set
            {
                _numberOfFilesWithCaseChanges = value;
                RaisePropertyChanged("NumberOfFilesWithCaseChanges");
            }
        }
        string _numberOfFilesConflicted = "";
        public string NumberOfFilesConflicted
        {
            get { return _numberOfFilesConflicted; }
            set
            {
                _numberOfFilesConflicted = value;
                RaisePropertyChanged("NumberOfFilesConflicted");
            }
        }
        string _numberOfNewFiles = "";
        public string NumberOfNewFiles
        {
            get { return _numberOfNewFiles; }
            set
            {
                _numberOfNewFiles = value;
                RaisePropertyChanged("NumberOfNewFiles");
            }
        }
        /// <summary>
        /// Filled from the NumberOfServerFilesDeleted counter.
        /// </summary>
        string _numberOfFilesDeleted = "";
        public string NumberOfFilesDeleted
        {
            get { return _numberOfFilesDeleted; }
            set
            {
                _numberOfFilesDeleted = value;
                RaisePropertyChanged("NumberOfFilesDeleted");
            }
        }
        string _numberOfDirectoriesIncluded = "";
        public string NumberOfDirectoriesIncluded
        {
            get { return _numberOfDirectoriesIncluded; }
            set
            {
                _numberOfDirectoriesIncluded = value;
                RaisePropertyChanged("NumberOfDirectoriesIncluded");
            }
        }
        string _numberOfDirectoriesExcluded = "";
        public string NumberOfDirectoriesExcluded
        {
            get { return _numberOfDirectoriesExcluded; }
            set
            {
                _numberOfDirectoriesExcluded = value;
                RaisePropertyChanged("NumberOfDirectoriesExcluded");
            }
        }
        string _numberOfDirectoriesUpdated = "";
        public string NumberOfDirectoriesUpdated
        {
            get { return _numberOfDirectoriesUpdated; }
            set
            {
                _numberOfDirectoriesUpdated = value;
                RaisePropertyChanged("NumberOfDirectoriesUpdated");
            }
        }

        /// <summary>
        /// Flipped by ToggleShowSyncDetailsCommand. Nothing else in this class sets it.
        /// </summary>
        public bool ShowSyncDetails
        {
            get { return _showSyncDetails; }
            set
            {
                _showSyncDetails = value;
                RaisePropertyChanged("ShowSyncDetails");
            }
        }

        /// <summary>
        /// Formatted like FilesUploaded but with no space before the parenthesis, for example
        /// "3(size)".
        /// </summary>
        string _filesCopiedFromCache = "";
        public string FilesCopiedFromCache
        {
            get { return _filesCopiedFromCache; }
            set
            {
                _filesCopiedFromCache = value;
                RaisePropertyChanged("FilesCopiedFromCache");
            }
        }

        /// <summary>
        /// Starts true and is not changed anywhere in this class.
        /// </summary>
        bool _showSpeedTestButton = true;
        public bool ShowSpeedTestButton { get { return _showSpeedTestButton; } set { _showSpeedTestButton = value; RaisePropertyChanged("ShowSpeedTestButton"); } }

        /// <summary>
        /// While statuses arrive, exactly one of EnableAutoFileSyncEnabled and
        /// DisableAutoFileSyncEnabled is true, the opposite of the current auto-sync state. Both
        /// are false when a poll returns no statuses.
        /// </summary>
        public bool EnableAutoFileSyncEnabled
        {
            get
            {
                return _enableAutoFileSyncEnabled;
            }
            set
            {
                _enableAutoFileSyncEnabled = value;
                RaisePropertyChanged("EnableAutoFileSyncEnabled");
            }
        }
        public bool DisableAutoFileSyncEnabled
        {
            get
            {
                return _disableAutoFileSyncEnabled;
            }
            set
            {
                _disableAutoFileSyncEnabled = value;
                RaisePropertyChanged("DisableAutoFileSyncEnabled");
            }
        }

        /// <summary>
        /// Mirrors the Enabled flag of the loaded sync setting. It is refreshed by
        /// GetFileSyncConfigStatus at start-up and after matching update events.
        /// </summary>
        public bool FileSyncIsConfigured
        {
            get
            {
                return _fileSyncIsConfigured;
            }
            set
            {
                _fileSyncIsConfigured = value;
                RaisePropertyChanged("FileSyncIsConfigured");
            }
        }

        public bool ShowLocalChangesDiagnosticsButton
        {
            get
            {
                return _showLocalChangesDiagnosticsButton;
            }
            set
            {
                _showLocalChangesDiagnosticsButton = value;
                RaisePropertyChanged("ShowLocalChangesDiagnosticsButton");
            }
        }

        /// <summary>
        /// Order matters: the user must be stored before the loops start, because both loops read
        /// _clientDeviceUser on their first pass. The sync client is set up before polling begins.
        /// </summary>
        public async Task SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser)
        {
            App = app;
            this._clientDeviceUser = clientDeviceUser;
            HeaderText = "File Sync Status";
            await _fileSyncClient.Setup(null);
            // Neither loop is awaited. Both keep running on the thread pool until Dispose cancels
            // the token.
            StartCheckServiceStatus();
            StartCheckSyncStatus();

            // Runs after the loops have started, so the first polls can finish before
            // FileSyncIsConfigured is set.
            await GetFileSyncConfigStatus();
            // The restart test button shows only when GlobalFlags reports a debug run.
            ShowTestRestartServiceButton = GlobalFlags.IsDebug();

        }

        public bool ShowTestRestartServiceButton
        {
            get
            {
                return _showTestRestartServiceButton;
            }
            set
            {
                _showTestRestartServiceButton = value;
                RaisePropertyChanged("ShowTestRestartServiceButton");
            }
        }

        /// <summary>
        /// Loads this user's sync setting. If none exists, it creates one from the database info
        /// and saves it, so the next load finds a record. It then publishes the Enabled flag.
        /// </summary>
        private async Task GetFileSyncConfigStatus()
        {
            this._filesyncSettingDesktop = await FileSyncDB_Manager.FileSyncSettings(_clientDeviceUser.FileSyncDB);
            if (this._filesyncSettingDesktop == null)
            {
                this._filesyncSettingDesktop = new FileSyncSetting_Desktop(_clientDeviceUser.FileSyncDB.dbinfo);
                await this._filesyncSettingDesktop.Save();
            }
            this.FileSyncIsConfigured = this._filesyncSettingDesktop.Enabled;
        }
        /// <summary>
        /// Runs CheckServiceStatus in a do-while, so at least one check happens even if
        /// cancellation was already requested. The task is neither stored nor awaited.
        /// </summary>
        public void StartCheckServiceStatus()
        {
            var task = Task.Run(() =>
            {
                do
                {
                    Stopwatch stopwatch = Stopwatch.StartNew();
                    CheckServiceStatus();
                    stopwatch.Stop();
                    // Each pass is padded to about one second. Example: a 300 ms check sleeps 700
                    // ms, while a 1500 ms check goes straight to the next pass.
                    if (stopwatch.ElapsedMilliseconds < 1000)
                    {
                        Thread.Sleep(1000 - (int)stopwatch.ElapsedMilliseconds);
                    }
                }
                while (!_cancellationToken.IsCancellationRequested);
            });
        }

        /// <summary>
        /// Same one-second pacing as the service loop, but it awaits the IPC poll. Thread.Sleep
        /// then holds the pool thread between polls.
        /// </summary>
        public void StartCheckSyncStatus()
        {
            var task = Task.Run(async () =>
            {
                do
                {
                    Stopwatch stopwatch = Stopwatch.StartNew();
                    await CheckSyncStatus();
                    stopwatch.Stop();
                    if (stopwatch.ElapsedMilliseconds < 1000)
                    {
                        Thread.Sleep(1000 - (int)stopwatch.ElapsedMilliseconds);
                    }

                }
                while (!_cancellationToken.IsCancellationRequested);

            });
        }

        /// <summary>
        /// Works out the service status text and which of start and stop may be pressed, also
        /// recording how long the query took. Any exception drops this pass, and the loop tries
        /// again about a second later.
        /// </summary>
        void CheckServiceStatus()
        {
            try
            {
                Stopwatch sw = Stopwatch.StartNew();

                // Existence is checked before status, so a missing service reports "Not Installed"
                // with both buttons off instead of querying a status.
                bool Serviceinstalled = ServiceHelper.ServiceExists(JalmeDorWindowsServiceName);
                bool IsAdmin = ApplicationHelper.ApplicationHasAdminPermissions();

                bool enableStartButton = false;
                bool enableStopButton = false;

                if (!Serviceinstalled)
                {
                    sw.Stop();
                    // Bound properties are changed through RunOnUIThread because this method runs
                    // on a thread-pool thread.
                    RunOnUIThread(() =>
                    {
                        CheckServiceStatusResponseTime = $"{sw.ElapsedMilliseconds} ms";
                        ServiceStatus = "Not Installed";
                    });
                    enableStartButton = false;
                    enableStopButton = false;
                }
                else
                {
                    ServiceControllerStatus ServiceRunning = ServiceHelper.GetServiceStatus(JalmeDorWindowsServiceName);
                    sw.Stop();
                    RunOnUIThread(() =>
                    {
                        CheckServiceStatusResponseTime = $"{sw.ElapsedMilliseconds} ms";
                        // Continuing, Pausing, Running and Starting enable only stop. Paused,
                        // Stopped and Stopping enable only start. This covers all seven
                        // ServiceControllerStatus values.
                        switch (ServiceRunning)
                        {
                            case ServiceControllerStatus.ContinuePending:
                                {
                                    ServiceStatus = "Continuing";
                                    enableStartButton = false;
                                    enableStopButton = true;
                                    break;
                                }
                            case ServiceControllerStatus.Paused:
                                {
                                    ServiceStatus = "Paused";
                                    enableStartButton = true;
                                    enableStopButton = false;
                                    break;
                                }
                            case ServiceControllerStatus.PausePending:
                                {
                                    ServiceStatus = "Pausing";
                                    enableStartButton = false;
                                    enableStopButton = true;
                                    break;
                                }
                            case ServiceControllerStatus.Running:
                                {
                                    ServiceStatus = "Running";
                                    enableStartButton = false;
                                    enableStopButton = true;
                                    break;
                                }
                            case ServiceControllerStatus.StartPending:
                                {
                                    ServiceStatus = "Starting";
                                    enableStartButton = false;
                                    enableStopButton = true;
                                    break;
                                }
                            case ServiceControllerStatus.Stopped:
                                {
                                    ServiceStatus = "Stopped";
                                    enableStartButton = true;
                                    enableStopButton = false;
                                    break;
                                }
                            case ServiceControllerStatus.StopPending:
                                {
                                    ServiceStatus = "Stopping";
                                    enableStartButton = true;
                                    enableStopButton = false;
                                    break;
                                }
                        }
                    });

                    // Without admin rights both buttons are turned off. ServiceHelp explains the
                    // two other ways to control the service.
                    if (!IsAdmin)
                    {
                        enableStartButton = false;
                        enableStopButton = false;
                    }
                }

                RunOnUIThread(() =>
                {
                    // In in-process mode both buttons are always enabled. Example: a Stopped
                    // service for a non-admin user gives false/false in installed mode but
                    // true/true when a wrapper was injected.
                    ServiceStartEnabled = !_useActualService || enableStartButton;
                    ServiceStopEnabled = !_useActualService || enableStopButton;

                });

            }
            catch (Exception)
            {
                //thrown when a user clicks start/stop but doesn't have rights. So we just eat.
            }
        }

        /// <summary>
        /// Polls the sync service for this user's statuses and copies the first one into the bound
        /// properties. Any exception, such as no service on the device, is swallowed, and the next
        /// poll runs about a second later.
        /// </summary>
        async Task CheckSyncStatus()
        {

            try
            {
                Stopwatch sw1 = Stopwatch.StartNew();
                // The round-trip time is shown as SyncServiceResponseTime, for example "42 ms",
                // whether or not statuses came back.
                var syncstatuses = await _fileSyncServiceIpcClient.GetStatuses(_clientDeviceUser.ClientDeviceUserID);
                sw1.Stop();

                //has statuses, so connected to file sync service
                RunOnUIThread(() =>
                {
                    SyncServiceResponseTime = $"{sw1.ElapsedMilliseconds} ms";

                    // Only the first status is shown. A null or empty list falls through to the
                    // reset branch below.
                    if (syncstatuses != null && syncstatuses.Count > 0)
                    {
                        FileSyncStatusStructIPC syncStatus = syncstatuses[0];

                        Directory = syncStatus.DirectoryName;
                        CurrentDirectory = syncStatus.LastFileCrawled;
                        FilesCached = syncStatus.GetCounterValue("NumberOfFilesCached").ToString();
                        FilesIndexed = syncStatus.GetCounterValue("NumberOfFilesChecked").ToString();

                        // The byte total is appended only when positive. Example: 5 files and 0
                        // bytes give "5", while 5 files with bytes give "5 (size)".
                        FilesDownloaded = syncStatus.GetCounterValue("TotalBytesDownloaded") > 0 ? syncStatus.GetCounterValue("NumberOfFilesDownloaded").ToString() + " (" + (syncStatus.GetCounterValue("TotalBytesDownloaded").BytesToFileSizeString()) + ")" : syncStatus.GetCounterValue("NumberOfFilesDownloaded").ToString();
                        DownloadErrors = syncStatus.GetCounterValue("NumberOfFilesFailedToDownload").ToString();
                        NumberUnavailable = syncStatus.GetCounterValue("NumberOfFilesNotAvailableYet").ToString();
                        FilesCopiedFromCache = syncStatus.GetCounterValue("TotalBytesForFilesCopiedFromCache") > 0 ? syncStatus.GetCounterValue("NumberOfFilesCopiedFromCache").ToString() + "(" + (syncStatus.GetCounterValue("TotalBytesForFilesCopiedFromCache").BytesToFileSizeString()) + ")" : syncStatus.GetCounterValue("NumberOfFilesCopiedFromCache").ToString();


                        FilesUploaded = syncStatus.GetCounterValue("TotalBytesUploaded") > 0 ? syncStatus.GetCounterValue("NumberOfFilesUploaded").ToString() + " (" + (syncStatus.GetCounterValue("TotalBytesUploaded").BytesToFileSizeString()) + ")" : syncStatus.GetCounterValue("NumberOfFilesUploaded").ToString();
                        SyncTime = syncStatus.SyncTimeString;
                        UploadErrors = syncStatus.GetCounterValue("NumberOfFilesFailedToUpload").ToString();
                        AlreadyOnServer = syncStatus.GetCounterValue("NumberOfFilesAlreadyUploaded").ToString();
                        NumberOfChangesDownloaded = syncStatus.GetCounterValue("NumberOfChangesDownloaded").ToString();
                        NumberOfChangesProcessed = syncStatus.GetCounterValue("NumberOfChangesDownloadedAndProcessed").ToString();

                        NumberOfFilesThatNeedUpdated = syncStatus.GetCounterValue("NumberOfServerFilesChanged").ToString();
                        NumberOfFilesWithCaseChanges = syncStatus.GetCounterValue("NumberOfFilesCaseChanged").ToString();
                        NumberOfFilesConflicted = syncStatus.GetCounterValue("NumberOfFilesConflicted").ToString();
                        NumberOfNewFiles = syncStatus.GetCounterValue("NumberOfNewFiles").ToString();
                        NumberOfFilesDeleted = syncStatus.GetCounterValue("NumberOfServerFilesDeleted").ToString();
                        NumberOfDirectoriesExcluded = syncStatus.GetCounterValue("NumberOfDirectoriesExcluded").ToString();
                        NumberOfDirectoriesIncluded = syncStatus.GetCounterValue("NumberOfDirectoriesIncluded").ToString();
                        NumberOfDirectoriesUpdated = syncStatus.GetCounterValue("NumberOfDirectoriesUpdated").ToString();

                        FileSyncStatus = syncStatus.FileSyncStageString;


                        // DateTime.MinValue marks that no full sync has completed, so any later
                        // timestamp is shown as the completion time.
                        if (syncStatus.lastSyncCompletedTimeStamp > DateTime.MinValue)
                        {
                            LastFileSyncStatus = "Last full sync completed: " + syncStatus.lastSyncCompletedTimeStamp.ToLongDateString() + " " + syncStatus.lastSyncCompletedTimeStamp.ToLongTimeString();
                        }
                        else
                        {
                            LastFileSyncStatus = "Sync hasn't completed yet.";
                        }

                        // Every message of this poll is appended to SyncProgressErrors.
                        foreach (string s in syncStatus.ErrorMessages)
                        {
                            SyncProgressErrors.Add(s);
                        }

                        {
                            AutoFileSyncStatus = syncStatus.AutoFileSyncEnabled ? "Auto File Sync Enabled" : "Auto File Sync Disabled";
                            DisableAutoFileSyncEnabled = syncStatus.AutoFileSyncEnabled;
                            EnableAutoFileSyncEnabled = !syncStatus.AutoFileSyncEnabled;
                        }
                    }
                    else
                    {
                        // Resets the main fields when the service returns no statuses. Fields not
                        // listed here keep their previous values.
                        Directory = "";
                        CurrentDirectory = "";
                        FilesCached = "0";
                        FilesIndexed = "0";
                        FilesDownloaded = "0";
                        DownloadErrors = "0";
                        FilesUploaded = "0";
                        SyncTime = "";
                        UploadErrors = "0";
                        AlreadyOnServer = "0";
                        FileSyncStatus = "Errors";
                        LastFileSyncStatus = "";
                        DisableAutoFileSyncEnabled = false;
                        EnableAutoFileSyncEnabled = false;
                        AutoFileSyncStatus = "Auto File Sync";
                    }

                });
            }
            catch (Exception)
            {
                //this will be thrown of this is run on a device that doesn't have the windows service.  It's in here , so remote user's don't get errors within the app.
            }
        }


        /// <summary>
        /// The SubscribedToEvents guard keeps the handler from being added twice. WeakEventManager
        /// means the event source does not keep this view model alive. App, which SetApp assigns,
        /// must already be set.
        /// </summary>
        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FileSyncSetting_EventArgs>.AddHandler(App.crNotificationSource, "FileSyncSetting_Event", On_FileSyncSetting_Event);
            }
            base.SubscribeEvents();
        }

        /// <summary>
        /// Removes the handler only when subscribed, mirroring SubscribeEvents.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, FileSyncSetting_EventArgs>.RemoveHandler(App.crNotificationSource, "FileSyncSetting_Event", On_FileSyncSetting_Event);
            }
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Reacts only to Update events for the setting this view loaded. Before
        /// GetFileSyncConfigStatus has loaded one, the null-conditional avoids dereferencing the
        /// null _filesyncSettingDesktop.
        /// </summary>
        public void On_FileSyncSetting_Event(object Source, FileSyncSetting_EventArgs args)
        {
            if (args.FileSyncSettingID == _filesyncSettingDesktop?.FileSyncSettingID
                )
            {
                if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    // Reloads the setting without awaiting, so the event handler returns at once
                    // while FileSyncIsConfigured refreshes later.
                    CropRecordsWPF.TaskUtilities.FireAndForgetSafeAsync(GetFileSyncConfigStatus());
                }
            }
        }

        ICommand? configureCommand;
        /// <summary>
        /// Built on first access and then cached. Most commands below create a new DelegateCommand
        /// on every get.
        /// </summary>
        public ICommand ConfigureCommand { get { return configureCommand ?? (configureCommand = new DelegateCommand(() => ConfigureAction())); } }
        public void ConfigureAction()
        {
        }

        ICommand? toggleShowSyncDetailsCommand;
        public ICommand ToggleShowSyncDetailsCommand { get { return toggleShowSyncDetailsCommand ?? (toggleShowSyncDetailsCommand = new DelegateCommand(() => ToggleShowSyncDetailsAction())); } }
        public void ToggleShowSyncDetailsAction()
        {
            this.ShowSyncDetails = !this.ShowSyncDetails;
        }

        /// <summary>
        /// Starts the installed Windows service when _useActualService is true, otherwise the
        /// in-process wrapper. The status loop reflects the result on its next pass.
        /// </summary>
        public ICommand StartWindowsServiceCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    if (_useActualService) { StartInstalledWindowsService(); }
                    else
                    { await StartInAppService(); }
                });
            }
        }

        void StartInstalledWindowsService()
        {
            ServiceHelper.StartService(JalmeDorWindowsServiceName);
        }
        /// <summary>
        /// After starting the wrapper it waits one second, so registration with the IPC client
        /// happens only once the wrapper has had time to start. Registration passes the device and
        /// user IDs and the local application data folder.
        /// </summary>
        async Task StartInAppService()
        {
            if (_fileSyncServiceWrapper != null)
            {
                _fileSyncServiceWrapper.Start(false);
                Thread.Sleep(1000);
                await _fileSyncServiceIpcClient.RegisterIPCClient(_clientDeviceUser.ClientDeviceID, _clientDeviceUser.ClientDeviceUserID, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            }
        }

        /// <summary>
        /// Stops whichever service _useActualService selects, mirroring StartWindowsServiceCommand.
        /// </summary>
        public ICommand StopWindowsServiceCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    if (_useActualService) { StopInstalledWindowsService(); }
                    else { StopInAppFileSyncService(); }
                });
            }
        }

        void StopInstalledWindowsService()
        {
            ServiceHelper.StopService(JalmeDorWindowsServiceName);
        }

        /// <summary>
        /// Returns quietly when no wrapper was injected.
        /// </summary>
        private void StopInAppFileSyncService()
        {
            if (_fileSyncServiceWrapper == null)
            {
                return;
            }
            _fileSyncServiceWrapper.Stop();
        }

        /// <summary>
        /// Cancelling the token ends both polling loops after their current pass.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            this._cancellationTokenSource.Cancel();
        }

        /// <summary>
        /// Sends the enable request over IPC. The enable and disable buttons change only when the
        /// next status poll reports the new AutoFileSyncEnabled value.
        /// </summary>
        public ICommand EnableAutoFileSyncCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _fileSyncServiceIpcClient.EnableAutoFileSync(_clientDeviceUser.ClientDeviceUserID);
                });
            }
        }
        /// <summary>
        /// Asks the service to stop syncing this user and turn auto sync off in one request.
        /// </summary>
        public ICommand DisableAutoFileSyncCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _fileSyncServiceIpcClient.StopFileSyncAndDisableAutoFileSync(_clientDeviceUser.ClientDeviceUserID);
                });
            }
        }
        /// <summary>
        /// Start and stop sync requests go to the IPC client by user ID. Their effect shows up
        /// through the status poll.
        /// </summary>
        public ICommand StartSyncCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _fileSyncServiceIpcClient.StartSynching(_clientDeviceUser.ClientDeviceUserID);
                });
            }
        }
        public ICommand StopSyncCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _fileSyncServiceIpcClient.StopSynching(_clientDeviceUser.ClientDeviceUserID);
                });
            }
        }
        /// <summary>
        /// Awaits a SignalR test call on the IPC client.
        /// </summary>
        public ICommand TestSignalRCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await _fileSyncServiceIpcClient.TestSignalR();
                });
            }
        }

        /// <summary>
        /// Opens the setup tab with the user's company and the shared IPC client.
        /// </summary>
        public ICommand ConfigureFileSyncCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _userFileSyncSetupTabNavigator.DisplayUserFileSyncSetup(this.TabbedView, _clientDeviceUser.Contact.Company, _fileSyncServiceIpcClient);
                });
            }
        }

        /// <summary>
        /// Opens the local settings editor with the same company and IPC client.
        /// </summary>
        public ICommand EditLocalSettingsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _userFileSyncEditConfigurationViewTabNavigator.DisplayUserFileSyncEditConfigurationView(this.TabbedView, _clientDeviceUser.Contact.Company, _fileSyncServiceIpcClient);
                });
            }
        }
        /// <summary>
        /// The server settings tab needs only TabbedView.
        /// </summary>
        public ICommand EditServerSettingsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _userFileSyncConfigureServerViewTabNavigator.DisplayUserFileSyncConfigureServerView(this.TabbedView);
                });
            }
        }
        /// <summary>
        /// Opens the speed test tab.
        /// </summary>
        public ICommand SpeedTestCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _userFileSyncSpeedTestViewTabNavigator.Display_User_FileSync_SpeedTest_View(this.TabbedView);
                });
            }
        }

        /// <summary>
        /// Asks the service to write out local-changes pipeline diagnostics for this user.
        /// </summary>
        public ICommand LocalChangesDiagnosticsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {

                    this._fileSyncServiceIpcClient.WriteOutGetLocalChangesPipelineDiagnostics(_clientDeviceUser.ClientDeviceUserID);
                });
            }
        }


        /// <summary>
        /// Opens the file browser for the user's company using the shared IPC client.
        /// </summary>
        public ICommand BrowseFilesCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _userFileSyncFileBrowserViewTabNavigator.DisplayUserFileSyncFileBrowserView(this.TabbedView, _clientDeviceUser.Contact.Company, _fileSyncServiceIpcClient);

                });
            }
        }

        /// <summary>
        /// Opens the troubleshooting tab with the shared IPC client.
        /// </summary>
        public ICommand FileSyncTroubleShootingCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _userFileSyncTroubleShootingViewTabNavigator.Display_User_FileSync_TroubleShooting_View(this.TabbedView, _fileSyncServiceIpcClient);

                });
            }
        }

        /// <summary>
        /// Lets the user pick a file and asks the service to save its status tracer for this user
        /// there.
        /// </summary>
        public ICommand FileSyncSnapShotCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                    // The yyyyMMdd_HHmmss stamp gives a default name that sorts by time and
                    // contains no characters invalid in file names.
                    string datetime = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                    saveFileDialog.FileName = $"FileSyncSnapShot{datetime}.txt";
                    // If the dialog is cancelled, nothing is written.
                    if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        string fileName = saveFileDialog.FileName;

                        await this._fileSyncServiceIpcClient?.SaveFileSyncStatusTracer(this._clientDeviceUser.ClientDeviceUserID, fileName);
                    }
                });
            }
        }

        /// <summary>
        /// Awaits a service restart through the IPC client. Its button shows only when
        /// ShowTestRestartServiceButton is true.
        /// </summary>
        public ICommand TestRestartFileSyncServiceCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    await this._fileSyncServiceIpcClient?.RestartService();
                });
            }
        }


        /// <summary>
        /// Set by CheckSyncStatus to the IPC round-trip time, for example "42 ms".
        /// CheckServiceStatusResponseTime below does the same for the Windows service query.
        /// </summary>
        string? _syncServiceResponseTime = "";
        public string? SyncServiceResponseTime
        {
            get { return this._syncServiceResponseTime; }
            set { this._syncServiceResponseTime = value; RaisePropertyChanged("SyncServiceResponseTime"); }
        }

        private string? _checkServiceStatusResponseTime = "";
        public string? CheckServiceStatusResponseTime
        {
            get { return this._checkServiceStatusResponseTime; }
            set { this._checkServiceStatusResponseTime = value; RaisePropertyChanged("CheckServiceStatusResponseTime"); }
        }

    }
}
