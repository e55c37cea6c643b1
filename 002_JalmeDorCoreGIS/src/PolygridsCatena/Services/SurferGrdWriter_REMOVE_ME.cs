/*
 * Writes a 2D double raster to disk as a Surfer grid, either binary (DSBB) or text (DSAA). Both
 * methods take the raster with the first index as row and the second as column, plus the X and Y
 * extents. Each scans the finite cells for the Z range (0 to 1 when none are finite), writes a
 * header, then writes rows from the last index to the first. Non-finite cells are written as
 * 1.70141E+38 and are left out of the Z range. Each call creates or overwrites the file at path.
 */
namespace JalmeDor.Core.GIS.PolygridsCatena.Services;

public static class SurferGrdWriter_REMOVE_ME
{
    public static void WriteBinaryDsbb(double[,] raster, string path, double xMin, double xMax, double yMin, double yMax)
    {
        int rows = raster.GetLength(0);
        int cols = raster.GetLength(1);
        // An empty dimension throws before any file is created.
        if (cols <= 0 || rows <= 0) throw new ArgumentException("Grid dimensions must be positive.");

        double zMin = double.PositiveInfinity;
        double zMax = double.NegativeInfinity;
        for (int r = 0; r < rows; r++)
            for (int c = 0; c < cols; c++)
            {
                double v = raster[r, c];
                if (double.IsNaN(v) || double.IsInfinity(v)) continue;
                if (v < zMin) zMin = v;
                if (v > zMax) zMax = v;
            }
        if (double.IsInfinity(zMin) || double.IsInfinity(zMax)) { zMin = 0.0; zMax = 1.0; }

        // BinaryWriter writes little-endian values: four ASCII tag bytes, the column and row
        // counts as 16-bit integers, then six 64-bit doubles for the X, Y and Z extents.
        using var fs = File.Create(path);
        using var bw = new BinaryWriter(fs);
        // DSBB header
        bw.Write(System.Text.Encoding.ASCII.GetBytes("DSBB"));
        bw.Write((short)cols);                       // X_grid columns count
        bw.Write((short)rows);                       // Y_grid rows count
        bw.Write(xMin);
        bw.Write(xMax);
        bw.Write(yMin);
        bw.Write(yMax);
        bw.Write(zMin);
        bw.Write(zMax);

        // Data: rows are written in Surfer's order (top-to-bottom). Our arrays assume index 0..n-1 with Y increasing.
        // Thus we output from the last row to the first to flip the grid.
        for (int r = rows - 1; r >= 0; r--)
        {
            for (int c = 0; c < cols; c++)
            {
                // Cells are stored as 32-bit floats, so each value is rounded to single precision.
                double v = raster[r, c];
                float f = (double.IsNaN(v) || double.IsInfinity(v)) ? 1.70141E+38f : (float)v;
                bw.Write(f);
            }
        }
    }

    public static void WriteAsciiDsaa(double[,] raster, string path, double xMin, double xMax, double yMin, double yMax)
    {
        int rows = raster.GetLength(0);
        int cols = raster.GetLength(1);
        if (cols <= 0 || rows <= 0) throw new ArgumentException("Grid dimensions must be positive.");

        double zMin = double.PositiveInfinity;
        double zMax = double.NegativeInfinity;
        for (int r = 0; r < rows; r++)
            for (int c = 0; c < cols; c++)
            {
                double v = raster[r, c];
                if (double.IsNaN(v) || double.IsInfinity(v)) continue;
                if (v < zMin) zMin = v;
                if (v > zMax) zMax = v;
            }
        if (double.IsInfinity(zMin) || double.IsInfinity(zMax)) { zMin = 0.0; zMax = 1.0; }

        // Every number is formatted with G17 and the invariant culture, which round-trips doubles
        // and always writes '.' as the decimal separator whatever the machine locale.
        using var sw = new StreamWriter(path);
        sw.WriteLine("DSAA");
        // Columns then Rows
        sw.WriteLine($"{cols} {rows}");
        sw.WriteLine(xMin.ToString("G17", System.Globalization.CultureInfo.InvariantCulture) + " " + xMax.ToString("G17", System.Globalization.CultureInfo.InvariantCulture));
        sw.WriteLine(yMin.ToString("G17", System.Globalization.CultureInfo.InvariantCulture) + " " + yMax.ToString("G17", System.Globalization.CultureInfo.InvariantCulture));
        sw.WriteLine(zMin.ToString("G17", System.Globalization.CultureInfo.InvariantCulture) + " " + zMax.ToString("G17", System.Globalization.CultureInfo.InvariantCulture));

        // Flip rows: write from top (max row) to bottom
        for (int r = rows - 1; r >= 0; r--)
        {
            for (int c = 0; c < cols; c++)
            {
                double v = raster[r, c];
                double outv = (double.IsNaN(v) || double.IsInfinity(v)) ? 1.70141E+38 : v;
                sw.Write(outv.ToString("G17", System.Globalization.CultureInfo.InvariantCulture));
                // Values in a row are separated by single spaces with none trailing, and each row
                // ends with a line break; a 3-row raster is written as rows 2, 1, 0.
                if (c < cols - 1) sw.Write(" ");
            }
            sw.WriteLine();
        }
    }
}
