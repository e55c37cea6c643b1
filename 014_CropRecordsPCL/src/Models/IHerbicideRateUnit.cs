
/*
 * Declares a herbicide rate unit held as three text parts, Unit, UnitOf and UnitPer, with a sort
 * order.
 */
namespace CropRecordsPCL.Models
{
   public interface IHerbicideRateUnit
   {
      Guid HerbicideRateUnitID { get; set; }

      long SortOrder { get; set; }

      string Unit { get; set; }

      string UnitOf { get; set; }

      string UnitPer { get; set; }

      void Delete();

      void Delete(bool AddRevision);

      bool Load(Guid HerbicideRateUnitIDToLoad);

      Guid RowID();

      void Save();
   }
}
