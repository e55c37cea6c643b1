/*
 * Declares a report row tied to a crop planting with a status string; ExistsInDatabase is
 * read-only, beside Load, Reload, Save and two Delete overloads.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IYPPReport
    {
        Guid YPPReportID { get; set; }

        Guid CropPlantingID { get; set; }

        string ReportStatus { get; set; }

        void Delete();
        void Delete(Boolean AddRevision);
        bool Load(Guid cropPlantingSummaryImageIDToLoad);
        bool Reload();
        Guid RowID();
        void Save();

        bool ExistsInDatabase { get; }
    }
}
