/*
 * Contract for a sync controller that starts asynchronously, starts its IPC server separately, and
 * stops.
 */
namespace CropRecordsClientDB
{
    public interface IFileSyncController
    {
        System.Threading.Tasks.Task Start(bool inAppOnly, bool startedFromWindowsService);
        void StartIPCServer(bool inAppOnly, bool startedFromWindowsService);
        void Stop();

    }
}
