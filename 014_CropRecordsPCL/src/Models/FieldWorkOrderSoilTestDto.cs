/*
 * Carries a work order's soil test values as plain settable properties, implementing the soil test
 * properties interface so it can be filled from, or copied into, other holders of that shape.
 */
using System.Text.Json;

namespace CropRecordsPCL.Models
{
   /// <summary>
   /// Transfer copy of a work order's soil test.
   /// </summary>
   public class FieldWorkOrderSoilTestDto : IFieldWorkOrderSoilTestProperties
   {
      public Guid FieldWorkOrderID { get; set; }
      public Guid FieldWorkOrderSoilTestID { get; set; }
      public string Package { get; set; }
      public int LabPriority { get; set; }
      public string NumberOfDepths { get; set; }
      public string SampleType { get; set; }
      public string D1 { get; set; }
      public string D2 { get; set; }
      public string D3 { get; set; }
      public string D4 { get; set; }
      public string Lab { get; set; }
      /// <summary>
      /// Settings keeps raw JSON values keyed by name and may be null.
      /// </summary>
      public Dictionary<string, JsonElement>? Settings { get; set; }
   }
}
