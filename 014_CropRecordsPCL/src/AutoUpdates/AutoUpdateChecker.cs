/*
 * Checks with the user's server whether this client must update. Each CheckForUpdates call builds
 * a server client from the user's current server name and runs the server's synchronous check on
 * the thread pool. The check sends the user name, an empty string, the client device ID, the
 * client type from the file sync options and this device's version.
 */
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.AutoUpdates;

/// <summary>
/// Asks the user's server, as the program's update check does, whether this client must update.
/// </summary>
[SRDISingletonAsInterfaces]
public class AutoUpdateChecker : IAutoUpdateChecker
{
    private readonly ILogger<CropRecordsServer> _logger;
    private readonly IClientDeviceUser _clientDeviceUser;
    private readonly CRHttpWrapper _httpWrapper;
    private readonly ICRIO _crIO;
    private readonly ITempDirectoryPaths _tempDirectoryPaths;
    private readonly CRFileSyncClientOptions _crFileSyncClientOptions;

    public AutoUpdateChecker(ILogger<CropRecordsServer> logger, IClientDeviceUser clientDeviceUser, CRHttpWrapper httpWrapper,
        ICRIO crIO, ITempDirectoryPaths tempDirectoryPaths, CRFileSyncClientOptions crFileSyncClientOptions)
    {
        _logger = logger;
        _clientDeviceUser = clientDeviceUser;
        _httpWrapper = httpWrapper;
        _crIO = crIO;
        _tempDirectoryPaths = tempDirectoryPaths;
        _crFileSyncClientOptions = crFileSyncClientOptions;
    }

    public Task<CheckForUpdatesResult> CheckForUpdates()
    {
        // A new server client is made on every call, so the server name is read each time rather
        // than once at construction.
        var server = new CropRecordsServer(_logger, _httpWrapper, new ServerInfo(_clientDeviceUser.ServerName), _crIO, _tempDirectoryPaths);
        // Task.Run moves the blocking server call off the caller's thread; the returned task
        // finishes with the server's result.
        return Task.Run(() => server.CheckForUpdates(_clientDeviceUser.UserName, "", _clientDeviceUser.ClientDeviceID.ToString(),
            _crFileSyncClientOptions.ClientType.ToString(), _clientDeviceUser.GetClientDeviceVersion()));
    }
}
