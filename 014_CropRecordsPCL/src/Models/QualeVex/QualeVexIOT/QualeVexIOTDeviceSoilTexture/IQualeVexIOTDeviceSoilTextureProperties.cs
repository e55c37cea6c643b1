/*
 * Soil texture assigned to one device at an integer Layer, with its own Guid id.
 */
using System;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;

public interface IQualeVexIOTDeviceSoilTextureProperties
{
    Guid QualeVexIOTDeviceSoilTextureId { get; set; }
    string QualeVexIOTDeviceId { get; set; }
    QualeVexIOTSoilTextureType QualeVexIOTSoilTextureType { get; set; }
    int Layer { get; set; }
}
