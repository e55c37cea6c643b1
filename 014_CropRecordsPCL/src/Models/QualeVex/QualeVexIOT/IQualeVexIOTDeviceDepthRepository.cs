/*
 * Adds a fetch-all query and a filter by depth type to the generic async repository; neither
 * method takes a cancellation token.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface IQualeVexIOTDeviceDepthRepository : IAsyncRepository<IQualeVexIOTDeviceDepthProperties>
{
    Task<IEnumerable<IQualeVexIOTDeviceDepthProperties>> GetAllAsync();
    Task<IEnumerable<IQualeVexIOTDeviceDepthProperties>> GetByTypeAsync(QualeVexIOTDeviceDepthType type);
}
