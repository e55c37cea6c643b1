using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Models;

/// <summary>
/// Async access to fertility plan blends.
/// </summary>
public interface IFertilityPlanBlendAsyncRepository : IAsyncRepository<IFertilityPlanBlendProperties>
{
    /// <summary>
    /// Get a list of fertility plan blends associated with the given fertility plan.
    /// </summary>
    /// <param name="fertilityPlanId">The id of the fertility plan to be associated with each blend.</param>
    Task<IEnumerable<IFertilityPlanBlendProperties>> FertilityPlanBlends(Guid fertilityPlanId, bool deleted = false,
        CancellationToken? cancellationToken = default);
}
