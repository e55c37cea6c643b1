
/*
 * Declares a blend line on a work order with a numeric rate, a total quantity, unit text and a
 * sort order. Load and Reload return bool, while Save and Delete return nothing.
 */
namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrderBlend
   {
      Guid BlendID { get; set; }

      Guid FieldWorkOrderBlendID { get; set; }

      Guid FieldWorkOrderID { get; set; }

      double Rate { get; set; }

      string RateUnit { get; set; }

      long SortOrder { get; set; }

      double TotalQuantityOfProduct { get; set; }

      string TotalQuantityUnit { get; set; }

      void Delete();

      void Delete(bool AddRevision);

      bool Load(Guid FieldWorkOrderBlendIDToLoad);

      bool Reload();

      Guid RowID();

      void Save();
   }
}
