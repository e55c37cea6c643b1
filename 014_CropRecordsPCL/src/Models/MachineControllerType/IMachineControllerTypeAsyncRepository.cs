/*
 * Async repository for machine controller types that adds a listing of active types.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

namespace CropRecordsPCL.Models.MachineControllerType
{
    /// <summary>
    /// Interface.
    /// </summary>
    public interface IMachineControllerTypeAsyncRepository
        : IAsyncRepository<IMachineControllerTypeProperties>
    {

        Task<IEnumerable<IMachineControllerTypeProperties>> AllActiveAsync(CancellationToken? cancellationToken = null);
    }
}
