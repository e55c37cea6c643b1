/*
 * Running maximum and minimum, seeded the wrong way round so the first compared value replaces
 * both.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldVsFarmAverageByZoneChart
{
    public class ChartMaxAndMin
    {
        public double Max { set; get; } = double.MinValue;
        public double Min { set; get; } = double.MaxValue;
    }
}
