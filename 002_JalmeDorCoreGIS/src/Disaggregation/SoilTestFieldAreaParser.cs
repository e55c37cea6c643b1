/*
 * Pulls the comma-separated whole numbers at the end of a field-area label and returns them as
 * zone numbers. Blank text or text without trailing numbers gives an empty array.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace JalmeDor.Core.GIS.Disaggregation;

public static class SoilTestFieldAreaParser
{
    /// <summary>
    /// Anchored at the end: "Area 12, 3" gives 12 and 3, while "Zone 2 A" does not match.
    /// </summary>
    private static readonly Regex TrailingNumberList = new(
        @"(?<nums>\d+(?:\s*,\s*\d+)*)\s*$",
        RegexOptions.Compiled);

    public static int[] GetZones(string soilTestFieldArea)
    {
        if (string.IsNullOrWhiteSpace(soilTestFieldArea))
            return Array.Empty<int>();

        var match = TrailingNumberList.Match(soilTestFieldArea);
        if (!match.Success)
            return Array.Empty<int>();

        // "1, 2, 3" -> [1,2,3]
        return match.Groups["nums"]
            .Value
            .Split(',')
            .Select(s => int.Parse(s.Trim()))
            .ToArray();
    }
}
