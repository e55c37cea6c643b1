
/*
 * Declares creating a new file reference and fetching one by id.
 */
namespace CropRecordsPCL.Models
{
   public interface IFileReferenceRepository
   {
      IFileReference CreateNew();
      IFileReference GetByID(Guid id);
   }
}
