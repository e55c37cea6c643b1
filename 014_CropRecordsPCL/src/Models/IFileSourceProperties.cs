
/*
 * Declares a file source's settings: type and category, bucket and folder paths, and separate
 * upload and download priorities and enable flags. Deleted and Disabled are distinct flags.
 */
namespace CropRecordsPCL.Models
{
   public interface IFileSourceProperties
   {
      Guid FileSourceID { get; set; }
      string Description { get; set; }
      string FileSourceType { get; set; }
      long UploadPriority { get; set; }
      long DownloadPriority { get; set; }
      bool UploadsEnabled { get; set; }
      bool DownloadsEnabled { get; set; }
      string BucketName { get; set; }
      string S3FolderPath { get; set; }
      string BaseFolderPath { get; set; }
      bool Deleted { get; set; }
      bool Disabled { get; set; }
      string Category { get; set; }
   }
}
