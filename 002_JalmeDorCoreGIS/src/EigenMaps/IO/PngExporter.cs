using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace JalmeDor.Core.GIS.EigenMaps.IO;

/// <summary>
/// Writes 2D double[,] rasters as grayscale PNGs with alpha handling for NaN.
/// </summary>
public static class PngExporter
{
    /// <summary>
    /// Save a 2D double[,] raster as a grayscale PNG.
    /// </summary>
    /// <param name="raster">2D raster [y, x].</param>
    /// <param name="path">Output file path.</param>
    /// <param name="centerZero">
    /// If true: center dataRange to ±max(|min|,|max|) and set 0 -> mid-gray.
    /// </param>
    public static void SaveGrayscale(double[,] raster, string path, bool centerZero = true)
    {
        if (raster is null) throw new ArgumentNullException(nameof(raster));

        string? directory = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(directory))
        {
            Directory.CreateDirectory(directory);
        }

        int height = raster.GetLength(0);
        int width = raster.GetLength(1);

        double min = double.PositiveInfinity;
        double max = double.NegativeInfinity;

        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                double v = raster[y, x];
                if (!double.IsNaN(v) && !double.IsInfinity(v))
                {
                    if (v < min) min = v;
                    if (v > max) max = v;
                }
            }
        }

        // Min or max is still infinite only when no finite value was found, so a default range of
        // 0 to 1 is used.
        if (double.IsInfinity(min) || double.IsInfinity(max))
        {
            // All NaN or non-finite
            min = 0.0;
            max = 1.0;
        }

        if (centerZero)
        {
            // A symmetric range keeps 0 at mid gray; e.g. values -2 to 5 map over -5 to 5, so 0
            // becomes 128.
            double s = Math.Max(Math.Abs(min), Math.Abs(max));
            min = -s;
            max = s;

            // Avoid degenerate range if everything is zero
            if (s == 0.0)
            {
                min = -1.0;
                max = 1.0;
            }
        }
        else if (max == min)
        {
            // Avoid degenerate range if all values are the same
            max = min + 1e-9;
        }

        using var bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);

        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                double v = raster[y, x];

                // Non-finite cells are fully transparent and never affect the scaling.
                if (double.IsNaN(v) || double.IsInfinity(v))
                {
                    // Transparent for NaN / Inf
                    bmp.SetPixel(x, y, Color.FromArgb(0, 0, 0, 0));
                    continue;
                }

                double t = (v - min) / (max - min);
                if (t < 0.0) t = 0.0;
                if (t > 1.0) t = 1.0;

                // t is clamped to 0 to 1 before this, so the byte cast cannot overflow.
                byte g = (byte)Math.Round(t * 255.0);
                var color = Color.FromArgb(255, g, g, g);

                bmp.SetPixel(x, y, color);
            }
        }

        bmp.Save(path, ImageFormat.Png);
    }
}
