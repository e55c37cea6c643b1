/*
 * Holds one zone row of a benchmark yield and copies zone data between any two
 * IBenchmarkYieldZoneProperties objects. In the calculation, Value is the zone's fallback target,
 * while Distribution and Max pass to each YieldTarget unchanged.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYield;

public class BenchmarkYieldZoneDto : IBenchmarkYieldZoneProperties
{
    public Guid BenchmarkYieldZoneId { get; set; }
    public Guid BenchmarkYieldId { get; set; }
    public int Zone { get; set; }

    public double Value { get; set; }

    public double Max { get; set; }

    public double Distribution { get; set; }
}

public static class BenchmarkYieldZoneExtensions
{
    public static BenchmarkYieldZoneDto ToDto(this IBenchmarkYieldZoneProperties that)
    {
        return new BenchmarkYieldZoneDto
        {
            BenchmarkYieldZoneId = that.BenchmarkYieldZoneId,
            BenchmarkYieldId = that.BenchmarkYieldId,
            Zone = that.Zone,
            Value = that.Value,
            Max = that.Max,
            Distribution = that.Distribution,
        };
    }

    /// <summary>
    /// Overwrites every zone field on that; the zone's own id is kept unless includeId is true, so
    /// an existing row can take new values without changing its identity.
    /// </summary>
    public static void FromDto(this IBenchmarkYieldZoneProperties that, IBenchmarkYieldZoneProperties dto, bool includeId = false)
    {
        that.BenchmarkYieldId = dto.BenchmarkYieldId;
        that.Zone = dto.Zone;
        that.Value = dto.Value;
        that.Max = dto.Max;
        that.Distribution = dto.Distribution;
        if (includeId)
        {
            that.BenchmarkYieldZoneId = dto.BenchmarkYieldZoneId;
        }
    }
}
