/*
 * Zone-level figures for one benchmark yield: an integer Zone with Value, Max and Distribution
 * held as doubles.
 */
using System;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYield
{
    public interface IBenchmarkYieldZoneProperties
    {
        Guid BenchmarkYieldZoneId { get; set; }
        Guid BenchmarkYieldId {get; set;}
        int Zone { get; set; }
        double Value { get; set; }
        double Max { get; set;}
        double Distribution { get; set; }
    }
}
