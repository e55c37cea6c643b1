/*
 * Pairs a canvas y coordinate with the label drawn beside that gridline.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ExpensesVsIncomeChart
{
    internal class YAxisGridLine
    {
        public float Y { get; set; }
        public string LabelText { get; set; } = "";
    }
}
