/*
 * Produces a five-break black-and-white legend image. The constructor fixes the title, then
 * LegendType_Manager.SetLegendMaxMin sets the break values. CreateLegendUsingSkiaSharp decodes an
 * embedded template PNG and writes the title and the five rounded breaks onto it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport
{

    public class LegendType_FiveMarkingsBlackAndWhite : LegendType
    {
        public LegendType_FiveMarkingsBlackAndWhite(CreateLegendTypeArgs args, string legendTitle) : base(args)
        {
            // Trimmed units are appended in parentheses only when non-blank. Title "Slope" with
            // units " % " becomes "Slope (%)", and null or blank units leave "Slope".
            TitleOfLegend = string.IsNullOrWhiteSpace(args.RasterFileSet.units) ? legendTitle : legendTitle + " (" + args.RasterFileSet.units.Trim() + ")";

            LegendType_Manager.SetLegendMaxMin(this, args);
        }


        //new 12/27/2017
        public override SKBitmap CreateLegendUsingSkiaSharp(RasterFileSet grd, LegendStyle legendStyle)
        {
            var resname = "CropRecordsPCL.Resources.KMZ.Legends.SM_BaseTemplateBlackAndWhite-5Markings.png";
            var a = Assembly.GetExecutingAssembly();
            // Rounding digits come from the grid's Zlo and Zhi, not from the break values drawn
            // below.
            int legendRoundingDigits = LegendCreator.CalculateRoundingDigits(grd.Zlo, grd.Zhi);
          
            SKBitmap bmp;

            using(Stream resource = a.GetManifestResourceStream(resname))
            {
                bmp = SKBitmap.Decode(resource);

                using (SKPaint f = new SKPaint())
                {
                    LegendCreator.CreateDefaultLegendFont(legendStyle.TextColor, f);
                    using (SKPaint ft = new SKPaint())
                    {

                        LegendCreator.CreateDefaultTitleFont(legendStyle.TextColor, ft);
                        using (SKCanvas canvas = new SKCanvas(bmp))
                        {

                            // Unlike the rainbow legend, this one skips drawing the title when it
                            // is null.
                            if (TitleOfLegend != null)
                                canvas.DrawText(TitleOfLegend, 315, 120, ft);
                            // Breaks are drawn at y = 90, from x = 128 to 503 in steps of about 94
                            // pixels. They use round-half-to-even, so 2.5 with 0 digits prints
                            // "2", and invariant culture, so the decimal separator is a period.
                            canvas.DrawText(Math.Round(MinValue, legendRoundingDigits, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture), 128, 90, f);
                            canvas.DrawText(Math.Round(MinMidValue, legendRoundingDigits, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture), 222, 90, f);
                            canvas.DrawText(Math.Round(MidValue, legendRoundingDigits, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture), 315, 90, f);
                            canvas.DrawText(Math.Round(MidUpperValue, legendRoundingDigits, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture), 409, 90, f);
                            canvas.DrawText(Math.Round(UpperValue, legendRoundingDigits, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture), 503, 90, f);


                        }
                    }
                }
            }
         
             
            // The paints and canvas are disposed before return; the bitmap is not, so the caller
            // owns it.
            return bmp;
        }

    }
}
