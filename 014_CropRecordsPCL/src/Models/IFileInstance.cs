
/*
 * Declares a file instance record with save, delete and a full file path.
 */
namespace CropRecordsPCL.Models
{
   public interface IFileInstance : IFileInstanceProperties
   {
      bool ExistsInDatabase { get; set; }

      void Delete();

      void Save();
      string FullFilePath();
   }
}
