/*
 * Carries one queued message's text, its state and message ids, a serial number and when it was
 * retrieved.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class SwaterWaterIOTQueueMessageMonitoringDto
{
    public Guid QueueMessageStateId { get; set; }
    public Guid QueueMessageId { get; set; }
    public string Message { get; set; } = string.Empty;
    public int SerialNumber { get; set; }
    public DateTime RetrievedDate { get; set; }
}
