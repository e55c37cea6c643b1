/*
 * Builds the NDVI legend: ten zone numbers over the zone template, with "High Biomass" and "Low
 * Biomass" at the two ends. The constructor chooses the title and runs SetLegendMaxMin. The
 * drawing itself uses only the title and fixed labels, not the computed values.
 */
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_NDVI : LegendType
{
    public LegendType_NDVI(CreateLegendTypeArgs args) : base(args)
    {
        // Without units the title is just "NDVI". With units, the base filename, when given,
        // replaces "NDVI" in front of the formatted units.
        if (string.IsNullOrWhiteSpace(args.RasterFileSet.units))
        {
            TitleOfLegend = "NDVI";
        }
        else
        {
            if (string.IsNullOrWhiteSpace(args.BaseFilename))
            {
                TitleOfLegend = "NDVI (" + PrintUnits(args.RasterFileSet.units) + ")";
            }
            else
            {
                TitleOfLegend = args.BaseFilename + " (" + PrintUnits(args.RasterFileSet.units) + ")";
            }
        }


        this.SetLegendMaxMin(args);

        TransparencyApplied = true;
    }

    public override SKBitmap CreateLegendUsingSkiaSharp(RasterFileSet grd, LegendStyle legendStyle)
    {
        var resourceName = "CropRecordsPCL.Resources.KMZ.Legends.SM_Legend_NDVI_ZoneWhiteBorder.png";

        SKBitmap bitmap;

        using (var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
        using (var paint = new SKPaint())
        using (var leftArrowPaint = new SKPaint())
        using (var rightArrowPaint = new SKPaint())
        using (var titlePaint = new SKPaint())
        {
            bitmap = SKBitmap.Decode(stream);

            LegendCreator.CreateDefaultZoneFont(legendStyle.TextColor, paint);

            LegendCreator.CreateDefaultLegendFont(legendStyle.TextColor, leftArrowPaint);
            // The left- and right-aligned paints make the end labels extend inward from x 128 and
            // x 503.
            leftArrowPaint.TextAlign = SKTextAlign.Left;
            leftArrowPaint.StrokeCap = SKStrokeCap.Round;

            LegendCreator.CreateDefaultLegendFont(legendStyle.TextColor, rightArrowPaint);
            rightArrowPaint.TextAlign = SKTextAlign.Right;
            rightArrowPaint.StrokeCap = SKStrokeCap.Round;

            LegendCreator.CreateDefaultTitleFont(legendStyle.TextColor, titlePaint);

            using (var canvas = new SKCanvas(bitmap))
            {
                if (TitleOfLegend != null)
                {
                    canvas.DrawText(TitleOfLegend, 315f, 120f, titlePaint);
                }

                for (var i = 1; i < 11; i++)
                {
                    // x = 141 + (i - 1) * 37 + 16, so zone 1 lands at 157 and zone 10 at 490.
                    canvas.DrawText(i.ToString(), 141 + (i - 1) * 37 + 16, 75f, paint);
                }

                var lowMidHighValuesY = 20;
                // "High" is on the left and "Low" on the right, both at y 20, above the zone
                // numbers at y 75.
                canvas.DrawText("High Biomass", 128f, lowMidHighValuesY, leftArrowPaint);
                canvas.DrawText("Low Biomass", 503f, lowMidHighValuesY, rightArrowPaint);
            }
        }

        return bitmap;
    }
}
