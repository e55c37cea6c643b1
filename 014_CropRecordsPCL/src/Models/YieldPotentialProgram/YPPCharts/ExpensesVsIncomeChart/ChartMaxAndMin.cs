/*
 * Max starts at the lowest double and Min at the highest, so any value replaces them.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ExpensesVsIncomeChart
{
    public class ChartMaxAndMin
    {
        public double Max { get; set; } = double.MinValue;
        public double Min { get; set; } = double.MaxValue;
    }
}
