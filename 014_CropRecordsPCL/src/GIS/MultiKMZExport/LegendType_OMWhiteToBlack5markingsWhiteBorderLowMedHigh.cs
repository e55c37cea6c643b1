/*
 * Draws a white-to-black five-marking legend labelled Low, Med and High instead of numbers. The
 * constructor picks the title and the label strings and sets no min or max values.
 * CreateLegendUsingSkiaSharp writes the title and the three words onto the decoded template.
 */
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport;

public class LegendType_OMWhiteToBlack5markingsWhiteBorderLowMedHigh : LegendType
{
    public LegendType_OMWhiteToBlack5markingsWhiteBorderLowMedHigh(CreateLegendTypeArgs args,
        bool useStandardLegendTitleFormatting = true) : base(args)
    {
        if (useStandardLegendTitleFormatting)
        {
            SetStandardLegendTitle(args);
        }
        else
        {
            // For the custom title, LegendTitle is used when there are no units. With units, the
            // base filename is used when present, otherwise LegendTitle. No units text is appended
            // in any case.
            if (string.IsNullOrWhiteSpace(args.RasterFileSet.units))
            {
                TitleOfLegend = args.LegendTitle;
            }
            else
            {
                if (string.IsNullOrWhiteSpace(args.BaseFilename))
                {
                    TitleOfLegend = args.LegendTitle;
                }
                else
                {
                    TitleOfLegend = args.BaseFilename;
                }
            }
        }

        LowString = "Low";
        MidString = "Med";
        UpperString = "High";
        TransparencyApplied = true;
    }

    public override SKBitmap CreateLegendUsingSkiaSharp(RasterFileSet grd, LegendStyle legendStyle)
    {
        var resourceName = "CropRecordsPCL.Resources.KMZ.Legends.SM_BaseTemplateWhiteToBlack-5Markings.png";
        SKBitmap bitmap;

        using (var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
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

                // The three labels share one paint and sit at x 128, 315 and 503 on y 90. These
                // are the same x positions the other templates use for their low, middle and high
                // labels.
                canvas.DrawText(LowString, 128f, 90f, paint);
                canvas.DrawText(MidString, 315f, 90f, paint);
                canvas.DrawText(UpperString, 503f, 90f, paint);
            }
        }

        return bitmap;
    }
}
