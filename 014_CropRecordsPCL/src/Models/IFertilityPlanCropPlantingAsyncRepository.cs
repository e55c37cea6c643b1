/*
 * Adds a lookup of plan-planting links for one fertility plan, with deleted defaulting to false
 * and an optional cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models;

public interface IFertilityPlanCropPlantingAsyncRepository : IAsyncRepository<IFertilityPlanCropPlantingProperties>
{
    Task<IEnumerable<IFertilityPlanCropPlantingProperties>> ForPlan(Guid fertilityPlanId, bool deleted = false,
        CancellationToken? cancellationToken = default);
}
