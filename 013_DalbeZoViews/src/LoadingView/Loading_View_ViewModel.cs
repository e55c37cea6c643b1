/*
 * Drives the loading screen through application startup in two steps. SetApp constructs the
 * startup process on a worker thread. It then runs step 1 (device settings and update check) on
 * the caller's UI context. If updates are pending it raises UpdatesAvailable and waits for one of
 * the two update commands; otherwise it goes straight to FinishStartupProcess. Step 2 runs on a
 * worker thread, and its continuation sets Success and closes the parent window. Progress reaches
 * the bound StatusMessage and ProgressBarValue through StartupProcessStatusUpdated.
 */
using CropRecordsPCL;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using CropRecordsClientDB;
using System.Windows.Input;
using CropRecordsWPF;
using static DalbeZo.App;
using CropRecordsPCL.Helper;
using System.Runtime.CompilerServices;
using CropRecordsClientDB.Sync;
using DalbeZo.Views.AutoUpdate;
using DalbeZo.Process.Startup;

namespace DalbeZo.Views.LoadingView
{
    public class Loading_View_ViewModel : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Shared by SetApp's continuation and FinishStartupProcess. FinishStartupProcess reads it
        /// without a null check, so it relies on SetApp having already found it non-null.
        /// </summary>
        ApplicationStartupProcess applicationStartupProcess;
        #region Private Variables

        private string _statusMessage = "Loading ...";
        private int _progressBarValue;
        private bool _updatesAvailable;
        private string _updatesVersion = "";


        #endregion

        #region Public Variables
        /// <summary>
        /// Only FinishStartupProcess's continuation sets this, and only when step 2 reports
        /// success. The form reads it back through Loading_Form_WPF.Success.
        /// </summary>
        public bool Success { get; set; }
        public string StatusMessage
        {
            get
            {
                return _statusMessage;

            }
            set
            {
                _statusMessage = value;
                RaisePropertyChanged();
            }
        }
        public int ProgressBarValue
        {
            get
            {
                return _progressBarValue;
            }
            set
            {
                _progressBarValue = value;
                RaisePropertyChanged();
            }
        }

        public bool UpdatesAvailable
        {
            get
            {
                return _updatesAvailable;
            }
            set
            {
                _updatesAvailable = value;
                RaisePropertyChanged();
            }
        }

        public string UpdatesVersion
        {
            get
            {
                return _updatesVersion;
            }
            set
            {
                _updatesVersion = value;
                RaisePropertyChanged();
            }
        }

        #endregion
        #region Constructor
        CropRecordsApp? App { get; set; }

        /// <summary>
        /// Closed after failed construction, after failed step 1, after the install-now dialog, and
        /// when step 2 ends.
        /// </summary>
        private readonly Window _parentWindow;


        public Loading_View_ViewModel(Window parentWindow)
        {
            _parentWindow = parentWindow;
        }
        #endregion
        /// <summary>
        /// Expects the UI thread, as Window_Loaded provides. FromCurrentSynchronizationContext
        /// captures the caller's context, so step 1 and the message boxes run there.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;

            // The constructor runs off the UI thread. If it throws, the field stays null and the
            // continuation reports the failure.
            Task.Run(() => {

                try
                {
                    applicationStartupProcess = new ApplicationStartupProcess(app);
                }
                catch (Exception ex)
                {
                }

            }).ContinueWith((t) =>
            {
                if (applicationStartupProcess == null)
                {
                    MessageBox.Show("JALMEDOR Failed to load, please contact support@vendor.example");
                    _parentWindow.Close();
                    return;
                }

                // Called without await, with Step1Completed read right after. This relies on step
                // 1 having finished when the call returns.
                applicationStartupProcess.StartupProcess_Step1_LoadDeviceSettingsDB_and_CheckForUpdates(StartupProcessStatusUpdated);
                if (applicationStartupProcess.Step1Completed)
                {
                    // With updates pending, startup pauses here. It continues only when
                    // InstallUpdatesLaterCommand runs; InstallUpdatesNowCommand closes the window
                    // instead.
                    if (applicationStartupProcess.UpdatesAvailable)
                    {
                        UpdatesAvailable = true;
                    }
                    else
                    {
                        FinishStartupProcess();
                    }
                }
                else
                {
                    MessageBox.Show("JALMEDOR Failed to load, please contact support@vendor.example");
                    _parentWindow.Close();
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Progress callback handed to both steps. It writes through the properties, so each update
        /// raises PropertyChanged for the bindings.
        /// </summary>
        public void StartupProcessStatusUpdated(string statusMessage, int percentComplete)
        {
            StatusMessage = statusMessage;
            ProgressBarValue = percentComplete;
        }

        /// <summary>
        /// Each read returns a new DelegateCommand. The command shows the update dialog modally for
        /// the selected device user, then closes the loading window without setting Success, so
        /// Success stays false.
        /// </summary>
        public ICommand InstallUpdatesNowCommand
        {
            get
            {

                return new DelegateCommand(async () =>
                {
                    var update_Form = new AutoUpdates_View();
                    update_Form.SetApp(App, App.Data.SelectedClientDeviceUser);
                    update_Form.ShowDialog();
                    _parentWindow.Close();
                });

            }
        }
        public ICommand InstallUpdatesLaterCommand
        {
            get
            {

                return new DelegateCommand(async () =>
                {
                    FinishStartupProcess();
                });

            }
        }

        /// <summary>
        /// Returns without closing the window if step 1 did not complete. An exception from step 2
        /// is caught, so the continuation still runs and decides by
        /// applicationStartupProcess.Success alone.
        /// </summary>
        void FinishStartupProcess()
        {
            if (!applicationStartupProcess.Step1Completed)
                return;
            Task.Run(async () =>
            {
                try
                {
                    await applicationStartupProcess.StartupProcess_Step2(StartupProcessStatusUpdated);
                }
                catch (Exception)
                {

                }
            }).ContinueWith((t) =>
            {
                if (applicationStartupProcess.Success)
                {
                    Success = true;
                }
                else
                {
                    MessageBox.Show("JALMEDOR Failed to load, please contact support@vendor.example");
                }
                _parentWindow.Close();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// ErrorsChanged fires only when PropertyChanged has a subscriber, and then for the same
        /// property name.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
                NotifyErrorsChanged(propertyName);
            }
        }


        public event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;
        protected void NotifyErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        public void Dispose()
        {
        }

    }
}
