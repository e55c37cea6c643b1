using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
    /// <summary>
    /// This legend draws five value labels onto the embedded rainbow template. When a colour map
    /// table exists, it also repaints the colour ramp from that table.
    /// </summary>
    public class LegendType_FiveMarkingsRainbow : LegendType
    {
        public LegendType_FiveMarkingsRainbow(CreateLegendTypeArgs args) : base(args)
        {
            // The title is set before the break values, which come from the same args.
            SetStandardLegendTitle(args);
            LegendType_Manager.SetLegendMaxMin(this, args);
        }


        //new 12/27/2017
        public override SKBitmap CreateLegendUsingSkiaSharp(RasterFileSet grd, LegendStyle legendStyle)
        {
            var resname = "CropRecordsPCL.Resources.KMZ.Legends.SM_BaseTemplateRainbow-5Markings.png";
            var a = Assembly.GetExecutingAssembly();
            // The rounding digits come from the grid's Zlo to Zhi range, as in the black-and-white
            // legend.
            int legendRoundingDigits = LegendCreator.CalculateRoundingDigits(grd.Zlo, grd.Zhi);

            SKBitmap bmp;

            using (Stream resource = a.GetManifestResourceStream(resname))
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
                            // The title is drawn without a null check.
                            canvas.DrawText(TitleOfLegend, 315, 120, ft);

                            //The legend keys off of 5 break points
                            canvas.DrawText(Math.Round(MinValue, legendRoundingDigits, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture), 128, 90, f);
                            // The label positions match the black-and-white legend. Rounding is to
                            // even, so 2.5 rounds to 2 when there are 0 digits.
                            canvas.DrawText(Math.Round(MinMidValue, legendRoundingDigits, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture), 222, 90, f);
                            canvas.DrawText(Math.Round(MidValue, legendRoundingDigits, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture), 315, 90, f);
                            canvas.DrawText(Math.Round(MidUpperValue, legendRoundingDigits, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture), 409, 90, f);
                            canvas.DrawText(Math.Round(UpperValue, legendRoundingDigits, MidpointRounding.ToEven).ToString(CultureInfo.InvariantCulture), 503, 90, f);

                            //Stretch all colors of the color map across the columns
                            //129 through 502 - the end caps of the color ramp
                            //35 - The lowest Y Value
                            //66 - The highest Y value
                            if (ColorMapTable != null)
                            {

                                // Each ramp column is a vertical line from y = 66 up to y = 35.
                                int startp = 35;
                                int endp = 66;
                                int beginningCol = 129;
                                int lastColumn = 502;
                                int i = beginningCol;
                                // range is 373. Dividing by it maps column 129 to colour 0 and
                                // column 502 to the last colour.
                                var range = lastColumn - beginningCol;
                                // The loop bound is inclusive, so 374 columns are painted.
                                for (i = beginningCol; i <= lastColumn; i++)
                                {
                                    //Need the array position of the current color
                                    //Default is 129 (that is the legend's x intercept for the color ramp, (with x = 502 being the max)
                                    var ramppos = Convert.ToInt32(Math.Floor((i - beginningCol) / Convert.ToDouble(range) * (ColorMapTable.Colors.Count - 1)));

                                    //We will the draw a line with the from point = (x=current,y=66) to: (x= current(at the finish),y=35) (draw down: to draw up, reverse the Y values) 
                                    SKPoint pointtop = default(SKPoint);
                                    pointtop.X = i;
                                    pointtop.Y = endp;
                                    SKPoint pointbottom = default(SKPoint);
                                    pointbottom.X = i;
                                    pointbottom.Y = startp;
                                    // The paint is looked up per column, so adjacent columns that
                                    // map to the same index are drawn in the same colour.
                                    SKPaint paint = ColorMapTable.GetSKPaintAtPosition(ramppos);
                                    canvas.DrawLine(pointtop, pointbottom,paint);

                                }
                            }
                        }
                    }
                }
            }

            // The bitmap is returned with the template, labels and ramp drawn on it. The caller
            // owns it.
            return bmp;
        }
    }
}
