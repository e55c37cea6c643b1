/*
 * Fetches the file sync error logs for one client device and exposes them as a bindable list of
 * row view models, each able to open its full log. SetData clears the list and runs the request on
 * a background task. In a continuation on the caller's synchronization context, it rebuilds the
 * list from the result, so SetData must be called on a thread with such a context. Each row is
 * resolved from the service provider and handed the app its view command needs. Accept and Cancel
 * both close the parent window.
 */
using System;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL.Sync;
using SkiaSharp;

namespace DalbeZo.Views.UserView.AdminUserManagement;

[CropRecordsPCL.SRDITransient]
public class AdminUserManagement_ClientDeviceFileSyncErrorLogs_ViewModel : ViewModelBase
{
    private readonly MELLAREXServerConnection? serverConnection;
    private readonly IServiceProvider serviceProvider;
    /// <summary>
    /// One list instance for the life of the view model. SetData clears and refills it so that
    /// bindings to LogEntries keep working.
    /// </summary>
    private readonly BindingList<AdminUserManagement_ClientDeviceFileSyncErrorLogRow_ViewModel> logentries;
    public AdminUserManagement_ClientDeviceFileSyncErrorLogs_ViewModel(MELLAREXServerConnection serverConnection, IServiceProvider serviceProvider)
    {
        this.serverConnection = serverConnection;
        this.serviceProvider = serviceProvider;
        this.logentries = new BindingList<AdminUserManagement_ClientDeviceFileSyncErrorLogRow_ViewModel>();
    }

    public BindingList<AdminUserManagement_ClientDeviceFileSyncErrorLogRow_ViewModel> LogEntries => this.logentries;

    /// <summary>
    /// Load the file sync error logs for the specified device
    /// </summary>
    /// <param name="app"></param>
    /// <param name="otherClientDeviceID"></param>
    public void SetData(CropRecordsApp app, Guid otherClientDeviceID)
    {
        this.App = app;
        // Cleared before the request starts, so the window opened right after SetData shows an
        // empty list until the reply arrives.
        this.logentries.Clear();

        // Shared between the background task, which assigns it, and the continuation, which reads
        // it after the task has finished.
        UserManagementGetClientDeviceFileSyncErrorLogsResultDTO? result = null;
        Task.Run(async () => { result = await UserManagementGetClientDeviceFileSyncErrorLogsRequest.UserManagementGetClientDeviceFileSyncErrorLogs(this.serverConnection!, otherClientDeviceID); }).ContinueWith((t) =>
        {
            // A request that throws leaves result null, so it ends here like a null reply. An
            // error reply also ends without a message.
            if (result == null) return;
            if(result.Errors) return;

            {
                // Cleared again on the UI thread, so only rows from this reply remain even if an
                // earlier call filled the list in between.
                this.logentries.Clear();
                foreach (var item in result.Logs)
                {
                    // GetRequiredService throws InvalidOperationException if the row type is not
                    // registered.
                    AdminUserManagement_ClientDeviceFileSyncErrorLogRow_ViewModel newItem = serviceProvider.GetRequiredService<AdminUserManagement_ClientDeviceFileSyncErrorLogRow_ViewModel>();
                    // Without the app, the row's view command returns at its first check and opens
                    // nothing.
                    newItem.SetApp(this.App);
                    newItem.ClientDeviceFileSyncErrorLogID = item.ClientDeviceFileSyncErrorLogID;
                    newItem.Description = item.Description;
                    newItem.LogFileLength = item.LogFileLength;
                    // Zero ticks stays DateTime.MinValue. The row later shows the value converted
                    // from UTC to local time, because a DateTime built from ticks has Unspecified
                    // kind.
                    newItem.UploadDate = item.UploadDateTicks == 0 ? DateTime.MinValue : new DateTime(item.UploadDateTicks);
                    this.logentries.Add(newItem);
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
