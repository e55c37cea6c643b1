/*
 * Holds one crop year's stability figures, with one StabilityForZone entry per zone, matched by
 * its ZoneNumber string.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPAutoGenerators.MultiYearStability;
public class MultiYearStabilityStatsForYear
{
    public int CropYear { get; set; }
    public List<StabilityForZone> StabilityForZones { get; set; } = new List<StabilityForZone>();
}
