/*
 * Event data carrying a planting ID and a planting-variety ID, both empty by default.
 */
namespace CropRecordsClientDB;

public class CropPlantingVariety_EventArgs : CR_EventArgs
{
    public Guid CropPlantingID = Guid.Empty;
    public Guid CropPlantingVarietyID = Guid.Empty;
}
