
/*
 * Declares downloading a referenced file into a folder and returning a string. The
 * useForwardSlashes option defaults to true.
 */
namespace CropRecordsPCL.Models
{
   public interface IFileInstanceDownloaderRepository
   {
      Task<string> DownloadToFolder(IFileReferenceProperties target, string folder,
         bool useForwardSlashes = true, CancellationToken? cancellationToken = null);

   }
}
