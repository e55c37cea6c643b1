/*
 * Contract for building a sync controller from a directory monitor, a cancellation token and the
 * user's login settings.
 */
using System.Threading;
using CropRecordsClientDB;
using Microsoft.Extensions.Logging.Abstractions;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB_Standard.FileSyncService
{
    public interface IFileSyncController_Factory
    {
        IFileSyncController Create(FileSyncDirectoryMonitor fileSyncDirectoryMonitor, CancellationToken cancellationToken, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings);
    }
}
