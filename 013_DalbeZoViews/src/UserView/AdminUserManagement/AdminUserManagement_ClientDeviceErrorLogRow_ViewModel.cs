/*
 * Holds one row of a client-device error log list and, on command, fetches that log's full text
 * from the server and shows it in a resizable 600 by 600 window. The row's fields are filled
 * through its setters, and SetApp must supply the app before the command does anything. The fetch
 * runs on a worker task, and its continuation builds the window back on the captured
 * synchronization context.
 */
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.AdminUserManagement
{
    [SRDITransient]
    public class AdminUserManagement_ClientDeviceErrorLogRow_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Connection handed to the error log fetch request in ViewErrorLogCommand.
        /// </summary>
        private CropRecordsPCL.ServerConnection.MELLAREXServerConnection _serverConnection;

        public AdminUserManagement_ClientDeviceErrorLogRow_ViewModel(CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection)
        {
            this._serverConnection = serverConnection;
            _uploadDate = DateTime.MinValue;
            _clientDeviceErrorLogId = Guid.Empty;
            _description = "";
            
        }

        /// <summary>
        /// The constructor sets these to MinValue, Guid.Empty and an empty string, and the length
        /// keeps its default of zero.
        /// </summary>
        DateTime _uploadDate;
        Guid _clientDeviceErrorLogId;
        string _description;
        long _logFileLength;

        public DateTime UploadDate
        {
            get
            {
                return _uploadDate;
            }
            set
            {
                _uploadDate = value;
                RaisePropertyChanged(nameof(UploadDate));
                // UploadDateString is derived from this field, so bound views are told it changed
                // too.
                RaisePropertyChanged(nameof(UploadDateString));
            }
        }

        public string UploadDateString
        {
            get
            {
                // Converts to local time before formatting, so the same stored value can display
                // differently on machines in different time zones.
                return CropRecordsPCL.Helper.CRDateTimeHelper.ToCRDateAndTimeString(this._uploadDate.ToLocalTime());
            }
        }

        public Guid ClientDeviceErrorLogID
        {
            get
            {
                return _clientDeviceErrorLogId;
            }
            set
            {
                _clientDeviceErrorLogId = value;
                RaisePropertyChanged(nameof(ClientDeviceErrorLogID));
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                RaisePropertyChanged(nameof(Description));
            }
        }

        public long LogFileLength
        {
            get
            {
                return _logFileLength;
            }
            set
            {
                _logFileLength = value;
                RaisePropertyChanged(nameof(LogFileLength));
            }
        }

        public void SetApp(CropRecordsApp app)
        {
            this.App = app;
        }

        public ICommand ViewErrorLogCommand
        {
            get
            {
                // A new command object is built on every read of the property.
                return new DelegateCommand(() =>
                {
                    // Without an app there is nowhere to open the window, so the command does
                    // nothing until SetApp runs.
                    if (this.App == null)
                    {
                        return;
                    }

                    CropRecordsPCL.ServerConnection.UserManagementGetClientDeviceErrorLogResultDTO result = null;

                    System.Threading.Tasks.Task.Run(async () =>
                    {
                        result = await CropRecordsPCL.ServerConnection.UserManagementGetClientDeviceErrorLogRequest.UserManagementGetClientDeviceErrorLog(_serverConnection, _clientDeviceErrorLogId);
                    }).ContinueWith((t) =>
                    {
                        // If the request throws, the lambda never assigns result, so it stays null
                        // and the continuation returns quietly; a result flagged with errors is
                        // dropped the same way.
                        if (result == null)
                        {
                            return;
                        }
                        if (result.Errors == true)
                        {
                            return;
                        }
                        var errorLogVM = new AdminUserManagement_ClientDeviceErrorLog_ViewModel();
                        errorLogVM.Description = result.Description;
                        // The ticks become a DateTime of unspecified kind, which ToLocalTime
                        // treats as UTC before converting.
                        errorLogVM.ErrorLogDate = CropRecordsPCL.Helper.CRDateTimeHelper.ToCRDateAndTimeString(new DateTime(result.UploadDateTicks).ToLocalTime());
                        errorLogVM.ErrorLogText = result.LogFileText;
                        var errorLogWPF = new AdminUserManagement_ClientDeviceErrorLog_WPF();
                        // The continuation was scheduled with FromCurrentSynchronizationContext,
                        // captured on the thread that executed the command, so the window is
                        // created there.
                        this.App.DisplayWPFWindow(tabbedView:null, title: "Error Log", resizeMode:ResizeMode.CanResizeWithGrip, content: errorLogWPF, viewModel: errorLogVM, width: 600, height: 600);
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                });
            }
        }

    }

}
