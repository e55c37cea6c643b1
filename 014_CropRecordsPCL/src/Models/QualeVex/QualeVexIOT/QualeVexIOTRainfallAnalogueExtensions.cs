/*
 * Copies rainfall analogue fields between implementations of the same interface, in either
 * direction.
 */
namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT
{
    public static class QualeVexIOTRainfallAnalogueExtensions
    {
        /// <summary>
        /// Builds a new DTO with all four fields, including the analogue's own id.
        /// </summary>
        public static QualeVexIOTRainfallAnalogueDto ToDto(this IQualeVexIOTRainfallAnalogueProperties that)
        {
            return new QualeVexIOTRainfallAnalogueDto()
            {
                QualeVexIOTRecordId = that.QualeVexIOTRecordId,
                QualeVexIOTRainfallAnalogueId = that.QualeVexIOTRainfallAnalogueId,
                Key = that.Key,
                Value = that.Value
            };
        }

        /// <summary>
        /// Overwrites the target's record id, key and value. The target keeps its own analogue id
        /// unless includeId is true.
        /// </summary>
        public static void FromDto(
            this IQualeVexIOTRainfallAnalogueProperties that,
            IQualeVexIOTRainfallAnalogueProperties dto,
            bool includeId = false)
        {
            that.QualeVexIOTRecordId = dto.QualeVexIOTRecordId;
            that.Key = dto.Key;
            that.Value = dto.Value;

            if (includeId)
            {
                that.QualeVexIOTRainfallAnalogueId = dto.QualeVexIOTRainfallAnalogueId;
            }
        }
    }
}
