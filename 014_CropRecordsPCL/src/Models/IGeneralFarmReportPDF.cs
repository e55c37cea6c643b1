
/*
 * Declares a PDF record for a general farm report that links a farm, a contact and a file
 * reference with a report date. Its persistence calls return nothing.
 */
namespace CropRecordsPCL.Models
{
   public interface IGeneralFarmReportPDF
   {
      Guid FarmContactID { get; set; }

      Guid FarmID { get; set; }

      Guid FileReferenceID { get; set; }

      Guid GeneralFarmReportID { get; set; }

      Guid GeneralFarmReportPDFID { get; set; }

      DateTime ReportDate { get; set; }

      void Delete();

      void Delete(bool AddRevision);

      Guid RowID();

      void Save();
   }
}
