/*
 * An empty request for all benchmark yield sets, and a reply holding them as an array with a
 * success flag.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets;

namespace CropRecordsPCL.ServerConnection.Admin.AdminYpp.AdminYppYieldGoalGenerator.GetBenchmarkYieldSets;

public class AdminBenchmarkYieldSetRequestDto();

public class AdminBenchmarkYieldSetResultDto(BenchmarkYieldSetDto[] benchmarkYieldSets, bool success)
{
    public BenchmarkYieldSetDto[] BenchmarkYieldSets { get; init; } = benchmarkYieldSets;
    public bool Success { get; init; } = success;
}
