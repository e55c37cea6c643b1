/*
 * Holds an open polyline of double points with optional styling and turns it into a SkiaSharp path
 * placed in a target image bounded by given north, south, west and east limits. CreatePath maps
 * each point into that image and divides by the scale factor. DrawLineString then applies the same
 * scale on the canvas and strokes the path, so the points land at image pixel positions.
 */
using System.Drawing;
using CropRecordsPCL.TD;
using SkiaSharp;

namespace CropRecordsPCL
{
    public class CRLineString
    {
        public List<SRVectorD2> Points { get; }
        public CRBounds Bounds { get; }

        public CRLineString(List<SRVectorD2> points)
        {
            Points = points;
            // Bounds is computed once from the list here, and later edits to Points do not update
            // it.
            Bounds = DetermineBounds();
        }

        public SKColor? StrokeColor { get; set; } = null;
        public float? StrokeWidth { get; set; } = null;
        public string? Name { get; set; } = null;
        public string? Description { get; set; } = null;

        private CRBounds DetermineBounds()
        {
            CRBounds result = new CRBounds();
            foreach (SRVectorD2 point in Points)
            {
                result.AddPoint(point);
            }
            return result;
        }


        public static void DrawLineString(SKPath path, SKCanvas canvas, SRVectorD2 scaleFactor, SKColor strokeColor, float strokeWidth, bool isAntiAlias)
        {
            using (SKPaint paint = new SKPaint())
            {
                paint.IsAntialias = isAntiAlias;
                paint.Style = SKPaintStyle.Stroke;
                paint.Color = strokeColor;
                paint.StrokeJoin = SKStrokeJoin.Bevel;
                paint.StrokeWidth = strokeWidth;
                paint.StrokeCap = SKStrokeCap.Butt;
                // Scale multiplies into the canvas matrix and stays in effect for later draws on
                // the same canvas.
                canvas.Scale((float)scaleFactor.X, (float)scaleFactor.Y);
                // A near-zero width is skipped because Skia would draw a zero-width stroke as a
                // hairline.
                if (Math.Abs(strokeWidth) > float.Epsilon)
                {
                    canvas.DrawPath(path, paint);
                }
            }
        }

        public SKPath CreatePath(SRVectorD2 scaleFactor, double targetLatitudeNorth, double targetLatitudeSouth, double targetLongitudeWest, double targetLongitudeEast, int targetWidth, int targetHeight)
        {
            // I am forced to recreate the new path at a different scale. This is because the SKPath copy ctor copies the right path data, but doesn't have the same scale factor
            SKPath resultPath = new SKPath() { FillType = SKPathFillType.EvenOdd };
            for (int i = 0; i < Points.Count; i++)
            {
                SRVector2 point = GeometryHelperGeneric.GetUVAtRealWorldPosition(Points[i].X, Points[i].Y, false,
                                                                                 targetLatitudeNorth, targetLatitudeSouth,
                                                                                 targetLongitudeWest, targetLongitudeEast,
                                                                                 false, 0, false);
                // E.g. a mapped X of 0.5 with a width of 200 and scale 2 gives 50, which Scale(2)
                // on the canvas turns back into pixel 100.
                SKPoint skPoint = new SKPoint(point.X * targetWidth / (float)scaleFactor.X, point.Y * targetHeight / (float)scaleFactor.Y);
                if (i == 0)
                {
                    resultPath.MoveTo(skPoint);
                }
                else
                {
                    resultPath.LineTo(skPoint);
                }
            }
            return resultPath;
        }
    }
}
