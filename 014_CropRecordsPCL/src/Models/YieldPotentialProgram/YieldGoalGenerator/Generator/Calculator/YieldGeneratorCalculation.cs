/*
 * Turns a field's past zone yields into per-zone yield targets, doing all the work in the
 * constructor and exposing it through Result. The constructor groups each planting's zone yields
 * by zone key, each paired with that planting's area-weighted average, and averages the plantings'
 * field factors. CalculateMultiYearYieldTargets then turns each zone's mean ratio to the average
 * into a percentage and scales the benchmark yield by it. When no planting has zone yields, the
 * benchmark zones come back as they are, flagged as default data.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYield;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.YieldGoalGenerator;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.Generator.Calculator;

public class YieldGeneratorCalculation
{
    private BenchmarkYieldData Benchmark { get; }

    private double PredictionMultiplier { get; }

    private IEnumerable<YieldTargetCalculationEntry> Entries { get; }
    public int CropCount { get; }

    public double AverageFieldFactor { get; }
    public Dictionary<string, double> MultiYearDistributions { get; private set; }
    public Dictionary<string, List<ZoneYieldItem>> ZoneYieldLookup { get; }
    public YieldGeneratorResult Result { get; }

    public IEnumerable<YieldTarget> MultiYearYieldTargets => Result.YieldTargets;

    public YieldGeneratorCalculation(
        double predictionMultiplier,
        BenchmarkYieldData benchmark,
        IEnumerable<YieldTargetCalculationEntry> entries
    )
    {
        Benchmark = benchmark;
        Entries = entries;
        PredictionMultiplier = predictionMultiplier;
        AverageFieldFactor = 0;
        CropCount = 0;
        ZoneYieldLookup = [];
        MultiYearDistributions = [];
        // Fails before any entry is read, so a missing benchmark never produces a partial result.
        if (Benchmark == null || Benchmark.BenchmarkYieldZones == null || Benchmark.BenchmarkYield == null)
        {
            throw new ArgumentNullException(nameof(Benchmark), "Benchmark Yield Zone Data is null");
        }

        foreach (var entry in Entries)
        {
            // Plantings without zone yields are skipped entirely: they add no zone items and no
            // field factor, and they do not count toward CropCount.
            if (!entry.ZoneYields.Any())
            {
                continue;
            }

            double averageWeighted = entry.GetAverageYieldWeightedByArea();

            foreach (var item in entry.ZoneYields)
            {
                if (!ZoneYieldLookup.ContainsKey(item.Zone))
                {
                    ZoneYieldLookup[item.Zone] = [];
                }

                ZoneYieldLookup[item.Zone].Add(
                    new ZoneYieldItem(item.YieldAverage, averageWeighted, entry.Planting.CropYear)
                );
            }

            AverageFieldFactor += entry.GetFieldFactor();
            CropCount++;
        }
        // With no usable planting the factor is 1.0, so benchmark values stay unscaled; otherwise
        // it is the mean, e.g. factors 0.9 and 1.1 give 1.0.
        if (CropCount == 0)
        {
            AverageFieldFactor = 1.0;
        }
        else
        {
            AverageFieldFactor = AverageFieldFactor / CropCount;
        }

        Result = CalculateMultiYearYieldTargets();
    }

    private YieldGeneratorResult CalculateMultiYearYieldTargets()
    {
        if (CropCount == 0)
        {
            return new YieldGeneratorResult
            {
                YieldTargets = Benchmark.BenchmarkYieldZones.Select(x => new YieldTarget(
                    x.Zone,
                    x.Value,
                    x.Distribution,
                    x.Max
                )),
                DefaultData = true,
                FieldFactor = AverageFieldFactor,
                YieldGoalUnit = Benchmark.BenchmarkYield.YieldUnit,
            };
        }

        MultiYearDistributions = GetMultiYearDistributions();

        var outputs = new List<YieldTarget>();
        foreach (var zone in Benchmark.BenchmarkYieldZones)
        {
            // Zones with no recorded yields keep the benchmark's own Value as target; lookup keys
            // are strings, so the int zone is converted to match.
            if (!MultiYearDistributions.TryGetValue(zone.Zone.ToString(), out double distribution))
            {
                outputs.Add(new YieldTarget(zone.Zone, zone.Value, zone.Distribution, zone.Max));
                continue;
            }

            var benchmarkYield = Benchmark.BenchmarkYield.BenchmarkYieldValue;
            // Worked example: distribution 133.33, benchmark 50, field factor 1.2 and multiplier 1
            // give 1.3333 × 60 = 80.
            var zoneTarget = (((distribution / 100) * (benchmarkYield * AverageFieldFactor))) * PredictionMultiplier;

            outputs.Add(new YieldTarget(zone.Zone, zoneTarget, zone.Distribution, zone.Max));
        }
        return new YieldGeneratorResult
        {
            YieldTargets = outputs,
            FieldFactor = AverageFieldFactor,
            DefaultData = false,
            YieldGoalUnit = Benchmark.BenchmarkYield.YieldUnit,
        };
    }

    private Dictionary<string, double> GetMultiYearDistributions()
    {
        Dictionary<string, double> totalDistributions = [];
        foreach (var kvp in ZoneYieldLookup)
        {
            double total = 0.0;
            foreach (ZoneYieldItem item in kvp.Value)
            {
                // Plantings whose weighted average is zero add nothing here but still count in the
                // divisor.
                if (item.TotalAverageYield != 0)
                {
                    total += item.ZoneYield / item.TotalAverageYield;
                }
            }
            // The sum of ratios is divided by CropCount, not by the zone's own item count.
            // Example: yields 60 and 40 on 10 and 30 acres average 45, so over one crop the first
            // zone gets 60 / 45 × 100 = 133.3; a zone seen in only one of two crops with ratio 1.2
            // gets 60.
            totalDistributions[kvp.Key] = (total / CropCount) * 100;
        }
        return totalDistributions;
    }
}
