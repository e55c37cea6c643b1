/*
 * Takes plan-planting links, plan blends, planting blends and incoming crop plantings and returns
 * them combined as an array of fertility plan set records.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models;

public interface IFertilityPlanRecordCombinerService
{
    FertilityPlanSetRecordDto[] Combined(IEnumerable<IFertilityPlanCropPlantingProperties> plantingLinks,
        IEnumerable<IFertilityPlanBlendProperties> blendLinks,
        IEnumerable<IFertilityPlanCropPlantingBlendProperties> plantingBlends, IEnumerable<ICropPlantingProperties> incomingPlantings);
}
