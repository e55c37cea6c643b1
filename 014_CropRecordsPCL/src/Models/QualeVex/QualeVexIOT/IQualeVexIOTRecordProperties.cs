/*
 * Header of one record: Guid ids for itself and its queue message, the system serial, a sequence
 * number and the retrieved time in ticks.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTRecordProperties
{
    Guid QualeVexIOTRecordId { get; set; }
    Guid QualeVexIOTQueueMessageId { get; set; }
    int QualeVexIOTSystemSerialNumber { get; set; }
    int SequenceNumber { get; set; }
    long RetrievedTicks { get; set; }
}
