using System;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;

namespace RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;

public class QualeVexIOTDeviceSoilTextureDto : IQualeVexIOTDeviceSoilTextureProperties
{
    public Guid QualeVexIOTDeviceSoilTextureId { get; set; }

    /// <summary>
    /// The QualeVex IOT Device Id (the device DevEui).
    /// </summary>
    public string QualeVexIOTDeviceId { get; set; } = string.Empty;
    /// <summary>
    /// Each texture belongs to one device layer, so a multi-layer probe has one row per layer.
    /// </summary>
    public QualeVexIOTSoilTextureType QualeVexIOTSoilTextureType { get; set; }

    /// <summary>
    /// Layer 0, 1 or 2 - When the probe has multiple layers with different textures.
    /// </summary>
    public int Layer { get; set; }
}
