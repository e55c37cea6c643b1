/*
 * Pushes login-required notices from the file-sync code to every connected client of the SignalR
 * hub. Each notice is one text sent on the ReceiveMessage method: a keyword, a space, then the
 * request ID.
 */
using CropRecordsClientDB_Standard.FileSyncService;
using Microsoft.AspNetCore.SignalR;
using NLog;
using JalmeDorWindowsService.Hubs;

namespace JalmeDorWindowsService;

public class FileSyncServiceBroadcaster : IFileSyncServiceBroadcaster
{
    IHubContext<FileSyncSignalRHub> _filesyncSignalRHubContext; 

    public FileSyncServiceBroadcaster(IHubContext<FileSyncSignalRHub> filesyncSignalRHubContext)
    {
        _filesyncSignalRHubContext = filesyncSignalRHubContext;
    }

    public void BroadcastEntraRequiredMessage(Guid entraRequiredID)
    {
        // With no hub context, both methods do nothing, so notices are dropped rather than failing
        // the caller.
        if (_filesyncSignalRHubContext == null)
        {
            return;
        }

        _filesyncSignalRHubContext.Clients.All.SendAsync("ReceiveMessage", $"EntraRequired {entraRequiredID}");
    }

    public void BroadcastJalmeDorLoginRequiredMessage(Guid jalmeDorLoginRequiredID)
    {
        if (_filesyncSignalRHubContext == null)
        {
            return;
        }

        _filesyncSignalRHubContext.Clients.All.SendAsync("ReceiveMessage", $"JalmeDorLoginRequired {jalmeDorLoginRequiredID}");
    }
}
