/*
 * Pixel size of the average yield chart. Default returns a new 1000 by 700 instance each time it
 * is read.
 */
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.AverageYieldByFieldChart;

public class AverageYieldByFieldChartParameters
{
    public AverageYieldByFieldChartParameters(int totalWidth, int totalHeight)
    {
        TotalWidth = totalWidth;
        TotalHeight = totalHeight;
    }

    public int TotalWidth { get; set; }
    
    public int TotalHeight { get; set; }
    
    public static AverageYieldByFieldChartParameters Default => new(1000, 700);
}
