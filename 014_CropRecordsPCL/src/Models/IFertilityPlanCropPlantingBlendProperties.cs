/*
 * Stored columns of a planting blend: blend and fertilizer IDs, application period, a rate with
 * its unit, a total product quantity with its unit, and sort position.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFertilityPlanCropPlantingBlendProperties
    {
        Guid FertilityPlanCropPlantingBlendID { get; set; }
        Guid BlendID { get; set; }
        Guid FertilityPlanCropPlantingID { get; set; }
        Guid FertilizerID { get; set; }
        string ApplicationPeriod { get; set; }
        double Rate { get; set; }
        string RateUnit { get; set; }
        long SortOrder { get; set; }
        double TotalQuantityOfProduct { get; set; }
        string TotalQuantityUnit { get; set; }
    }
}
