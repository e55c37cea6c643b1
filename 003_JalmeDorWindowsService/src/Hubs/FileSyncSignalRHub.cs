/*
 * SignalR hub that clients connect to at /filesyncsignalr to receive broadcast notices. It keeps
 * no state of its own: it logs its construction and each client-sent SendMessage call, and it logs
 * each connect and disconnect before passing them on to the base Hub.
 */
using Microsoft.AspNetCore.SignalR;
using NLog;

namespace JalmeDorWindowsService.Hubs;

public class FileSyncSignalRHub : Hub
{
    private readonly Logger _logger;

    public FileSyncSignalRHub(Logger logger)
    {
        _logger = logger;
        _logger?.Error($"FileSyncSignalRHub ctor");
    }

    public async Task SendMessage(string user, string message)
    {
        _logger?.Error($"FileSyncSignalRHub-->SendMessage - {user} - {message}");
    }

    public override async Task OnConnectedAsync()
    {
        _logger?.Error($"FileSyncSignalRHub-->OnConnectedAsync");

        await base.OnConnectedAsync();
    }

    public override async Task OnDisconnectedAsync(Exception exception)
    {
        _logger?.Error($"FileSyncSignalRHub-->OnDisconnectedAsync");

        await base.OnDisconnectedAsync(exception);
    }
}
