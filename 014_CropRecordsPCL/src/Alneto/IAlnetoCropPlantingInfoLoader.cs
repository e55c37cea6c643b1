/*
 * Asynchronously loads AlnetoCropPlantingInfo for one crop planting within a field and farm.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Alneto;

public interface IAlnetoCropPlantingInfoLoader
{
    Task<AlnetoCropPlantingInfo> Load(IFarm farm, IField field, ICropPlanting cropPlanting);
}
