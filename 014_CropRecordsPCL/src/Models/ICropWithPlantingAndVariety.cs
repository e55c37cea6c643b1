/*
 * Merges four property sets into one flat shape and redeclares the three Guid keys that two bases
 * each declare.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface ICropWithPlantingAndVariety : IObvaTraperties, ICropVarietyProperties, ICropPlantingProperties,
        ICropPlantingVarietyProperties
    {
        Guid CropID { get; set; }
        Guid CropPlantingID { get; set; }
        Guid CropVarietyID { get; set; }
    }
}
