/*
 * Carries one planting's inputs to the calculation and derives its area-weighted average yield and
 * its field factor, which is the ratio of that average to the year's annual benchmark.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.Generator.Calculator;

public class YieldTargetCalculationEntry
{
    public required ICropPlantingProperties Planting { get; init; }

    public required string CropGroup { get; init; }

    public required AnnualBenchmarkYield.AnnualBenchmarkYieldDto? AnnualBenchmarkYield { get; init; }

    public required IEnumerable<ICropPlantingZoneYieldProperties> ZoneYields { get; init; }

    public double GetFieldFactor()
    {
        // Lentils, matched ignoring case, always get factor 1, as do entries without an annual
        // benchmark yield.
        if (CropGroup.Equals("Lentils", StringComparison.OrdinalIgnoreCase))
        {
            return 1;
        }

        if (AnnualBenchmarkYield == null || AnnualBenchmarkYield.Yield == null)
        {
            return 1;
        }
        // E.g. a weighted average of 45 against a benchmark of 50 gives 0.9.
        return GetAverageYieldWeightedByArea() / AnnualBenchmarkYield.Yield.Value;
    }

    public double GetAverageYieldWeightedByArea()
    {
        double totalAcres = 0;
        double totalWeightedYield = 0;

        foreach (var zone in ZoneYields)
        {
            totalAcres += zone.ZoneAcres;
            totalWeightedYield += zone.ZoneAcres * zone.YieldAverage;
        }

        // No acres, which includes having no zones, returns 0 rather than dividing by zero.
        if (totalAcres == 0)
        {
            return 0;
        }
        return totalWeightedYield / totalAcres;
    }
}
