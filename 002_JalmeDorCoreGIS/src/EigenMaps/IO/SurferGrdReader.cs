using System.Globalization;
using JalmeDor.Core.GIS.EigenMaps.Models;

namespace JalmeDor.Core.GIS.EigenMaps.IO;

/// <summary>
/// Reads Surfer GRD (DSAA/DSBB) grid files.
/// - ASCII DSAA: row-major, top-to-bottom, left-to-right
/// - Binary DSBB: standard Surfer binary grid
/// </summary>
public static class SurferGrdReader
{
    /// <summary>Auto-detect ASCII vs Binary by peeking for the 4-byte ID.</summary>
    public static string DetectType(string path)
    {
        // Two detection passes run: first the raw 4-byte ID, then the first non-blank text line,
        // so ASCII files with leading blank lines or a lower-case id are still recognised.
        using (var fs = File.OpenRead(path))
        {
            // Fewer than 4 bytes cannot hold either ID, so the file is rejected before any read.
            if (fs.Length < 4) throw new InvalidDataException("Not a valid Surfer GRD file (too short).");
            Span<byte> buf = stackalloc byte[4];
            // A single Read may return fewer than 4 bytes; any short read leaves zeros in the
            // buffer, which match neither ID and fall through to the text check.
            fs.Read(buf);
            var id = System.Text.Encoding.ASCII.GetString(buf);
            if (id.StartsWith("DSAA", StringComparison.Ordinal)) return "DSAA";
            if (id.StartsWith("DSBB", StringComparison.Ordinal)) return "DSBB";
        }
        // ASCII first-token fallback
        using (var reader = new StreamReader(path))
        {
            var line = ReadNonEmptyLine(reader);
            if (line is not null)
            {
                // This pass is case-insensitive, unlike the byte check above, and ignores leading
                // whitespace on the line.
                if (line.Trim().StartsWith("DSAA", StringComparison.OrdinalIgnoreCase)) return "DSAA";
                if (line.Trim().StartsWith("DSBB", StringComparison.OrdinalIgnoreCase)) return "DSBB";
            }
        }
        // Reached for both unknown content and an empty or all-blank file.
        throw new InvalidDataException("Unrecognized Surfer GRD format. Expected DSAA or DSBB header.");
    }

    /// <summary>Load a Surfer GRD file (ASCII DSAA or Binary DSBB) as a RasterData.</summary>
    public static RasterData ReadAuto(string path)
    {
        var type = DetectType(path);
        // Any type other than "DSAA" goes to the binary reader; DetectType only ever returns the
        // two IDs.
        return type == "DSAA" ? ReadAsciiDsaa(path) : ReadBinaryDsbb(path);
    }

    /// <summary>
    /// Load an ASCII DSAA raster.
    /// The Surfer header layout is:
    ///  Line 1: DSAA
    ///  Line 2: nx ny          (columns rows)
    ///  Line 3: xMin xMax
    ///  Line 4: yMin yMax
    ///  Line 5: zMin zMax
    /// Values follow row-by-row with the FIRST row being the NORTH edge (maxy).
    /// We store data in [y, x] row-major order with y=0 being the SOUTH edge.
    /// </summary>
    public static RasterData ReadAsciiDsaa(string path)
    {
        using var sr = new StreamReader(path);
        var id = ReadNonEmptyLine(sr);
        if (id is null || !id.Trim().StartsWith("DSAA", StringComparison.OrdinalIgnoreCase))
            throw new InvalidDataException("Not a Surfer ASCII (DSAA) file: missing 'DSAA' header.");

        // ReadNxNy rejects zero or negative sizes, so nx*ny below is at least 1; a very large pair
        // can still overflow int.
        var (nx, ny) = ReadNxNy(sr);
        // ReadPair returns each range sorted low-high, so reversed header pairs are normalised
        // here.
        var (x0, x1) = ReadPair(sr);
        var (y0, y1) = ReadPair(sr);
        var (z0, z1) = ReadPair(sr);

        // Read ny*nx values row-major (north row first, columns going east)
        var vals = ReadValues(sr, nx * ny);

        // Flip vertically so that [y=0] = south edge
        var raster = new double[ny, nx];
        int idx = 0;
        for (int row = 0; row < ny; row++)
        {
            // Example with ny=3: file rows 0,1,2 land at indices 2,1,0, so index 0 is the south
            // row.
            int yOut = (ny - 1) - row; // row 0 (north) → index ny-1 (top)
            for (int col = 0; col < nx; col++)
            {
                // Any value at or above 1e38 in magnitude is blanked, not only the exact Surfer
                // blank, so genuine data that large is lost as NaN.
                var val = vals[idx++];
                // DSAA blanks are 1.70141 x 10^38 → treat as NaN
                raster[yOut, col] = (double.IsNaN(val) || Math.Abs(val) >= 1e38 || Math.Abs(val - 1.70141e38) < 1e33)
                    ? double.NaN : val;
            }
        }

        var data = new RasterData { Raster = raster };
        data.Metadata["xMin"] = x0;  data.Metadata["xMax"] = x1;
        data.Metadata["yMin"] = y0;  data.Metadata["yMax"] = y1;
        data.Metadata["zMin"] = z0;  data.Metadata["zMax"] = z1;
        data.Metadata["nx"] = nx;    data.Metadata["ny"] = ny;
        // Spacing is node-to-node: nx=11 over 0..100 gives dx=10. With a single column dx is never
        // stored.
        if (nx > 1) data.Metadata["dx"] = (x1 - x0) / (nx - 1);
        if (ny > 1) data.Metadata["dy"] = (y1 - y0) / (ny - 1);
        data.Metadata["source"] = Path.GetFileName(path);
        data.Metadata["format"] = "Surfer-DSAA";
        // Callers can test this flag to know row 0 is the south edge.
        data.Metadata["flipped"] = true; // row ordering flipped on load
        data.Metadata["blankValue"] = 1.70141e+38;

        return data;
    }

