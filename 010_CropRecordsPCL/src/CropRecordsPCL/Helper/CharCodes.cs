namespace CropRecordsPCL.Helper;

/// <summary>
/// Characters that report text joins into its lines, e.g. "cell" + colon + number.
/// </summary>
public static class CharCodes
{
    public const string colon = ":";
}
