/*
 * Makes a five-marking rainbow legend whose title is either the standard title or a
 * caller-supplied text. The constructor picks the title, then SetLegendMaxMin fills the min, mid
 * and upper values. CreateLegendUsingSkiaSharp decodes the 5-marking template and leaves the
 * number and title drawing to LegendCreator.DrawCanvasText.
 */
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_FiveMarkingsRainbowManuallyPaintColorSchemeFromGDWFiveAnnotations : LegendType
{
    public LegendType_FiveMarkingsRainbowManuallyPaintColorSchemeFromGDWFiveAnnotations(CreateLegendTypeArgs args,
        string legendTitle, bool useStandardLegendTitleFormatting = false)
        : base(args)
    {
        NumberOfMarkings = 5;
        if (useStandardLegendTitleFormatting)
        {
            SetStandardLegendTitle(args);
        }
        else
        {
            // The custom title is the given text plus the trimmed units in parentheses: "Yield"
            // with units " t/ha " gives "Yield (t/ha)". Blank units leave the text unchanged.
            TitleOfLegend = string.IsNullOrWhiteSpace(args.RasterFileSet.units)
                ? legendTitle
                : legendTitle + " (" + args.RasterFileSet.units.Trim() + ")";
        }

        this.SetLegendMaxMin(args);
    }

    public override SKBitmap CreateLegendUsingSkiaSharp(RasterFileSet grd, LegendStyle legendStyle)
    {
        var assembly = System.Reflection.Assembly.GetExecutingAssembly();


        var roundingDigits = LegendCreator.CalculateRoundingDigits(grd.Zlo, grd.Zhi);

        SKBitmap bitmap;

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
