using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsExpectedProfitChart;
internal partial class GridLinesDrawer
{
    /// <summary>
    /// A line across the chart area at the grid line's height, and its label in the label strip.
    /// </summary>
    public void DrawSingleHorizontalGridLineAndLabel(YAxisGridLine yAxisGridLine)
    {
        _canvas.DrawLine(new SKPoint(_leftX, yAxisGridLine.Y), new SKPoint(_chartAreaRect.Right, yAxisGridLine.Y), _linesPaint);
        _canvas.DrawText(yAxisGridLine.LabelText, new SKPoint(_axisLabelsX, yAxisGridLine.Y + 8), _yAxisLabelsPaint);
    }
}
