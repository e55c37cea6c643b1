/*
 * Draws one horizontal gridline per call, together with its left-axis label. Each line runs from a
 * given left x to a right x, which defaults to the chart rect's right edge. Labels are centred in
 * the left label column.
 */
using SkiaSharp;

namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ExpensesVsIncomeChart
{
    internal class GridLinesDrawer
    {
        private readonly SKCanvas _canvas;
        private readonly float _leftX;
        private readonly float _rightX;
        private readonly SKPaint _linesPaint;

        private readonly SKRect _chartAreaRect;
        /// <summary>
        /// This is half of the 50 px label column, so centred labels land at x = 25.
        /// </summary>
        private float _axisLabelsX = ChartParameters.YAxisLabelsSectionWidth / 2;
        private SKPaint _yAxisLabelsPaint = ChartPaints.YAxisLabelsPaint;

        public GridLinesDrawer(
            SKCanvas canvas, 
            float leftX, 
            SKRect chartAreaRect, 
            float rightX = 0)
        {
            _canvas = canvas;
            _leftX = leftX;
            _linesPaint = ChartPaints.HorizontalGridLinesPaint;
            _chartAreaRect = chartAreaRect;
            // A rightX of 0 or less falls back to the rect's right edge. MainChartDrawer passes
            // the plot's right edge so the lines stop before the margin % labels.
            _rightX = rightX > 0 ? rightX : _chartAreaRect.Right;
        }
        public void DrawSingleHorizontalGridLineAndLabel(YAxisGridLine yAxisGridLine)
        {
            // Draw Grid Line
            var axisP1 = new SKPoint(_leftX, yAxisGridLine.Y);
            var axisP2 = new SKPoint(_rightX, yAxisGridLine.Y);
            _canvas.DrawLine(axisP1, axisP2, _linesPaint);

            // Draw Y Axis Label
            var labelPoint = new SKPoint(_axisLabelsX, yAxisGridLine.Y + 8);
            // The baseline sits 8 px below the line, which places the 25 px text roughly level
            // with it.
            _canvas.DrawText(yAxisGridLine.LabelText, labelPoint, _yAxisLabelsPaint);
        }
    }
}
