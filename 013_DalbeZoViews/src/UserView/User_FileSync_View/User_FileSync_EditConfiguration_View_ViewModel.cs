/*
 * Edits the desktop file-sync settings and reports whether the data path in GKADMS_Manager's
 * settings file matches this company's sync folder. SetApp must run first: it loads or creates the
 * settings record, loads the saved status, copies values into the backing fields and raises
 * notifications, and reads the root directory folder constant. After that, each bound setter
 * reloads the stored settings, applies the new value (parsed and clamped where the input is text)
 * and saves only when the value differs. CheckIfADMSIsInstalled checks the paths on a background
 * task and publishes its flags on the UI thread. The set-paths command reruns that check and
 * allows the path to be rewritten.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL.Models.FileSync;
using CropRecordsWPF;
using System.Management;
using System.Windows.Input;
using System.IO;
using DalbeZo.GKADMS;

namespace DalbeZo.Views.UserView.User_FileSync_View
{
    [CropRecordsPCL.SRDITransient]
    public class User_FileSync_EditConfiguration_View_ViewModel : ViewModelBase
    {
        private IFileSyncFolderConstantRepository _fileSyncFolderConstantRepository;
        private UserFileSyncMaintenanceView_TabNavigator _userFileSyncMaintenanceViewTabNavigator;
        private DBInfo dbinfo;
        private ClientDeviceUser clientDeviceUser;
        private Company company;
        private IFileSyncService_IPCClient fileSyncService_Client;

        /// <summary>
        /// Null until SetApp runs; while it is null, the settings setters only update their own
        /// field and raise a notification.
        /// </summary>
        private FileSyncSetting_Desktop? _fileSyncSettingDesktop;
        /// <summary>
        /// Loaded by SetApp; FileSyncTopicSelection uses it to reset the change timestamp when the
        /// stored topic changes.
        /// </summary>
        private FileSyncSavedStatus_Desktop? _fileSyncSavedStatusDesktop;
        
        private string companyName = "";
        private string directoryLocation = "";

        private bool fileSyncEnabled;
        private bool autoSync;
        /// <summary>
        /// The interval and the parallel counts are kept as the text the user typed; their setters
        /// parse and clamp that text before storing a number, and the bound text is not changed to
        /// the clamped value.
        /// </summary>
        private string autoSyncInterval = "";

        private bool minimizeCaching;

        private string numParallelUploads = "";
        private string numParallelDownloads = "";

        /// <summary>
        /// Starts true and is cleared by the continuation once the background path check has
        /// published its results.
        /// </summary>
        private bool showCheckingForADMS = true;
        private bool showGKADMSNotFound;
        private bool gkADMSInstalled;

        private bool showADMSPathsDontMatch;
        private bool showADMSPathsMatch;

        private string gkGeneralDataPath = "";
        private string cropRecordsGKPath = "";

        private bool showGKFileSyncConfigError;

        /// <summary>
        /// Display text for the topic choice; SetApp maps the stored value "OnlySynched" to the
        /// second option and any other stored value to this default.
        /// </summary>
        private string fileSyncTopicSelection = "All Farms";

        public User_FileSync_EditConfiguration_View_ViewModel(IFileSyncFolderConstantRepository fileSyncFolderConstantRepository, 
            UserFileSyncMaintenanceView_TabNavigator userFileSyncMaintenanceViewTabNavigator, ClientDeviceUser clientDeviceUser)
        {
            _fileSyncFolderConstantRepository = fileSyncFolderConstantRepository;
            _userFileSyncMaintenanceViewTabNavigator = userFileSyncMaintenanceViewTabNavigator;
            this.clientDeviceUser = clientDeviceUser;
        }

        public override Type WPFViewType()
        {
            return typeof(User_FileSync_EditConfiguration_View);
        }

        public string CompanyName
        {
            get
            {
                return companyName;
            }
        }

        public string DirectoryLocation
        {
            get
            {
                return directoryLocation;
            }
        }

        public bool FileSyncEnabled
        {
            get
            {
                return fileSyncEnabled;
            }

            set
            {
                fileSyncEnabled = value;
                RaisePropertyChanged("FileSyncEnabled");
                if (_fileSyncSettingDesktop != null)
                {
                    // Reloading before the comparison picks up the record's current stored state,
                    // and Save runs only when the stored value differs, so setting the same value
                    // again writes nothing; the other settings setters follow the same pattern.
                    _fileSyncSettingDesktop.Reload().GetAwaiter().GetResult();
                    if (_fileSyncSettingDesktop.Enabled != fileSyncEnabled)
                    {
                        _fileSyncSettingDesktop.Enabled = fileSyncEnabled;
                        _fileSyncSettingDesktop.Save().GetAwaiter().GetResult();
                    }
                }
            }
        }

        public bool AutoSync
        {
            get
            {
                return autoSync;
            }

            set
            {
                autoSync = value;
                RaisePropertyChanged("AutoSync");
                if (_fileSyncSettingDesktop != null)
                {
                    _fileSyncSettingDesktop.Reload().GetAwaiter().GetResult();
                    if (_fileSyncSettingDesktop.AutoSync != autoSync)
                    {
                        _fileSyncSettingDesktop.AutoSync = autoSync;
                        _fileSyncSettingDesktop.Save().GetAwaiter().GetResult();
                    }
                }
            }
        }

        public string AutoSyncInterval
        {
            get
            {
                return autoSyncInterval;
            }

            set
            {
                autoSyncInterval = value;
                RaisePropertyChanged("AutoSyncInterval");
                if (_fileSyncSettingDesktop != null)
                {
                    _fileSyncSettingDesktop.Reload().GetAwaiter().GetResult();
                    Int64 newVal = _fileSyncSettingDesktop.AutoSyncInterval;
                    // TryParse sets newVal to 0 when the text is not a whole number, and the check
                    // below raises anything under 60 to 60: "abc" or "30" stores 60, "300" stores
                    // 300.
                    Int64.TryParse(autoSyncInterval, out newVal);
                    if (newVal < 60)
                    {
                        newVal = 60;
                    }
                    if (_fileSyncSettingDesktop.AutoSyncInterval != newVal)
                    {
                        _fileSyncSettingDesktop.AutoSyncInterval = newVal;
                        _fileSyncSettingDesktop.Save().GetAwaiter().GetResult();
                    }
                }
            }
        }

        public bool MinimizeCaching
        {
            get
            {
                return minimizeCaching;
            }

            set
            {
                minimizeCaching = value;
                RaisePropertyChanged("MinimizeCaching");
                if (_fileSyncSettingDesktop != null)
                {
                    _fileSyncSettingDesktop.Reload().GetAwaiter().GetResult();
                    if (_fileSyncSettingDesktop.MinimizeCaching != minimizeCaching)
                    {
                        _fileSyncSettingDesktop.MinimizeCaching = minimizeCaching;
                        _fileSyncSettingDesktop.Save().GetAwaiter().GetResult();
                    }
                }
            }
        }

        public string NumParallelUploads
        {
            get
            {
                return numParallelUploads;
            }

            set
            {
                numParallelUploads = value;
                RaisePropertyChanged("NumParallelUploads");
                if (_fileSyncSettingDesktop != null)
                {
                    _fileSyncSettingDesktop.Reload().GetAwaiter().GetResult();
                    int newVal = _fileSyncSettingDesktop.NumberOfParallelUploads;
                    // The same parse and clamp as the interval, bounded to 1 through 20: "0" or
                    // unparsable text stores 1, "25" stores 20, "5" stores 5.
                    int.TryParse(numParallelUploads, out newVal);
                    if(newVal < 1)
                    {
                        newVal = 1;
                    }
                    if(newVal > 20)
                    {
                        newVal = 20;
                    }
                    if (_fileSyncSettingDesktop.NumberOfParallelUploads != newVal)
                    {
                        _fileSyncSettingDesktop.NumberOfParallelUploads = newVal;
                        _fileSyncSettingDesktop.Save().GetAwaiter().GetResult();
                    }
                }
            }
        }

        public string NumParallelDownloads
        {
            get
            {
                return numParallelDownloads;
            }

            set
            {
                numParallelDownloads = value;
                RaisePropertyChanged("NumParallelDownloads");
                if (_fileSyncSettingDesktop != null)
                {
                    _fileSyncSettingDesktop.Reload().GetAwaiter().GetResult();
                    int newVal = _fileSyncSettingDesktop.NumberOfParallelDownloads;
                    // Bounded to 1 through 50: "x" parses to 0 and stores 1, "80" stores 50, "8"
                    // stores 8.
                    int.TryParse(numParallelDownloads, out newVal);
                    if (newVal < 1)
                    {
                        newVal = 1;
                    }
                    if (newVal > 50)
                    {
                        newVal = 50;
                    }
                    if (_fileSyncSettingDesktop.NumberOfParallelDownloads != newVal)
                    {
                        _fileSyncSettingDesktop.NumberOfParallelDownloads = newVal;
                        _fileSyncSettingDesktop.Save().GetAwaiter().GetResult();
                    }
                }
            }
        }

        public bool ShowCheckingForADMS
        {
            get
            {
                return showCheckingForADMS;
            }

            set
            {
                showCheckingForADMS = value;
                RaisePropertyChanged("ShowCheckingForADMS");
            }
        }

        public bool ShowGKADMSNotFound
        {
            get
            {
                return showGKADMSNotFound;
            }

            set
            {
                showGKADMSNotFound = value;
                RaisePropertyChanged("ShowGKADMSNotFound");
            }
        }

        public bool GKADMSInstalled
        {
            get
            {
                return gkADMSInstalled;
            }

            set
            {
                gkADMSInstalled = value;
                RaisePropertyChanged("GKADMSInstalled");
            }
        }

        public bool ShowADMSPathsDontMatch
        {
            get
            {
                return showADMSPathsDontMatch;
            }

            set
            {
                showADMSPathsDontMatch = value;
                RaisePropertyChanged("ShowADMSPathsDontMatch");
            }
        }

        public bool ShowADMSPathsMatch
        {
            get
            {
                return showADMSPathsMatch;
            }

            set
            {
                showADMSPathsMatch = value;
                RaisePropertyChanged("ShowADMSPathsMatch");
            }
        }

        public string GKGeneralDataPath
        {
            get
            {
                return gkGeneralDataPath;
            }

            set
            {
                gkGeneralDataPath = value;
                RaisePropertyChanged("GKGeneralDataPath");
            }
        }

        public string CropRecordsGKPath
        {
            get
            {
                return cropRecordsGKPath;
            }

            set
            {
                cropRecordsGKPath = value;
                RaisePropertyChanged("CropRecordsGKPath");
            }
        }

        public bool ShowGKFileSyncConfigError
        {
            get
            {
                return showGKFileSyncConfigError;
            }

            set
            {
                showGKFileSyncConfigError = value;
                RaisePropertyChanged("ShowGKFileSyncConfigError");
            }
        }

        public string FileSyncTopicSelection
        {
            get
            {
                return fileSyncTopicSelection;
            }

            set
            {
                fileSyncTopicSelection = value;
                if (_fileSyncSettingDesktop != null)
                {
                    _fileSyncSettingDesktop.Reload().GetAwaiter().GetResult();
                    // Any text other than the second option's exact wording stores "All".
                    string newVal = "All";
                    if (fileSyncTopicSelection == "Only Farms Synched To This Machine")
                    {
                        newVal = "OnlySynched";
                    }

                    // The status reset below runs only when the stored topic actually changes, so
                    // choosing the same option again keeps the current timestamp.
                    if (_fileSyncSettingDesktop.TopicSelection != newVal)
                    {
                        _fileSyncSettingDesktop.TopicSelection = newVal;
                        _fileSyncSettingDesktop.Save().GetAwaiter().GetResult();

                        //Reset the last change timestamp so that it will do a full re-sync.
                        _fileSyncSavedStatusDesktop.Reload().GetAwaiter().GetResult();
                        _fileSyncSavedStatusDesktop.LastClientDeviceChangedTimeStamp = 0;
                        _fileSyncSavedStatusDesktop.Save().GetAwaiter().GetResult();
                    }
                }
            }
        }

        public void SetApp(CropRecordsApp app, Company company, 
            IFileSyncService_IPCClient fileSyncService_Client)
        {
            App = app;
            dbinfo = company.DBInfo;
            this.company = company;

            companyName = company.CompanyName;
            RaisePropertyChanged("CompanyName");

            this.fileSyncService_Client = fileSyncService_Client;

            HeaderText = string.Format("File Sync Settings");
            // Settings are read from the device user's file-sync database; when none exist, a new
            // record is created for that database and saved before any field is read from it.
            _fileSyncSettingDesktop = FileSyncDB_Manager.FileSyncSettings(clientDeviceUser.FileSyncDB).GetAwaiter().GetResult();
            if(_fileSyncSettingDesktop == null)
            {
                _fileSyncSettingDesktop = new FileSyncSetting_Desktop(clientDeviceUser.FileSyncDB.dbinfo);
                _fileSyncSettingDesktop.Save().Wait();
            }

            _fileSyncSavedStatusDesktop = FileSyncDB_Manager.FileSyncStatus(clientDeviceUser.FileSyncDB).GetAwaiter().GetResult();

            // The backing fields are assigned directly instead of through the properties, so
            // loading does not trigger the reload-and-save logic; the notifications below then
            // refresh the bindings.
            fileSyncEnabled = _fileSyncSettingDesktop.Enabled;
            minimizeCaching = _fileSyncSettingDesktop.MinimizeCaching;
            autoSyncInterval = _fileSyncSettingDesktop.AutoSyncInterval.ToString();
            autoSync = _fileSyncSettingDesktop.AutoSync;
            numParallelUploads  = _fileSyncSettingDesktop.NumberOfParallelUploads.ToString();
            numParallelDownloads = _fileSyncSettingDesktop.NumberOfParallelDownloads.ToString();
            fileSyncTopicSelection = "All Farms";
            if(_fileSyncSettingDesktop.TopicSelection == "OnlySynched")
            {
                fileSyncTopicSelection = "Only Farms Synched To This Machine";
            }

            RaisePropertyChanged("FileSyncEnabled");
            RaisePropertyChanged("AutoSync");
            RaisePropertyChanged("AutoSyncInterval");
            RaisePropertyChanged("MinimizeCaching");
            RaisePropertyChanged("NumParallelUploads");
            RaisePropertyChanged("NumParallelDownloads");
            RaisePropertyChanged("FileSyncTopicSelection");

            String rootDirectory = "";
            // The root directory comes from the folder constant named "{RootDirectory}"; with no
            // such row, DirectoryLocation stays empty and the open-folder command does nothing.
            IFileSyncFolderConstant folderConstantRow = _fileSyncFolderConstantRepository.GetFolderConstantByName("{RootDirectory}").GetAwaiter().GetResult();
            if (folderConstantRow != null)
            {
                rootDirectory = folderConstantRow?.FolderConstantValue.ToString() ?? "";
            }
            directoryLocation = rootDirectory;
            RaisePropertyChanged("DirectoryLocation");

            //Inspect to see that GK ADMS is installed on this machine
            CheckIfADMSIsInstalled(false);
        }

        private ICommand? maintenanceCommand;

        public ICommand MaintenanceCommand
        {
            get
            {
                return maintenanceCommand ?? (maintenanceCommand = new DelegateCommand(MaintenanceAction));
            }
        }

        public void MaintenanceAction()
        {
            // Passes the company and IPC client that SetApp stored, so SetApp must have run before
            // this command is used.
            _userFileSyncMaintenanceViewTabNavigator.DisplayUserFileSyncMaintenanceView(TabbedView, company, fileSyncService_Client);
        }

        /// <summary>
        /// The check runs off the UI thread, and its results are written in a continuation
        /// scheduled on the synchronization context current at the call, so this must be called
        /// from the UI thread for the property changes to land there. The locals below are captured
        /// by both lambdas and carry the results from the task to the continuation. With
        /// updatePaths false it only reports; with true it may stop the running process and rewrite
        /// the data path.
        /// </summary>
        private void CheckIfADMSIsInstalled(bool updatePaths)
        {
            bool admsInstalled = false;
            bool pathsMatch = false;
            
            String? gkadmsGeneralDataPath = "";
            // Stays empty unless both a root directory and a company sync directory name are
            // present; the continuation treats an empty value as a configuration error.
            String? gkFolderPath = "";

            Task.Run(async () =>
            {
                String rootDirectory = "";
                IFileSyncFolderConstant? folderConstantRow = await _fileSyncFolderConstantRepository.GetFolderConstantByName("{RootDirectory}").ConfigureAwait(false);
                if (folderConstantRow != null)
                {
                    rootDirectory = folderConstantRow?.FolderConstantValue.ToString() ?? "";
                }

                if (rootDirectory != "")
                {
                    // The company comes from the device user's contact, not the company passed to
                    // SetApp.
                    Company newCompany = clientDeviceUser.Contact.Company;
                    if (newCompany.FileSyncRootDirectoryName != "")
                    {
                        // The expected data folder is the root directory, then the company's sync
                        // directory name, then "GK Data".
                        gkFolderPath = System.IO.Path.Combine(rootDirectory, newCompany.FileSyncRootDirectoryName, "GK Data");
                    }

                }
                // When the settings file is absent, admsInstalled stays false and only the
                // not-found flag is shown.
                if (GKADMS_Manager.Check_If_GKADMS_SettingsFileExists())
                {
                    gkadmsGeneralDataPath = GKADMS_Manager.Get_GKADMS_GeneralDataPath();
                    //If not the same update the gkadms configuration file to match.  Kill it first if needed
                    for(int i = 0; i < 2; i++)
                    {
                        // A null data path from the settings file counts as not installed.
                        if (gkadmsGeneralDataPath == null)
                        {
                            admsInstalled = false;
                        }
                        else
                        {
                            admsInstalled = true;

                            // With no expected folder path, pathsMatch stays false, and the
                            // continuation reports this as a configuration error instead of a
                            // mismatch.
                            if (gkFolderPath != null && gkFolderPath != "")
                            {
                                if (NormalizePath(gkFolderPath) == NormalizePath(gkadmsGeneralDataPath))
                                {
                                    pathsMatch = true;
                                }
                            }
                        }

                        if (i == 0)
                        {
                            // Rewriting needs all three: the set-paths command, a mismatch, and a
                            // known expected folder.
                            if (!pathsMatch && updatePaths && !string.IsNullOrEmpty(gkFolderPath))
                            {
                                //Kill GKADMS
                                bool killed = false;
                                // Every running process named "ADMS" is killed before its settings
                                // are rewritten.
                                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("ADMS");
                                foreach (var process in processes)
                                {
                                    process.Kill();
                                    killed = true;
                                }
                                //Wait a little for the gkadms to save its settings.
                                if (killed)
                                {
                                    System.Threading.Thread.Sleep(2000);
                                }
                                //reset the gkadms settings
                                gkadmsGeneralDataPath = GKADMS_Manager.Set_GKADMS_GeneralDataPath(gkFolderPath);
                                // The path returned by the setter is the one compared on the
                                // second pass.
                                continue;
                            }
                        }
                        break;
                    }
                }

            }).ContinueWith(t =>
            {
                // When installed, exactly one of the three path flags is true (match, mismatch
                // with a known folder, or no folder configured); when not installed, only the
                // not-found flag is set.
                ShowGKADMSNotFound = !admsInstalled;
                ShowADMSPathsDontMatch = admsInstalled && !pathsMatch && (gkFolderPath != "");
                ShowGKFileSyncConfigError = admsInstalled && !pathsMatch && (gkFolderPath == "");
                ShowADMSPathsMatch = admsInstalled && pathsMatch;
                GKGeneralDataPath = gkadmsGeneralDataPath;
                CropRecordsGKPath = gkFolderPath;
                // Cleared last, after all result flags and paths are set.
                ShowCheckingForADMS = false;
            }, 
            TaskScheduler.FromCurrentSynchronizationContext());
        }

        private String NormalizePath(string path)
        {
            // Normalises the path for comparison: the Uri step turns forward slashes into
            // backslashes, GetFullPath resolves it, trailing separators are trimmed and letters
            // are upper-cased, so "C:/Data/GK Data/" and "c:\data\gk data" both become "C:\DATA\GK
            // DATA".
            return Path.GetFullPath(new Uri(path).LocalPath)
                       .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                       .ToUpperInvariant();
        }

        private ICommand? setADMSPathsCommand;

        public ICommand SetADMSPathsCommand
        {
            get
            {
                return setADMSPathsCommand ?? (setADMSPathsCommand = new DelegateCommand(SetADMSPathsAction));
            }
        }

        public void SetADMSPathsAction()
        {
            // Reruns the check with updatePaths true, so a mismatched data path may be rewritten.
            this.CheckIfADMSIsInstalled(true);
        }

        public ICommand OpenFileSyncDirectoryLocation
        {
            get
            {
                // A new command is built on every read of this property. It does nothing while
                // DirectoryLocation is empty, and any exception from starting Explorer is
                // discarded.
                return new DelegateCommand(async () =>
                {
                    if (DirectoryLocation == "")
                        return;

                    try
                    {
                        System.Diagnostics.Process.Start("explorer.exe", DirectoryLocation);
                    }
                    catch(Exception)
                    {

                    }
                });
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
