/*
 * Declares a saved VR default record that is loaded by a field id and exposes its map as an
 * IFileReference.
 */
using CropRecordsPCL.Models.Field.FieldVRDefault;

namespace CropRecordsPCL.Models
{
   public interface IFieldVRDefault : IFieldVRDefaultProperties
   {
      bool Delete();

      bool Delete(bool AddRevision);

      bool Load(Guid FieldIDToLoad);

      bool Reload();

      Guid RowID();

      bool Save();

      IFileReference IMapFileReference();
   }
}
