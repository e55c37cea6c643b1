
/*
 * Declares a seed rate line's data: variety links, a rate and a total required, each with its
 * unit. CropAndVarietyString is the only read-only member.
 */
namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrderSeedRateProperties
   {
      string CropAndVarietyString { get; }

      Guid CropPlantingVarietyID { get; set; }
      Guid CropVarietyID { get; set; }
      string CropVarietyName { get; set; }
      Guid FieldWorkOrderID { get; set; }

      Guid FieldWorkOrderSeedRateID { get; set; }

      double Rate { get; set; }
      string RateUnit { get; set; }

      double TotalRequired { get; set; }
      string TotalRequiredUnit { get; set; }
   }
}
