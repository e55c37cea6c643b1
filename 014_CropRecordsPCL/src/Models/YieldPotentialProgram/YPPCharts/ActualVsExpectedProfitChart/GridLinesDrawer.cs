/*
 * Holds the canvas, the left x where grid lines begin, the chart rectangle and the paints used to
 * draw horizontal grid lines and y-axis labels. MainChartDrawer calls
 * DrawSingleHorizontalGridLineAndLabel on it once per computed line.
 */
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsExpectedProfitChart;
internal partial class GridLinesDrawer
{
    private readonly SKCanvas _canvas;
    private readonly float _leftX;
    private readonly SKPaint _linesPaint;
    private readonly SKRect _chartAreaRect;

    /// <summary>
    /// Labels are centred at x 25, the middle of the 50-pixel label column.
    /// </summary>
    private float _axisLabelsX = ChartParameters.YAxisLabelsSectionWidth / 2;
    private SKPaint _yAxisLabelsPaint = ChartPaints.YAxisLabelsPaint;

    public GridLinesDrawer(SKCanvas canvas, float leftX, SKRect chartAreaRect)
    {
        _canvas = canvas;
        _leftX = leftX;
        _linesPaint = ChartPaints.HorizontalGridLinesPaint;
        _chartAreaRect = chartAreaRect;
    }
}
