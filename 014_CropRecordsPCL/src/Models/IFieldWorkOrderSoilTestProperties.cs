/*
 * Declares a soil test line's data: a work order link, package, lab and lab priority, sample type,
 * depth count as text, D1 to D4, and nullable JSON settings.
 */
using System.Text.Json;

namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrderSoilTestProperties
   {
      Guid FieldWorkOrderID { get; set; }
      Guid FieldWorkOrderSoilTestID { get; set; }
      string Package { get; set; }
      int LabPriority { get; set; }
      string NumberOfDepths { get; set; }
      string SampleType { get; set; }
      string D1 { get; set; }
      string D2 { get; set; }
      string D3 { get; set; }
      string D4 { get; set; }
      string Lab { get; set; }
      Dictionary<string, JsonElement>? Settings { get; set; }

   }
}
