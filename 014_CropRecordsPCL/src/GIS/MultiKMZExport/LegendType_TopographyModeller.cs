/*
 * Draws the topography legend: the words "Dep.", "Midslopes" and "Hills" under the title on the
 * three-marking template. The constructor fixes the title and the words, and no values are
 * computed. CreateLegendUsingSkiaSharp writes each string that is not null.
 */
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_TopographyModeller : LegendType
{
    public LegendType_TopographyModeller(CreateLegendTypeArgs args) : base(args)
    {
        TransparencyApplied = true;
        LowString = "Dep.";
        MidString = "Midslopes";
        UpperString = "Hills";

        TitleOfLegend = "Topography Modelling";
    }


    public override SKBitmap CreateLegendUsingSkiaSharp(RasterFileSet grd, LegendStyle legendStyle)
    {
        var resourceName = "CropRecordsPCL.Resources.KMZ.Legends.SM_BaseTemplateRainbow-3MarkingsWhiteBorder.png";

        SKBitmap bitmap;

        using (var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
        using (var paint = new SKPaint())
        using (var leftArrowPaint = new SKPaint())
        using (var rightArrowPaint = new SKPaint())
        using (var titlePaint = new SKPaint())
        {
            // The title goes at (315, 120) and the words at y 90, matching the layout of the other
            // templates.
            bitmap = SKBitmap.Decode(stream);

            LegendCreator.CreateDefaultLegendFont(legendStyle.TextColor, paint);

            // The end words use left and right alignment so they read inward from x 128 and x 503.
            // The middle word uses the plain legend paint at x 315.
            LegendCreator.CreateDefaultLegendFont(legendStyle.TextColor, leftArrowPaint);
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
                    canvas.DrawText(TitleOfLegend, 315, 120, titlePaint);
                }

                // Each label is drawn only when it is non-null, so clearing LowString, MidString
                // or UpperString after construction leaves that word off the image.
                if (LowString != null)
                {
                    canvas.DrawText(LowString, 128, 90, leftArrowPaint);
                }

                if (MidString != null)
                {
                    canvas.DrawText(MidString, 315, 90, paint);
                }

                if (UpperString != null)
                {
                    canvas.DrawText(UpperString, 503, 90, rightArrowPaint);
                }
            }
        }

        return bitmap;
    }
}
