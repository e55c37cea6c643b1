/*
 * Header for a farm's scouting report, recording the creating contact and the report date, with
 * bool-returning persistence. IFieldScoutingReportFields returns the per-field entries tied to it
 * by FieldScoutingReportID.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface IFieldScoutingReport
    {
        Guid CreatedByFarmContactID { get; set; }
        string Description { get; set; }
        IFarm IFarm { get; set; }
        IFarmContact IFarmContact { get; set; }
        Guid FarmID { get; set; }
        Guid FieldScoutingReportID { get; set; }
        DateTime ReportDate { get; set; }

        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid FieldScoutingReportIDToLoad);

        bool Reload();

        Guid RowID();

        bool Save();

        List<IFieldScoutingReportField> IFieldScoutingReportFields();
    }
}
