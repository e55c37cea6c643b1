/*
 * One field's entry in a field history report, tied to the report by FieldHistoryReportID. It
 * holds its own versioned JSON data and a settable IField reference.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldHistoryReportField
    {
        IField IField { get; set; }
        Guid FieldHistoryReportFieldID { get; set; }
        Guid FieldHistoryReportID { get; set; }
        Guid FieldID { get; set; }
        string ReportDataJSON { get; set; }
        string ReportDataVersion { get; set; }
        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid FieldHistoryReportFieldIDToLoad);

        Guid RowID();

        bool Save();
    }
}