    /// <summary>Binary DSBB reader (standard Surfer 6+ binary).</summary>
    public static RasterData ReadBinaryDsbb(string path)
    {
        using var fs = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        using var br = new BinaryReader(fs);

        var headerId = System.Text.Encoding.ASCII.GetString(br.ReadBytes(4));
        // Unlike DetectType's text fallback, this check is case-sensitive on the raw bytes.
        if (!headerId.StartsWith("DSBB", StringComparison.Ordinal))
            throw new InvalidDataException("Not a Surfer Binary (DSBB) file: missing 'DSBB' header.");

        // Sizes are 16-bit in this layout, so grids over 32767 in either direction cannot be
        // described.
        int nx = br.ReadInt16();
        int ny = br.ReadInt16();
        if (nx <= 0 || ny <= 0) throw new InvalidDataException("Invalid grid dimensions in DSBB file.");

        double x0 = br.ReadDouble(), x1 = br.ReadDouble();
        double y0 = br.ReadDouble(), y1 = br.ReadDouble();
        double z0 = br.ReadDouble(), z1 = br.ReadDouble();

        // Read float32 values row-major
        var raster = new double[ny, nx];
        for (int yOut = 0; yOut < ny; yOut++)
        {
            // First row in the file is placed at index ny-1, last row at index 0
            int row = ny - 1 - yOut;
            for (int col = 0; col < nx; col++)
            {
                // Values are stored as float32 and widened to double; a truncated file throws
                // EndOfStreamException here.
                var val = br.ReadSingle();
                // Only the positive side is tested against 1e38 here, unlike the DSAA reader,
                // which checks the magnitude.
                raster[row, col] = (float.IsNaN(val) || val >= 1e38f || Math.Abs(val - 1.70141e38f) < 1e33f)
                    ? double.NaN : val;
            }
        }

        var data = new RasterData { Raster = raster };
        // Header ranges are sorted low-high, matching ReadPair in the text reader.
        data.Metadata["xMin"] = Math.Min(x0, x1); data.Metadata["xMax"] = Math.Max(x0, x1);
        data.Metadata["yMin"] = Math.Min(y0, y1); data.Metadata["yMax"] = Math.Max(y0, y1);
        data.Metadata["zMin"] = Math.Min(z0, z1); data.Metadata["zMax"] = Math.Max(z0, z1);
        data.Metadata["nx"] = nx; data.Metadata["ny"] = ny;
        if (nx > 1) data.Metadata["dx"] = ((double)data.Metadata["xMax"] - (double)data.Metadata["xMin"]) / (nx - 1);
        if (ny > 1) data.Metadata["dy"] = ((double)data.Metadata["yMax"] - (double)data.Metadata["yMin"]) / (ny - 1);
        data.Metadata["source"] = Path.GetFileName(path);
        data.Metadata["format"] = "Surfer-DSBB";
        data.Metadata["flipped"] = true;
        // This is the float32 blank widened to double, so it differs slightly from the DSAA blank.
        data.Metadata["blankValue"] = 1.701410009187828e38;

        return data;
    }

