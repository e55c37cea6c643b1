/*
 * Stored columns of a plan blend: its plan, blend, fertilizer, application period and sort
 * position.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFertilityPlanBlendProperties
    {
        string ApplicationPeriod { get; set; }
        Guid BlendID { get; set; }
        Guid FertilityPlanBlendID { get; set; }
        Guid FertilityPlanID { get; set; }
        Guid FertilizerID { get; set; }
        long SortOrder { get; set; }
    }
}
