/*
 * Pairs one benchmark yield record with its zone rows; the calculation rejects it when either part
 * is null.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYield;

public class BenchmarkYieldData(BenchmarkYieldDto benchmarkYield, IEnumerable<BenchmarkYieldZoneDto> benchmarkYieldZones)
{
    public BenchmarkYieldDto BenchmarkYield { get; init; } = benchmarkYield;

    public IEnumerable<BenchmarkYieldZoneDto> BenchmarkYieldZones { get; init; } = benchmarkYieldZones;
}
