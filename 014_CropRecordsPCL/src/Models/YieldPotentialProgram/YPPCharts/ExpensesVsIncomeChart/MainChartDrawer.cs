/*
 * Draws the plot area of the expenses-vs-income chart. Zone numbers 1 to 10 run along the bottom,
 * and a left axis is scaled from the larger series maximum. Income and expense bars are drawn in
 * each zone column. A margin % line is drawn on its own right axis. The plot lies between the left
 * and right label columns, and each zone takes a tenth of the remaining width. Both lists must
 * hold at least ten values, since every step indexes zones 1 to 10 directly.
 */
using SkiaSharp;
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ExpensesVsIncomeChart
{
    public static class MainChartDrawer
    {
        public static void DrawMainChart(SKCanvas canvas, SKRect rect, List<double> expenses, List<double> incomes)
        {
            // Calculate plot area dimensions
            float plotWidth = rect.Width - ChartParameters.YAxisLabelsSectionWidth - ChartParameters.RightYAxisLabelsSectionWidth;
            // With a 700 px rect, plotWidth = 700 − 50 − 50 = 600. Each zone column is then 60 px
            // wide, and plotRightEdge is 650.
            float plotColumnWidth = plotWidth / 10;
            float plotRightEdge = ChartParameters.YAxisLabelsSectionWidth + plotWidth;
            DrawZone1To10Labels(canvas, rect, plotColumnWidth);
            
            // The axis top is the helper's rounding of the maximum taken over both series
            // together, so incomes and expenses share one scale.
            double yAxisMax = CropRecordsPCL.Helper.DoubleHelper.RoundUpToNearest50(ChartDataMaxAndMinCalculator.GetChartDataMaxAndMin(expenses, incomes).Max);
            // A non-positive result, such as when every value is zero or negative, falls back to
            // 50. This keeps yAxisMax a positive divisor for the bar and gridline scaling.
            if(yAxisMax <= 0) yAxisMax = 50; // Safety
            
            DrawHorizontalGridLinesAndLabels(canvas, rect, yAxisMax, plotRightEdge);
            DrawBars(canvas, rect, plotColumnWidth, incomes, yAxisMax, ChartPaints.IncomeBarPaint);
            // Expense bars are drawn after income bars, at the same x and width. Where both are
            // positive, the shorter bar therefore shows over the taller one only if it is the
            // expense bar.
            DrawBars(canvas, rect, plotColumnWidth, expenses, yAxisMax, ChartPaints.ExpenseBarPaint);

            // Calculate and draw margin line
            var margins = CalculateMargins(expenses, incomes);
            DrawMarginAxis(canvas, rect, margins, plotColumnWidth, plotRightEdge);
        }

        /// <summary>
        /// Margin is (income − expense) / income × 100 for each zone. For example, income 200 and
        /// expense 150 give 25. Income of zero or less gives 0 instead of dividing by zero.
        /// </summary>
        private static List<double> CalculateMargins(List<double> expenses, List<double> incomes)
        {
            var margins = new List<double>();
            for(int i=0; i<10; i++)
            {
                double inc = incomes[i];
                double exp = expenses[i];
                double margin = (inc > 0) ? ((inc - exp) / inc * 100) : 0;
                margins.Add(margin);
            }
            return margins;
        }

        private static void DrawMarginAxis(SKCanvas canvas, SKRect rect, List<double> margins, float plotColumnWidth, float plotRightEdge)
        {
             // This uses the same plot height as the bars, so the margin axis spans the same
             // vertical band.
             var height = rect.Height - ChartParameters.Zone1To10LabelsSectionHeight;

            // Find max/min for dynamic scaling
            double min = 0;
            // Starting both bounds at 0 keeps zero inside the range even when every margin has the
            // same sign.
            double max = 0;
            foreach(var m in margins)
            {
                if(m < min) min = m;
                if(m > max) max = m;
            }
            
            // max rounds up to a multiple of 10 and never drops below 10. min stays 0 unless some
            // margin is negative, and then it rounds down to a multiple of 10. For example,
            // margins from −12 to 37 give min −20, max 40 and range 60. The range is therefore
            // always at least 10 and never zero.
            max = Math.Ceiling(max / 10) * 10; // Round up to nearest 10
            if(max < 10) max = 10;
            if(min < 0) min = Math.Floor(min / 10) * 10;

            double range = max - min;

            // Draw Right Axis Labels
            float labelsX = plotRightEdge + ChartParameters.RightYAxisLabelsSectionWidth / 2;
            
            // Determine step size based on range
            double step;
            // For a range of 60 the step is 10, so the labels run −20, −10, …, 40.
            if(range <= 30) step = 5;
            else if(range <= 60) step = 10;
            else step = 20;

            double labelStart = min;
            
            for (double val = labelStart; val <= max; val += step)
            {
                 // val = max maps to rect.Top and val = min maps to height below it. A label's
                 // baseline sits 6 px under its y.
                 float y = (float)(rect.Top + height * ((max - val) / range));
                 canvas.DrawText($"{val:0}%", new SKPoint(labelsX, y + 6), ChartPaints.RightYAxisLabelsPaint); 
            }
            
            // Draw the line
            var points = new List<SKPoint>();

            for (int z = 1; z <= 10; z++)
            {
                // Points sit at each zone's column centre, the same x as the bars. For example,
                // zone 1 is at 50 + 0.5 × 60 = 80.
                var x = ChartParameters.YAxisLabelsSectionWidth + (z - 0.5f) * plotColumnWidth;
                // Calculate y position relative to our dynamic range
                double val = margins[z-1];

                double ratio = (max - val) / range;
                float y = (float)(rect.Top + height * ratio);
                points.Add(new SKPoint(x, y));
            }

            // Draw lines between points
            for (int i = 0; i < points.Count - 1; i++)
            {
                // Nine segments join the ten points. The dots are drawn afterwards so that they
                // sit on top of the line.
                canvas.DrawLine(points[i], points[i + 1], ChartPaints.MarginLinePaint);
            }

            // Draw dots at each point
            foreach (var pt in points)
            {
                canvas.DrawCircle(pt, 4, ChartPaints.MarginDotPaint);
            }
        }

        private static void DrawBars(SKCanvas canvas, SKRect rect, float plotColumnWidth, List<double> values, double yAxisMax, SKPaint paint)
        {
            for (int z = 1; z <= 10; z++)
                DrawSingleBar(canvas, rect, plotColumnWidth, z, values[z - 1], yAxisMax, paint);
        }
        private static void DrawSingleBar(SKCanvas canvas, SKRect rect, float plotColumnWidth, int z, double value, double yAxisMax, SKPaint paint)
        {
            var centerX = ChartParameters.YAxisLabelsSectionWidth + (z - 0.5f) * plotColumnWidth;
            // The bar is 2 × YieldBarWidth wide, centred in its zone column.
            var left = centerX - ChartParameters.YieldBarWidth;
            var right = centerX + ChartParameters.YieldBarWidth;
            // The plot height excludes the zone-label strip at the bottom, so bars rise from the
            // top edge of that strip.
            var height = rect.Height - ChartParameters.Zone1To10LabelsSectionHeight;
            var bottom = rect.Bottom - ChartParameters.Zone1To10LabelsSectionHeight;

            // A zero or negative value draws nothing, so bars never extend below the zero line.
            if (value <= 0) return;

            // For example, value 150 with yAxisMax 200 gives a ratio of 0.75, which puts the bar
            // top a quarter of the plot height below rect.Top.
            double ratio = value / yAxisMax;
            float barTop = (float)(rect.Top + height * (1 - ratio));

            var barRect = new SKRect(left, barTop, right, bottom);
            canvas.DrawRect(barRect, paint);
        }
        private static void DrawZone1To10Labels(SKCanvas canvas, SKRect rect, float plotColumnWidth)
        {
            var paint = ChartPaints.Zone1to10LabelsSKPaint;
            for (int z = 1; z <= 10; z++)
            {
                var x = ChartParameters.YAxisLabelsSectionWidth + (z - 0.5f) * plotColumnWidth;
                // Zone numbers have their baseline 10 px above the rect bottom, inside the label
                // strip.
                var point = new SKPoint(x, rect.Bottom - 10);
                canvas.DrawText($"{z}", point, paint);
            }
        }
        private static void DrawHorizontalGridLinesAndLabels(SKCanvas canvas, SKRect rect, double yAxisMax, float plotRightEdge)
        {
            float leftX = ChartParameters.YAxisLabelsSectionWidth + rect.Left;
            // Gridlines stop at plotRightEdge so that they do not run through the right-hand
            // margin % labels.
            var gridLinesDrawer = new GridLinesDrawer(canvas, leftX, rect, plotRightEdge);

            var horizontalGridLines = YAxisGridLinesCalculator.GetYAxisHorizontalGridLines(rect, yAxisMax);
            foreach (var yAxisGridLine in horizontalGridLines)
            {
                 gridLinesDrawer.DrawSingleHorizontalGridLineAndLabel(yAxisGridLine);
            }
        }
    }
}
