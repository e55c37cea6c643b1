/*
 * Declares file instance data that ties a FileReferenceID to a FileSourceID, with a file name, a
 * Ready flag and a long TimeStamp.
 */
namespace CropRecordsPCL.Models
{
   public interface IFileInstanceProperties
   {
      Guid FileInstanceID { get; set; }
      string FileName { get; set; }
      Guid FileReferenceID { get; set; }
      Guid FileSourceID { get; set; }
      bool Ready { get; set; }
      long TimeStamp { get; set; }
   }
}
