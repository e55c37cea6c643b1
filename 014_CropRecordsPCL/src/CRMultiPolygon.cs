/*
 * Holds polygon rings as double points, X east and Y north, with optional styling, built from a
 * list or from WKT text, and renders them through SkiaSharp. Bounds is taken once at construction
 * and every path is based on it: CreatePath shifts points by its minimum and flips Y against its
 * maximum so that north is up. CreateSKBitmap picks a scale and offset, builds the path, then
 * fills and strokes it into a new bitmap. A second CreatePath maps points into an image covering
 * given latitude and longitude limits, and ConvertLatLonToUTM builds a new multipolygon in easting
 * and northing.
 */
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.Intrinsics.X86;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.WKT;
using CropRecordsPCL.TD;
using SkiaSharp;

namespace CropRecordsPCL
{
    public class CRMultiPolygon
    {
        public CRMultiPolygon(List<CRPolygon> polygons)
        {
            Polygons = polygons;
            Bounds = DetermineBounds();
        }

        public CRMultiPolygon(string wellKnownText)
        {
            Polygons = new List<CRPolygon>();
            // Text that does not parse to a multipolygon leaves Polygons empty, and Bounds then
            // keeps its starting extremes.
            if (CRWKT.GetWKT(wellKnownText) is CRWKT_MultiPolygon multiPolygon)
            {
                foreach (CRWKT_MultiPolygon_Polygon polygon in multiPolygon.Polygons)
                {
                    // Each ring, whether outer or hole, becomes its own CRPolygon, so holes share
                    // the same flat list, and the even-odd fill in CreatePath leaves them
                    // unfilled.
                    foreach (CRWKT_MultiPolygon_Polygon_Ring ring in polygon.Rings)
                    {
                        CRPolygon newPolygon = new CRPolygon();
                        foreach (WKTPoint p in ring.Points)
                        {
                            // GPS positions are (Lat, Long) but SRVector2D represents (X, Y). Since we cannot directly compare latitudes and longitudes
                            // Here we follow the established convention of treating X as the horizontal address and Y as the vertical address
                            newPolygon.Points.Add(new SRVectorD2(p.Longitude, p.Latitude));
                        }
                        Polygons.Add(newPolygon);
                    }
                }
            }
            Bounds = DetermineBounds();
        }

        public SKColor? FillColor { get; set; } = null;

        public SKColor? StrokeColor { get; set; } = null;
        public int? StrokeWidth { get; set; } = null;

        public string? Name { get; set; } = null;
        public string? Description { get; set; } = null;

        public List<CRPolygon> Polygons { get; }

        public CRBounds Bounds { get; }

        private CRBounds DetermineBounds()
        {
            CRBounds result = new CRBounds();
            foreach (CRPolygon polygon in Polygons)
            {
                foreach (SRVectorD2 point in polygon.Points)
                {
                    result.AddPoint(point);
                }
            }
            return result;
        }

        public SKBitmap CreateSKBitmap(SKImageInfo imageInfo, SKColor baseColor, SKColor fillColor, SKColor strokeColor, float strokeWidth, int border = 0, bool isAntiAlias = true, bool stretch = false)
        {
            SKBitmap result = new SKBitmap(imageInfo);
            SRVectorD2 scaleFactor;
            SRVectorD2 offset;
            SRVectorD2 currentSize = Bounds.GetSize();

            if (stretch)
            {
                // Stretch scales each axis on its own to fill the area inside the border, so the
                // shape may be distorted; e.g. size 100 by 50 in a 220 by 220 image with border 10
                // gives scales 2 and 4.
                scaleFactor = new SRVectorD2((imageInfo.Width - border * 2) / currentSize.X, (imageInfo.Height - border * 2) / currentSize.Y);
                offset = new SRVectorD2(border, border);
            }
            else
            {
                // Fit mode uses one scale for both axes and centers the result on the whole image,
                // so the border only reduces the scale.
                double scaleValue = CalculateScaleFactor(currentSize, new SRVectorD2(imageInfo.Width - border * 2, imageInfo.Height - border * 2));
                scaleFactor = new SRVectorD2(scaleValue, scaleValue);
                // E.g. a 200 by 200 image with a scaled size of 200 by 100 gives offset (0, 50).
                offset = new SRVectorD2(imageInfo.Width / 2.0 - (scaleFactor.X * currentSize.X / 2), imageInfo.Height / 2.0 - (scaleFactor.Y * currentSize.Y / 2));
            }

            SKPath path = CreatePath(scaleFactor, offset);
            using (SKCanvas canvas = new SKCanvas(result))
            {
                canvas.Clear(baseColor);
                // The path already holds pixel positions, so the canvas scale passed here is one.
                DrawPolygon(path, canvas, new SRVectorD2(1, 1), fillColor, strokeColor, strokeWidth, isAntiAlias);
            }
            return result;
        }

        /// <summary>
        /// Taking the smaller ratio makes the shape fit both ways: size 100 by 50 into 200 by 200
        /// gives 2 and 4, so the result is 2. A zero extent on one axis yields infinity there, so
        /// the other axis decides.
        /// </summary>
        public static double CalculateScaleFactor(SRVectorD2 currentSize, SRVectorD2 destinationExtents)
        {
            double widthScale = destinationExtents.X / currentSize.X;
            double heightScale = destinationExtents.Y / currentSize.Y;
            return Math.Min(widthScale, heightScale);
        }


