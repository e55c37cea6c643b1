/*
 * Backs the update window. It asks an UpdateController whether updates exist, exposes the result
 * as bindable flags, and on request downloads the setup file and passes it to the app to install.
 * SetApp stores the app and starts CheckForUpdates, which runs the controller's GetUpdates on a
 * worker thread and then sets exactly one of ErrorsCheckingForUpdates, UpdateAvailable or UpToDate
 * on the caller's synchronization context. InstallUpdateCommand uses that same controller, so it
 * does nothing until a check has found updates. WebClient events then update PercentDownloaded
 * and, after a successful download, call App.InstallUpdate.
 */
using DalbeZo.Updates;
using CropRecordsClientDB;
using NLog;
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.AutoUpdate
{
    public class AutoUpdates_View_ViewModel : INotifyPropertyChanged, IDisposable
    {
        CropRecordsApp App;
        System.Timers.Timer timer1 = new System.Timers.Timer();

        DalbeZo.Updates.UpdateController _updatecontroller;
        /// <summary>
        /// Unlike the other properties, this setter raises no change notification, so a binding
        /// does not see values assigned after it first reads the property.
        /// </summary>
        public bool ContinueIfNotUpdatesFound
        {
            get { return _continueIfNotUpdatesFound; }
            set
            {
                _continueIfNotUpdatesFound = value;
            }
        }

        public bool Downloading
        {
            get { return _downloading; }
            set
            {
                _downloading = value;
                RaisePropertyChanged("Downloading");
            }
        }

        public int PercentDownloaded
        {
            get { return _percentDownloaded; }
            set
            {
                _percentDownloaded = value;
                RaisePropertyChanged("PercentDownloaded");
            }
        }

        public bool CheckingForUpdates
        {
            get { return _checkingForUpdates; }
            set
            {
                _checkingForUpdates = value;
                RaisePropertyChanged("CheckingForUpdates");
            }
        }

        public bool UpdateAvailable
        {
            get { return _updateAvailable; }
            set
            {
                _updateAvailable = value;
                RaisePropertyChanged("UpdateAvailable");
            }
        }

        public bool RequiredUpdate
        {
            get { return _requiredUpdate; }
            set
            {
                _requiredUpdate = value;
                RaisePropertyChanged("RequiredUpdate");
            }
        }

        public string UpdateFileName
        {
            get { return _updateFileName; }
            set
            {
                _updateFileName = value;
                RaisePropertyChanged("UpdateFileName");
            }
        }

        public bool UpToDate
        {
            get { return _upToDate; }
            set
            {
                _upToDate = value;
                RaisePropertyChanged("UpToDate");
            }
        }

        public bool ErrorsCheckingForUpdates
        {
            get { return _errorsCheckingForUpdates; }
            set
            {
                _errorsCheckingForUpdates = value;
                RaisePropertyChanged("ErrorsCheckingForUpdates");
            }
        }

        private bool _continueIfNotUpdatesFound = false;
        private bool _downloading = false;
        /// <summary>
        /// Starts true so a binding that attaches before the check finishes reads the checking
        /// state.
        /// </summary>
        private bool _checkingForUpdates = true;
        private int _percentDownloaded = 0;
        private bool _updateAvailable = false;
        private bool _requiredUpdate = false;
        private string _updateFileName = "";
        private bool _upToDate = false;
        private bool _errorsCheckingForUpdates = false;

        public AutoUpdates_View_ViewModel()
        {
        }
        /// <summary>
        /// Each call replaces _updatecontroller and starts a new check.
        /// </summary>
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser)
        {
            App = app;
            CheckForUpdates(clientDeviceUser);
        }

        /// <summary>
        /// Only sets App; no check starts, because CheckForUpdates is reached only through SetApp.
        /// </summary>
        public AutoUpdates_View_ViewModel(CropRecordsApp cropRecordsApp)
        {
            App = cropRecordsApp;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// ErrorsChanged is raised for the same property name after each change notification, but
        /// only while PropertyChanged has at least one handler.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                NotifyErrorsChanged(propertyName);
            }
        }
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        protected void NotifyErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        public void Dispose()
        {

        }

        /// <summary>
        /// Must run on a thread that has a SynchronizationContext, such as the UI thread, because
        /// TaskScheduler.FromCurrentSynchronizationContext throws when there is none; the
        /// continuation then sets the flags on that context.
        /// </summary>
        private void CheckForUpdates(ClientDeviceUser clientDeviceUser)
        {
            timer1.Start();
            CheckingForUpdates = true;
            _updatecontroller = new DalbeZo.Updates.UpdateController();
            // GetUpdates runs on the thread pool so the check does not block the calling thread.
            _ = Task.Run(() =>
            {
                _updatecontroller.GetUpdates(App, clientDeviceUser);
            })
            .ContinueWith(t =>
            {
                CheckingForUpdates = false;
                if (_updatecontroller.Errors)
                {
                    ErrorsCheckingForUpdates = true;
                }
                else if (_updatecontroller.UpdatesAvailable)
                {
                    UpdateAvailable = true;
                    // Path.GetFileName keeps the part after the last slash of the download
                    // location; the same name is used later for the saved file.
                    UpdateFileName = Path.GetFileName(_updatecontroller.SetupFileDownloadPath);

                    RequiredUpdate = _updatecontroller.UpdatesRequired;
                    
                }
                else
                {
                    UpToDate = true;
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        #region Commands

        public ICommand InstallUpdateCommand
        { get {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    // Returns without doing anything before a check has created the controller, or
                    // when the check found no updates.
                    if (_updatecontroller == null || _updatecontroller.UpdatesAvailable == false)
                    {
                        return;
                    }

                    Downloading = true;
                    PercentDownloaded = 0;
                    // The installer is saved to the Downloads folder under the user profile;
                    // CreateDirectory does nothing when the folder already exists.
                    var downloadsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
                    Directory.CreateDirectory(downloadsPath);
                    // Kept in a field because Client_DownloadFileCompleted needs the same path
                    // after the asynchronous download ends.
                    destinationFilePath = Path.Combine(downloadsPath, Path.GetFileName(_updatecontroller.SetupFileDownloadPath));
                    var client = new System.Net.WebClient();
                    var uri = new Uri(_updatecontroller.SetupFileDownloadPath);
                    client.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(DownloadProgressCallback);
                    client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(Client_DownloadFileCompleted);
                    // DownloadFileAsync returns at once, so the lambda finishes while the download
                    // continues; progress and completion arrive through the two handlers attached
                    // above.
                    client.DownloadFileAsync(uri, destinationFilePath);
                });
            }
        }

        private string destinationFilePath = String.Empty;
        private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // On error or cancellation, Downloading is cleared and the error flag is reused to
            // report the problem; on success Downloading stays true while the installer is
            // launched.
            if (e.Error != null || e.Cancelled)
            {
                Downloading = false;
                ErrorsCheckingForUpdates = true;
                return;
            }
            // InstallUpdate is called only when a file exists at the stored destination path.
            if (File.Exists(destinationFilePath))
            {
                App.InstallUpdate(destinationFilePath);
            }
        }

        void DownloadProgressCallback(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs from 0 to 100 and is copied directly into the bound
            // property.
            PercentDownloaded = e.ProgressPercentage;
        }
        #endregion
    }
}
