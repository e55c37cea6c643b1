/*
 * Plain data holder implementing ICropPlantingZoneYieldProperties: yield statistics for one zone
 * of a planting, with its acreage, goal and unit.
 */
namespace CropRecordsPCL.Models;

public class CropPlantingZoneYieldDto : ICropPlantingZoneYieldProperties
{
    public Guid CropPlantingZoneYieldID { get; set; }
    public Guid CropPlantingID { get; set; }
    public string? Zone { get; set; }
    public double YieldAverage { get; set; }
    public double YieldStdDev { get; set; }
    public double YieldMin { get; set; }
    public double YieldMax { get; set; }
    public double PercentOfFieldAverage { get; set; }
    public double ZoneAcres { get; set; }
    public double YieldGoal { get; set; }
    /// <summary>
    /// Creation time is stored as a raw tick count.
    /// </summary>
    public long DateCreatedTicks { get; set; }
    public string? YieldUnit { get; set; }
}
