/*
 * Points a PDF of an adjacent crop report at a file reference, together with farm, contact and
 * report date. It has no Load, only save, delete and row ID.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IAdjacentCropReportPDF
    {

        Guid AdjacentCropReportID { get; set; }
        Guid AdjacentCropReportPDFID { get; set; }
        Guid FarmContactID { get; set; }
        Guid FarmID { get; set; }
        Guid FileReferenceID { get; set; }
        DateTime ReportDate { get; set; }

        void Delete();
        void Delete(bool AddRevision);
        Guid RowID();
        void Save();
    }
}
