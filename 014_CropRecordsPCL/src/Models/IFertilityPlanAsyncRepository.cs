/*
 * Async fertility plan queries beyond the generic repository: plans for a farm within a planting
 * date range, plans for one planting, a farm's EmptyPlans query, and joined views pairing each
 * plan blend or plan planting with its blend, fertilizer and crop planting data. Every method
 * takes a nullable cancellation token with no default value, so callers must pass a token or null
 * explicitly.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models;

public interface IFertilityPlanAsyncRepository : IAsyncRepository<IFertilityPlanProperties>
{
    Task<IEnumerable<IFertilityPlanProperties>> InPlantingRange(Guid farmId, DateRange planted,
        CancellationToken? cancellationToken);

    /// <summary>
    /// Get fertility plans that are associated with the specified crop planting.
    /// </summary>
    Task<IEnumerable<IFertilityPlanProperties>> ForPlanting(Guid plantingId, CancellationToken? cancellationToken);

    Task<IEnumerable<IFertilityPlanProperties>> EmptyPlans(Guid farmId, CancellationToken? cancellationToken);
    Task<IEnumerable<IFertilityPlanFullBlend<IFertilityPlanBlendProperties, IBlendProperties, IFertilizerProperties>>> FullBlends(Guid fertilityPlanId, CancellationToken? cancellationToken);

    Task<IEnumerable<IFertilityPlanFullCropPlanting<IFertilityPlanCropPlantingProperties, ICropPlantingProperties>>>
        FullCropPlantings(Guid fertilityPlanId, CancellationToken? cancellationToken);

    /// <summary>
    /// The element type combines all six record kinds, so one element carries a plan blend, blend,
    /// fertilizer, plan planting, crop planting and planting blend together.
    /// </summary>
    Task<IEnumerable<IFertilityPlanFullCropPlantingBlend<IFertilityPlanBlendProperties, IBlendProperties,
        IFertilizerProperties, IFertilityPlanCropPlantingProperties, ICropPlantingProperties,
        IFertilityPlanCropPlantingBlendProperties>>> FullCropPlantingBlends(Guid fertilityPlanId, CancellationToken? cancellationToken);

    /// <summary>
    /// Returns a bare Task, so callers get no count or result back.
    /// </summary>
    Task RemoveCropPlantingBlendDuplicates(Guid fertilityPlanId, CancellationToken? cancellationToken);

}
