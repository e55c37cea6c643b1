/*
 * Represents one row in a device's file sync error log list, holding the log id, description, size
 * and upload time. It also offers a command that fetches the full log from the server and shows it
 * in a resizable window. The list view model resolves the row, fills its properties and calls
 * SetApp, and the command does nothing until an app is set. The fetch runs on a background task,
 * and the window opens in a continuation on the synchronization context that was current when the
 * command ran.
 */
using CropRecordsPCL.Sync;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using System.Threading.Tasks;
using GeoLibrary.Model;
using SkiaSharp;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    [CropRecordsPCL.SRDITransient]
    public class AdminUserManagement_ClientDeviceFileSyncErrorLogRow_ViewModel : ViewModelBase
    {
        private readonly MELLAREXServerConnection? _serverConnection;

        /// <summary>
        /// Backing fields for the bound properties below. The id is what the view command sends to
        /// the server.
        /// </summary>
        DateTime _uploadDate;
        Guid _clientDeviceFileSyncErrorLogId;
        string _description;
        long     _logFileLength;

        public AdminUserManagement_ClientDeviceFileSyncErrorLogRow_ViewModel(MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;
            _uploadDate = DateTime.MinValue;
            _clientDeviceFileSyncErrorLogId = Guid.Empty;
            _description = "";
        }

        public DateTime UploadDate
        {
            get { return _uploadDate; }
            // Also notifies UploadDateString, because that text is computed from this field and
            // has no setter of its own.
            set { _uploadDate = value; RaisePropertyChanged("UploadDate"); OnPropertyChanged("UploadDateString"); }
        }
        public string UploadDateString
        {
            get
            {
                // A DateTime built from ticks has Unspecified kind, which ToLocalTime treats as
                // UTC, so the text shows the upload time in the machine's local time zone.
                return CRDateTimeHelper.ToCRDateAndTimeString(this._uploadDate.ToLocalTime());
            }
        }
        public Guid ClientDeviceFileSyncErrorLogID
        {
            get { return _clientDeviceFileSyncErrorLogId; }
            set { _clientDeviceFileSyncErrorLogId = value; RaisePropertyChanged("ClientDeviceFileSyncErrorLogID"); }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; RaisePropertyChanged("Description"); }
        }
        public long LogFileLength
        {
            get { return _logFileLength; }
            set { _logFileLength = value; RaisePropertyChanged("LogFileLength"); }
        }
        /// <summary>
        /// Set the app.
        /// </summary>
        /// <param name="app"></param>
        public void SetApp(CropRecordsApp app)
        {
            // The view command opens its window through this app and returns early while it is
            // null.
            this.App = app;
        }

        /// <summary>
        /// Command
        /// </summary>
        public ICommand ViewErrorLogCommand
        {
            get
            {
                // Each read of the property builds a new command object around the same logic.
                return new DelegateCommand(() =>
                {
                    // Without an app there is nothing to open the window with, so the click is
                    // ignored.
                    if (this.App == null) return;

                    // Written by the background request and read in the continuation only after
                    // that task has completed.
                    UserManagementGetClientDeviceFileSyncErrorLogResultDTO? result = null;
                    // The request runs off the UI thread, and the continuation is scheduled back
                    // onto the executing thread's synchronization context, so the window is
                    // created on the UI thread.
                    Task.Run(async () => { result = await UserManagementGetClientDeviceFileSyncErrorLogRequest.UserManagementGetClientDeviceFileSyncErrorLog(this._serverConnection!, _clientDeviceFileSyncErrorLogId); }).ContinueWith((t) =>
                    {
                        // A null result, which also occurs when the request throws, and an error
                        // result both return without opening a window or showing a message.
                        if (result == null) return;
                        if (result.Errors) return;

                        // Created directly rather than from the service provider, and filled
                        // completely before the window is shown.
                        AdminUserManagement_ClientDeviceFileSyncErrorLog_ViewModel vm = new AdminUserManagement_ClientDeviceFileSyncErrorLog_ViewModel();
                        vm.Description = result.Description;
                        // Zero ticks gets no special handling here, unlike in the list. The ticks
                        // are treated as UTC, converted to local time and formatted with the same
                        // helper the row uses.
                        vm.ErrorLogDate = CropRecordsPCL.Helper.CRDateTimeHelper.ToCRDateAndTimeString(new DateTime(result.UploadDateTicks).ToLocalTime());
                        vm.ErrorLogText = result.LogFileText;

                        // Pairs a new view with the filled view model in a window the user can
                        // resize by its grip, passing 600 and 600 as the last two arguments.
                        App.DisplayWPFWindow(null, "File Sync Error Log", System.Windows.ResizeMode.CanResizeWithGrip, new AdminUserManagement_ClientDeviceFileSyncErrorLog_WPF(), vm, 600, 600);
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                });
            }
        }
    }
}
