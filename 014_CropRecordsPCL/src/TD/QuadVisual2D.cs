/*
 * Drawable quad that places its geographic bounding box on a Skia surface, measured in 256-pixel
 * tiles from a top-left tile, and draws an outline or a word-wrapped caption there.
 * CalculateScaleFactorAndOffset turns the box's corners into a pixel size and centre, which the
 * drawing methods and subclasses' Draw use. Pick hit-tests a screen point against the bitmap in
 * Model using drawOffset, which a subclass's Draw stores. Draw itself is an empty virtual for
 * subclasses.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using SkiaSharp;
using CropRecordsPCL.GIS;

namespace CropRecordsPCL.TD
{
    public class QuadVisual2D : Quad
    {
        private bool isDisposed;
        /// <summary>
        /// Pixel top-left where the shape was last drawn; subclasses such as PointVisual2D set it
        /// and Pick reads it.
        /// </summary>
        protected SKPoint drawOffset;

        /// <summary>
        /// Does nothing here; subclasses render themselves.
        /// </summary>
        public virtual void Draw(SKSurface destination, CRTilePosition topLeftTilePosition, int zoomLevel, SKColor fillColor, SKColor strokeColor)
        {
        }

        public void DrawOutline(SKSurface target, CRTilePosition topLeftTilePosition, int zoomLevel)
        {
            CalculateScaleFactorAndOffset(topLeftTilePosition, zoomLevel, out SRVectorD2 scaleFactor, out SRVectorD2 offset);

            var drawPaint = new SKPaint()
            {
                Color = SKColor.Parse("F87875"),
                IsAntialias = false,
                Style = SKPaintStyle.Stroke
            };

            // The rectangle is the pixel centre plus or minus half the pixel size, which is the
            // box's extent on the surface.
            var tileRect = new SKRect(
                (float)(offset.X - scaleFactor.X / 2),
                (float)(offset.Y - scaleFactor.Y / 2),
                (float)(offset.X + scaleFactor.X / 2),
                (float)(offset.Y + scaleFactor.Y / 2)
                );

            target.Canvas.DrawRect(tileRect, drawPaint);
        }

        public void DrawCaption(SKSurface target, CRTilePosition topLeftTilePosition, int zoomLevel)
        {
            // Captions are drawn only at zoom levels above 11.
            if (zoomLevel > 11)
            {
                CalculateScaleFactorAndOffset(topLeftTilePosition, zoomLevel, out SRVectorD2 scaleFactor, out SRVectorD2 offset);

                var paint = new SKPaint()
                {
                    Color = SKColors.Black,
                    IsAntialias = true,
                    Style = SKPaintStyle.Fill
                };
                // Text size grows with the log of the zoom. Zoom 12 gives log2(6144) ≈ 12.58,
                // truncated to 12; zoom 16 gives log2(8192) = 13.
                var size = (int)Math.Log(zoomLevel * 512d, 2d);
                paint.TextSize = size;

                DrawText(target.Canvas,
                    Caption,
                    new SKRect(
                    (float)(offset.X - scaleFactor.X / 2),
                    (float)(offset.Y - scaleFactor.Y / 2),
                    (float)(offset.X + scaleFactor.X / 2),
                    (float)(offset.Y + scaleFactor.Y / 2)),
                    paint);
            }
        }

        private void DrawText(SKCanvas canvas, string text, SKRect area, SKPaint paint)
        {
            // Lines are spaced at 1.2 times the text size, and the block of lines is centred
            // vertically in area.
            var lineHeight = paint.TextSize * 1.2f;
            var lines = SplitLines(text, paint, area.Width);
            var textBlockHeight = lines.Count() * lineHeight;
            var y = area.MidY - textBlockHeight / 2;
            foreach (var line in lines)
            {
                // y advances before each line is drawn because canvas text is placed by baseline.
                // The first baseline therefore lands one line height below the block's top.
                y += lineHeight;
                // Each line is centred horizontally using its measured width, which includes a
                // trailing space.
                var x = area.MidX - line.Width / 2;
                canvas.DrawText(line.Value, x, y, paint);
            }
        }

        /// <summary>
        /// Greedy word wrap: text is split on newlines, then on single spaces, and a new line
        /// starts when the next word's width would push the current width past maxWidth. Example
        /// with maxWidth 100, space width 5 and three 40-wide words: widths go 45, then 90, then
        /// 90+40 &gt; 100. The first line closes at width 90, and the third word starts a new line
        /// at 45.
        /// </summary>
        private Line[] SplitLines(string text, SKPaint paint, float maxWidth)
        {
            var spaceWidth = paint.MeasureText(" ");
            return text.Split('\n').SelectMany(line =>
            {
                var lines = new List<Line>();
                // StringSplitOptions.None keeps empty entries, so consecutive spaces produce empty
                // words that still add a space's width.
                var words = line.Split(new[] { " " }, StringSplitOptions.None);
                var sb = new StringBuilder();
                float width = 0;
                foreach (var word in words)
                {
                    var wordWidth = paint.MeasureText(word);
                    var wordWidthWithSpace = wordWidth + spaceWidth;
                    var wordWithSpace = word + " ";
                    if (width + wordWidth > maxWidth)
                    {
                        lines.Add(new Line() { Value = sb.ToString(), Width = width });
                        sb = new StringBuilder(wordWithSpace);
                        width = wordWidthWithSpace;
                    }
                    else
                    {
                        sb.Append(wordWithSpace);
                        width += wordWidthWithSpace;
                    }
                }
                // The unfinished line is always appended, so every input line yields at least one
                // Line.
                lines.Add(new Line() { Value = sb.ToString(), Width = width });
                return lines.ToArray();
            }).ToArray();
        }

        /// <summary>
        /// Returns true when the screen point lands on a pixel of Model with non-zero alpha. The
        /// geographic test comes first: latLon must fall inside the box, with latitude negated to
        /// match GetRectangle.
        /// </summary>
        public bool Pick(PointF point, CRLatLon latLon, SRVectorD2 scaleFactor, SKSize surfaceSize, double offScreenSurfaceScale, double screenScale)
        {
            if (Model == null)
                return false;

            if (BoundingBox.GetRectangle().Contains(new PointF((float)latLon.Lon, -(float)latLon.Lat)))
            {
                // Shift between the off-screen render surface and the screen: half the scaled
                // surface minus half the screen-sized surface. Example: width 1000,
                // offScreenSurfaceScale 2 and screenScale 1 give 1000 - 500 = 500.
                var offScreenRenderingOffset = new SKPoint(
                    surfaceSize.Width * (float)offScreenSurfaceScale / 2f - surfaceSize.Width / (float)screenScale / 2f,
                    surfaceSize.Height * (float)offScreenSurfaceScale / 2f - surfaceSize.Height / (float)screenScale / 2f);

                // The position within the drawn box, divided by its pixel size, gives a 0..1
                // fraction that is then scaled to bitmap pixels.
                int x = (int)((point.X - drawOffset.X + offScreenRenderingOffset.X) / scaleFactor.X * ((SKBitmap)Model).Width);
                int y = (int)((point.Y - drawOffset.Y + offScreenRenderingOffset.Y) / scaleFactor.Y * ((SKBitmap)Model).Height);
                // Coordinates outside the bitmap count as a miss and never reach GetPixel.
                if (x >= 0 && x < ((SKBitmap)Model).Width && y >= 0 && y < ((SKBitmap)Model).Height)
                {
                    if (((SKBitmap)Model).GetPixel(x, y).Alpha != 0)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Converts the north-west and south-east corners to tile positions at zoomLevel, subtracts
        /// topLeftTilePosition and multiplies by 256 to get pixels. scaleFactor is the corner
        /// difference (pixel size) and offset is the midpoint (pixel centre). Example: corners at
        /// tiles (10,20) and (11,21) with top-left (9,19) give (256,256) and (512,512), so the size
        /// is (256,256) and the centre is (384,384).
        /// </summary>
        protected void CalculateScaleFactorAndOffset(CRTilePosition topLeftTilePosition, int zoomLevel, out SRVectorD2 scaleFactor, out SRVectorD2 offset)
        {
             var boundingBoxTopLeftTilePosition = CropRecordsPCL.GIS.CRLatLon_Manager.GetTilePositionAtLatLon(
                 new CRLatLon(BoundingBox.North, BoundingBox.West), zoomLevel);

             var offset0 = new SRVectorD2(
                 (boundingBoxTopLeftTilePosition.X - topLeftTilePosition.X) * 256d,
                 (boundingBoxTopLeftTilePosition.Y - topLeftTilePosition.Y) * 256d);

             var boundingBoxBottomRightTilePosition = CropRecordsPCL.GIS.CRLatLon_Manager.GetTilePositionAtLatLon(
                 new CRLatLon(BoundingBox.South, BoundingBox.East), zoomLevel);

             var offset1 = new SRVectorD2(
                 (boundingBoxBottomRightTilePosition.X - topLeftTilePosition.X) * 256d,
                 (boundingBoxBottomRightTilePosition.Y - topLeftTilePosition.Y) * 256d);

            scaleFactor = new SRVectorD2(
                offset1.X - offset0.X,
                offset1.Y - offset0.Y);
            offset = new SRVectorD2(
                (offset1.X + offset0.X) / 2,
                (offset1.Y + offset0.Y) / 2);
        }

        ~QuadVisual2D()
        {
            Dispose(false);
        }

        /// <summary>
        /// isDisposed stops this from running twice; disposal then continues in Quad.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (isDisposed)
                return;

            isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
