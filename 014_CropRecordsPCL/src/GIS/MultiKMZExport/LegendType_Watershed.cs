/*
 * Draws the watershed legend: a title and three rounded numbers (minimum, middle and upper) on the
 * three-marking watershed template. The constructor titles it "Watersheds" plus the trimmed units
 * and fills the values through SetLegendMaxMin. CreateLegendUsingSkiaSharp then rounds and prints
 * those values.
 */
using System;
using System.Globalization;
using System.IO;
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_Watershed : LegendType
{
    public LegendType_Watershed(CreateLegendTypeArgs args) : base(args)
    {
        var titleOfLegend = "Watersheds";
        TitleOfLegend = string.IsNullOrWhiteSpace(args.RasterFileSet.units)
            ? titleOfLegend
            : titleOfLegend + " (" + args.RasterFileSet.units.Trim() + ")";

        this.SetLegendMaxMin(args);
    }

    public override SKBitmap CreateLegendUsingSkiaSharp(RasterFileSet grd, LegendStyle legendStyle)
    {
        var resourceName = "CropRecordsPCL.Resources.KMZ.Legends.SM_BaseTemplateRainbow-3MarkingsWatershedWhiteBorder.png";

        var assembly = System.Reflection.Assembly.GetExecutingAssembly();

        // The digits come from the grid's Zlo and Zhi, even when the printed values came from the
        // colour map range.
        var roundingDigits = LegendCreator.CalculateRoundingDigits(grd.Zlo, grd.Zhi);

        SKBitmap bitmap;

        using (Stream stream = assembly.GetManifestResourceStream(resourceName))
        using (var paint = new SKPaint())
        using (var paint2 = new SKPaint())
        {
            bitmap = SKBitmap.Decode(stream);

            LegendCreator.CreateDefaultLegendFont(legendStyle.TextColor, paint);
            LegendCreator.CreateDefaultTitleFont(legendStyle.TextColor, paint2);

            using (var canvas = new SKCanvas(bitmap))
            {
                if (TitleOfLegend != null)
                {
                    canvas.DrawText(TitleOfLegend, 315f, 120f, paint2);
                }

                // Midpoints round to even and the formatting is culture-invariant, so the decimal
                // separator is always a dot. With one digit, 2.25 prints as "2.2".
                canvas.DrawText(Math.Round(MinValue, roundingDigits, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture),
                    128f,
                    90f, paint);
                canvas.DrawText(Math.Round(MidValue, roundingDigits, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture),
                    315f, 90f,
                    paint);
                canvas.DrawText(Math.Round(UpperValue, roundingDigits, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture),
                    503f, 90f,
                    paint);
            }
        }

        return bitmap;
    }
}
