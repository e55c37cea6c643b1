/*
 * Models one client device registered to a user on the admin user screen: its ID, description,
 * sync and lifecycle flags, and last access details, each notifying bindings when set. The raw
 * last-access tick count is also exposed as a formatted local time string. SetApp must be called
 * before the two log commands do anything. Each command resolves a log view model from the service
 * provider, gives it the device ID and opens it in a window through the app. Devices sort with the
 * most recent access first.
 */
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    [CropRecordsPCL.SRDITransient]
    public class AdminUserManagement_User_ClientDevice_ViewModel : ViewModelBase, IComparable<AdminUserManagement_User_ClientDevice_ViewModel>
    {
        /// <summary>
        /// Used only by the log commands, which resolve their view models from it when they
        /// execute.
        /// </summary>
        private readonly IServiceProvider _serviceProvider;

        public AdminUserManagement_User_ClientDevice_ViewModel(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            // Version and platform have no field initialisers, so these lines ensure a new
            // instance holds empty strings rather than null.
            _clientDeviceId = Guid.Empty;
            _deviceDescription = "";
            _lastAccessVersion = "";
            _lastAccessPlatform = "";
        }

        private Guid _clientDeviceId = Guid.Empty;
        public Guid ClientDeviceID
        {
            get
            {
                return _clientDeviceId;
            }
            set
            {
                _clientDeviceId = value;
                RaisePropertyChanged("ClientDeviceID");
            }
        }

        private string _deviceDescription = "";
        public string DeviceDescription
        {
            get
            {
                return _deviceDescription;
            }
            set
            {
                _deviceDescription = value;
                RaisePropertyChanged("DeviceDescription");
            }
        }

        private bool _syncAll = false;
        public bool SyncAll
        {
            get
            {
                return _syncAll;
            }
            set
            {
                _syncAll = value;
                RaisePropertyChanged("SyncAll");
            }
        }

        private bool _syncAllFarms = false;
        public bool SyncAllFarms
        {
            get
            {
                return _syncAllFarms;
            }
            set
            {
                _syncAllFarms = value;
                RaisePropertyChanged("SyncAllFarms");
            }
        }

        private bool _initialized = false;
        public bool Initialized
        {
            get
            {
                return _initialized;
            }
            set
            {
                _initialized = value;
                RaisePropertyChanged("Initialized");
            }
        }
        private bool _decommissioned = false;
        public bool Decommissioned
        {
            get
            {
                return _decommissioned;
            }
            set
            {
                _decommissioned = value;
                RaisePropertyChanged("Decommissioned");
            }
        }

        private long _lastAccessTimeStamp;
        public long LastAccessTimeStamp
        {
            get
            {
                return _lastAccessTimeStamp;
            }
            set
            {
                _lastAccessTimeStamp = value;
                RaisePropertyChanged("LastAccessTimeStamp");
                // LastAccessTime is computed from the tick count, so it must be re-announced
                // whenever the ticks change.
                OnPropertyChanged(nameof(LastAccessTime));
            }
        }

        /// <summary>
        /// Treats the stored value as DateTime ticks, and zero shows "Unknown". A DateTime built
        /// from ticks has Unspecified kind, which ToLocalTime treats as UTC before converting. The
        /// "f" format then gives a long date with a short time in the current culture.
        /// </summary>
        public string LastAccessTime
        {
            get
            {
                if (_lastAccessTimeStamp == 0)
                    return "Unknown";

                var dateTime = new DateTime(_lastAccessTimeStamp);
                return dateTime.ToLocalTime().ToString("f");
            }
        }

        private string _lastAccessVersion;
        public string LastAccessVersion
        {
            get
            {
                return _lastAccessVersion;
            }
            set
            {
                _lastAccessVersion = value;
                RaisePropertyChanged("LastAccessVersion");
            }
        }

        private string _lastAccessPlatform;
        public string LastAccessPlatform
        {
            get
            {
                return _lastAccessPlatform;
            }
            set
            {
                _lastAccessPlatform = value;
                OnPropertyChanged(nameof(LastAccessPlatform));
            }
        }

        /// <summary>
        /// Supplies the app object the log commands need. Until it is set, both commands return
        /// without doing anything.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
        }

        public System.Windows.Input.ICommand ViewClientDeviceErrorLogsCommand
        {
            get
            {
                // A new command is created on every read of the property, and the App check runs
                // when the command executes, not when it is bound.
                return new DelegateCommand(() =>
                {
                    if (App == null)
                        return;

                    var viewModel = _serviceProvider.GetRequiredService<AdminUserManagement_ClientDeviceErrorLogs_ViewModel>();
                    // The log view model receives the app and this device's ID before the window
                    // opens, so it knows which device's logs to show.
                    viewModel.SetData(App, _clientDeviceId);

                    App.DisplayWPFWindow(
                        null,
                        "Error Logs",
                        System.Windows.ResizeMode.NoResize,
                        new AdminUserManagement_ClientDeviceErrorLogs_WPF(),
                        viewModel);
                });
            }
        }

        public System.Windows.Input.ICommand ViewClientDeviceFileSyncErrorLogsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (App == null)
                        return;

                    var viewModel = _serviceProvider.GetRequiredService<AdminUserManagement_ClientDeviceFileSyncErrorLogs_ViewModel>();
                    // Follows the same flow as the error log command, but uses the file sync error
                    // log view model and window.
                    viewModel.SetData(App, _clientDeviceId);

                    App.DisplayWPFWindow(
                        null,
                        "File Sync Error Logs",
                        System.Windows.ResizeMode.NoResize,
                        new AdminUserManagement_ClientDeviceFileSyncErrorLogs_WPF(),
                        viewModel);
                });
            }
        }

        #region IComparable

        /// <summary>
        /// Compares other against this rather than the reverse, which gives descending order. With
        /// this at 200 ticks and other at 100, 100.CompareTo(200) is negative, so this device sorts
        /// first. other must be non-null.
        /// </summary>
        public int CompareTo(AdminUserManagement_User_ClientDevice_ViewModel? other)
        {
            return other!._lastAccessTimeStamp.CompareTo(this._lastAccessTimeStamp);
        }
        #endregion
    }
}
