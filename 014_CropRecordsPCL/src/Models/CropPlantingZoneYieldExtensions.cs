/*
 * Copies zone yield fields between ICropPlantingZoneYieldProperties implementations: ToDto builds
 * a new CropPlantingZoneYieldDto from every field, and FromDto overwrites an existing object.
 */
namespace CropRecordsPCL.Models;

public static class CropPlantingZoneYieldExtensions
{
    /// <summary>
    /// Copies from the object it is called on into properties, so a.FromDto(b) fills b from a;
    /// CropPlantingZoneYieldID moves only when includeId is true.
    /// </summary>
    public static ICropPlantingZoneYieldProperties FromDto(this ICropPlantingZoneYieldProperties that, ICropPlantingZoneYieldProperties properties, bool includeId = false)
    {
        properties.CropPlantingID = that.CropPlantingID;
        properties.Zone = that.Zone;
        properties.YieldAverage = that.YieldAverage;
        properties.YieldStdDev = that.YieldStdDev;
        properties.YieldMin = that.YieldMin;
        properties.YieldMax = that.YieldMax;
        properties.PercentOfFieldAverage = that.PercentOfFieldAverage;
        properties.ZoneAcres = that.ZoneAcres;
        properties.YieldGoal = that.YieldGoal;
        properties.DateCreatedTicks = that.DateCreatedTicks;
        properties.YieldUnit = that.YieldUnit;
        if (includeId)
        {
            properties.CropPlantingZoneYieldID = that.CropPlantingZoneYieldID;
        }

        // Returning the filled target lets the result be assigned or chained.
        return properties;
    }

    /// <summary>
    /// Takes every field, including CropPlantingZoneYieldID, so the new DTO keeps the source's
    /// identity.
    /// </summary>
    public static CropPlantingZoneYieldDto ToDto(this ICropPlantingZoneYieldProperties that)
    {
        return new CropPlantingZoneYieldDto
        {
            CropPlantingZoneYieldID = that.CropPlantingZoneYieldID,
            CropPlantingID = that.CropPlantingID,
            Zone = that.Zone,
            YieldAverage = that.YieldAverage,
            YieldStdDev = that.YieldStdDev,
            YieldMin = that.YieldMin,
            YieldMax = that.YieldMax,
            PercentOfFieldAverage = that.PercentOfFieldAverage,
            ZoneAcres = that.ZoneAcres,
            YieldGoal = that.YieldGoal,
            DateCreatedTicks = that.DateCreatedTicks,
            YieldUnit = that.YieldUnit
        };
    }
}
