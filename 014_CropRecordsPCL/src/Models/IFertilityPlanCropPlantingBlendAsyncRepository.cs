/*
 * Adds one query returning the planting blend records under a given plan crop planting ID, with an
 * optional cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models;

public interface IFertilityPlanCropPlantingBlendAsyncRepository : IAsyncRepository<IFertilityPlanCropPlantingBlendProperties>
{
    Task<IEnumerable<IFertilityPlanCropPlantingBlendProperties>> GetFertilityPlanCropPlantingBlendsForPlan(
        Guid fertilityPlanCropPlantingId, CancellationToken? cancellationToken = default);
}
