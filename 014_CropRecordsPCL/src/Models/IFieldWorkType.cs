
/*
 * Declares a field work type with a description, sort order and obsolete flag. Its Save and Delete
 * calls return bool.
 */
namespace CropRecordsPCL.Models
{
   public interface IFieldWorkType
   {
      string Description { get; set; }

      Guid FieldWorkTypeID { get; set; }

      bool Obsolete { get; set; }

      long SortOrder { get; set; }

      bool Delete();

      bool Delete(bool AddRevision);

      bool Load(Guid FieldWorkTypeIDToLoad);

      Guid RowID();

      bool Save();
   }
}
