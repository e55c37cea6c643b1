/*
 * Declares report data that carries its own version and can render itself as JSON text.
 */
namespace CropRecordsPCL.Models
{
   public interface IGeneralFarmReport_Data
   {
      string ReportDataVersion { get; set; }
      string ToJson();
   }
}
