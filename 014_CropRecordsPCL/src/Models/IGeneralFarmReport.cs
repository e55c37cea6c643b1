
/*
 * Declares a general farm report for a farm and crop year, keeping its data as JSON text with a
 * version string. GetReportData returns a nullable IGeneralFarmReport_Data, so callers must handle
 * null.
 */
namespace CropRecordsPCL.Models
{
   public interface IGeneralFarmReport
   {
      int CropYear { get; set; }
      string Description { get; set; }
      IFarm IFarm { get; set; }
      IFarmContact IFarmContact { get; set; }
      Guid FarmContactID { get; set; }
      Guid FarmID { get; set; }
      string ReportDataJSON { get; set; }
      string ReportDataVersion { get; set; }
      DateTime ReportDate { get; set; }
      Guid GeneralFarmReportID { get; set; }

      bool Delete();
      bool Load(Guid generalFarmReportID);
      bool Reload();
      bool Save();
      IGeneralFarmReport_Data? GetReportData();
   }
}
