/*
 * Runs one asynchronous update check and returns a CheckForUpdatesResult.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.AutoUpdates;

public interface IAutoUpdateChecker
{
    Task<CheckForUpdatesResult> CheckForUpdates();
}
