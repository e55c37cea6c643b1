/*
 * Header for a field history report tied to one farm and one farm contact, with its report data
 * held as a JSON string tagged by ReportDataVersion. IFieldHistoryReportFields returns the
 * per-field entries, which carry the same FieldHistoryReportID and their own JSON payload.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface IFieldHistoryReport
    {
        string Description { get; set; }
        IFarm IFarm { get; set; }
        IFarmContact IFarmContact { get; set; }
        Guid FarmContactID { get; set; }
        Guid FarmID { get; set; }
        Guid FieldHistoryReportID { get; set; }
        string ReportDataJSON { get; set; }
        string ReportDataVersion { get; set; }
        DateTime ReportDate { get; set; }
        bool Delete();

        void Delete(bool AddRevision);

        bool Load(Guid FieldHistoryReportIDToLoad);

        bool Reload();

        Guid RowID();

        bool Save();

        List<IFieldHistoryReportField> IFieldHistoryReportFields();
    }
}
