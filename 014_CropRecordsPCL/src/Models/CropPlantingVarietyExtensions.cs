/*
 * Copies variety fields between ICropPlantingVarietyProperties implementations: ToDto builds a new
 * CropPlantingVarietyDto holding every field, and FromDto overwrites an existing target from a
 * source.
 */
namespace CropRecordsPCL.Models;

public static class CropPlantingVarietyExtensions
{
    public static CropPlantingVarietyDto ToDto(this ICropPlantingVarietyProperties source)
    {
        return new CropPlantingVarietyDto
        {
            CropPlantingID = source.CropPlantingID,
            CropPlantingVarietyID = source.CropPlantingVarietyID,
            CropVarietyDescription = source.CropVarietyDescription,
            CropVarietyID = source.CropVarietyID,
            CropVarietyName = source.CropVarietyName,
            Rate = source.Rate,
            RateUnit = source.RateUnit
        };
    }

    /// <summary>
    /// Writes into target, the object it is called on; the row's own CropPlantingVarietyID is
    /// copied only when includeId is true, so by default the target keeps its identity.
    /// </summary>
    public static void FromDto(this ICropPlantingVarietyProperties target, ICropPlantingVarietyProperties source, bool includeId=false)
    {
        target.CropPlantingID = source.CropPlantingID;
        target.CropVarietyDescription = source.CropVarietyDescription;
        target.CropVarietyID = source.CropVarietyID;
        target.CropVarietyName = source.CropVarietyName;
        target.Rate = source.Rate;
        target.RateUnit = source.RateUnit;
        if (includeId)
        {
            target.CropPlantingVarietyID = source.CropPlantingVarietyID;
        }
    }
}
