/*
 * A report data object that serializes itself with ToJson and reports its ReportDataVersion.
 */
namespace CropRecordsPCL.Models
{
    public interface IFieldHistoryReportField_Data
    {
        string ReportDataVersion { get; set; }
        string ToJson();
    }
}
