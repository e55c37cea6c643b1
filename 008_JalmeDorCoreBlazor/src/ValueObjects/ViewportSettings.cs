/*
 * Display options for the 3D viewport: text style and size, smoothing, side-model visibility, and
 * a hex background that is black by default.
 */
using CropRecordsPCL.TD;

namespace JalmeDor.Core.Blazor.ValueObjects;

public class ViewportSettings
{
    public const string DefaultBackgroundColor = "#000000"; // black
    public TextStyle TextStyle { get; set; }
    public int SmoothingLevel { get; set; } = 8;
    public int TextSize { get; set; } = 3;
    public bool ShowSidesModel { get; set; } = true;
    public string BackgroundColor { get; set; } = DefaultBackgroundColor;
}
