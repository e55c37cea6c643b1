/*
 * Result DTO built with a primary constructor that holds an array of BenchmarkYieldSetDto and a
 * Success flag, both init-only.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYieldSets;

namespace CropRecordsPCL.ServerConnection.YieldPotentialProgram.GetBenchmarkYieldSet;

public class BenchmarkYieldSetResultDto(BenchmarkYieldSetDto[] benchmarkYieldSets, bool success)
{
    public BenchmarkYieldSetDto[] BenchmarkYieldSets { get; init;} = benchmarkYieldSets;
    public bool Success { get; init;} = success;
}
