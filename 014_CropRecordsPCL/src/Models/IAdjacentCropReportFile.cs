/*
 * Link row joining an adjacent crop report to a file reference. Unlike IAdjacentCropReport, its
 * Delete and Save return bool.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IAdjacentCropReportFile
    {
        Guid AdjacentCropReportFileID { get; set; }
        Guid AdjacentCropReportID { get; set; }
        Guid FileReferenceID { get; set; }

        bool Delete();
        bool Delete(bool AddRevision);
        bool Load(Guid AdjacentCropReportFileIDToLoad);
        Guid RowID();
        bool Save();
    }
}
