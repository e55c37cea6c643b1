/*
 * Represents one of a user's client devices in the admin device list, holding its sync flags,
 * state and last access details. It offers two commands that open the device's error logs and file
 * sync error logs in separate windows. The parent list view model fills the properties, calls
 * SetApp and sorts the rows through CompareTo, which puts the most recent access first. Each
 * command resolves a list view model from the service provider, starts its load with this device's
 * id and then displays it. Both commands do nothing until an app has been set.
 */
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using GeoLibrary.Model;
using SkiaSharp;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    [CropRecordsPCL.SRDITransient]
    public class AdminUserManagement_ClientDevices_ClientDevice_ViewModel : ViewModelBase, IComparable<AdminUserManagement_ClientDevices_ClientDevice_ViewModel>
    {
        /// <summary>
        /// Used at command time to resolve a fresh log list view model for each window that is
        /// opened.
        /// </summary>
        private readonly IServiceProvider? _serviceProvider;
        Guid _clientDeviceID;
        string _deviceDescription;
        bool _syncAll;
        bool _syncAllFarms;
        bool _initialized;
        bool _decommissioned;
        /// <summary>
        /// Last access as a tick count. Zero is shown as Unknown and sorts after every later
        /// access.
        /// </summary>
        long _lastAccessTimeStamp;
        string _lastAccessVersion;
        string _lastAccessPlatform;

        public AdminUserManagement_ClientDevices_ClientDevice_ViewModel(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceID = Guid.Empty;
            _deviceDescription = "";
            _lastAccessVersion = "";
            _lastAccessPlatform = "";
        }
        public Guid ClientDeviceID
        {
            get { return _clientDeviceID; }
            set { _clientDeviceID = value; RaisePropertyChanged("ClientDeviceID"); }
        }
        public string DeviceDescription
        {
            get { return _deviceDescription; }
            set { _deviceDescription = value; RaisePropertyChanged("DeviceDescription"); }
        }
        public bool SyncAll
        {
            get { return _syncAll; }
            set { _syncAll = value; RaisePropertyChanged("SyncAll"); }
        }
        public bool SyncAllFarms
        {
            get { return _syncAllFarms; }
            set { _syncAllFarms = value; RaisePropertyChanged("SyncAllFarms"); }
        }
        public bool Initialized
        {
            get { return _initialized; }
            set { _initialized = value; RaisePropertyChanged("Initialized"); }
        }
        public bool Decommissioned
        {
            get { return _decommissioned; }
            set { _decommissioned = value; RaisePropertyChanged("Decommissioned"); }
        }
        public long LastAccessTimeStamp
        {
            get { return _lastAccessTimeStamp; }
            // Also notifies LastAccessTime, which is derived from this value and has no setter.
            set { _lastAccessTimeStamp = value; RaisePropertyChanged("LastAccessTimeStamp"); OnPropertyChanged("LastAccessTime"); }
        }
        public string LastAccessTime
        {
            get
            {
                // Zero is shown as Unknown rather than formatted as the first moment of the
                // calendar.
                if (_lastAccessTimeStamp == 0) return "Unknown";
                DateTime dt = new DateTime(_lastAccessTimeStamp);
                // The ticks are treated as UTC and converted to local time, then formatted with
                // the "f" pattern, which gives the culture's long date followed by a short time.
                return dt.ToLocalTime().ToString("f");
            }
        }
        public string LastAccessVersion
        {
            get { return _lastAccessVersion; }
            set { _lastAccessVersion = value; RaisePropertyChanged("LastAccessVersion"); }
        }
        public string LastAccessPlatform
        {
            get { return _lastAccessPlatform; }
            set { _lastAccessPlatform = value; RaisePropertyChanged("LastAccessPlatform"); }
        }
        /// <summary>
        /// Set the app.
        /// </summary>
        /// <param name="app"></param>
        public void SetApp(CropRecordsApp app)
        {
            this.App = app;
        }

        /// <summary>
        /// Command
        /// </summary>
        public ICommand ViewClientDeviceErrorLogsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Ignored until SetApp has supplied the app that opens the window.
                    if (this.App == null) return;

                    var auditlogsvm = _serviceProvider.GetRequiredService<AdminUserManagement_ClientDeviceErrorLogs_ViewModel>();
                    // SetData only starts the load in the background, so the window opens at once
                    // and its list fills when the server replies.
                    auditlogsvm.SetData(this.App, _clientDeviceID);

                    // Opens a window the user cannot resize, unlike the single file sync log
                    // window, which can be resized by its grip.
                    this.App.DisplayWPFWindow(null, "Error Logs", System.Windows.ResizeMode.NoResize, new AdminUserManagement_ClientDeviceErrorLogs_WPF(), auditlogsvm);
                });
            }
        }
        /// <summary>
        /// Command
        /// </summary>
        public ICommand ViewClientDeviceFileSyncErrorLogsCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (this.App == null) return;

                    // Resolved on each click, so every window gets its own view model and list.
                    var auditlogsvm = _serviceProvider.GetRequiredService<AdminUserManagement_ClientDeviceFileSyncErrorLogs_ViewModel>();
                    auditlogsvm.SetData(this.App, _clientDeviceID);

                    this.App.DisplayWPFWindow(null, "File Sync Error Logs", System.Windows.ResizeMode.NoResize, new AdminUserManagement_ClientDeviceFileSyncErrorLogs_WPF(), auditlogsvm);
                });
            }
        }

        /// <summary>
        /// The arguments are reversed, so newer rows sort first. For example, with this at 200 and
        /// other at 100, 100.CompareTo(200) is negative, which places this before other. A null
        /// other compares as equal.
        /// </summary>
        public int CompareTo(AdminUserManagement_ClientDevices_ClientDevice_ViewModel? other)
        {
            if(other!=null)
                return other._lastAccessTimeStamp.CompareTo(_lastAccessTimeStamp);
            return 0;
        }
    }
}
