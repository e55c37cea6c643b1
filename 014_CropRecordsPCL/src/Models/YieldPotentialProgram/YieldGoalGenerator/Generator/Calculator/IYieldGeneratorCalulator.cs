/*
 * Computes a yield generator calculation from a prediction multiplier, benchmark yield data and a
 * sequence of yield target entries.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYield;
using System.Collections.Generic;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.Generator.Calculator;

public interface IYieldGeneratorCalulator
{
    YieldGeneratorCalculation Calculate(
        double predictionMultiplier,
        BenchmarkYieldData benchmark,
        IEnumerable<YieldTargetCalculationEntry> entries);
}
