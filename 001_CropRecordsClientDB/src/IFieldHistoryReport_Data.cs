/*
 * Contract for versioned field history report data that serializes to JSON, plus the kinds of
 * history entry.
 */
namespace CropRecordsClientDB
{
    public interface IFieldHistoryReport_Data
    {
        string ReportDataVersion { get; set; }
        string ToJson();
    }

    public enum CropPlantingHistoryType
    {
        /// <summary>
        /// Unknown is zero, so an unset value reads as Unknown.
        /// </summary>
        Unknown = 0,
        WeedObservation = 1,
        FieldOperation = 2,
        SprayApplication = 3,
        HarvestOperation = 4,
        FieldWorkOrder = 5,
        FieldOperationFieldWork = 6,
        FieldWorkOrderFieldWork = 7,
        HarvestWorkOrder = 8,
        SprayWorkOrder = 9
    }

}
