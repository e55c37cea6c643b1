/*
 * Holds one table row: a field label and ten zone values, all zero by default.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldDistributionByZoneChart;

public class YieldDistributionByZoneRow
{
    public string FieldLabel { get; set; } = "";
    public double[] ZoneValues { get; set; } = new double[10];
}
