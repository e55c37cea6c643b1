namespace CropRecordsPCL.Models;

/// <summary>
/// Copies file-source settings between instances without raising change events on the target.
/// </summary>
public static class FileSourcePropertiesExtensions
{
    // Copies data from the source instance to the target.
    // The target is typically the in-memory INSTANCE of the object already loaded from the database.
    // In cases where the source instance is an object that was loaded independently from the database and will not be saved to the database by the source instance we need to copy the data over.
    // If this were done in the object we would want to raise events like DataPropertyChanged, ActiveFlagWasSet etc and empty json cached values.
    // Also, copying the ID is generally not advisable unless you know what you are doing.
    public static void FromInstance(this IFileSourceProperties target, IFileSourceProperties source, bool includeId)
    {
        target.Description = source.Description;
        target.FileSourceType = source.FileSourceType;
        target.UploadPriority = source.UploadPriority;
        target.DownloadPriority = source.DownloadPriority;
        target.UploadsEnabled = source.UploadsEnabled;
        target.DownloadsEnabled = source.DownloadsEnabled;
        target.BucketName = source.BucketName;
        target.S3FolderPath = source.S3FolderPath;
        target.BaseFolderPath = source.BaseFolderPath;
        target.Deleted = source.Deleted;
        target.Disabled = source.Disabled;
        target.Category = source.Category;

        // The ID is copied only on request, so by default the target keeps its own identity.
        if (includeId)
        {
            target.FileSourceID = source.FileSourceID;
        }
    }
}
