/*
 * Mutable carrier for one fertility plan blend row, filled from any IFertilityPlanBlendProperties
 * source by the ToDto extensions.
 */
using System;

namespace CropRecordsPCL.Models;

public class FertilityPlanBlendDto : IFertilityPlanBlendProperties
{
    public string ApplicationPeriod { get; set; }
    public Guid BlendID { get; set; }
    public Guid FertilityPlanBlendID { get; set; }
    public Guid FertilityPlanID { get; set; }
    public Guid FertilizerID { get; set; }
    public long SortOrder { get; set; }
}
