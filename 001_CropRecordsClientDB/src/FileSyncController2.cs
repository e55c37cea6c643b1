/*
 * Starts file syncing for the wrapper. It creates the config directory, hands the directory
 * monitor to the shared FileSyncGlobal, and starts the saved client device users. Then, in in-app
 * mode only, it publishes an in-process IPC server in FileSyncGlobal_InApp, where the in-app
 * client's Connect picks it up. The server is created only after the saved users have started. A
 * failure while creating it is logged rather than thrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsClientDB.Sync;
using CropRecordsClientDB_Standard;
using CropRecordsClientDB_Standard.FileSyncService;
using CropRecordsPCL.Models;
using NLog;

namespace CropRecordsClientDB
{
    public class FileSyncController2 : IFileSyncController
    {
        private readonly FileSyncDirectoryMonitor _fileSyncDirectoryMonitor;
        private FileSyncGlobal _fileSyncGlobal;
        private readonly IClientDeviceUserLoginSettings _clientDeviceUserLoginSettings;

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public FileSyncController2(FileSyncDirectoryMonitor fileSyncDirectoryMonitor, FileSyncGlobal fileSyncGlobal, CancellationToken cancellationToken, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            _fileSyncDirectoryMonitor = fileSyncDirectoryMonitor;
            _fileSyncGlobal = fileSyncGlobal;
            _clientDeviceUserLoginSettings = clientDeviceUserLoginSettings;

            // If the token is already cancelled, Register runs the callback immediately.
            cancellationToken.Register(() => { Stop(); });
        }

        public async Task Start(bool inAppOnly, bool startedFromWindowsService)
        {
            _logger.Debug($"Starting FileSyncController2 1 inAppOnly:{inAppOnly}, startedFromWindowsService:{startedFromWindowsService}");

            FileSyncConfigDirectory.Create();

            _logger.Debug("Starting FileSyncController2 2");

            // Assigned before the saved users start.
            _fileSyncGlobal.FileSyncDirectoryMonitor = _fileSyncDirectoryMonitor;
            await _fileSyncGlobal.StartSavedClientDeviceUsers(inAppOnly, startedFromWindowsService, _clientDeviceUserLoginSettings).ConfigureAwait(false);

            _logger.Debug("Starting FileSyncController2 3");

            // Until this runs, the in-app client's Connect finds no server and keeps retrying.
            StartIPCServer(inAppOnly, startedFromWindowsService);
        }

        public void StartIPCServer(bool inAppOnly, bool startedFromWindowsService)
        {
            try
            {
                TryStartingIPCServer(inAppOnly, startedFromWindowsService);
            }
            catch (Exception ex)
            {
                _logger.Error(ex.ToString());
            }
        }

        private static void TryStartingIPCServer(bool inAppOnly, bool startedFromWindowsService)
        {
            if (inAppOnly)
            {
                // Uses FileSyncGlobalStatic.FileSyncGlobal, not the instance passed to the
                // constructor, because this method is static.
                FileSyncGlobal_InApp.FileSyncServiceIpcServer = new FileSyncService_IPCServer_InApp(inAppOnly, startedFromWindowsService, FileSyncGlobalStatic.FileSyncGlobal);
            }
        }

        public void Stop()
        {
        }
    }
}
