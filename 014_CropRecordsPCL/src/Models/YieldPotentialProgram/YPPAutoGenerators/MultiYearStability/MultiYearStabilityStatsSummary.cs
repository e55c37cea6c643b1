/*
 * Result of CalculateSummary: the multi-year average yield percent and stability for each zone,
 * stored in ten-zone sets indexed 1 to 10.
 */
using CropRecordsPCL.Models.CropPlanting.ZoneYields;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPAutoGenerators.MultiYearStability;
public class MultiYearStabilityStatsSummary
{
    public TenZoneYieldPercentOfFieldAverageSet TenZoneYieldPercentOfFieldAverageSet { get; set; } = new TenZoneYieldPercentOfFieldAverageSet();
    public TenZoneYieldStabilitySet TenZoneStabilitySet { get; set; } = new TenZoneYieldStabilitySet();
}
