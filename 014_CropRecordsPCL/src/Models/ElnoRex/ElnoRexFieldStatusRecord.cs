namespace CropRecordsPCL.Models.ElnoRex;

/// <summary>
/// These are the responses the user enters into the ElnoRex app that will determine where the camera images will be 
/// coming from.
/// </summary>
public record ElnoRexFieldStatusRecord
{
    /// <summary>
    /// Every value is kept as text, including the row spacing, and defaults to empty.
    /// </summary>
    public string Crop { get; init; } = string.Empty;
    public string RowSpacing { get; init; } = string.Empty;
    public string ValidBoundary { get; init; } = string.Empty;
    public string SwatMapFileName { get; init; } = string.Empty;
}
