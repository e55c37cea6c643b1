/*
 * Builds an eleven-marking rainbow legend whose values come from splitting the grid range into ten
 * equal steps. The constructor fills the step values through SetLegend10Zone.
 * CreateLegendUsingSkiaSharp later decodes the embedded template and hands this object to
 * LegendCreator.DrawCanvasText, which paints the numbers and title.
 */
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_ElnoRex10EqualIntervals : LegendType
{
    public LegendType_ElnoRex10EqualIntervals(CreateLegendTypeArgs args) : base(args)
    {
        NumberOfMarkings = 11;

        SetStandardLegendTitle(args);
        this.SetLegend10Zone(args.RasterFileSet);
    }

    public override SKBitmap CreateLegendUsingSkiaSharp(RasterFileSet grd, LegendStyle legendStyle)
    {
        SKBitmap bitmap;
        var resourceName = "CropRecordsPCL.Resources.KMZ.Legends.SM_BaseTemplateRainbow-11Markings-Perfect.png";

        var assembly = System.Reflection.Assembly.GetExecutingAssembly();


        // Rounding digits come from the grid's own Zlo and Zhi, even though SetLegend10Zone may
        // have divided the stored values by 1000 or 10000.
        var roundingDigits = LegendCreator.CalculateRoundingDigits(grd.Zlo, grd.Zhi);

        using (System.IO.Stream stream = assembly.GetManifestResourceStream(resourceName))
        using (var paint = new SKPaint())
        using (var paint2 = new SKPaint())
        {
            bitmap = SKBitmap.Decode(stream);

            LegendCreator.CreateDefaultLegendFont(legendStyle.TextColor, paint);
            LegendCreator.CreateDefaultTitleFont(legendStyle.TextColor, paint2);

            LegendCreator.DrawCanvasText(this, legendStyle.ColorGroups, bitmap, paint2, roundingDigits, paint, 35, 67,
                129, 502);
        }

        return bitmap;
    }
}
