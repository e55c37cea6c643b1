/*
 * Maps pixel colors of SWAT zone-map bitmaps to zone numbers and scores how much of a bitmap uses
 * recognizable zone colors. The static constructor converts ten color-map entries into normalized
 * RGB vectors once, and GetSWATZoneFromColor matches a color to the nearest of them within a
 * threshold. GetSwatMapValidPixelPercentage runs every pixel through GetValidPixelCount, which
 * accepts transparent pixels, exact palette matches and near matches. IsSwatMapValid compares that
 * whole-number percentage to a minimum. Separate helpers test file names for SWAT or zone-map
 * wording.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.SwatMaps;
using SkiaSharp;

namespace CropRecordsPCL.Helper;

public static class SWAT
{
    static SWAT()
    {
        SwatMapFileNames =
        [
            "swatmap",
            "swat map",
            "zonemap",
            "zone map",
            "swat"
        ];

        zoneVectorColors = CreateZoneVectorColors();
    }

    private static readonly SRVectorD3[] zoneVectorColors;
    public static List<string> SwatMapFileNames;

    private static SRVectorD3[] CreateZoneVectorColors()
    {
        var colors = GetZoneColors();
        var zoneColors = new SRVectorD3[10];
        // Entry 0 of the color map is skipped, so vector i holds the color for zone i+1; the color
        // map must therefore have at least 11 colors.
        for (var i = 0; i < 10; i++) zoneColors[i] = GetVectorColor(colors[i + 1]);

        return zoneColors;
    }


    /// <summary>
    ///     This method only covers the standard 10-zone Swat Maps
    /// </summary>
    public static SKColor[] GetZoneColors()
    {
        var swatMapColors = CropRecordsPCL.GIS.SurferGrid.SwatColorMap.GetColorMapColors();
        // The color map is read as flat groups of four values; the first three of each group
        // become red, green and blue and the fourth is ignored, so 44 values yield 11 colors.
        var zoneColors = new SKColor[swatMapColors.Length / 4];
        for (var i = 0; i < swatMapColors.Length / 4; i++)
            zoneColors[i] = new SKColor(swatMapColors[i * 4], swatMapColors[i * 4 + 1], swatMapColors[i * 4 + 2]);

        return zoneColors;
    }

    public static Dictionary<SKColor, int> GetZoneColorsDictionary()
    {
        var colorMapColors = SwatMapColors.Standard10ZoneSkColors();
        var zoneColors = new Dictionary<SKColor, int>();
        // Values are palette indices starting at 0, and Dictionary.Add throws if the palette holds
        // the same color twice; this file only uses the dictionary for ContainsKey.
        for (var i = 0; i < colorMapColors.Length; i++) zoneColors.Add(colorMapColors[i], i);

        return zoneColors;
    }

    private static SRVectorD3 GetVectorColor(SKColor color)
    {
        // Channels scale from 0–255 to 0–1, e.g. 255 becomes 1.0 and 51 becomes 0.2; alpha is
        // dropped.
        return new SRVectorD3 { X = color.Red / 255d, Y = color.Green / 255d, Z = color.Blue / 255d };
    }

    public static int GetSWATZoneFromColor(this SKColor color)
    {
        // Fully transparent pixels and pure opaque white mean no zone.
        if (color.Alpha == 0) return 0;

        if (color == SKColors.White) return 0;

        var colorVector = GetVectorColor(color);

        // Starting at 0.1 makes this a cutoff: if the squared distance to every zone vector is 0.1
        // or more the result stays 0; otherwise the closest zone wins, and on a tie the lower zone
        // is kept because the comparison is strict.
        var closestDistance = 0.1;
        var closestZone = 0;
        for (var i = 0; i < zoneVectorColors.Length; i++)
        {
            var dist = colorVector.DistanceToSquared(zoneVectorColors[i]);
            if (dist < closestDistance)
            {
                closestDistance = dist;
                closestZone = i + 1;
            }
        }

        return closestZone;
    }

    public static bool IsSwatMapOrZoneMapName(this string filePath)
    {
        if (filePath == null) return false;
        var name = Path.GetFileName(filePath);
        // Only the file-name part is tested, so directory names do not count; lower-casing makes
        // the match case-insensitive.
        return name.ToLowerInvariant().Contains("swat") || name.ToLowerInvariant().Contains("zonemap") ||
               name.ToLowerInvariant().Contains("zone map");
    }

    public static bool IsSwatMapName(string fileName)
    {
        if (fileName == null) return false;
        if (fileName == string.Empty) return false;

        if (fileName.Contains("Swat Map", StringComparison.OrdinalIgnoreCase)) return true;
        if (fileName.Contains("SwatMap", StringComparison.OrdinalIgnoreCase)) return true;
        // Any string containing "swat" in any case returns true, e.g. "Field SWAT.kmz"; the whole
        // string is tested, including any directory part, and zone-map wording is not accepted.
        if (fileName.Contains("Swat", StringComparison.OrdinalIgnoreCase)) return true;

        return false;
    }

    public static bool IsSwatMapValid(CRKmz swatMap, int minimumPercentage = 95)
    {
        // The comparison is strict: with the default of 95, a map needs a truncated percentage of
        // at least 96.
        return GetSwatMapValidPixelPercentage(new GeoSKBitmap(swatMap)) > minimumPercentage;
    }

    public static bool IsSwatMapValid(GeoSKBitmap swatMap, int minimumPercentage = 95)
    {
        return GetSwatMapValidPixelPercentage(swatMap) > minimumPercentage;
    }

    public static double GetSwatMapValidPixelPercentage(GeoSKBitmap swatMap)
    {
        if (swatMap == null || swatMap.Bitmap == null) return 0;

        var validPixels = GetValidPixelCount(swatMap);
        var totalPixels = swatMap.Bitmap.Pixels.Length;

        var validPercentage = 0.0;
        // Integer division truncates: 959 valid pixels of 1000 gives 95, not 95.9. An empty bitmap
        // yields 0.
        if (totalPixels > 0) validPercentage = validPixels * 100 / totalPixels;
        return validPercentage;
    }

    private static int GetValidPixelCount(GeoSKBitmap swatMap)
    {
        var swatMapPixels = swatMap.Bitmap.Pixels;

        // The palette dictionary is rebuilt on every call; exact matches are checked before the
        // slower nearest-zone search.
        var zoneColorDictionary = GetZoneColorsDictionary();
        var validPixels = 0;
        var transparentPixels = 0;
        foreach (var t in swatMapPixels)
            if (t.Alpha == 0)
            {
                transparentPixels = transparentPixels + 1;
            }
            else if (zoneColorDictionary.ContainsKey(t))
            {
                validPixels = validPixels + 1;
            }
            else
            {
                var zone = GetSWATZoneFromColor(t);
                if (zone != 0) //Zone 0 is the out of sync color missing from the swat map
                    validPixels = validPixels + 1;
            }

        return validPixels + transparentPixels; //transparent pixels are counted as valid
    }
}
