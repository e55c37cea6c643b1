/*
 * Record DTO that implements the record properties, plus extensions that copy those properties
 * into a new DTO or onto an existing target.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT
{
    public class QualeVexIOTRecordDto : IQualeVexIOTRecordProperties
    {
        public Guid QualeVexIOTRecordId { get; set; }
        public Guid QualeVexIOTQueueMessageId { get; set; }

        public int QualeVexIOTSystemSerialNumber { get; set; }
        public int SequenceNumber { get; set; }
        public long RetrievedTicks { get; set; }
    }


    public static class QualeVexIOTRecordExtensions
    {
        /// <summary>
        /// Copies all five fields, including the record id.
        /// </summary>
        public static QualeVexIOTRecordDto ToDto(this IQualeVexIOTRecordProperties that)
        {
            return new QualeVexIOTRecordDto()
            {
                QualeVexIOTRecordId = that.QualeVexIOTRecordId,
                QualeVexIOTQueueMessageId = that.QualeVexIOTQueueMessageId,
                QualeVexIOTSystemSerialNumber = that.QualeVexIOTSystemSerialNumber,
                SequenceNumber = that.SequenceNumber,
                RetrievedTicks = that.RetrievedTicks
            };
        }


        /// <summary>
        /// Copies the four non-id fields onto the target; its record id changes only when includeId
        /// is true.
        /// </summary>
        public static void FromDto(
            this IQualeVexIOTRecordProperties that,
            IQualeVexIOTRecordProperties dto,
            bool includeId = false)
        {
            that.QualeVexIOTQueueMessageId = dto.QualeVexIOTQueueMessageId;
            that.QualeVexIOTSystemSerialNumber = dto.QualeVexIOTSystemSerialNumber;
            that.SequenceNumber = dto.SequenceNumber;
            that.RetrievedTicks = dto.RetrievedTicks;
            if (includeId)
            {
                that.QualeVexIOTRecordId = dto.QualeVexIOTRecordId;
            }
        }
    }
}
