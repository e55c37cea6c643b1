
/*
 * Declares a link between a general farm report and a file reference, with persistence calls that
 * return bool.
 */
namespace CropRecordsPCL.Models
{
   public interface IGeneralFarmReportFile
   {
      Guid FileReferenceID { get; set; }
      Guid GeneralFarmReportFileID { get; set; }
      Guid GeneralFarmReportID { get; set; }
      bool Delete();
      bool Delete(bool AddRevision);
      bool Load(Guid GeneralFarmReportFileIDToLoad);
      Guid RowID();
      bool Save();
   }
}
