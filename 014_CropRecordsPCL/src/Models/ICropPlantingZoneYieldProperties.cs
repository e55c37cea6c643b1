/*
 * Lists one zone's yield statistics for a planting: average, standard deviation, minimum, maximum,
 * share of the field average, acres and goal.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropPlantingZoneYieldProperties
    {
        System.Guid CropPlantingZoneYieldID { get; set; }
        System.Guid CropPlantingID { get; set; }
        /// <summary>
        /// Zone is typed as a string, not a number.
        /// </summary>
        System.String Zone { get; set; }
        double YieldAverage { get; set; }
        double YieldStdDev { get; set; }
        double YieldMin { get; set; }
        double YieldMax { get; set; }
        double PercentOfFieldAverage { get; set; }
        double ZoneAcres { get; set; }
        double YieldGoal { get; set; }
        /// <summary>
        /// The creation time is kept as ticks, with a YieldUnit string beside it.
        /// </summary>
        long DateCreatedTicks { get; set; }
        string YieldUnit { get; set; }
    }
}
