/*
 * Records a PDF file reference for a field history report, together with the farm, the farm
 * contact and the report date.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldHistoryReportPDF
    {
        Guid FarmContactID { get; set; }
        Guid FarmID { get; set; }
        Guid FieldHistoryReportID { get; set; }
        Guid FieldHistoryReportPDFID { get; set; }
        Guid FileReferenceID { get; set; }
        DateTime ReportDate { get; set; }

        void Delete();

        void Delete(bool AddRevision);

        Guid RowID();

        void Save();
    }
}
