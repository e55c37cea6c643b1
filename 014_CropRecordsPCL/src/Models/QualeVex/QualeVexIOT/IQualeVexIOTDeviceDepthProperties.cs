/*
 * A depth value held as a double, labelled with a QualeVexIOTDeviceDepthType and its own ID.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTDeviceDepthProperties
{
    Guid QualeVexIOTDeviceDepthId { get; set; }
    double Value { get; set; }
    QualeVexIOTDeviceDepthType Type { get; set; }
}
