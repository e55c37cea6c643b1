/*
 * Link from a fertility plan to a crop planting, with a sort position and a Deleted flag.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFertilityPlanCropPlantingProperties
    {
        Guid CropPlantingID { get; set; }
        Guid FertilityPlanCropPlantingID { get; set; }
        Guid FertilityPlanID { get; set; }
        long SortOrder { get; set; }
        bool Deleted { get; set; }
    }
}
