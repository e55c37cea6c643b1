/*
 * Declares creation and Guid lookup of crop planting zone yield records.
 */
namespace CropRecordsPCL.Models.CropPlanting.CropPlantingZoneYield;

public interface ICropPlantingZoneYieldRepository
{
    ICropPlantingZoneYield CreateNew();
    ICropPlantingZoneYield GetByID(Guid cropPlantingZoneYieldID);
}
