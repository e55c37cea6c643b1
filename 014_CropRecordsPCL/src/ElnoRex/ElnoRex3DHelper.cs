/*
 * Finds and draws image capture points on map bitmaps with SkiaSharp. The TryGetImageAtLocation
 * variants return the first image, in list order, whose planar distance from a location's X and Z
 * is under a limit. Each Draw method first projects image coordinates through the layer's bounds
 * into pixel positions. That projection also sets hotSpotPixelSize from how densely the points
 * spread. The method then paints one marker for each in-bounds point, choosing shape and color
 * from whether the point is the active image and from per-image fields. Pixel positions are
 * index-aligned with the image list, so both must keep the same order.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.ElnoRex;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.TD;
using SkiaSharp;

namespace CropRecordsPCL.ElnoRex;

public static class ElnoRex3DHelper
{
    /// <summary>
    /// Compares Longitude against location.X and Latitude against location.Z, so the location must
    /// use the same units as those fields. Squared distances avoid a square root. With maxDistance
    /// 0.001 the limit is 1e-6, and an image 0.0006 by 0.0007 away scores 3.6e-7 + 4.9e-7 = 8.5e-7,
    /// which matches. The first match in list order wins, not the nearest one. When nothing
    /// matches, image holds a new empty CRGIS_Image, so callers must check the return value.
    /// </summary>
    public static bool TryGetImageAtLocation(List<CRGIS_Image> images, SRVectorD3 location, double maxDistance,
        out CRGIS_Image image)
    {
        var found = false;
        image = new CRGIS_Image();
        var maxDistanceSquared = maxDistance * maxDistance;
        // Only X is tested for NaN. A NaN Z makes every comparison below false, so the search
        // still reports nothing found.
        if (!double.IsNaN(location.X))
        {
            foreach (var i in images)
            {
                var img = i;
                var displacementLongitude = Math.Abs(img.Longitude - location.X);
                var displacementLatitude = Math.Abs(img.Latitude - location.Z);
                if (displacementLongitude * displacementLongitude + displacementLatitude * displacementLatitude <
                    maxDistanceSquared)
                {
                    image = i;
                    found = true;
                    break;
                }
            }
        }

        return found;
    }

    /// <summary>
    /// Same as TryGetImageAtLocation, but it compares against the UTM coordinates of
    /// ElnoRexImageBase. The location must therefore be in the same UTM units.
    /// </summary>
    public static bool TryGetImageAtLocation2(List<ElnoRexImageBase> images, SRVectorD3 location, double maxDistance,
        out ElnoRexImageBase image)
    {
        var found = false;
        // As in the other variants, the fallback is a fresh object rather than null.
        image = new ElnoRexImageBase();
        var maxDistanceSquared = maxDistance * maxDistance;
        if (!double.IsNaN(location.X))
        {
            foreach (var i in images)
            {
                var img = i;
                // Reads LongitudeUtm and LatitudeUtm, so maxDistance is in the units of those
                // fields rather than the Longitude and Latitude fields the first variant uses.
                var displacementLongitude = Math.Abs(img.LongitudeUtm - location.X);
                var displacementLatitude = Math.Abs(img.LatitudeUtm - location.Z);
                if (displacementLongitude * displacementLongitude + displacementLatitude * displacementLatitude <
                    maxDistanceSquared)
                {
                    image = i;
                    found = true;
                    break;
                }
            }
        }

        return found;
    }

    /// <summary>
    /// Same search over ElnoRexImageModel, using the UTM coordinates.
    /// </summary>
    public static bool TryGetImageAtLocation3(List<ElnoRexImageModel> images, SRVectorD3 location, double maxDistance,
        out ElnoRexImageModel image)
    {
        var found = false;
        image = new ElnoRexImageModel();
        var maxDistanceSquared = maxDistance * maxDistance;
        if (!double.IsNaN(location.X))
        {
            foreach (var i in images)
            {
                var img = i;
                var displacementLongitude = Math.Abs(img.LongitudeUtm - location.X);
                var displacementLatitude = Math.Abs(img.LatitudeUtm - location.Z);
                if (displacementLongitude * displacementLongitude + displacementLatitude * displacementLatitude <
                    maxDistanceSquared)
                {
                    image = i;
                    found = true;
                    break;
                }
            }
        }

        return found;
    }

    /// <summary>
    /// Projects ElnoRexImageModel photos to pixels and draws their markers. hotSpotPixelSize is
    /// updated but is not used when drawing.
    /// </summary>
    public static void DrawElnoRexImageDots(
        SKBitmap target,
        Layer layer,
        List<ElnoRexImageModel> images,
        ElnoRexImageModel activeImage,
        int utmZone,
        bool isNorthernHemisphere,
        ref double hotSpotPixelSize)
    {
        TranslateImagePointPositions3(utmZone, isNorthernHemisphere, images, layer, out var pixelPositions,
            ref hotSpotPixelSize);

        DrawWithCanvas2(target, pixelPositions, images, activeImage);
    }
    
    /// <summary>
    /// Draws ElnoRexImageBase markers. The active image is highlighted only when it is the same
    /// reference as a list entry.
    /// </summary>
    public static void DrawElnoRexImageLocations(
        SKBitmap target,
        Layer layer,
        List<ElnoRexImageBase> images,
        ElnoRexImageBase activeImage,
        int utmZone,
        bool isNorthernHemisphere,
        ref double hotSpotPixelSize)
    {
        TranslateImagePointPositions2(utmZone, isNorthernHemisphere, images, layer, out var pixelPositions,
            ref hotSpotPixelSize);

        DrawWithCanvas(target, pixelPositions, images, activeImage);
    }

    /// <summary>
    /// Variant where the active image is a CRGIS_Image, but the list holds ElnoRexImageBase. The
    /// equality check in DrawWithCanvas decides whether anything is highlighted.
    /// </summary>
    public static void DrawElnoRexImageLocations3(
        SKBitmap target,
        Layer layer,
        List<ElnoRexImageBase> images,
        CRGIS_Image activeImage,
        int utmZone,
        bool isNorthernHemisphere,
        ref double hotSpotPixelSize)
    {
        TranslateImagePointPositions2(utmZone, isNorthernHemisphere, images, layer, out var pixelPositions,
            ref hotSpotPixelSize);

        DrawWithCanvas(target, pixelPositions, images, activeImage);
    }
    
    /// <summary>
    /// For each in-bounds point, the active image gets a gray 3x3 square. Otherwise SwatZone is
    /// parsed as an integer: zero or negative draws a small black cross, and positive draws a black
    /// square. int.Parse throws on a null or non-numeric SwatZone, which stops the loop before the
    /// remaining points are drawn. The loop runs over pixelPositions, so images needs at least as
    /// many entries.
    /// </summary>
    private static void DrawWithCanvas(
        SKBitmap target,
        SRVector2[] pixelPositions,
        List<ElnoRexImageBase> images,
        CRGIS_Image activeImage)
    {
        using var canvas = new SKCanvas(target);
        var blackPaint = CreatePaint(SKColors.Black);
        // The gray paint marks the active image. Both paints are shared by every marker drawn in
        // the loop.
        var grayPaint = CreatePaint(new SKColor(182, 184, 186));
        for (var i = 0; i < pixelPositions.Length; i++)
        {
            var position = pixelPositions[i];
            if (IsWithinBounds(position, target.Width, target.Height))
            {
                var image = images[i];
                if (images[i] == activeImage)
                {
                    // Draw active image marker
                    DrawRectangle(canvas, position, grayPaint);
                }
                else if (int.Parse(image.SwatZone) <= 0)
                {
                    // Draw standard image marker (not active)
                    DrawX(canvas, position, blackPaint);
                }
                else
                {
                    // Draw standard image marker (not active)
                    DrawRectangle(canvas, position, blackPaint);
                }
            }
        }
    }

    /// <summary>
    /// Same as DrawWithCanvas, for ElnoRexImageModel lists.
    /// </summary>
    private static void DrawWithCanvas2(
        SKBitmap target,
        SRVector2[] pixelPositions,
        List<ElnoRexImageModel> images,
        ElnoRexImageModel activeImage)
    {
        using var canvas = new SKCanvas(target);
        var blackPaint = CreatePaint(SKColors.Black);
        var grayPaint = CreatePaint(new SKColor(182, 184, 186));
        for (var i = 0; i < pixelPositions.Length; i++)
        {
            var position = pixelPositions[i];
            if (IsWithinBounds(position, target.Width, target.Height))
            {
                var image = images[i];
                if (images[i] == activeImage)
                {
                    // Draw active image marker
                    DrawRectangle(canvas, position, grayPaint);
                }
                else if (int.Parse(image.SwatZone) <= 0)
                {
                    // Draw standard image marker (not active)
                    DrawX(canvas, position, blackPaint);
                }
                else
                {
                    // Draw standard image marker (not active)
                    DrawRectangle(canvas, position, blackPaint);
                }
            }
        }
    }

    /// <summary>
    /// Creates and configures an SKPaint object with the specified color.
    /// </summary>
    /// <param name="color">The color to use for the paint.</param>
    /// <returns>A new SKPaint instance configured with the specified color.</returns>
    private static SKPaint CreatePaint(SKColor color)
    {
        // Antialiasing is off so markers stay crisp at their 3-pixel size. DrawRectangle and DrawX
        // overwrite cap, style and antialiasing on whichever shared paint they receive.
        return new SKPaint()
        {
            IsAntialias = false,
            Color = color,
            StrokeCap = SKStrokeCap.Round,
            Style = SKPaintStyle.Fill
        };
    }

    /// <summary>
    /// Checks whether the given position is within the bounds of a bitmap with the specified width and height.
    /// </summary>
    /// <param name="position">The position to check.</param>
    /// <param name="width">The width of the bitmap.</param>
    /// <param name="height">The height of the bitmap.</param>
    /// <returns>True if the position is within the bounds of the bitmap, false otherwise.</returns>
    private static bool IsWithinBounds(SRVector2 position, int width, int height)
    {
        // The comparisons are strict, so row 0 and column 0 are excluded. With width 100, X = 99.5
        // passes while 0 and 100 fail.
        return position.X > 0 && position.X < width && position.Y > 0 && position.Y < height;
    }

    private static void DrawRectangle(SKCanvas canvas, SRVector2 position, SKPaint paint)
    {
        // Color is left untouched here, so the caller's paint decides between gray and black.
        paint.StrokeCap = SKStrokeCap.Square;
        paint.Style = SKPaintStyle.Fill;
        paint.IsAntialias = false;

        // The square starts 1.5 pixels up and left so it is centred on the position. A point at
        // (10,20) fills 8.5 to 11.5 by 18.5 to 21.5.
        canvas.DrawRect(position.X - 1.5f, position.Y - 1.5f, 3, 3, paint);
    }
    
    /// <summary>
    /// Forces the paint to black with stroke width 1, and those settings stay on the caller's
    /// shared paint for later markers. The cross is two 4-pixel lines that meet at the position.
    /// </summary>
    private static void DrawX(SKCanvas canvas, SRVector2 position, SKPaint paint)
    {
        paint.StrokeWidth = 1;
        paint.IsAntialias = false;
        paint.Color = SKColors.Black;
        paint.StrokeCap = SKStrokeCap.Square;
        paint.Style = SKPaintStyle.Fill;
        // Draw horizontal line
        canvas.DrawLine(position.X - 2, position.Y, position.X + 2, position.Y, paint);

        // Draw vertical line
        canvas.DrawLine(position.X, position.Y - 2, position.X, position.Y + 2, paint);
    }

    /// <summary>
    /// Unlike the other Draw methods, this one uses hotSpotPixelSize. At 1.5 or more it draws 3x3
    /// squares on a canvas; below that it sets single pixels directly on the bitmap. The active
    /// image is gray as a square and white as a pixel. An ElnoRexImageBase entry with FileSize 0 is
    /// cyan and one with FileSize 2 is red; every other entry is black. These paints are disposed
    /// when the block ends.
    /// </summary>
    public static void DrawElnoRexImageLocations2(
        SKBitmap target,
        Layer layer,
        List<CRGIS_Image> images,
        CRGIS_Image activeImage,
        int utmZone,
        bool isNorthernHemisphere,
        ref double hotSpotPixelSize)
    {
        TranslateImagePointPositions(utmZone, isNorthernHemisphere, images, layer, out var pixelPositions,
            ref hotSpotPixelSize);
        // Projection clamps hotSpotPixelSize to between 1 and 2. A dense set yielding 1.2 takes
        // the single-pixel path, while zero or one image yields 2 and takes the square path.
        if (hotSpotPixelSize >= 1.5)
        {
            using var canvas = new SKCanvas(target);
            using var blackPaint = new SKPaint()
            {
                IsAntialias = false,
                Color = SKColors.Black,
                StrokeCap = SKStrokeCap.Round,
                Style = SKPaintStyle.Fill
            };
            using var redPaint = new SKPaint()
            {
                IsAntialias = false,
                Color = SKColors.Red,
                StrokeCap = SKStrokeCap.Round,
                Style = SKPaintStyle.Fill
            };
            using var cyanPaint = new SKPaint()
            {
                IsAntialias = false,
                Color = new SKColor(0, 255, 255),
                StrokeCap = SKStrokeCap.Round,
                Style = SKPaintStyle.Fill
            };
            using var grayPaint = new SKPaint()
            {
                IsAntialias = false,
                Color = new SKColor(182, 184, 186),
                StrokeCap = SKStrokeCap.Round,
                Style = SKPaintStyle.Fill
            };
            for (var i = 0; i < pixelPositions.Length; i++)
            {
                var position = pixelPositions[i];
                if (position.X > 0 && position.X < target.Width && position.Y > 0 && position.Y < target.Height)
                {
                    if (images[i] == activeImage)
                    {
                        //draw active image marker
                        canvas.DrawRect(position.X - 1.5f, position.Y - 1.5f, 3, 3, grayPaint);
                    }
                    else if (images[i] is ElnoRexImageBase { FileSize: 0 })
                    {
                        //nir
                        canvas.DrawRect(position.X - 1.5f, position.Y - 1.5f, 3, 3, cyanPaint);
                    }
                    else if (images[i] is ElnoRexImageBase { FileSize: 2 })
                    {
                        //IOT
                        canvas.DrawRect(position.X - 1.5f, position.Y - 1.5f, 3, 3, redPaint);
                    }
                    else
                    {
                        //normal camera
                        canvas.DrawRect(position.X - 1.5f, position.Y - 1.5f, 3, 3, blackPaint);
                    }
                }
            }
        }
        else
        {
            for (var i = 0; i < pixelPositions.Length; i++)
            {
                var position = pixelPositions[i];
                // Subtracting 0.5 before rounding picks the pixel that contains the position: X
                // 10.7 gives round(10.2) = 10. Math.Round rounds halves to even, so an exact 11.0
                // maps to pixel 10 while 12.0 maps to 12.
                var x = (int)Math.Round(position.X - 0.5f);
                var y = (int)Math.Round(position.Y - 0.5f);
                // The bounds are tested on the rounded integers, so SetPixel only receives indices
                // from 1 to width-1 and from 1 to height-1.
                if (x > 0 && x < target.Width && y > 0 && y < target.Height)
                {
                    if (images[i] == activeImage)
                    {
                        //draw active image marker
                        target.SetPixel(x, y, SKColors.White);
                    }
                    else if (images[i] is ElnoRexImageBase { FileSize: 0 })
                    {
                        //nir
                        target.SetPixel(x, y, new SKColor(0, 255, 255));
                    }
                    else if (images[i] is ElnoRexImageBase { FileSize: 2 })
                    {
                        //IOT
                        target.SetPixel(x, y, SKColors.Red);
                    }
                    else
                    {
                        //normal camera
                        target.SetPixel(x, y, SKColors.Black);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Projects each image's Longitude and Latitude into the layer's UV space and scales the result
    /// by the layer bitmap's size. The Draw methods later test these positions against the target's
    /// size. While projecting, the method tracks the bounding box of the pixel positions to size
    /// the markers.
    /// </summary>
    private static void TranslateImagePointPositions(int utmZone, bool isNorthernHemisphere,
        List<CRGIS_Image> imagePoints, Layer topLayer, out SRVector2[] pixelPositions, ref double hotSpotPixelSize)
    {
        // Double.MinValue is the most negative double, so the max trackers start below any real
        // position.
        double vMin = Double.MaxValue, vMax = Double.MinValue;
        double uMin = Double.MaxValue, uMax = Double.MinValue;

        pixelPositions = new SRVector2[imagePoints.Count];
        for (var i = 0; i < imagePoints.Count; i++)
        {
            var image = imagePoints[i];
            var uv = GeometryHelperGeneric.GetUVAtRealWorldPosition(image.Longitude, image.Latitude, true,
                topLayer.LatitudeNorth, topLayer.LatitudeSouth, topLayer.LongitudeWest,
                topLayer.LongitudeEast, topLayer.IsUTM, utmZone, isNorthernHemisphere);
            // uv is scaled by the layer bitmap's size. For example, uv (0.25, 0.5) on an 800x600
            // bitmap gives pixel (200, 300).
            pixelPositions[i].X = uv.X * topLayer.Bitmap.Width;
            pixelPositions[i].Y = uv.Y * topLayer.Bitmap.Height;
            if (pixelPositions[i].X > uMax)
            {
                uMax = pixelPositions[i].X;
            }

            if (pixelPositions[i].X < uMin)
            {
                uMin = pixelPositions[i].X;
            }

            if (pixelPositions[i].Y > vMax)
            {
                vMax = pixelPositions[i].Y;
            }

            if (pixelPositions[i].Y < vMin)
            {
                vMin = pixelPositions[i].Y;
            }
        }

        // hotSpotPixelSize is the average box area per point divided by 50, clamped to between 1
        // and 2. With 100 points over 400x300 pixels, the size is 120000 / 100 = 1200, then 24, so
        // it is clamped to 2. With 1000 points in 100x100, it is 10, then 0.2, so it is clamped to
        // 1. Points on a single line give area 0 and therefore 1. Zero or one image gives a fixed
        // 2.
        if (imagePoints.Count > 1)
        {
            var rbHarvArea = (uMax - uMin) * (vMax - vMin);
            var pArea = rbHarvArea / pixelPositions.Length;

            hotSpotPixelSize = pArea / 50;
            hotSpotPixelSize = Math.Min(2.0, hotSpotPixelSize);
            hotSpotPixelSize = Math.Max(1.0, hotSpotPixelSize);
        }
        else
        {
            hotSpotPixelSize = 2;
        }
    }

    /// <summary>
    /// Same projection as TranslateImagePointPositions, using the UTM coordinates of
    /// ElnoRexImageBase.
    /// </summary>
    private static void TranslateImagePointPositions2(int utmZone, bool isNorthernHemisphere,
        List<ElnoRexImageBase> imagePoints, Layer topLayer, out SRVector2[] pixelPositions, ref double hotSpotPixelSize)
    {
        double vMin = Double.MaxValue, vMax = Double.MinValue;
        double uMin = Double.MaxValue, uMax = Double.MinValue;

        pixelPositions = new SRVector2[imagePoints.Count];
        for (var i = 0; i < imagePoints.Count; i++)
        {
            var image = imagePoints[i];
            var uv = GeometryHelperGeneric.GetUVAtRealWorldPosition(image.LongitudeUtm, image.LatitudeUtm, true,
                topLayer.LatitudeNorth, topLayer.LatitudeSouth, topLayer.LongitudeWest,
                topLayer.LongitudeEast, topLayer.IsUTM, utmZone, isNorthernHemisphere);
            pixelPositions[i].X = uv.X * topLayer.Bitmap.Width;
            pixelPositions[i].Y = uv.Y * topLayer.Bitmap.Height;
            if (pixelPositions[i].X > uMax)
            {
                uMax = pixelPositions[i].X;
            }

            if (pixelPositions[i].X < uMin)
            {
                uMin = pixelPositions[i].X;
            }

            if (pixelPositions[i].Y > vMax)
            {
                vMax = pixelPositions[i].Y;
            }

            if (pixelPositions[i].Y < vMin)
            {
                vMin = pixelPositions[i].Y;
            }
        }

        if (imagePoints.Count > 1)
        {
            var rbHarvArea = (uMax - uMin) * (vMax - vMin);
            var pArea = rbHarvArea / pixelPositions.Length;

            hotSpotPixelSize = pArea / 50;
            hotSpotPixelSize = Math.Min(2.0, hotSpotPixelSize);
            hotSpotPixelSize = Math.Max(1.0, hotSpotPixelSize);
        }
        else
        {
            hotSpotPixelSize = 2;
        }
    }

    /// <summary>
    /// Uses the same projection and sizing as the first version. Any exception is logged through
    /// NLog and swallowed, so hotSpotPixelSize keeps its incoming value and entries not yet reached
    /// keep their default values; drawing still proceeds with them.
    /// </summary>
    private static void TranslateImagePointPositions3(int utmZone, bool isNorthernHemisphere,
        List<ElnoRexImageModel> imagePoints, Layer topLayer, out SRVector2[] pixelPositions,
        ref double hotSpotPixelSize)
    {
        double vMin = Double.MaxValue, vMax = Double.MinValue;
        double uMin = Double.MaxValue, uMax = Double.MinValue;

        pixelPositions = new SRVector2[imagePoints.Count];
        try
        {
            for (var i = 0; i < imagePoints.Count; i++)
            {
                var image = imagePoints[i];
                var uv = GeometryHelperGeneric.GetUVAtRealWorldPosition(image.LongitudeUtm, image.LatitudeUtm, true,
                    topLayer.LatitudeNorth, topLayer.LatitudeSouth, topLayer.LongitudeWest,
                    topLayer.LongitudeEast, topLayer.IsUTM, utmZone, isNorthernHemisphere);
                pixelPositions[i].X = uv.X * topLayer.Bitmap.Width;
                pixelPositions[i].Y = uv.Y * topLayer.Bitmap.Height;
                if (pixelPositions[i].X > uMax)
                {
                    uMax = pixelPositions[i].X;
                }

                if (pixelPositions[i].X < uMin)
                {
                    uMin = pixelPositions[i].X;
                }

                if (pixelPositions[i].Y > vMax)
                {
                    vMax = pixelPositions[i].Y;
                }

                if (pixelPositions[i].Y < vMin)
                {
                    vMin = pixelPositions[i].Y;
                }
            }

            if (imagePoints.Count > 1)
            {
                var rbHarvArea = (uMax - uMin) * (vMax - vMin);
                var pArea = rbHarvArea / pixelPositions.Length;

                hotSpotPixelSize = pArea / 50;
                hotSpotPixelSize = Math.Min(2.0, hotSpotPixelSize);
                hotSpotPixelSize = Math.Max(1.0, hotSpotPixelSize);
            }
            else
            {
                hotSpotPixelSize = 2;
            }
        }
        catch (Exception ex)
        {
            var logger = NLog.LogManager.GetCurrentClassLogger();
            logger.Error($"Error in TranslateImagePointPositions3: {ex}");
        }
    }
}
