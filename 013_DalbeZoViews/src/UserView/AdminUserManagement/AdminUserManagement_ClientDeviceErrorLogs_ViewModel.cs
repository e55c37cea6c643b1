/*
 * Loads one client device's error log list from the server and exposes it as a bindable list of
 * row view models. SetData clears the list and runs the server request on a background task. A
 * continuation then rebuilds the list from the result on the synchronization context that was
 * current when SetData was called, so SetData must run on a thread that has one, such as the UI
 * thread. Each row is resolved from the service provider, given the same app and filled from one
 * log entry. Accept and Cancel both just close the parent window.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.UserView.AdminUserManagement;

[CropRecordsPCL.SRDITransient]
public class AdminUserManagement_ClientDeviceErrorLogs_ViewModel : ViewModelBase
{
    private readonly MELLAREXServerConnection? serverConnection;
    private readonly IServiceProvider serviceProvider;
    /// <summary>
    /// One list instance lasts for the life of the view model and is cleared and refilled rather
    /// than replaced, so bindings to LogEntries stay attached.
    /// </summary>
    private readonly BindingList<AdminUserManagement_ClientDeviceErrorLogRow_ViewModel> logentries;
    public AdminUserManagement_ClientDeviceErrorLogs_ViewModel(MELLAREXServerConnection serverConnection, IServiceProvider serviceProvider)
    {
        this.serverConnection = serverConnection;
        this.serviceProvider = serviceProvider;
        this.logentries = new BindingList<AdminUserManagement_ClientDeviceErrorLogRow_ViewModel>();
    }

    public BindingList<AdminUserManagement_ClientDeviceErrorLogRow_ViewModel> LogEntries => this.logentries;

    /// <summary>
    /// Load the error logs for the specified device
    /// </summary>
    /// <param name="app"></param>
    /// <param name="otherClientDeviceID"></param>
    public void SetData(CropRecordsApp app, Guid otherClientDeviceID)
    {
        this.App = app;
        // Emptied at once, so the view shows no stale rows from a previous device while the
        // request runs.
        this.logentries.Clear();

        // Captured by both lambdas: the background task writes it, and the continuation reads it
        // only after that task has finished.
        UserManagementGetClientDeviceErrorLogsResultDTO? result = null;
        // If the request throws, the task faults but the continuation still runs, and it finds
        // result still null.
        Task.Run(async () => { result = await UserManagementGetClientDeviceErrorLogsRequest.UserManagementGetClientDeviceErrorLogs(this.serverConnection!, otherClientDeviceID); }).ContinueWith((t) =>
        {
            // A null result or one flagged with errors leaves the list empty and shows no message.
            if (result != null)
            {
                if (!result.Errors)
                {
                    // Cleared again on the UI thread, so the list holds only this result's rows
                    // even if another SetData call added rows in the meantime.
                    this.logentries.Clear();
                    foreach (var item in result.Logs)
                    {
                        // GetRequiredService throws InvalidOperationException if the row type is
                        // not registered with the container.
                        AdminUserManagement_ClientDeviceErrorLogRow_ViewModel newItem = serviceProvider.GetRequiredService<AdminUserManagement_ClientDeviceErrorLogRow_ViewModel>();
                        newItem.SetApp(this.App);
                        newItem.ClientDeviceErrorLogID = item.ClientDeviceErrorLogID;
                        newItem.Description = item.Description;
                        newItem.LogFileLength = item.LogFileLength;
                        // A tick count of zero is kept as DateTime.MinValue. Any other value
                        // becomes a DateTime of Unspecified kind, which ToLocalTime treats as UTC.
                        newItem.UploadDate = item.UploadDateTicks == 0 ? DateTime.MinValue : new DateTime(item.UploadDateTicks);
                        this.logentries.Add(newItem);
                    }
                }
            }
        }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    /// <summary>
    /// Accept command.
    /// </summary>
    public ICommand AcceptCommand => new DelegateCommand(() => { this.CloseParentWindow(); });

    /// <summary>
    /// Cancel command.
    /// </summary>
    public ICommand CancelCommand => new DelegateCommand(() => { this.CloseParentWindow(); });
}
