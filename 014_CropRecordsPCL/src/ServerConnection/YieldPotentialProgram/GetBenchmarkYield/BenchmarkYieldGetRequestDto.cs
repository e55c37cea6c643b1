/*
 * Request and result DTOs for a single benchmark yield, using primary constructors with init-only
 * properties. The request names a yield set, an optional crop and variety, and a crop group; the
 * result holds the yield data and a Success flag.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYield;

namespace CropRecordsPCL.ServerConnection.YieldPotentialProgram.GetBenchmarkYield;

public class BenchmarkYieldGetRequestDto(
    Guid benchmarkYieldSetId,
    Guid? cropId,
    Guid? cropVarietyId,
    string cropGroup)
{
    public Guid BenchmarkYieldSetId { get; init;} = benchmarkYieldSetId;
    public Guid? CropId { get; init; } = cropId;
    public Guid? CropVarietyId { get; init; } = cropVarietyId;
    public string CropGroup { get; init; } = cropGroup;
}

public class BenchmarkYieldGetResultDto(BenchmarkYieldData benchmarkYield, bool success)
{
    public BenchmarkYieldData BenchmarkYield { get; init; } = benchmarkYield;
    public bool Success { get; init; } = success;

}
