/*
 * Holds one benchmark yield: the calculation scales BenchmarkYieldValue by field factor and
 * multiplier, and passes YieldUnit into the result unchanged.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYield;

public class BenchmarkYieldDto : IBenchmarkYieldProperties
{
    public Guid BenchmarkYieldId { get; set; }
    public Guid BenchmarkYieldSetId { get; set; }
    public Guid CropId { get; set; }
    public Guid CropVarietyId { get; set; }
    public string CropGroup { get; set; }
    public string YieldUnit { get; set; }
    public double BenchmarkYieldValue { get; set; }
}
