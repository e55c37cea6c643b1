/*
 * Download status values; Stopped is 0 and so the default.
 */
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.FileDownloads
{
    public enum CRFileDownloadStatusEnum
    {
        Stopped,
        Downloading,
        Errors,
        Processing,
        Done
    }
}
