using SkiaSharp;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.ElnoRex;

/// <summary>
/// Central color definitions for ElnoRex weed maps.
/// Use these constants consistently across all map rendering code
/// to avoid color drift between different task flows.
/// </summary>
public static class ElnoRexMapColors
{
    /// <summary>
    /// Standard 10-zone color palette used by ElnoRex weed maps.
    /// Index 0 = bare ground (no weed), indices 1-9 = increasing weed density.
    /// These hex strings are the source of truth for all blending lookups.
    /// </summary>
    public const int StandardZoneCount = 10;

    /// <summary>
    /// Returns the standard 10-zone hex color array.
    /// This is a new string[] each time — safe to modify if needed.
    /// </summary>
    public static string[] Standard10ZoneColors() => new[]
    {
        "#4b371c", // 0: Bare ground / no weed detected
        "#795c34",
        "#9a7b4f",
        "#c8ffc8",
        "#8cff8c",
        "#1efa1e",
        "#00c800",
        "#009600",
        "#006400",
        "#004100"
    };

    /// <summary>
    /// Returns the standard 10-zone colors as SKColor array.
    /// </summary>
    public static SKColor[] Standard10ZoneSkColors() =>
        new List<SKColor>
        {
            new SKColor(75, 55, 28),
            new SKColor(121, 92, 52),
            new SKColor(154, 123, 79),
            new SKColor(200, 255, 200),
            new SKColor(140, 255, 140),
            new SKColor(30, 250, 30),
            new SKColor(0, 200, 0),
            new SKColor(0, 150, 0),
            new SKColor(0, 100, 0),
            new SKColor(0, 65, 0)
        }.ToArray();

    /// <summary>
    /// Returns the standard 10-zone colors plus white (255,255,255) as an 11-element List.
    /// NOTE: This is for tasks that append white for boundary pixels.
    /// Do NOT inline these values in task code — call this method instead.
    /// </summary>
    public static List<SKColor> Standard10ZoneSkColorsPlusWhite()
    {
        // Built from the hex palette, so it stays in step with Standard10ZoneColors. White is
        // index 10, one past the last zone.
        var colors = SkiaSharpColors_Helper.HexColorsToSKColors(Standard10ZoneColors()).ToList();
        colors.Add(new SKColor(255, 255, 255));
        return colors;
    }

    /// <summary>
    /// Converts an SKColor to RGB hex format (uppercase, no alpha).
    /// </summary>
    public static string ToRGBFormat(this SKColor skColor) =>
        skColor.ToString().ToUpper().Replace("#FF", "#");
}
