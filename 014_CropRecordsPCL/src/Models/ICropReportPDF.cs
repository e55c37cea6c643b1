/*
 * Declares a stored PDF of a crop report. It records the farm, contact, file reference and report
 * date, and its persistence calls return void.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropReportPDF
    {
        System.Guid CropReportID { get; set; }
        System.Guid CropReportPDFID { get; set; }
        System.Guid FarmContactID { get; set; }
        System.Guid FarmID { get; set; }
        System.Guid FileReferenceID { get; set; }
        System.DateTime ReportDate { get; set; }

        void Delete();
        void Delete(System.Boolean AddRevision);
        System.Guid RowID();
        void Save();
    }
}
