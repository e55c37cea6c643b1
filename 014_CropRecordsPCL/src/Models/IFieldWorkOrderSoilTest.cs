/*
 * Declares a soil test line on a work order with persistence calls. Every data property repeats
 * one from IFieldWorkOrderSoilTestProperties, so a single public property in an implementing class
 * serves both declarations.
 */
using System.Text.Json;

namespace CropRecordsPCL.Models
{
   public interface IFieldWorkOrderSoilTest : IFieldWorkOrderSoilTestProperties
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
      /// <summary>
      /// Read-only here, though IFieldWorkOrder exposes a settable ExistsInDatabase.
      /// </summary>
      bool ExistsInDatabase { get;   }

      void Delete();

      void Delete(bool AddRevision);

      void Delete(bool AddRevision, Guid sourceScreen);

      void Delete(Guid SourceScreen);

      bool Load(Guid FieldWorkOrderSoilTestIDToLoad);

      Guid RowID();

      void Save();

      void Save(Guid sourceScreen);
   }
}
