/*
 * Creates FileSyncController2 instances. Each gets the directory monitor, cancellation token and
 * login settings passed to that call, plus the one FileSyncGlobal injected at construction, so
 * every controller from this factory shares that global.
 */
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using CropRecordsClientDB_Standard.FileSyncService;
using System.Threading;

namespace CropRecordsClientDB.Sync
{
    [SRDISingleton()]
    public class IFileSyncController_Factory_WebAPI : IFileSyncController_Factory
    {
        
        public IFileSyncController_Factory_WebAPI(FileSyncGlobal fileSyncGlobal)
        {
            this.fileSyncGlobal = fileSyncGlobal;
        }
        FileSyncGlobal fileSyncGlobal;

        public IFileSyncController Create(FileSyncDirectoryMonitor fileSyncDirectoryMonitor, CancellationToken cancellationToken, IClientDeviceUserLoginSettings clientDeviceUserLoginSettings)
        {
            return new FileSyncController2(fileSyncDirectoryMonitor, fileSyncGlobal, cancellationToken, clientDeviceUserLoginSettings);
        }
    }
}
