/*
 * One soil moisture reading, linked by id to its record, device and device depth, and holding both
 * a raw Value and a FilteredValue.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTSoilMoistureProperties
{
    Guid QualeVexIOTSoilMoistureId { get; set; }
    Guid QualeVexIOTRecordId { get; set; }
    string QualeVexIOTDeviceId { get; set; }
    Guid QualeVexIOTDeviceDepthId { get; set; }
    double Value { get; set; }
    double FilteredValue { get; set; }
}
