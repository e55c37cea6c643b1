/*
 * Holds one gridded raster as a float map plus its header fields and a list of colours. The grid
 * can be read from a .grd file path, from open streams, or from a sync item with companion
 * colour-table and .gdw streams; it can also be built from an in-memory Grid. Stream loading reads
 * the header first, then exactly Nx*Ny floats, then the optional extras, and finally builds the 3D
 * point fabric. Colour lookups map a value linearly between Zlo and Zhi onto all colours but the
 * last, which is reserved for null cells. Other members resample, rescale, render to SKBitmap and
 * clone the grid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CropRecordsPCL.FileSync.FileSyncItem;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using CropRecordsPCL.TD;
using SkiaSharp;

namespace CropRecordsPCL.GIS.MultiKMZExport;

[Serializable]
public class GrdFile : RasterFileSet
{
    public FloatMap Map { get; protected set; }
    public ThreeDPoints pointfabric { get; set; }

    public string Folder { get; set; }

    /// <summary>
    /// A non-empty AlternateFileName overrides the name derived from FileName.
    /// </summary>
    public string DestinationFileName
    {
        get
        {
            if (AlternateFileName != "") return AlternateFileName;

            return baseFilename;
        }
    }

    /// <summary>
    /// Chains to the path constructor with ".grd" forced onto the file name and hemisphere
    /// correction on. Folder and AlternateFileName are assigned only after loading succeeds.
    /// </summary>
    public GrdFile(string sourceFolder, string fileName, string alternateFileName)
        : this(Path.Combine(sourceFolder, Path.ChangeExtension(fileName, ".grd")), true)
    {
        Folder = sourceFolder;
        AlternateFileName = alternateFileName;
    }

    public string AlternateFileName { get; set; } = "";

    public GrdFile(string filePath, bool correctInvalidHemisphere, string colTabExt = "COL_TAB") : base(filePath)
    {
        if (string.IsNullOrWhiteSpace(filePath))
            return; // Early exit for empty file paths

        // FileShare.ReadWrite lets the grid open while another process still has it open for
        // writing.
        using var inputFileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        using var inputStream = new BufferedStream(inputFileStream);
        // The colour table must sit beside the grid with the same base name and colTabExt as its
        // extension; FileMode.Open throws if it is absent.
        using var colTabFileStream = new FileStream(Path.ChangeExtension(filePath, colTabExt),
            FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        using var colTabStream = new BufferedStream(colTabFileStream);

        // Use shared initialization logic
        InitializeMapFromStreams(inputStream, colTabStream, null, correctInvalidHemisphere);
    }

    public GrdFile(BufferedStream inputStream, BufferedStream? colTabStream = null,
        bool correctInvalidHemisphere = true, BufferedStream? gdwStream = null)
        : base(string.Empty)
    {
        InitializeMapFromStreams(inputStream, colTabStream, gdwStream, correctInvalidHemisphere);
    }

    /// <summary>
    /// Companion files are matched by type; a missing .col_tab or .gdw simply yields a null stream,
    /// and that step is skipped during initialisation.
    /// </summary>
    public GrdFile(FieldFileSyncItem item, bool correctInvalidHemisphere = true) : base(string.Empty)
    {
        var stream = item.GetItemStream() ?? throw new ArgumentException("Item must be able to provide a stream.");
        using var inputStream = new BufferedStream(stream);
        var colTabItemStream = item.CompanionFiles.FirstOrDefault(f => f.GetFileType() == ".col_tab")?.GetItemStream();
        var gdwItemStream = item.CompanionFiles.FirstOrDefault(f => f.GetFileType() == ".gdw")?.GetItemStream();
        using var colTabStream = colTabItemStream == null ? null : new BufferedStream(colTabItemStream);
        using var gdwStream = gdwItemStream == null ? null : new BufferedStream(gdwItemStream);
        InitializeMapFromStreams(inputStream, colTabStream, gdwStream, correctInvalidHemisphere);
    }

    /// <summary>
    /// Builds the grid from an in-memory Grid, copying its extents and colour table. Zlo and Zhi
    /// are recomputed from the copied cell values.
    /// </summary>
    public GrdFile(Grid sourceGrid) : base(string.Empty)
    {
        Nx = (short)sourceGrid.XCols;
        Ny = (short)sourceGrid.YRows;
        Xlo = sourceGrid.Xlo;
        Xhi = sourceGrid.Xhi;
        Ylo = sourceGrid.Ylo;
        Yhi = sourceGrid.Yhi;
        Zhi = sourceGrid.ValueHigh;
        Zlo = sourceGrid.ValueLow;
        // Cell size is extent divided by cell count; for example, Xlo 0, Xhi 100 and Nx 50 give
        // Xres 2.
        Xres = (float)((Xhi - Xlo) / Nx);
        Yres = (float)((Yhi - Ylo) / Ny);

        Map = new FloatMap(sourceGrid.XCols, sourceGrid.YRows);
        var mapValues = Map.GetMapValues();

        for (var y = 0; y < Ny; y++)
        for (var x = 0; x < Nx; x++)
        {
            // Source rows run in the opposite order, so output row y reads source row Ny-1-y; with
            // Ny = 3, output row 0 comes from source row 2.
            var index = (Ny - 1 - y) * Nx + x;
            var outputIndex = y * Nx + x;
            var point = sourceGrid.Points[index];
            mapValues[outputIndex] = (float)point.Value;
        }

        // Replaces the Zlo/Zhi copied above with the actual min and max of the non-null values.
        update_grd_statistics();

        ColorGroups = sourceGrid.GridColTab.Colors;

        CreatePointFabric();
    }

    private void InitializeMapFromStreams(BufferedStream stream, BufferedStream? colTabStream = null,
        BufferedStream? gdwStream = null, bool correctInvalidHemisphere = true)
    {
        // The header must be consumed first: it sets Nx and Ny, and it leaves the stream
        // positioned at the start of the float block that ReadMap reads.
        ReadProperties(stream, correctInvalidHemisphere);
        Map = GridFileFunctions.ReadMap(stream, Nx, Ny);

        // Runs before the colour table and point fabric are set up, so later colour scaling uses
        // the adjusted Zlo.
        FixMapZloValues();

        if (gdwStream != null) LoadExtendedAttributesStream(gdwStream);

        // The colour stream is wrapped in a further BufferedStream before its colours are parsed.
        if (colTabStream != null) ColorGroups = GridFileFunctions.GetCOL_TABAttributes(new BufferedStream(colTabStream));

        CreatePointFabric();
    }

    /// <summary>
    /// Lowers Zlo to the smallest non-zero map value below it; zeros are ignored. For example, Zlo
    /// 5 and values {0, 3, 7} give Zlo 3.
    /// </summary>
    private void FixMapZloValues()
    {
        foreach (var mapValue in Map.GetMapValues())
            if (mapValue < Zlo && mapValue != 0.0f)
                Zlo = mapValue;
    }


    /// <summary>
    /// Strips the extension only when ".grd" (case-sensitive) appears in FileName, so "a.grd" gives
    /// "a" while "a.txt" stays "a.txt".
    /// </summary>
    public string baseFilename
    {
        get
        {
            if (FileName.Contains(".grd"))
                return Path.GetFileNameWithoutExtension(FileName);
            return Path.GetFileName(FileName);
        }
    }

    /// <summary>
    /// Shrinks the grid by an even integer factor when Nx*Ny exceeds maxPolygons, then recomputes
    /// cell sizes and makes the null colour transparent.
    /// </summary>
    public void PrepareGrdFileFor3DUsage(int maxPolygons = int.MaxValue)
    {
        var numberOfPolygons = Nx * Ny;

        if (numberOfPolygons > maxPolygons)
        {
            // Per-axis factor is the square root of the area ratio, rounded up; for example,
            // 1,000,000 cells with a cap of 100,000 gives ceil(3.16) = 4.
            var downScaleRatio = (int)Math.Ceiling(Math.Sqrt(numberOfPolygons / (double)maxPolygons));

            // Ensure downScaleRatio is even
            if (downScaleRatio % 2 != 0) downScaleRatio--;
            // An odd factor is lowered by one, and the result is never below 2; so 3 becomes 2,
            // and 1 becomes 2.
            downScaleRatio = Math.Max(downScaleRatio, 2);

            // DownSample the map
            Map = Map.DownSample(downScaleRatio, FloatMap.DownSampleMode.Point);
            Nx = (short)Map.Width;
            Ny = (short)Map.Height;
            // The upper extents are rebuilt from the new cell counts times the factor and the old
            // cell size, keeping Xlo and Ylo fixed.
            Xhi = Xlo + Nx * downScaleRatio * Xres;
            Yhi = Ylo + Ny * downScaleRatio * Yres;
            Xres /= downScaleRatio;
            Yres /= downScaleRatio;
            // The point fabric is rebuilt because it was made from the old map and dimensions.
            CreatePointFabric();
        }

        // Recalculate Xres and Yres
        Xres = (float)((Xhi - Xlo) / Nx);
        Yres = (float)((Yhi - Ylo) / Ny);
        // The last colour is the null slot; setting it to alpha 0 makes null cells transparent.
        if (ColorGroups.Count > 0) ColorGroups[^1] = new SKColor(1, 1, 1, 0);
    }

    /// <summary>
    /// Must be called again whenever Map, Nx/Ny or the extents change. Returns false when
    /// ThreeDPoints flags the grid as bad.
    /// </summary>
    public bool CreatePointFabric()
    {
        pointfabric = new ThreeDPoints(Nx, Ny, Map.GetMapValues(), Xlo, Xhi, Ylo, Yhi);

        return !pointfabric.BadGrid;
    }

    /// <summary>
    /// Counts colours that differ in any ARGB channel, then subtracts one. For example, [red, red,
    /// blue, clear] has 3 distinct colours and returns 2; an empty list returns -1.
    /// </summary>
    public static int howManyDiscreteColors(List<SKColor> colorGroups)
    {
        var discreteColors = new List<SKColor>();

        for (var i = 0; i < colorGroups.Count(); i++)
        {
            // Set when an identical colour is already in discreteColors, which keeps the duplicate
            // out.
            var addColor = false;

            for (var j = 0; j < discreteColors.Count; j++)
                if (discreteColors[j].Alpha == colorGroups[i].Alpha)
                    if (discreteColors[j].Red == colorGroups[i].Red)
                        if (discreteColors[j].Green == colorGroups[i].Green)
                            if (discreteColors[j].Blue == colorGroups[i].Blue)
                            {
                                addColor = true;
                                break;
                            }

            if (!addColor) discreteColors.Add(colorGroups[i]);
        }

        return discreteColors.Count() - 1;
    }

    /// <summary>
    /// True only when every cell is 1, 2, 3 or the null value; an empty map also returns true.
    /// </summary>
    public bool IsThisATopographyModellerConcavePlanarConvexGrid()
    {
        var values = Map.GetMapValues();

        for (var i = 0; i < values.Length; i++)
            if (values[i] != 1.0 &&
                values[i] != 2.0 &&
                values[i] != 3.0 &&
                values[i] != Utils.NullValueFloat())
                return false;

        return true;
    }

    public SKColor GetSkColorFromColorGroups(float pt, GridColorRange gridColorRange = null)
    {
        var colorIndex = GetColorIndex(pt, gridColorRange);
        // The fractional index is truncated by the cast. For example, 4.5 picks colour 4.
        return ColorGroups[(int)colorIndex];
    }

    /// <summary>
    /// Returns a fractional colour index. Null points take the last colour; a flat range (Zhi equal
    /// to Zlo within 1e-10) takes index 0. Otherwise the value is scaled over indices 0 to Count-2.
    /// For example, with Zlo 0, Zhi 10 and 11 colours, pt 5 gives 4.5.
    /// </summary>
    public double GetColorIndex(float pt, GridColorRange gridColorRange = null)
    {
        double colorIndex;

        if (gridColorRange == null)
        {
            if (Utils.PointIsNull(pt)) colorIndex = ColorGroups.Count - 1;
            else if (Math.Abs(Zhi - Zlo) < 1e-10)
                colorIndex = 0.0;
            else
            {
                // Maps the value linearly onto the colour range. Both sides are clamped, so
                // values below Zlo give index 0.
                var positionRatio = (pt - Zlo) / (Zhi - Zlo);

                if (positionRatio > 1f) positionRatio = 1.0;

                if (positionRatio < 0f) positionRatio = 0.0;

                colorIndex = GetColorIndexFromPositionRatio(positionRatio);
            }
        }
        else
        {
            // Same mapping as above, but using the caller's range instead of the grid's own
            // Zlo/Zhi.
            if (Utils.PointIsNull(pt))
                colorIndex = ColorGroups.Count - 1;
            else if (Math.Abs(gridColorRange.Zhi - gridColorRange.Zlo) < 1e-10)
                colorIndex = 0.0;
            else
            {
                var positionRatio = (pt - gridColorRange.Zlo) / (gridColorRange.Zhi - gridColorRange.Zlo);

                if (positionRatio > 1f) positionRatio = 1.0;

                if (positionRatio < 0f) positionRatio = 0.0;

                colorIndex = GetColorIndexFromPositionRatio(positionRatio);
            }
        }

        return colorIndex;
    }

    private double GetColorIndexFromPositionRatio(double positionRatio)
    {
        // A ratio of 1 gives Count-2, so data never reaches the final, null-reserved colour.
        return (ColorGroups.Count - 2) * positionRatio;
    }

    public SKColor GetSkColor(float pt, GridColorRange gridColorRange = null)
    {
        return GetSkColorFromColorGroups(pt, gridColorRange);
    }


    /// <summary>
    /// Derives Zlo/Zhi and the min/max data values from non-null cells only. If every cell is null,
    /// all four are set to the null value.
    /// </summary>
    public void update_grd_statistics()
    {
        var dataPoints = Map.GetMapValues().Where(pt => Utils.PointIsNotNull(pt)).ToList();
        if (dataPoints.Count == 0)
        {
            Zhi = Utils.NullValueFloat();
            Zlo = Utils.NullValueFloat();
            maxDataValue = Utils.NullValueFloat();
            minDataValue = Utils.NullValueFloat();
            return;
        }

        Zhi = dataPoints.Max();
        Zlo = dataPoints.Min();
        maxDataValue = dataPoints.Max();
        minDataValue = dataPoints.Min();
    }

    #region Grid Processing

    public float[,] CreateGridArray(int smoothingLevel, bool flipY = true)
    {
        float[] map_values;
        // A non-zero level smooths a copy of the map, passing the null value to Smooth; level 0
        // uses the live values.
        if (smoothingLevel == 0) map_values = Map.GetMapValues();
        else map_values = Map.Smooth(smoothingLevel, Utils.NullValueFloat()).GetMapValues();

        var grid_point_values = new float[Nx, Ny];

        for (var x = 0; x < Nx; x++)
        for (var y = 0; y < Ny; y++)
        {
            // With flipY, output row y comes from stored row Ny-1-y; for example, with Ny = 4, row
            // 0 reads stored row 3.
            var yIndexOffset = flipY ? Ny - y - 1 : y;
            grid_point_values[x, y] = map_values[yIndexOffset * Nx + x];
        }

        return grid_point_values;
    }

    /// <summary>
    /// The parameterless call binds to this overload rather than the one below, because C# prefers
    /// an exact match over optional arguments.
    /// </summary>
    public SKBitmap CreateSKBitmap()
    {
        var gridVals = CreateGridArray(0);
        var bitmap = new SKBitmap(new SKImageInfo(Nx, Ny));
        var pixels = bitmap.Pixels;

        for (var yIndex = 0; yIndex < Ny; yIndex++)
        for (var xIndex = 0; xIndex < Nx; xIndex++)
            pixels[yIndex * bitmap.Width + xIndex] = GetSKColor(gridVals[xIndex, yIndex]);

        // The Pixels getter returns an array, so the filled array is assigned back to reach the
        // bitmap.
        bitmap.Pixels = pixels;

        return bitmap;
    }

    /// <summary>
    ///     Creates an SKBitmap representation of the grid using the given value-to-color function
    /// </summary>
    public SKBitmap CreateSKBitmap(Func<float, SKColor> convertValueToColor = null)
    {
        // Without a converter, this falls back to the grid's own value-to-colour mapping.
        convertValueToColor ??= value => GetSKColor(value);

        var gridVals = CreateGridArray(0);
        var bitmap = new SKBitmap(new SKImageInfo(Nx, Ny));
        var pixels = bitmap.Pixels;

        for (var yIndex = 0; yIndex < Ny; yIndex++)
        for (var xIndex = 0; xIndex < Nx; xIndex++)
            pixels[yIndex * bitmap.Width + xIndex] = convertValueToColor(gridVals[xIndex, yIndex]);

        bitmap.Pixels = pixels;

        return bitmap;
    }

    #endregion

    public uint GetZone(float point)
    {
        uint zone = 0;
        // Null cells are zone 0; other values go through their colour to a zone number.
        if (point != Utils.NullValueFloat()) zone = (uint)SWAT.GetSWATZoneFromColor(GetSkColor(point));
        return zone;
    }

    /// <summary>
    /// Integer version of the colour lookup: NaN and the null value take the last colour, and a
    /// flat range takes the first.
    /// </summary>
    public SKColor GetSKColor(float point)
    {
        int colorGroupIndex;
        if (!float.IsNaN(point) && point != GridConstants.NullValueFloat)
        {
            if (Zhi == Zlo)
            {
                colorGroupIndex = 0;
            }
            else
            {
                var positionRatio = (point - Zlo) / (Zhi - Zlo);
                if (positionRatio > 1f) positionRatio = 1.0;
                if (positionRatio < 0f) positionRatio = 0.0;
                colorGroupIndex = (int)GetColorIndexFromPositionRatio(positionRatio);
            }
        }
        else
        {
            colorGroupIndex = ColorGroups.Count - 1;
        }

        return ColorGroups[colorGroupIndex];
    }

    /// <summary>
    /// Linearly remaps every non-null, non-NaN cell onto [lowerValue, upperValue] and rounds it.
    /// For example, Zlo 10, Zhi 20 and range 1..5 turn 15 into round(0.5*4 + 1) = 3. A flat grid
    /// maps every cell to lowerValue.
    /// </summary>
    public void IntegerScaleGrid(int lowerValue, int upperValue)
    {
        var totalRange = Zhi - Zlo;
        var proposedRange = upperValue - lowerValue;
        var map_values = Map.GetMapValues();
        for (var i = 0; i < map_values.Length; i++)
        {
            var value = map_values[i];
            if (!float.IsNaN(value) && value != GridConstants.NullValueFloat)
            {
                var positionRatio = totalRange == 0 ? 0.0 : (value - Zlo) / totalRange;
                map_values[i] = (float)Math.Round(positionRatio * proposedRange + lowerValue);
            }
        }

        // Zlo and Zhi are refreshed because the values now lie in the new range.
        UpdateZloAndZhi();
    }

    public void UpdateZloAndZhi()
    {
        // The values start at the opposite extremes so that the first non-null cell replaces both.
        // If every cell is null, these extremes remain.
        Zlo = double.MaxValue;
        Zhi = double.MinValue;
        var map_values = Map.GetMapValues();
        for (var i = 0; i < map_values.Length; i++)
            if (map_values[i] != GridConstants.NullValueFloat)
            {
                if (map_values[i] < Zlo) Zlo = map_values[i];
                if (map_values[i] > Zhi) Zhi = map_values[i];
            }
    }

    public float GetSquareMeters()
    {
        var map_values = Map.GetMapValues();
        var HASDATA = 0;
        for (var i = 0; i < map_values.Length; i++)
            if (map_values[i] != GridConstants.NullValueFloat)
                HASDATA += 1;
        // Area is the count of non-null cells times the area of one cell, Xres*Yres.
        var pixel_area = Xres * Yres;
        return HASDATA * pixel_area;
    }

    public GrdFile CloneStructure()
    {
        // MemberwiseClone is shallow, so reference members other than Map, such as pointfabric,
        // remain shared with the original.
        var clonedObject = (GrdFile)MemberwiseClone();
        // The clone gets a fresh map of the same size, so writing to it leaves the source map
        // untouched.
        clonedObject.Map = new FloatMap(Nx, Ny);
        return clonedObject;
    }

    public GrdFile CloneStructureAndReplaceMap(float[] map)
    {
        var clonedObject = CloneStructure();
        clonedObject.Map.GetMapValues();
        // The supplied array becomes the clone's map and should hold Nx*Ny values.
        clonedObject.Map = new FloatMap(Nx, Ny, map);
        clonedObject.update_grd_statistics();
        clonedObject.UpdateZloAndZhi();

        // Recalculate easting and northing
        clonedObject.Easting = clonedObject.Xlo;
        // Easting/Northing are reset to the lower-left corner of the extents.
        clonedObject.Northing = clonedObject.Ylo;

        return clonedObject;
    }
}
