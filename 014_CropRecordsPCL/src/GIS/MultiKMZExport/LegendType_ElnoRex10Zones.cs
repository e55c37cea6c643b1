/*
 * Draws a ten-zone legend whose labels are fixed text rather than values from the grid. The
 * constructor sets only the title and the transparency flag. CreateLegendUsingSkiaSharp decodes
 * the embedded template image, writes the title and labels onto it with an SKCanvas, and returns
 * the bitmap to the caller.
 */
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_ElnoRex10Zones : LegendType
{
    public LegendType_ElnoRex10Zones(CreateLegendTypeArgs args) : base(args)
    {
        SetStandardLegendTitle(args);

        TransparencyApplied = true;
    }

    public override SKBitmap CreateLegendUsingSkiaSharp(RasterFileSet grd, LegendStyle legendStyle)
    {
        var resourceName = "CropRecordsPCL.Resources.KMZ.Legends.SM_Legend_ELNOREX_ZoneWhiteBorder.png";

        SKBitmap bitmap;

        using (System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
        using (var paint = new SKPaint())
        using (var titlePaint = new SKPaint())
        {
            bitmap = SKBitmap.Decode(stream);

            LegendCreator.CreateDefaultZoneFont(legendStyle.TextColor, paint);
            LegendCreator.CreateDefaultTitleFont(legendStyle.TextColor, titlePaint);


            // The canvas draws straight into the decoded bitmap, which is why that same bitmap is
            // returned carrying the text.
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.DrawText(TitleOfLegend, 315, 120, titlePaint);

                // 37px intervals
                var heightOfTheSLashes = 75;
                // Labels sit 37 pixels apart, from x = 157 to x = 490, all on y = 75. The text
                // stays 1, 3, 5, 10 ... 100 whatever the grid's range is.
                canvas.DrawText("1", 157, heightOfTheSLashes, paint);
                canvas.DrawText("3", 194, heightOfTheSLashes, paint);
                canvas.DrawText("5", 231, heightOfTheSLashes, paint);
                canvas.DrawText("10", 268, heightOfTheSLashes, paint);
                canvas.DrawText("15", 305, heightOfTheSLashes, paint);
                canvas.DrawText("20", 342, heightOfTheSLashes, paint);
                canvas.DrawText("30", 379, heightOfTheSLashes, paint);
                canvas.DrawText("50", 416, heightOfTheSLashes, paint);
                canvas.DrawText("70", 453, heightOfTheSLashes, paint);
                canvas.DrawText("100", 490, heightOfTheSLashes, paint);
            }
        }

        return bitmap;
    }
}
