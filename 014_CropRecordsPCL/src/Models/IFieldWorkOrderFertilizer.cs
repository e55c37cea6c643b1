
/*
 * Declares a fertilizer line on a work order. It has the same shape as IFieldWorkOrderBlend, with
 * FertilizerID in place of BlendID. Load and Reload return bool, while Save and Delete return
 * nothing.
 */
namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrderFertilizer
   {
      Guid FertilizerID { get; set; }

      Guid FieldWorkOrderFertilizerID { get; set; }

      Guid FieldWorkOrderID { get; set; }

      double Rate { get; set; }

      string RateUnit { get; set; }

      long SortOrder { get; set; }

      double TotalQuantityOfProduct { get; set; }

      string TotalQuantityUnit { get; set; }

      void Delete();

      void Delete(bool AddRevision);

      bool Load(Guid FieldWorkOrderFertilizerIDToLoad);

      bool Reload();

      Guid RowID();

      void Save();
   }
}
