
/*
 * Declares a herbicide product line on a work order. It holds the herbicide's group, name and
 * rain-fast hours as text beside HerbicideID, plus a sort order, totals and persistence calls.
 */
namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrderProduct
   {
      Guid FieldWorkOrderID { get; set; }

      Guid FieldWorkOrderProductID { get; set; }

      string HerbicideGroup { get; set; }

      Guid HerbicideID { get; set; }

      string HerbicideName { get; set; }

      string HoursRainFast { get; set; }

      string Notes { get; set; }

      string Rate { get; set; }

      string RateType { get; set; }

      long SortOrder { get; set; }

      double TotalQuantityOfProduct { get; set; }

      string TotalQuantityUnit { get; set; }

      /// <summary>
      /// Takes acres as a double. Rate here is text, unlike the double rates on blend and
      /// fertilizer lines, so any arithmetic on it needs a parse first.
      /// </summary>
      void CalculateTotals(double acres);

      void Delete();

      void Delete(bool AddRevision);

      bool Load(Guid FieldWorkOrderProductIDToLoad);

      bool Reload();

      Guid RowID();

      void Save();
   }
}
