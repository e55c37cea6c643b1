/*
 * Plain implementation of the rainfall analogue properties: a keyed value tied to a record id.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT
{
    public class QualeVexIOTRainfallAnalogueDto : IQualeVexIOTRainfallAnalogueProperties
    {
        public Guid QualeVexIOTRainfallAnalogueId { get; set; }
        public Guid QualeVexIOTRecordId { get; set; }
        public string Key { get; set; }
        public double Value { get; set; }
    }
}