        public static void DrawPolygon(SKPath path, SKCanvas canvas, SRVectorD2 scaleFactor, SKColor fillColor, SKColor strokeColor, float strokeWidth, bool isAntiAlias)
        {
            using (SKPaint paintFill = new SKPaint())
            {
                paintFill.IsAntialias = isAntiAlias;
                paintFill.Color = fillColor;
                paintFill.StrokeCap = SKStrokeCap.Round;
                paintFill.Style = SKPaintStyle.Fill;

                using (SKPaint paintStroke = new SKPaint())
                {
                    paintStroke.IsAntialias = isAntiAlias;
                    paintStroke.Style = SKPaintStyle.Stroke;
                    paintStroke.Color = strokeColor;
                    paintStroke.StrokeJoin = SKStrokeJoin.Round;
                    paintStroke.StrokeWidth = strokeWidth;

                    // Scale multiplies into the canvas matrix and stays for later draws; the fill
                    // goes first so the stroke lies over its edge.
                    canvas.Scale((float)scaleFactor.X, (float)scaleFactor.Y);
                    canvas.DrawPath(path, paintFill);
                    // A near-zero width skips the stroke, which Skia would otherwise draw as a
                    // hairline.
                    if (Math.Abs(strokeWidth) > float.Epsilon)
                    {
                        canvas.DrawPath(path, paintStroke);
                    }
                }
            }

        }

        public static void DrawPolygon(SKPath path, SKCanvas canvas, SKColor fillColor, SKColor strokeColor, float strokeWidth, bool isAntiAlias)
        {
            DrawPolygon(path, canvas, new SRVectorD2(1, 1), fillColor, strokeColor, strokeWidth, isAntiAlias);
        }
        /// <summary>
        /// Fills and outlines in one pass with a one-pixel stroke, no antialiasing and no canvas
        /// scaling, so edge pixels are not blended with the background.
        /// </summary>
        public static void DrawPolygon(SKPath path, SKCanvas canvas, SKColor color)
        {
            using (SKPaint paint = new SKPaint())
            {
                paint.IsAntialias = false;
                paint.Color = color;
                paint.StrokeCap = SKStrokeCap.Butt;
                paint.Style = SKPaintStyle.StrokeAndFill;
                paint.StrokeJoin = SKStrokeJoin.Miter;
                paint.StrokeWidth = 1;
                canvas.DrawPath(path, paint);
            }
        }

        public SKPath CreatePath(SRVectorD2 scaleFactor, SRVectorD2 offset)
        {
            SKPath result = new SKPath() { FillType = SKPathFillType.EvenOdd };
            foreach (var polygon in Polygons)
            {
                for (int i = 0; i < polygon.Points.Count; i++)
                {
                    // X is shifted so the left edge of the bounds lands at the offset. Y is
                    // measured down from the top of the bounds because image Y grows downward,
                    // e.g. MaxY 10 and a point at Y 4 with scale 2 give 12 plus the offset.
                    SKPoint point = new SKPoint((float)((polygon.Points[i].X - Bounds.MinX) * scaleFactor.X + offset.X), (float)((Bounds.MaxY - polygon.Points[i].Y) * scaleFactor.Y + offset.Y));
                    // Each ring starts a new contour with MoveTo, so no connecting line joins one
                    // ring to the next.
                    if (i == 0)
                    {
                        result.MoveTo(point);
                    }
                    else
                    {
                        result.LineTo(point);
                    }
                }
            }
            result.Close();
            return result;
        }

        public SKPath CreatePath(SRVectorD2 scaleFactor, double targetLatitudeNorth, double targetLatitudeSouth, double targetLongitudeWest, double targetLongitudeEast, int targetWidth, int targetHeight)
        {
            // I am forced to recreate the new path at a different scale. This is because the SKPath copy ctor copies the right path data, but doesn't have the same scale factor
            SKPath resultPath = new SKPath() { FillType = SKPathFillType.EvenOdd };
            foreach (var polygon in Polygons)
            {
                for (int i = 0; i < polygon.Points.Count; i++)
                {
                    SRVector2 point = GeometryHelperGeneric.GetUVAtRealWorldPosition(polygon.Points[i].X, polygon.Points[i].Y, false,
                                                                                     targetLatitudeNorth, targetLatitudeSouth,
                                                                                     targetLongitudeWest, targetLongitudeEast,
                                                                                     false, 0, false);
                    // Dividing by the scale factor lets a later canvas Scale by the same factor
                    // bring the points back to image pixels.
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
            }
            resultPath.Close();
            return resultPath;
        }
        public static CRMultiPolygon ConvertLatLonToUTM(CRMultiPolygon multiPolygon)
        {
            LatLngUTMConverter utmConverter = new LatLngUTMConverter();
            List<CRPolygon> utmPolygons = new List<CRPolygon>();
            foreach (var polygon in multiPolygon.Polygons)
            {
                CRPolygon utmPolygon = new CRPolygon();
                foreach (var point in polygon.Points)
                {
                    // Latitude is Y and longitude is X here, following the convention of the WKT
                    // constructor.
                    UTMPoint utmPoint = utmConverter.convertLatLngToUtm(point.Y, point.X);
                    SRVectorD2 utmVector = new SRVectorD2(utmPoint.Easting, utmPoint.Northing);
                    utmPolygon.Points.Add(utmVector);
                }

                utmPolygons.Add(utmPolygon);
            }
            // The new multipolygon gets fresh bounds in easting and northing. Colours, stroke
            // width, name and description are not carried over, and the input is left unchanged.
            return new CRMultiPolygon(utmPolygons);
        }
    }
}
