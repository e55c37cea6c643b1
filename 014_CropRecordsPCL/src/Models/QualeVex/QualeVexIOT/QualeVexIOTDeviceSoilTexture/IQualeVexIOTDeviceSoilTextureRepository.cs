/*
 * Generic async repository for device soil textures, plus a batch lookup of the textures for
 * several device ids at once.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTDeviceSoilTexture;

public interface IQualeVexIOTDeviceSoilTextureRepository : IAsyncRepository<IQualeVexIOTDeviceSoilTextureProperties>
{
    Task<IEnumerable<IQualeVexIOTDeviceSoilTextureProperties>> GetByDeviceIdAsync(
        IEnumerable<string> qualeVexIOTDeviceIds);
}
