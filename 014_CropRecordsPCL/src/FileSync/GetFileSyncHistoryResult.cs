/*
 * History fetch outcomes, with UpToDate kept apart from Success.
 */
namespace CropRecordsPCL.FileSync;

public enum GetFileSyncHistoryResult
{
    Success,
    Failure,
    UpToDate
}
