/*
 * Hosted background service that creates and starts the file-sync service wrapper with the shared
 * login settings, then idles until the host signals stop. A callback on the stopping token stops
 * the wrapper, so shutdown runs through that registration rather than through code after the loop.
 */
using CropRecordsClientDB_Standard;
using CropRecordsClientDB;
using CropRecordsClientDB.Sync;
using CropRecordsPCL.Models;
using Microsoft.AspNetCore.SignalR;
using NLog;
using JalmeDorWindowsService.Hubs;

namespace JalmeDorWindowsService.Services;

public class MainFileSyncService : BackgroundService
{
    private readonly Logger _logger;
    private readonly IHubContext<FileSyncSignalRHub> _filesyncSignalRHubContext;
    private readonly IClientDeviceUserLoginSettings _clientDeviceUserLoginSettings;
    private FileSyncServiceWrapper _serviceWrapper;

    public MainFileSyncService(Logger logger, IHubContext<FileSyncSignalRHub> filesyncSignalRHubContext, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
    {
        _logger = logger;
        _filesyncSignalRHubContext = filesyncSignalRHubContext;
        _clientDeviceUserLoginSettings = clientDeviceUserLoginSettings;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        // Code to run on service start
        _logger.Error("MainFileSyncService is starting.");

        // Register code to run on service stop
        stoppingToken.Register(() =>
        {
            // Code to run on service stop
            _logger.Error("MainFileSyncService is stopping.");
            // The callback is registered before the wrapper exists, so the null check covers a
            // stop that arrives first.
            _serviceWrapper?.Stop();

        });

        bool filesyncSignalRHubContextfound = _filesyncSignalRHubContext != null;

        _logger.Error($"filesyncSignalRHubContext found = {filesyncSignalRHubContextfound}");

        var fileSyncControllerFactory = new IFileSyncController_Factory_WebAPI(FileSyncGlobalStatic.FileSyncGlobal);
        _serviceWrapper = new CropRecordsClientDB.FileSyncServiceWrapper(true, fileSyncControllerFactory, _clientDeviceUserLoginSettings);

        _serviceWrapper.Start(false);


        while (!stoppingToken.IsCancellationRequested)
        {
            // Cancellation during the delay throws out of the loop, so the final message is logged
            // only if the stop is seen at the loop check.
            await Task.Delay(TimeSpan.FromSeconds(15), stoppingToken); // Keep the task running
        }

        // Code to run on service stop
        _logger.Error("MainFileSyncService has stopped.");
    }
}
