/*
 * One rainfall analogue reading: a string key and a double value, tied by Guid to its parent
 * record.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTRainfallAnalogueProperties
{
    Guid QualeVexIOTRainfallAnalogueId { get; set; }
    Guid QualeVexIOTRecordId { get; set; }
    string Key { get; set; }
    double Value { get; set; }
}
