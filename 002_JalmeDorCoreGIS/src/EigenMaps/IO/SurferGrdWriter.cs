using System.Globalization;
using System.Text;

namespace JalmeDor.Core.GIS.EigenMaps.IO;

/// <summary>
/// Writes Surfer GRD files from a raster grid.
/// Values are expected in row-major order [y, x] with y=0 reserved for south.
/// </summary>
public static class SurferGrdWriter
{
    /// <summary>
    /// Write a binary Surfer DSBB grid (float32). DSBB: ID (4 bytes), nx (int16), ny (int16),
    /// minx, maxx, miny, maxy, minz, maxz (doubles), then float32 values.
    /// </summary>
    public static void WriteBinaryDsbb(double[,] raster, string path, double xMin, double xMax, double yMin, double yMax)
    {
        if (raster is null) throw new ArgumentNullException(nameof(raster));
        var directory = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);

        // The raster is indexed [row, col], so dimension 0 is ny.
        int ny = raster.GetLength(0);
        int nx = raster.GetLength(1);
        double tmpMinZ = double.PositiveInfinity;
        double tmpMaxZ = double.NegativeInfinity;
        bool any = false;
        for (int r = 0; r < ny; r++)
            for (int c = 0; c < nx; c++)
            {
                var v = raster[r, c];
                // NaN and infinity are excluded from the z range because both are written as
                // blanks.
                if (double.IsNaN(v) || double.IsInfinity(v)) continue;
                any = true;
                if (v < tmpMinZ) tmpMinZ = v;
                if (v > tmpMaxZ) tmpMaxZ = v;
            }
        // An all-blank grid gets a nominal 0..1 z range so the header never holds infinities.
        if (!any) { tmpMinZ = 0; tmpMaxZ = 1; }

        // The z range is rounded through float32 so the header matches the stored float values
        // exactly.
        float minZ = (float)tmpMinZ;
        float maxZ = (float)tmpMaxZ;
        tmpMinZ = minZ; tmpMaxZ = maxZ;

        using var fs = File.Open(path, FileMode.Create, FileAccess.Write, FileShare.Read);
        using var bw = new BinaryWriter(fs);

        bw.Write(Encoding.ASCII.GetBytes("DSBB"));
        // The short cast silently wraps sizes above 32767.
        bw.Write((short)nx);
        bw.Write((short)ny);
        bw.Write(Math.Min(xMin, xMax));
        bw.Write(Math.Max(xMin, xMax));
        bw.Write(Math.Min(yMin, yMax));
        bw.Write(Math.Max(yMin, yMax));
        bw.Write(tmpMinZ);
        bw.Write(tmpMaxZ);

        // Our raster [ny-1] = north, [0] = south.
        // Rows are written north first, down to south, matching the reader.
        const float blank = 1.70141e38f;
        // Writing index ny-1 first puts the north row first in the file, which the reader flips
        // back.
        for (int r = ny - 1; r >= 0; r--)
        {
            for (int c = 0; c < nx; c++)
            {
                var v = raster[r, c];
                // Doubles beyond float range become infinity after the cast and are not blanked.
                float fv = double.IsNaN(v) || double.IsInfinity(v) ? blank : (float)v;
                bw.Write(fv);
            }
        }
    }

    /// <summary>
    /// Write an ASCII Surfer DSAA grid. DSAA: "DSAA", "nx ny", "xMin xMax", "yMin yMax", "zMin zMax",
    /// then ny×nx values with first values printed at the TOP (north), stored so raster[0,0] = south-west corner.
    /// </summary>
    public static void WriteAsciiDsaa(double[,] raster, string path, double xMin, double xMax, double yMin, double yMax)
    {
        if (raster is null) throw new ArgumentNullException(nameof(raster));
        var directory = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);

        int ny = raster.GetLength(0);
        int nx = raster.GetLength(1);

        double tmpMinZ = double.PositiveInfinity;
        double tmpMaxZ = double.NegativeInfinity;
        bool any = false;
        for (int i = 0; i < ny; i++)
            for (int j = 0; j < nx; j++)
            {
                var v = raster[i, j];
                if (double.IsNaN(v) || double.IsInfinity(v)) continue;
                any = true;
                if (v < tmpMinZ) tmpMinZ = v;
                if (v > tmpMaxZ) tmpMaxZ = v;
            }
        // As in the binary writer, an all-blank grid gets a 0..1 z range.
        if (!any) { tmpMinZ = 0; tmpMaxZ = 1; }

        using var sw = new StreamWriter(path);
        sw.WriteLine("DSAA");
        sw.WriteLine(FormattableString.Invariant($"{nx} {ny}"));
        // G17 with the invariant culture round-trips doubles exactly and always uses '.'.
        sw.WriteLine(FormattableString.Invariant($"{Math.Min(xMin, xMax):G17} {Math.Max(xMin, xMax):G17}"));
        sw.WriteLine(FormattableString.Invariant($"{Math.Min(yMin, yMax):G17} {Math.Max(yMin, yMax):G17}"));
        sw.WriteLine(FormattableString.Invariant($"{tmpMinZ:G17} {tmpMaxZ:G17}"));

        // DSAA: first values printed at TOP (north). Our raster has south at [0,0].
        // So we print row (ny-1) first, down to row 0.
        const double blank = 1.70141e38;
        // Index ny-1 (north) is printed first, the inverse of the reader's flip.
        for (int i = ny - 1; i >= 0; i--) // row i=ny-1 is north
        {
            for (int j = 0; j < nx; j++)
            {
                var v = raster[i, j];
                var d = double.IsNaN(v) || double.IsInfinity(v) ? blank : v;
                if (j > 0) sw.Write(' ');
                sw.Write(d.ToString("G17", CultureInfo.InvariantCulture));
            }
            sw.WriteLine();
        }
    }
}
