using CropRecordsPCL.Models;
using Newtonsoft.Json;

// Encapsulates our own data for a field history Report Field. Will allow for tracking changes between data versions.
public interface IFieldHistoryReportField_Data : IEntity
{
    /// <summary>
    /// Version tag, so stored data can be told apart when later versions exist.
    /// </summary>
    public string ReportDataVersion { get; set; }
}
