/*
 * Builds a COL_TAB colour table for a grid and writes it beside the grid, with SaveCol_Tab
 * choosing the source. A thematic range wins, then a named colour map, then one of three computed
 * schemes, and anything else throws an exception. The computed tables sample 255 values across a
 * value span, look each one up in a theme range or zone list, and append white as entry 256. Save
 * writes every table as a fixed four-byte header plus one red, green, blue, alpha group per
 * colour.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using CropRecordsPCL.Helper;
using CropRecordsPCL.SwatMaps;
using SkiaSharp;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridColTab_Saver
{
    public static void SaveCol_Tab(this Grid grd, string filename, GridColorMapTypes colorMapType, GridThematicRange gridThematicRange)
    {
        // The name is normalised first so every branch writes to a .COL_TAB path.
        filename = AddColTabExtension(filename);

        if (gridThematicRange != null)
        {
            // A non-null thematic range takes priority over colorMapType.
            CalculateAndSaveForThematicRasterSettings(grd, filename, gridThematicRange);
            return;
        }
    
        // A colour map found by name is saved as given, ignoring the grid's values.
        var colorMap = GridColTabColorMap_Manager.GetGridColTabColorMapByName(colorMapType);
        if (colorMap != null)
        {
            //These are one of the legacy colormaps, or possibly someone has added a new one in a map we do not know about. 
            SaveTheGridColTabColorMap(filename, colorMap);
            return;
        }

        if (colorMapType == GridColorMapTypes.KMeans10)
        {
            var colTab = CalculateKMeansStatsAndReturnGridColTab(grd);
            File.Delete(filename);
            colTab.Save(filename);
            return;
        }

        if (colorMapType == GridColorMapTypes.ElnoRex_BrownToGreenKMeans10)
        {
            CalculateAndSaveKMeansColTab(grd, filename);
            return;
        }

        if (colorMapType == GridColorMapTypes.CustomElnoRexBrownToGreen)
        {
            CalculateAndSaveElnoRexBrownToGreenEqualIntervalColTab(grd, filename);
            return;
        }

        throw new Exception($"SAVECOL_TAB: No Matching color tab type of {colorMapType}");
    }

    private static bool CalculateAndSaveForThematicRasterSettings(Grid grd, string filename, GridThematicRange gridThematicRange)
    {
        // Only non-null grid values set the span. When all values are null nothing is written, and
        // SaveCol_Tab returns normally.
        var gridFileValues = grd.Points
            .Where(t => GridNullValues.IsNullValueForThisGrid(grd, t.Value) == false)
            .Select(s => s.Value)
            .ToArray();

        // This is the case if there are no non-null points in hte grid
        if (gridFileValues.Length == 0)
        {
            return false;
        }
        
        var maxValueInGrd = gridFileValues.Max();
        var minValueInGrd = gridFileValues.Min();

        SaveColTabWithThematicRangeV2(filename, gridThematicRange, maxValueInGrd, minValueInGrd);
        
        return true;
    }

    private static void CalculateAndSaveKMeansColTab(Grid grd, string filename)
    {
        var colorMap = GridColTabColorMap_Manager.GetGridColTabColorMapByName(GridColorMapTypes.CustomElnoRexBrownToGreen);
        // Ten ranges are taken from the custom brown-to-green map, and their limits are then set
        // by k-means from the grid's non-null values.
        var gridThematicRange = colorMap.GetThematicRange(10);
        
        var values = grd.Points
            .Where(t => GridNullValues.IsNullValueForThisGrid(grd, t.Value) == false)
            .Select(s => s.Value)
            .ToArray();
        gridThematicRange.CalculateBucketLimits(ThematicRangeType.KMeans, new GridDataSorted(ref values));
        
        var colTabFileName = filename.Replace(".grd", ".COL_TAB", StringComparison.OrdinalIgnoreCase);
        var gridColTab = colorMap.GetGridColTab();    
        gridColTab.Colors.Clear();
        // With no non-null values, Min throws InvalidOperationException.
        var minValue = values.Min();
        var maxValue = values.Max();
        var deltaSourceValue = maxValue- minValue;
        
        for (var colorIndex = 1; colorIndex <= 255; colorIndex++)
        {
            // Dividing by 256 keeps samples below the maximum: with min 0 and max 256, entry 1
            // samples 1 and entry 255 samples 255.
            var colorValue = deltaSourceValue * colorIndex / 256.0d + minValue;
            var lookupClass = gridThematicRange.FindThemeRange(colorValue);
            gridColTab.Colors.Add(lookupClass.ThemeColor.FromWebSnapColor());
        }
        
        gridColTab.Colors.Add(new SKColor (255, 255, 255));
        
        gridColTab.Save(colTabFileName);
    }

    private static void CalculateAndSaveElnoRexBrownToGreenEqualIntervalColTab(Grid grd, string filename)
    {
        var gridThematicRange = new ElnoRexEqualIntervalGridThematicRange();
        // Bucket limits come either from the grid's own values or from the legend's fixed
        // ColorMapRange.
        if (grd.LegendSettings.ColorMapMode == GridColorMapMode.UseGridData)
        {
            var values = grd.Points
                .Where(t => GridNullValues.IsNullValueForThisGrid(grd, t.Value) == false)
                .Select(s => s.Value)
                .ToArray();
            gridThematicRange.CalculateBucketLimits(ThematicRangeType.EqualIntervalADMS, new GridDataSorted(ref values));
        }
        else
        {
            gridThematicRange.CalculateBucketLimits(ThematicRangeType.EqualIntervalADMS, grd.LegendSettings.ColorMapRange);
        }

        SaveColTabWithThematicRangeV1(filename, gridThematicRange);
    }

    private static void SaveColTabWithThematicRangeV1(string filename, GridThematicRange gridThematicRange)
    {
        var colTabFileName = filename.Replace(".grd", ".COL_TAB", StringComparison.OrdinalIgnoreCase);

        var gridColTab = new GridColTab();

        for (var colorIndex = 1; colorIndex <= 255; colorIndex++)
        {
            // Colours are picked by position, not by value: entries 1 to 25 map to range 0, entry
            // 26 to range 1 and entry 255 to range 9. The range therefore needs at least ten
            // entries.
            gridColTab.Colors.Add(gridThematicRange.Ranges[(int)(colorIndex / 256.0d * 10)].ThemeColor.FromWebSnapColor());
        }

        gridColTab.Colors.Add(new SKColor(255, 255, 255));

        gridColTab.Save(colTabFileName);
    }

    private static void SaveColTabWithThematicRangeV2(string filename, GridThematicRange gridThematicRange, double maxValueInGrd, double minValueInGrd)
    {
        var colTabFileName = filename.Replace(".grd", ".COL_TAB", StringComparison.OrdinalIgnoreCase);

        var gridColTab = new GridColTab();

        for (var colorIndex = 1; colorIndex <= 255; colorIndex++)
        {
            // Dividing by 255 makes the last entry hit the maximum exactly: with min 10 and max
            // 265, entry 1 samples 11 and entry 255 samples 265.
            var colorValue = colorIndex / 255.0d * (maxValueInGrd - minValueInGrd) + minValueInGrd;
            var lookupClass = gridThematicRange.FindThemeRange(colorValue);
            gridColTab.Colors.Add(lookupClass.ThemeColor.FromWebSnapColor());
        }

        gridColTab.Colors.Add(new SKColor(255, 255, 255));

        gridColTab.Save(colTabFileName);
    }

    public static GridColTab CalculateKMeansStatsAndReturnGridColTab(Grid grd)
    {
        var stats = grd.KMeansStats;
        // KMeansStats must already hold ten zones, because KMeansMax[9] and KMeansMin[0] bound the
        // span.
        if (stats.KMeansMax.Count == 0)
        {
            throw new Exception("Bounds of the grid have not been calculated. You need to run grid.DetermineZoneBounds(grid), or the ADMS equivalent if you want ADMS bounds.");
        }

        // colors have uint8 values
        List<SKColor> colors = CropRecordsPCL.SwatMaps.SwatMapColors.Standard10ZoneSkColorsPlusWhite();
        var rangeGrid = (stats.KMeansMax[9] - stats.KMeansMin[0]) / 256d;
        // The nested initializer sets bytes in the header array the table already holds. Save
        // ignores these bytes and writes its own fixed header anyway.
        var colTab = new GridColTab
        {
            FirstFourBytes =
            {
                [0] = 0,
                [1] = 1,
                [2] = 0,
                [3] = 0
            }
        };

        var mapIndex = 0;
        // Entry i samples KMeansMin[0] plus (i-1) steps of a 256th of the span. mapIndex moves up
        // at most one zone per entry, once the sample passes the current zone's maximum.
        var valueBeingMapped = stats.KMeansMin[0];
        for (var i = 1; i < 256; i++)
        {
            if (valueBeingMapped > stats.KMeansMax[mapIndex])
            {
                mapIndex++;
            }

            colTab.Colors.Add(colors[mapIndex]);
            valueBeingMapped += rangeGrid;
        }

        colTab.Colors.Add(new SKColor(255, 255, 255, 255));

        return colTab;
    }

    private static void SaveTheGridColTabColorMap(string filename, GridColTabColorMap colorMap)
    {
        // The filename already carries the .COL_TAB extension from SaveCol_Tab.
        var gridColTab = colorMap.GetGridColTab();
        gridColTab.Save(filename);
    }

    private static string AddColTabExtension(string filename)
    {
        filename = filename.TrimEnd(".grd", StringComparison.InvariantCultureIgnoreCase);
        filename = filename.TrimEnd(".gdw", StringComparison.InvariantCultureIgnoreCase);
        // The check ignores case, so "field.col_tab" is kept while "field" becomes
        // "field.COL_TAB".
        if (filename.ToLower().EndsWith(".col_tab") == false)
        {
            filename = filename + ".COL_TAB";
        }

        return filename;
    }

    public static void Save(this GridColTab gridColTab, string path)
    {
        // The file is 4 bytes plus 4 per colour, so 256 colours give 1028 bytes, the size the
        // loader reads back in full.
        var byteArray = new byte[(4 + gridColTab.Colors.Count * 4)];
        // The header is always 0, 1, 0, 0; the table's own FirstFourBytes is not written.
        byteArray[0] = 0;
        byteArray[1] = 1;
        byteArray[2] = 0;
        byteArray[3] = 0;

        var iCounter = 4;
        foreach (var c in gridColTab.Colors)
        {
            byteArray[iCounter] = c.Red;
            byteArray[iCounter + 1] = c.Green;
            byteArray[iCounter + 2] = c.Blue;
            byteArray[iCounter + 3] = c.Alpha;
            iCounter += 4;
        }

        // FileMode.Create replaces any existing file at the path.
        using (FileStream fs = new FileStream(path, FileMode.Create))
        {
            fs.Write(byteArray, 0, byteArray.Count());
            fs.Close();
            fs.Dispose();
        }
    }
}