    // --- helpers ----------------------------------------------------------

    private static string? ReadNonEmptyLine(StreamReader sr)
    {
        string? line;
        // Returns null only at end of stream; whitespace-only lines are skipped.
        do { line = sr.ReadLine(); if (line is null) return null; } while (string.IsNullOrWhiteSpace(line));
        return line;
    }

    private static (int nx, int ny) ReadNxNy(StreamReader sr)
    {
        var line = ReadNonEmptyLine(sr) ?? throw new InvalidDataException("Unexpected end of file while reading nx ny.");
        var nums = SplitNumbers(line);
        if (nums.Count < 2) throw new InvalidDataException("Invalid nx ny line in DSAA file.");
        // The cast truncates fractional sizes, so "10.7 5" reads as 10 by 5.
        int nx = (int)nums[0], ny = (int)nums[1];
        if (nx <= 0 || ny <= 0) throw new InvalidDataException("nx and ny must be positive.");
        return (nx, ny);
    }

    private static (double lo, double hi) ReadPair(StreamReader sr)
    {
        var line = ReadNonEmptyLine(sr) ?? throw new InvalidDataException("Unexpected end of file while reading range pair.");
        var nums = SplitNumbers(line);
        if (nums.Count < 2) throw new InvalidDataException("Invalid range line in DSAA file.");
        double a = nums[0], b = nums[1];
        return (Math.Min(a, b), Math.Max(a, b));
    }

    private static List<double> SplitNumbers(string line)
    {
        var result = new List<double>();
        // Splitting on an empty separator array splits on any whitespace.
        foreach (var token in line.Split(Array.Empty<char>(), StringSplitOptions.RemoveEmptyEntries))
        {
            // Invariant culture is tried first so "1.5" parses as 1.5 everywhere; current culture
            // is only a fallback. Tokens that fail both are dropped without error.
            if (double.TryParse(token, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent | NumberStyles.AllowThousands | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out var v))
                result.Add(v);
            else if (double.TryParse(token, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent | NumberStyles.AllowThousands | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.CurrentCulture, out v))
                result.Add(v);
        }
        return result;
    }

    private static List<double> ReadValues(StreamReader sr, int count)
    {
        var result = new List<double>(count);
        // Values may wrap across lines in any count; the loop only counts tokens.
        while (result.Count < count)
        {
            var line = sr.ReadLine();
            if (line is null) break;
            var nums = SplitNumbers(line);
            if (nums.Count == 0) continue;
            result.AddRange(nums);
        }
        if (result.Count < count)
            throw new InvalidDataException($"DSAA grid truncated. Expected {count} values, got {result.Count}.");
        // trim any excess (rare)
        if (result.Count > count) result.RemoveRange(count, result.Count - count);
        return result;
    }

    /// <summary>Sample the value at a (x,y) world coordinate. Returns NaN if out of bounds or if blank.</summary>
    public static double SampleValueAt(RasterData rasterData, double x, double y)
    {
        double xMin = Convert.ToDouble(rasterData.Metadata["xMin"]);
        double xMax = Convert.ToDouble(rasterData.Metadata["xMax"]);
        double yMin = Convert.ToDouble(rasterData.Metadata["yMin"]);
        double yMax = Convert.ToDouble(rasterData.Metadata["yMax"]);
        int nx = Convert.ToInt32(rasterData.Metadata["nx"]);
        int ny = Convert.ToInt32(rasterData.Metadata["ny"]);

        if (x < xMin || x > xMax || y < yMin || y > yMax) return double.NaN;

        // A single-row or single-column grid divides by zero here; the infinite step then rounds
        // the index to 0.
        double dx = (xMax - xMin) / (nx - 1);
        double dy = (yMax - yMin) / (ny - 1);
        // Rounding picks the nearest node, because the bounds describe node centres.
        int col = (int)Math.Round((x - xMin) / dx);

        // row index counted from yMin, matching south-first storage
        int row = (int)Math.Round((y - yMin) / dy);

        // The bounds test above allows x exactly at xMax, so the index is clamped as a guard.
        col = Math.Clamp(col, 0, nx - 1);
        row = Math.Clamp(row, 0, ny - 1);

        return rasterData.Raster[row, col];
    }
}
