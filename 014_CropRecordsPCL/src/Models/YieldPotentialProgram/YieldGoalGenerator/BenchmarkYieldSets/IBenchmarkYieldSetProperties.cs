/*
 * A benchmark yield set for a region, with from and to dates held as longs, a description, a
 * prediction multiplier and an Active flag.
 */
using System;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets;

public interface IBenchmarkYieldSetProperties
{
    Guid BenchmarkYieldSetId { get; set; }
    long DateFrom { get; set; }
    long DateTo { get; set; }
    string Region { get; set; }
    string Description { get; set; }
    double PredictionMultiplier { get; set; }
    bool Active { get; set; }
}
