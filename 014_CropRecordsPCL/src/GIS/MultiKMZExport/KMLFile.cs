/*
 * Describes a georeferenced pixel image by its north/south/east/west bounds and a row-major list
 * of colours, with row 0 at the north edge. It converts a flat pixel index into x/y indices and a
 * latitude/longitude, and renders the colours into an SKBitmap.
 */
using System.Collections.Generic;
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport;

public class KMLFile
{
    public double North { get; set; }
    public double East { get; set; }
    public double West { get; set; }
    public double South { get; set; }

    /// <summary>
    /// These cell sizes divide by the pixel count, whereas the coordinate methods below divide by
    /// count - 1.
    /// </summary>
    public double CalculatedXres => (East - West) / XpixelsCount;
    public double CalculatedYres => (North - South) / YpixelsCount;
    /// <summary>
    /// Bounding-box area divided by the number of pixels, giving the area of one pixel in the
    /// bounds' units.
    /// </summary>
    public double CalculatedZres => (East - West) * (North - South) / TotalPixels;

    public int XpixelsCount { get; set; }
    public int YpixelsCount { get; set; }
    public int TotalPixels => XpixelsCount * YpixelsCount;

    public List<SKColor> KmlSkImageData { get; set; }

    public KMLFile()
    {
        KmlSkImageData = new List<SKColor>();
    }

    /// <summary>
    /// Turns a flat index into row and column, then into a coordinate.
    /// </summary>
    public CRLatLon Get_Point_LatLong(int PointIndex)
    {
        return new CRLatLon
            { Lat = Get_Latitude(GetYIndex(PointIndex)), Lon = Get_Longitude(GetXIndex(PointIndex)) };
    }

    /// <summary>
    /// For example, with 4 pixels per row, index 9 gives x 1 and y 2.
    /// </summary>
    public int GetXIndex(int pointIndex)
    {
        return pointIndex % XpixelsCount;
    }

    public int GetYIndex(int pointIndex)
    {
        return pointIndex / XpixelsCount;
    }


    public double Get_Latitude(int Y_pixel_index)
    {
        // Row 0 maps to North and the last row to South. For example, North 10, South 0 and 3 rows
        // put row 1 at 5.
        return South + (North - South) / (YpixelsCount - 1) * (YpixelsCount - 1 - Y_pixel_index);
    }

    public double Get_Longitude(int X_pixel_index)
    {
        return West + (East - West) / (XpixelsCount - 1) * X_pixel_index;
    }

    /// <summary>
    /// Gives the same result as Get_Longitude: column 0 lies at West and the last column at East.
    /// </summary>
    public double Get_LongitudeNew(int X_pixel_index)
    {
        return West + (East - West) / (XpixelsCount - 1) * X_pixel_index;
    }


    /// <summary>
    /// The bitmap's width*height and KmlSkImageData must each hold at least TotalPixels entries, or
    /// the copy below goes out of range.
    /// </summary>
    public SKBitmap CreateSKBitmap(int width, int height)
    {
        var returnBitmap = new SKBitmap(width, height, false);
        var pixels = returnBitmap.Pixels;

        // Pure white pixels are turned transparent; every other colour is copied as is.
        for (var i = 0; i < TotalPixels; i++)
            pixels[i] = KmlSkImageData[i] == SKColors.White ? SKColors.Transparent : KmlSkImageData[i];

        returnBitmap.Pixels = pixels;

        return returnBitmap;
    }


    #region PixelMatrix

    /// <summary>
    /// Draws a fixed text string at (59, 120) on the canvas using the given paint.
    /// </summary>
    public static void OverlayDomainText(SKCanvas canvas, SKPaint domainFont)
    {
        canvas.DrawText("fieldzones.example", 59, 120, domainFont);
    }

    #endregion
}
