/*
 * Turns a device soil-texture layer into a depth and the default texture data for that layer's
 * texture type.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;
using CropRecordsPCL.QualeVexSoilTexture;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public class QualeVexIOTSoilDepthLayer
{
    public double Depth { get; }
    public QualeVexSoilTextureData TextureData { get; }

    public QualeVexIOTSoilDepthLayer(IQualeVexIOTDeviceSoilTextureProperties layer)
    {
        Depth = SetDepth(layer.Layer);
        TextureData = layer.QualeVexIOTSoilTextureType.GetDefault();
    }

    /// <summary>
    /// Example: layer 3 gives 2 × 0.10 + 0.05 = 0.25; layer 0 would give -0.05, since the input is
    /// not range-checked.
    /// </summary>
    private static double SetDepth(int layer)
    {
        // Convert layer (1-based) to its midpoint depth in meters using 10cm layers
        return ((layer - 1) * 0.10) + 0.05;
    }
}
