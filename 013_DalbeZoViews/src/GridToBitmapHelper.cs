using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using CropRecordsPCL.GIS.SurferGrid;
using RenraTec.GIS.SurferGrid;

namespace DalbeZo.Views;

/// <summary>
/// Draws a grid as an 8-bit indexed bitmap whose palette is the grid's colour table (entries 0 to
/// 254, ValueLow to ValueHigh, as GridValueToColor reads it) and whose entry 255 is white, for
/// null cells.
/// </summary>
public static class GridToBitmapHelper
{
    /// <summary>
    /// With useLegacyColorMapping the colour entry is truncated instead of rounded, as older images
    /// were written.
    /// </summary>
    public static Bitmap CreateIndexedBitmapFromGrid(Grid grid, bool useLegacyColorMapping = false)
    {
        Grid g = grid.GridTypeFull ? grid : GridSparseToFullConverter.CloneAndConvertSparseGridToFull(grid);
        int width = g.XCols;
        int height = g.YRows;
        var bitmap = new Bitmap(width, height, PixelFormat.Format8bppIndexed);

        ColorPalette palette = bitmap.Palette;
        for (int i = 0; i < 255; i++)
        {
            var color = g.GridColTab.Colors.Count == 0 ? default : g.GridColTab.Colors[Math.Min(i, g.GridColTab.Colors.Count - 1)];
            palette.Entries[i] = Color.FromArgb(color.Red, color.Green, color.Blue);
        }
        palette.Entries[255] = Color.White;
        bitmap.Palette = palette;

        var indexes = new byte[width * height];
        Array.Fill(indexes, (byte)255);
        double range = g.ValueHigh - g.ValueLow;
        foreach (GridPoint point in g.Points)
        {
            if (g.IsNullValueForThisGrid(point.Value))
            {
                continue;
            }
            double entry = range == 0 ? 0 : 254.0 * (Math.Clamp(point.Value, g.ValueLow, g.ValueHigh) - g.ValueLow) / range;
            indexes[point.YPos * width + point.XPos] = (byte)(useLegacyColorMapping ? Math.Floor(entry) : Math.Round(entry));
        }

        BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
        for (int y = 0; y < height; y++)
        {
            Marshal.Copy(indexes, y * width, data.Scan0 + y * data.Stride, width);
        }
        bitmap.UnlockBits(data);
        return bitmap;
    }

    /// <summary>
    /// Writes the grid's bitmap to bitmapPath as a BMP file.
    /// </summary>
    public static void CreateIndexedBitmapFromGrid(Grid grid, string bitmapPath)
    {
        using var bitmap = CreateIndexedBitmapFromGrid(grid, false);
        bitmap.Save(bitmapPath, ImageFormat.Bmp);
    }
}
