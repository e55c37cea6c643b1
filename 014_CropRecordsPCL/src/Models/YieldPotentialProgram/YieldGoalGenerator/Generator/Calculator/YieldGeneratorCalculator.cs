/*
 * Thin implementation of IYieldGeneratorCalulator: Calculate only constructs a
 * YieldGeneratorCalculation, so all the work happens inside that call, including any
 * ArgumentNullException for missing benchmark data.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYield;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.Generator.Calculator;

public class YieldGeneratorCalculator : IYieldGeneratorCalulator
{
    public YieldGeneratorCalculation Calculate(
        double predictionMultiplier,
        BenchmarkYieldData benchmark,
        IEnumerable<YieldTargetCalculationEntry> entries
    )
    {
        return new YieldGeneratorCalculation(predictionMultiplier, benchmark, entries);
    }
}
