/*
 * Mutable carrier for one crop planting application line, holding its product reference, rate and
 * unit, total quantity and unit, and sort position.
 */
using System;

namespace CropRecordsPCL.Models;

public class FertilityPlanCropPlantingBlendDto : IFertilityPlanCropPlantingBlendProperties
{
    public Guid FertilityPlanCropPlantingBlendID { get; set; }
    public Guid BlendID { get; set; }
    public Guid FertilityPlanCropPlantingID { get; set; }
    public Guid FertilizerID { get; set; }
    public string ApplicationPeriod { get; set; }
    public double Rate { get; set; }
    public string RateUnit { get; set; }
    public long SortOrder { get; set; }
    public double TotalQuantityOfProduct { get; set; }
    public string TotalQuantityUnit { get; set; }
}
