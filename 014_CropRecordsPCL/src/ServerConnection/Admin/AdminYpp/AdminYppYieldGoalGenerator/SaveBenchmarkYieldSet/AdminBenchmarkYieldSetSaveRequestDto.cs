/*
 * A request wrapping one benchmark yield set to save, and a reply that reports only a success
 * flag.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets;

namespace CropRecordsPCL.ServerConnection.Admin.AdminYpp.AdminYppYieldGoalGenerator.SaveBenchmarkYieldSet;

public class AdminBenchmarkYieldSetSaveRequestDto(BenchmarkYieldSetDto benchmarkYieldSet)
{
    public BenchmarkYieldSetDto BenchmarkYieldSet { get; init; } = benchmarkYieldSet;
}

public class AdminBenchmarkYieldSetSaveResultDto(bool success)
{
    public bool Success { get; init; } = success;
}
