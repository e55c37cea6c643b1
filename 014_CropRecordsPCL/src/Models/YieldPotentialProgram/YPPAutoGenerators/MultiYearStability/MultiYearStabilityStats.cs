/*
 * Holds one stability entry per crop year for a field, together with a yield unit fixed at
 * construction. CalculateSummary averages these entries across years.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPAutoGenerators.MultiYearStability;
public class MultiYearStabilityStats
{
    public string YieldUom { get; }
    public List<MultiYearStabilityStatsForYear> Stats { get; set; } = new List<MultiYearStabilityStatsForYear>();

    public MultiYearStabilityStats(string yieldUom)
    {
        YieldUom = yieldUom;
    }
}
