/*
 * Outcomes of an upload request; NotStarted is 0 and so the default.
 */
namespace CropRecordsPCL.FileSync
{
    public enum CRFileSyncUploadRequestStatus
    {
        NotStarted,
        FileDoesNotExist,
        Success,
        Errors,
        FileAlreadyUploaded,
        FailedToConfirm,
        FailedToUpload
    }
}
