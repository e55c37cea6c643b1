/*
 * A request carrying the benchmark yield set to delete, and a reply holding a single success flag.
 * Both take their values through primary constructors and are fixed after initialization.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets;

namespace CropRecordsPCL.ServerConnection.Admin.AdminYpp.AdminYppYieldGoalGenerator.DeleteBenchmarkYieldSet;

public class AdminBenchmarkYieldSetDeleteRequestDto(BenchmarkYieldSetDto benchmarkYieldSet)
{
    public BenchmarkYieldSetDto BenchmarkYieldSet { get; init; } = benchmarkYieldSet;
}

public class AdminBenchmarkYieldSetDeleteResultDto(bool success)
{
    public bool Success { get; init; } = success;
}
