/*
 * Pixel size and the two bar colours for the actual-versus-target chart. Default builds a new 1000
 * by 700 instance, with opaque green actual bars and light gray target bars, on every access, so
 * changing one does not affect later calls.
 */
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsTargetByMetricChart;

public class ActualVsTargetByMetricChartParameters
{
    public ActualVsTargetByMetricChartParameters(int totalWidth, int totalHeight, SKColor actualColor, SKColor targetColor)
    {
        TotalWidth = totalWidth;
        TotalHeight = totalHeight;
        ActualColor = actualColor;
        TargetColor = targetColor;
    }

    public int TotalWidth { get; set; }
    
    public int TotalHeight { get; set; }
    
    public SKColor ActualColor { get; set; }
    
    public SKColor TargetColor { get; set; }
    
    public static ActualVsTargetByMetricChartParameters Default => new(1000, 700, new SKColor(0, 128, 0, 255), SKColors.LightGray);
}
