
/*
 * Declares a field work line on a work order, with its type, description and notes as text. Load
 * is the only call that reports success.
 */
namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrderFieldWork
   {
      string Description { get; set; }
      Guid FieldWorkOrderFieldWorkID { get; set; }
      Guid FieldWorkOrderID { get; set; }
      string FieldWorkType { get; set; }
      string Notes { get; set; }

      void Delete();

      void Delete(bool AddRevision);

      bool Load(Guid FieldWorkOrderFieldWorkIDToLoad);

      Guid RowID();

      void Save();
   }
}
