/*
 * Holds a device depth's id, numeric value and depth type. Its extension methods copy between any
 * implementation of the depth property interface and the DTO. ToDto always copies the id, while
 * FromDto copies it only when includeId is true, so an update keeps the target's existing Guid by
 * default.
 */
using System;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTDeviceDepthDto : IQualeVexIOTDeviceDepthProperties
{
    public Guid QualeVexIOTDeviceDepthId { get; set; }
    public double Value { get; set; }
    public QualeVexIOTDeviceDepthType Type { get; set; }
}

public static class QualeVexIOTDeviceDepthExtensions
{
    public static QualeVexIOTDeviceDepthDto ToDto(this IQualeVexIOTDeviceDepthProperties that)
    {
        return new QualeVexIOTDeviceDepthDto
        {
            QualeVexIOTDeviceDepthId = that.QualeVexIOTDeviceDepthId,
                Value = that.Value,
                Type = that.Type
        };
    }
    public static void FromDto(this IQualeVexIOTDeviceDepthProperties that, IQualeVexIOTDeviceDepthProperties dto, bool includeId = false)
    {
        that.Value = dto.Value;
        that.Type = dto.Type;
        if (includeId)
        {
            that.QualeVexIOTDeviceDepthId = dto.QualeVexIOTDeviceDepthId;
        }
    }
}
