/*
 * Draws the SWAT zones legend: a title over the zone template and the numbers 1 to 10. The title
 * falls back to "SWAT Zones" when the args give a blank one, and no value range is computed.
 */
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_SwatMap : LegendType
{
    public LegendType_SwatMap(CreateLegendTypeArgs args) : base(args)
    {
        TransparencyApplied = true;
        TitleOfLegend = string.IsNullOrWhiteSpace(args.LegendTitle) ? "SWAT Zones" : args.LegendTitle;
    }

    public override SKBitmap CreateLegendUsingSkiaSharp(RasterFileSet grd, LegendStyle legendStyle)
    {
        var assembly = System.Reflection.Assembly.GetExecutingAssembly();
        var resourceName = "CropRecordsPCL.Resources.KMZ.Legends.SM_Legend_SWAT_ZoneWhiteBorder.png";

        SKBitmap bitmap;

        using (var stream = assembly.GetManifestResourceStream(resourceName))
        using (var paint = new SKPaint())
        using (var titlePaint = new SKPaint())
        {
            // The decoded bitmap outlives the using block and is returned to the caller.
            bitmap = SKBitmap.Decode(stream);

            LegendCreator.CreateDefaultZoneFont(legendStyle.TextColor, paint);
            LegendCreator.CreateDefaultTitleFont(legendStyle.TextColor, titlePaint);


            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.DrawText(TitleOfLegend, 315, 120, titlePaint);

                // These are the same positions as the NDVI legend: i = 1 lands at x 157 and i = 10
                // at x 490, all on y 75.
                for (var i = 1; i < 11; i++)
                {
                    // 37px intervals
                    canvas.DrawText(i.ToString(), 141 + (i - 1) * 37 + 16, 75, paint);
                }
            }
        }

        return bitmap;
    }
}
