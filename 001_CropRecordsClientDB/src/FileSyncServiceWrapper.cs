/*
 * Entry point of the sync service. Start creates the directory monitor, then runs the monitor
 * thread and the controller's Start on the thread pool and returns at once. Both share the monitor
 * and one cancellation token, and Stop cancels that token to signal them.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsClientDB.Sync;
using CropRecordsClientDB_Standard.FileSyncService;
using CropRecordsPCL.Models;
using NLog;

namespace CropRecordsClientDB
{
    public class FileSyncServiceWrapper
    {
        private IFileSyncController _fileSyncController;
        private FileSyncDirectoryMonitor _fileSyncDirectoryMonitor;
        private FileSyncDirectoryMonitor_Thread _fileSyncDirectoryMonitorThread;

        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        private readonly IFileSyncController_Factory _fileSyncControllerFactory;
        private readonly IClientDeviceUserLoginSettings _clientDeviceUserLoginSettings;
        private readonly Logger _logger;
        private readonly bool _startedFromWindowsService;

        public FileSyncServiceWrapper(bool startedFromWindowsService, IFileSyncController_Factory fileSyncControllerFactory, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            _startedFromWindowsService = startedFromWindowsService;
            _fileSyncControllerFactory = fileSyncControllerFactory;
            _clientDeviceUserLoginSettings = clientDeviceUserLoginSettings;
            _logger = LogManager.GetCurrentClassLogger();
        }

        public void Start(bool inAppOnly)
        {
            _logger.Debug("Starting FileSync Service");

            _fileSyncDirectoryMonitor = new FileSyncDirectoryMonitor();

            _fileSyncDirectoryMonitorThread = new FileSyncDirectoryMonitor_Thread(_fileSyncDirectoryMonitor, _cancellationTokenSource.Token);
            // The token passed to Task.Run only stops the task from starting if cancellation has
            // already happened; a running monitor sees cancellation through its own copy of the
            // token.
            Task.Run(() => _fileSyncDirectoryMonitorThread.Start(), _cancellationTokenSource.Token);

            // The factory gets the same monitor and token, so the controller can react to Stop
            // through its token registration.
            _fileSyncController = _fileSyncControllerFactory.Create(_fileSyncDirectoryMonitor, _cancellationTokenSource.Token, _clientDeviceUserLoginSettings);
            Task.Run(async () =>
            {
                await _fileSyncController.Start(inAppOnly, _startedFromWindowsService).ConfigureAwait(false);
            }, _cancellationTokenSource.Token);
        }

        public void Stop()
        {
            // Cancelling is the only stop signal; no task is awaited here.
            _cancellationTokenSource.Cancel();
            _logger.Debug("Stopping FileSync Service");
        }
    }
}
