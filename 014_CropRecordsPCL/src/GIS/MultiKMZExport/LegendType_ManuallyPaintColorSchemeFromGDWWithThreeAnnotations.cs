/*
 * Draws a legend on the five-marking rainbow template, with the standard title format as the
 * default. The constructor sets the title, then SetLegendMaxMin fills the values.
 * CreateLegendUsingSkiaSharp passes this object to LegendCreator.DrawCanvasText with the same
 * template and positions as the five-annotation legend.
 */
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_ManuallyPaintColorSchemeFromGDWWithThreeAnnotations : LegendType
{
    public LegendType_ManuallyPaintColorSchemeFromGDWWithThreeAnnotations(CreateLegendTypeArgs args,
        string legendTitle,
        bool useStandardLegendTitleFormatting = true)
        : base(args)
    {
        // With the default of true, SetStandardLegendTitle is a virtual call, so any subclass that
        // overrides it decides the title and the legendTitle argument goes unused.
        if (useStandardLegendTitleFormatting)
        {
            SetStandardLegendTitle(args);
        }
        else
        {
            var units = args.RasterFileSet.units;
            TitleOfLegend =
                string.IsNullOrWhiteSpace(units) ? legendTitle : legendTitle + " (" + units.Trim() + ")";
        }

        this.SetLegendMaxMin(args);
    }

    public override SKBitmap CreateLegendUsingSkiaSharp(RasterFileSet grd, LegendStyle legendStyle)
    {
        var assembly = System.Reflection.Assembly.GetExecutingAssembly();
        SKBitmap bitmap;

        var roundingDigits = LegendCreator.CalculateRoundingDigits(grd.Zlo, grd.Zhi);

        var resourceName = "CropRecordsPCL.Resources.KMZ.Legends.SM_BaseTemplateRainbow-5Markings.png";
        using (var stream = assembly.GetManifestResourceStream(resourceName))
        using (var paint = new SKPaint())
        using (var paint2 = new SKPaint())
        {
            bitmap = SKBitmap.Decode(stream);

            LegendCreator.CreateDefaultLegendFont(legendStyle.TextColor, paint);
            LegendCreator.CreateDefaultTitleFont(legendStyle.TextColor, paint2);

            LegendCreator.DrawCanvasText(this, legendStyle.ColorGroups, bitmap, paint2, roundingDigits, paint, 36, 68,
                126, 500);
        }

        return bitmap;
    }
}
