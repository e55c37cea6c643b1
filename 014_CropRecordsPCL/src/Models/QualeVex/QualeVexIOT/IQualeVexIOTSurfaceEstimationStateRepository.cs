/*
 * Loads surface estimation states for a set of device ids as a string-keyed dictionary, and saves
 * a batch of states. Both calls take an optional cancellation token that may be null.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.QualeVex.QualeVexIOT;

public interface
    IQualeVexIOTSurfaceEstimationStateRepository
{
    Task<Dictionary<string, IQualeVexIOTSurfaceEstimationStateProperties>> GetByDeviceIdsAsync(
        IEnumerable<string> deviceIds, CancellationToken? ct = null);

    Task SaveAsync(IEnumerable<IQualeVexIOTSurfaceEstimationStateProperties> states, CancellationToken? ct = null);
}
