/*
 * Builds the list of soil profiles for one device from the device itself and its lists of depths
 * and soil textures.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;
using System.Collections.Generic;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT
{
    public interface IQualeVexIOTSoilProfileFactory
    {
        List<IQualeVexIOTSoilProfileProperties> Create(IQualeVexIOTDeviceProperties device,
            List<IQualeVexIOTDeviceDepthProperties> depths,
            List<IQualeVexIOTDeviceSoilTextureProperties> textures);
    }
}
