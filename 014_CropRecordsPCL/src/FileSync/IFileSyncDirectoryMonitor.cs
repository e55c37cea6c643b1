/*
 * Tracks sync directories: adds them, locks and unlocks each one or unlocks all at once, processes
 * the stored paths, and starts or stops monitoring.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.FileSync;

public interface IFileSyncDirectoryMonitor
{
    void AddFileSyncDirectory(FilePathApp directoryPath);

    void LockDirectory(FilePathApp directoryPath);

    void ProcessFileSyncDirectoryPaths();

    void StartMonitoringDirectories();

    void StopMonitoringDirectories();

    void UnlockAllDirectories();

    void UnlockDirectory(FilePathApp directoryPath);
}
