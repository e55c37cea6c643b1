/*
 * Converts device soil texture values to and from QualeVexIOTDeviceSoilTextureDto. ToDto turns a
 * null source into null and otherwise copies the id, device id, texture type and layer. FromDto
 * writes those values onto an existing object.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;
using RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;

public static class QualeVexIOTDeviceTextureExtensions
{
    public static QualeVexIOTDeviceSoilTextureDto? ToDto(this IQualeVexIOTDeviceSoilTextureProperties? properties)
    {
        if (properties == null)
        {
            return null;
        }

        return new QualeVexIOTDeviceSoilTextureDto
        {
            QualeVexIOTDeviceSoilTextureId = properties.QualeVexIOTDeviceSoilTextureId,
            QualeVexIOTDeviceId = properties.QualeVexIOTDeviceId,
            QualeVexIOTSoilTextureType = properties.QualeVexIOTSoilTextureType,
            Layer = properties.Layer
        };
    }
    
    public static void FromDto(this IQualeVexIOTDeviceSoilTextureProperties properties, IQualeVexIOTDeviceSoilTextureProperties dto, bool includeId = false)
    {
        properties.QualeVexIOTDeviceId = dto.QualeVexIOTDeviceId;
        properties.QualeVexIOTSoilTextureType = dto.QualeVexIOTSoilTextureType;
        properties.Layer = dto.Layer;
        // The texture's own id is copied only when includeId is true; by default the target keeps
        // its id and takes only the device, type and layer.
        if (includeId)
        {
            properties.QualeVexIOTDeviceSoilTextureId = dto.QualeVexIOTDeviceSoilTextureId;   
        }
    }
}
