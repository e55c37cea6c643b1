/*
 * Implements ICROverlayImage on a SkiaSharp raster surface of the requested pixel size, cleared to
 * transparent. Drawing calls take pixel coordinates with y growing downward and paint straight
 * onto the shared canvas in call order, so later shapes cover earlier ones. The geographic corners
 * are only stored for callers. Export flushes the canvas and encodes a snapshot, either as PNG,
 * which keeps transparency, or as JPEG flattened onto white.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CropRecordsPCL.GIS
{
    public class CROverlayImageSkiaSharp1 : ICROverlayImage
    {

        private SKCanvas canvas;
        private SKSurface skSurface;

        public CRLatLon NorthWestCorner { get; }

        public CRLatLon SouthEastCorner { get; }

        public CROverlayImageSkiaSharp1(int width, int height, CRLatLon northWestCorner, CRLatLon southEastCorner)
        {
            this.NorthWestCorner = northWestCorner;
            this.SouthEastCorner = southEastCorner;
            // create the surface
            var imageInfo = new SKImageInfo(width, height);
            this.skSurface = SKSurface.Create(imageInfo);

            // the the canvas and properties
            this.canvas = skSurface.Canvas;
            // make sure the canvas is blank
            this.canvas.Clear(SKColors.Transparent);
        }

        /// <summary>
        /// Draws a filled, antialiased circle centered on the point, with the radius in pixels;
        /// SkiaSharp's default paint style is fill.
        /// </summary>
        public void DrawCircle(double centerX, double centerY, double radius, CR_RGBA fillColor)
        {
            var paint = new SKPaint
            {
                IsAntialias = true,
                Color = SKColors.Red,
                StrokeCap = SKStrokeCap.Round


            }; canvas.DrawCircle(new SKPoint((float)centerX, (float)centerY), (float)radius, paint);
        }

        /// <summary>
        /// The rectangle is centered on the point: center (100, 50) with width 10 and height 6
        /// spans x 95 to 105 and y 47 to 53. The fill is painted first, then a hairline border in
        /// borderColor, with the stroke width left at 0.
        /// </summary>
        public void DrawRectangle(double centerX, double centerY, double width, double height, CR_RGBA fillColor, CR_RGBA borderColor)
        {
            var top = centerY - (height / 2);
            var bottom = centerY + (height / 2);
            var left = centerX - (width / 2);
            var right = centerX + (width / 2);

            var fillpaint = new SKPaint
            {
                IsAntialias = true,
                Color = toSKColor(fillColor),  // don't forget to have some alpha
                Style = SKPaintStyle.Fill,
            };
            canvas.DrawRect(new SKRect((float)left, (float)top, (float)right, (float)bottom), fillpaint);


            var borderpaint = new SKPaint
            {
                IsAntialias = true,
                Color = toSKColor(borderColor),  // don't forget to have some alpha
                StrokeCap = SKStrokeCap.Round,
                Style = SKPaintStyle.Stroke,
            };

            canvas.DrawRect(new SKRect((float)left, (float)top, (float)right, (float)bottom), borderpaint);

        }

        /// <summary>
        /// Draws an equilateral triangle of height size, apex up and centered vertically on the
        /// point. size / 1.732, about size / √3, is half the base, so size 6 gives an apex at y − 3
        /// and a base about 6.93 wide at y + 3. As with rectangles, the fill comes first, then a
        /// hairline border.
        /// </summary>
        public void DrawTriangle(double centerX, double centerY, double size, CR_RGBA fillColor, CR_RGBA borderColor)
        {
            var xdif = size / 1.732;

            var fillpaint = new SKPaint
            {
                IsAntialias = true,
                Color = toSKColor(fillColor),  // don't forget to have some alpha
                Style = SKPaintStyle.Fill,
            };
            var path = new SKPath();
            path.MoveTo((float)centerX, (float)(centerY - size / 2));
            path.LineTo((float)(centerX + xdif), (float)(centerY + size / 2));
            path.LineTo((float)(centerX - xdif), (float)(centerY + size / 2));
            path.LineTo((float)centerX, (float)(centerY - size / 2));
            path.Close();

            canvas.DrawPath(path, fillpaint);


            var borderpaint = new SKPaint
            {
                IsAntialias = true,
                Color = toSKColor(borderColor),  // don't forget to have some alpha
                StrokeCap = SKStrokeCap.Round,
                Style = SKPaintStyle.Stroke,
            };

            canvas.DrawPath(path, borderpaint);
        }

        /// <summary>
        /// SkiaSharp places text with its baseline starting at the point, so the label runs right
        /// of and above it. heightPixels is divided by a fixed 0.7168 to get the text size, so 18
        /// becomes about 25.1.
        /// </summary>
        public void DrawText(double centerX, double centerY, string text, double heightPixels, CR_RGBA textColor)
        {
            var normalHtToWidth = 0.7168;


            var paint = new SKPaint
            {
                IsAntialias = true,
                Color = toSKColor(textColor),  // don't forget to have some alpha
                StrokeCap = SKStrokeCap.Round,
                TextSize = (float)(heightPixels / normalHtToWidth),
                Typeface = SKTypeface.FromFamilyName("Arial")
            };
            var textfont = paint.Typeface;
            SKRect bounds = new SKRect();
            paint.MeasureText(text, ref bounds);

            canvas.DrawText(text, new SKPoint((float)centerX, (float)centerY), paint);
        }

        /// <summary>
        /// The first vertex starts the path and Close joins the last one back to it, so callers
        /// need not repeat the first point. Only the outline is stroked, and an empty array draws
        /// nothing.
        /// </summary>
        public void DrawPolygon(CRPointD2[] points, CR_RGBA lineColor, double lineWidth)
        {
            var path = new SKPath();
            for (int i = 0; i < points.Length; i++)
            {
                if (i == 0)
                {
                    path.MoveTo((float)points[i].X, (float)points[i].Y);
                }
                else
                {
                    path.LineTo((float)points[i].X, (float)points[i].Y);
                }
            }
            path.Close();
            var borderpaint = new SKPaint
            {
                IsAntialias = true,
                Color = toSKColor(lineColor),  // don't forget to have some alpha
                Style = SKPaintStyle.Stroke,
                StrokeWidth = (float)lineWidth

            };

            canvas.DrawPath(path, borderpaint);
        }

        /// <summary>
        /// Flushes pending drawing, PNG-encodes a snapshot and copies it into a byte array;
        /// transparency is kept.
        /// </summary>
        public byte[] GetBytes()
        {
            canvas.Flush();
            using (Stream ms1 = skSurface.Snapshot().Encode(SKEncodedImageFormat.Png, 100).AsStream())
            {
                var ms = new MemoryStream();
                ms1.CopyTo(ms);
                using (var binaryReader = new BinaryReader(ms))
                {
                    return ms.ToArray();

                }
            }
        }

        /// <summary>
        /// JPEG has no alpha channel, so the snapshot is first drawn onto a new surface cleared to
        /// white, and transparent areas come out white.
        /// </summary>
        private byte[] GetBytesJPEG()
        {
            canvas.Flush();
            // Convert to a jpeg with a white background
            var inputImage = skSurface.Snapshot();
            var surface = SKSurface.Create(new SKImageInfo(inputImage.Width, inputImage.Height));
            var jpgCanvas = surface.Canvas;
            jpgCanvas.Clear(SKColors.White); // or SKColors.Transparent
            jpgCanvas.DrawImage(inputImage, 0, 0);
            using (Stream ms1 = surface.Snapshot().Encode(SKEncodedImageFormat.Jpeg, 100).AsStream())
            {
                var ms = new MemoryStream();
                ms1.CopyTo(ms);
                using (var binaryReader = new BinaryReader(ms))
                {
                    return ms.ToArray();
                }
            }

        }

        /// <summary>
        /// Both save methods overwrite any existing file at the path.
        /// </summary>
        public void SaveAs(string path)
        {
            var ret = GetBytes();
            File.WriteAllBytes(path, ret);
        }

        public void SaveAsJpg(string path)
        {
            var ret = GetBytesJPEG();
            File.WriteAllBytes(path, ret);
        }

        /// <summary>
        /// Each channel goes through Convert.ToByte, so a value outside 0 to 255 throws
        /// OverflowException.
        /// </summary>
        public SKColor toSKColor(CR_RGBA cR_RGBA)
        {
            var red = Convert.ToByte(cR_RGBA.Red);
            var green = Convert.ToByte(cR_RGBA.Green);
            var blue = Convert.ToByte(cR_RGBA.Blue);
            var alpha = Convert.ToByte(cR_RGBA.Alpha);
            var ret = new SKColor(red, green, blue, alpha);
            return ret;
        }


    }
}
