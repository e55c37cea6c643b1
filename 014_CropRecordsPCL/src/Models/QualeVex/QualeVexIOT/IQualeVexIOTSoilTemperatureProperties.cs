/*
 * One soil temperature reading, linked by id to its record, its string device id and its device
 * depth.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTSoilTemperatureProperties
{
    Guid QualeVexIOTSoilTemperatureId { get; set; }
    Guid QualeVexIOTRecordId { get; set; }
    string QualeVexIOTDeviceId { get; set; }
    Guid QualeVexIOTDeviceDepthId { get; set; }
    double Value { get; set; }
}
