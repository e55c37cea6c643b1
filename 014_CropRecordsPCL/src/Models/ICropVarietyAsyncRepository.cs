/*
 * Narrows the generic async repository to variety properties and adds a listing call. Its
 * cancellation token must be passed, since it has no default.
 */
using CropRecordsPCL.Helper;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models
{
    public interface ICropVarietyAsyncRepository : IAsyncRepository<ICropVarietyProperties>
    {
        Task<IEnumerable<ICropVarietyProperties>> GetCropVarieties(CancellationToken cancelToken);
    }
}
