/*
 * Creates a new planting, gets one by Guid, or saves any property set with a bool result.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropPlantingRepository
    {
        ICropPlanting CreateNew();
        ICropPlanting GetByID(Guid cropPlantingID);
        bool Save(ICropPlantingProperties cropPlanting);
    }
}
