
/*
 * Declares a work order's priority as a number plus two text forms. Its only Guid is
 * FieldWorkOrderID, and Load takes that work order id.
 */
namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrderPriority
   {
      Guid FieldWorkOrderID { get; set; }
      int Priority { get; set; }
      string PriorityDescription { get; set; }
      string PriorityString { get; set; }

      long SortOrder { get; set; }

      void Delete();

      void Delete(bool AddRevision);

      bool Load(Guid FieldWorkOrderIDToLoad);

      Guid RowID();

      void Save();
   }
}
