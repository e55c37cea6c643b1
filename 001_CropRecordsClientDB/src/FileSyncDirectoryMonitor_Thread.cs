/*
 * Polls a FileSyncDirectoryMonitor, calling ProcessFileSyncDirectoryPaths every 100 ms on the
 * calling thread until the token is cancelled. Start blocks for the whole loop. Any exception ends
 * the loop and is logged at Error level rather than rethrown.
 */
using System;
using System.Threading;
using NLog;

namespace CropRecordsClientDB
{
    public class FileSyncDirectoryMonitor_Thread
    {
        private FileSyncDirectoryMonitor _fileSyncDirectoryMonitor;
        private CancellationToken _cancellationToken;
        private readonly Logger _logger;

        public FileSyncDirectoryMonitor_Thread(FileSyncDirectoryMonitor fileSyncDirectoryMonitor,
            CancellationToken cancellationToken)
        {
            _fileSyncDirectoryMonitor = fileSyncDirectoryMonitor;
            _cancellationToken = cancellationToken;
            _logger = LogManager.GetCurrentClassLogger();
        }

        public void Start()
        {
            _logger.Debug("Starting FileSyncDirectoryMonitor_Thread");
            try
            {
                MonitorDirectoryForever();
            }
            catch (Exception ex)
            {
                _logger.Error(ex.ToString());
            }
        }

        private void MonitorDirectoryForever()
        {
            // The token is checked once per pass, so a cancel takes effect within about 100 ms
            // plus one processing call.
            while (!_cancellationToken.IsCancellationRequested)
            {
                _fileSyncDirectoryMonitor.ProcessFileSyncDirectoryPaths();
                Thread.Sleep(100);
            }
        }
    }
}
