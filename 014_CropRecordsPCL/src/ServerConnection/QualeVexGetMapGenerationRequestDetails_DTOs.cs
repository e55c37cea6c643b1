/*
 * Carries the request ID for one map generation request and the detailed result returned for it:
 * status, log text, owning field, scheduling values, and request and completion timestamps.
 * Strings and Guids default to empty, so none is null on a new instance.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class QualeVexGetMapGenerationRequestDetailsRequestDTO
    {
        public System.Guid QualeVexMapRequestID { get; set; } = System.Guid.Empty;
    }

    public class QualeVexGetMapGenerationRequestDetailsResultDTO
    {
        public string Status { get; set; } = "";
        public string LogData { get; set; } = "";

        public System.Guid FieldID { get; set; } = System.Guid.Empty;
        public string FieldName { get; set; } = "";
        public System.Guid QualeVexMapRequestID { get; set; } = System.Guid.Empty;
        public long LocalDateTimeToRunWaterModelsAt { get; set; }
        public long Priority { get; set; }
        public long RequestTimeStampTicks { get; set; }
        public long CompletedTimeStampTicks { get; set; }

    }

}
