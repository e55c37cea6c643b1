/*
 * Creates a new planted variety, gets one by Guid, or saves a property set with a bool result.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropPlantingVarietyRepository
    {
        ICropPlantingVariety CreateNew();
        ICropPlantingVariety GetByID(Guid cropPlantingID);
        bool Save(ICropPlantingVarietyProperties cropPlantingVariety);
    }
}
