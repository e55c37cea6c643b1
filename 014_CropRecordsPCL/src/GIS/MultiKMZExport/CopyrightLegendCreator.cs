using System;
using System.IO;
using System.Reflection;
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport
{
    public class CopyrightLegendCreator
    {
        public static SKBitmap CreateCopyrightLegendUsingSkiaSharp(SKColor textColor, int? year = null)
        {
            SKBitmap legend;

            // A null year falls back to the year on the local clock, so repeated exports around
            // New Year can differ.
            int yearToUse = year ?? DateTime.Now.Year;
            int legendRow = 12;

            var assembly = Assembly.GetExecutingAssembly();

            // Filename needs to be changed to match name of embedded image 
            var resourceName = "CropRecordsPCL.Resources.KMZ.Legends.SM_CopyrightArea.png";

            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                legend = SKBitmap.Decode(stream);

                using (var paint = new SKPaint())
                {
                    paint.IsAntialias = true;
                    paint.Color = textColor;
                    paint.TextAlign = SKTextAlign.Center;
                    paint.StrokeCap = SKStrokeCap.Round;
                    double ratio = 0.7168;
                    // The size is 8 divided by 0.7168, which is about 11.16, so the text renders
                    // larger than a plain 8.
                    paint.TextSize = (float)(8 / ratio);
                    paint.Typeface = SKTypeface.FromFamilyName("Arial");

                    using (var canvas = new SKCanvas(legend))
                    {
                        // Clear with no colour erases the decoded pixels to transparent. Only the
                        // notice remains, on a canvas the size of the embedded image.
                        canvas.Clear();

                        canvas.DrawText("© " + yearToUse + " Beldavio Technology Inc.", legend.Info.Width / 2, legendRow, paint);
                    }
                }
            }

            return legend;
        }
    }
}
