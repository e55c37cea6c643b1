/*
 * A request naming one benchmark yield set by its Guid, and a reply listing that set's
 * BenchmarkYieldData along with a success flag. Both are filled through primary constructors.
 */
using System;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYield;

namespace CropRecordsPCL.ServerConnection.Admin.AdminYpp.AdminYppYieldGoalGenerator.GetAllBenchmarkYields;

public class AdminBenchmarkYieldsGetRequestDto(Guid benchmarkYieldSetId)
{
    public Guid BenchmarkYieldSetId { get; init; } = benchmarkYieldSetId;
}

public class AdminBenchmarkYieldsGetResultDto(IEnumerable<BenchmarkYieldData> benchmarkYields, bool success)
{
    public IEnumerable<BenchmarkYieldData> BenchmarkYields { get; init; } = benchmarkYields;
    public bool Success { get; init; } = success;
}
