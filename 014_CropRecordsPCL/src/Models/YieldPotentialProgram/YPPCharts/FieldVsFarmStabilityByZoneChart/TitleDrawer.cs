/*
 * Draws the chart title centred across totalWidth, with its baseline at y = 30, using this
 * namespace's title paint.
 */
using SkiaSharp;
namespace CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.FieldVsFarmStabilityByZoneChart
{
    public class TitleDrawer
    {
        public static void DrawTitleLabel(SKCanvas canvas, int totalWidth)
        {
            var paint = ChartPaints.TitlePaint;
            var x = totalWidth / 2.0f;
            var y = 30;
            canvas.DrawText("Field vs Farm Stability By Zone", x, y, paint);
        }
    }
}
