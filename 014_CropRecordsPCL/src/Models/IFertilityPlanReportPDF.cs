/*
 * Record of a fertility plan report for a farm and contact, with a report date and a file
 * reference ID; it declares Save and Delete but no Load.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFertilityPlanReportPDF
    {
        void Delete();

        void Delete(bool AddRevision);

        Guid RowID();
        void Save();

        Guid FarmContactID { get; set; }
        Guid FarmID { get; set; }
        Guid FertilityPlanID { get; set; }
        Guid FertilityPlanReportPDFID { get; set; }
        Guid FileReferenceID { get; set; }
        DateTime ReportDate { get; set; }
    }
}
