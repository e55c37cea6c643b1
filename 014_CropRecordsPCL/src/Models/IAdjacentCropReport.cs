/*
 * Stored adjacent crop report for a farm, farm contact and crop year. Its content is held as a
 * JSON string tagged with a data version, and it has load, save and delete.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IAdjacentCropReport
    {
        Guid AdjacentCropReportID { get; set; }
        string CropFilter { get; set; }
        int CropYear { get; set; }
        Guid FarmContactID { get; set; }
        Guid FarmID { get; set; }
        string ReportDataJSON { get; set; }
        string ReportDataVersion { get; set; }
        DateTime ReportDate { get; set; }

        void Delete();
        void Delete(bool AddRevision);
        bool Load(Guid AdjacentCropReportIDToLoad);
        Guid RowID();
        void Save();
    }
}
