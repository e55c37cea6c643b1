namespace CropRecordsPCL.WaterModel;

/// <summary>
/// Numbers the texture classes from coarse (Sand = 1) to fine (Clay = 12) so a texture can be
/// stored in a grid; an unknown name gives 0.
/// </summary>
public static class HydrologyTextureTypeRatings
{
    private static readonly string[] TexturesFromCoarseToFine =
    {
        "Sand", "Loamy Sand", "Sandy Loam", "Loam", "Silty Loam", "Silt",
        "Sandy Clay Loam", "Clay Loam", "Silty Clay Loam", "Sandy Clay", "Silty Clay", "Clay"
    };

    public static double ConvertTextureTypeToNumber(string texture)
    {
        return Array.FindIndex(TexturesFromCoarseToFine, t => string.Equals(t, texture, StringComparison.OrdinalIgnoreCase)) + 1;
    }
}
