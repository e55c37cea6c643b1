/*
 * Defines the request and result shapes for the field map-generation details call. The request
 * holds one field ID, and the result lists that field's map requests split into unprocessed and
 * processed entries. Every string, Guid and list starts at an empty value, so a new instance has
 * no null members until one is assigned.
 */
namespace CropRecordsPCL.ServerConnection
{
    #region Request
    public class QualeVexMapGenerationDetailsForFieldRequestDTO
    {
        public System.Guid FieldID { get; set; } = System.Guid.Empty;

    }
    #endregion

    #region Result

    public class QualeVexMapGenerationDetailsForFieldResultDTO
    {
        public System.Guid FieldID { get; set; } = System.Guid.Empty;
        public string FieldName { get; set; } = "";

        /// <summary>
        /// Unprocessed entries carry no Status or CompletedTimeStampTicks; those fields appear only
        /// on the processed entry type below.
        /// </summary>
        public System.Collections.Generic.List<QualeVexMapGenerationDetailsForFieldResult_UnProcessedRequest_DTO> UnprocessedRequests { get; set; } = new System.Collections.Generic.List<QualeVexMapGenerationDetailsForFieldResult_UnProcessedRequest_DTO>();
        public System.Collections.Generic.List<QualeVexMapGenerationDetailsForFieldResult_ProcessedRequest_DTO> ProcessedRequests { get; set; } = new System.Collections.Generic.List<QualeVexMapGenerationDetailsForFieldResult_ProcessedRequest_DTO>();
    }

    public class QualeVexMapGenerationDetailsForFieldResult_UnProcessedRequest_DTO
    {
        public System.Guid QualeVexMapRequestID { get; set; } = System.Guid.Empty;

        public long LocalDateTimeToRunWaterModelsAt { get; set; }
        public long Priority { get; set; }
        public long RequestTimeStampTicks { get; set; }

    }

    public class QualeVexMapGenerationDetailsForFieldResult_ProcessedRequest_DTO
    {
        /// <summary>
        /// Has the same ID, scheduling and request timestamp fields as the unprocessed entry, plus
        /// Status and CompletedTimeStampTicks.
        /// </summary>
        public System.Guid QualeVexMapRequestID { get; set; } = System.Guid.Empty;

        public string Status { get; set; } = "";

        public long LocalDateTimeToRunWaterModelsAt { get; set; }
        public long Priority { get; set; }
        public long RequestTimeStampTicks { get; set; }
        public long CompletedTimeStampTicks { get; set; }
    }


    #endregion
}
