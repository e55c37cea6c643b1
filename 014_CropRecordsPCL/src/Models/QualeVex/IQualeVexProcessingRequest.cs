/*
 * A processing request tied to a crop planting, field and config, with a completed flag, a Deleted
 * flag and a NodaTime Instant timestamp.
 */
using NodaTime;
using System;

namespace CropRecordsPCL.Models.QualeVex;

public interface IQualeVexProcessingRequest
{
    Guid QualeVexProcessingRequestID { get; set; }
    Guid CropPlantingID { get; set; }
    Guid FieldID { get; set; }
    bool Completed { get; set; }
    Guid QualeVexConfigId { get; set; }
    Instant TimeStamp { get; set; }
    string RequestType { get; set; }
    /// <summary>
    /// RequestJson and ResultJson are typed as QualeVexRequestV1 and QualeVexResultV1, not as
    /// strings.
    /// </summary>
    QualeVexRequestV1 RequestJson { get; set; }
    QualeVexResultV1 ResultJson { get; set; }
    bool Deleted { get; set; }
}
