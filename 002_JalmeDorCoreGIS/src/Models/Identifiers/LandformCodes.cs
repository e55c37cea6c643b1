using LandMapRLibrary;

namespace JalmeDor.Core.GIS.Models.Identifiers;

/// <summary>
/// The LandMapR landform codes (LCR to DEP). A landform grid's numeric code is the F_NAME value
/// plus one, so 0 stays free for "no data".
/// </summary>
public static class LandformCodes
{
    public static readonly IReadOnlyList<string> All = Enum.GetNames<F_NAME>();

    /// <summary>
    /// 1 gives "LCR" and 15 "DEP"; any other code gives null.
    /// </summary>
    public static string FromNumericCode(int code)
    {
        return Enum.IsDefined(typeof(F_NAME), code - 1) ? ((F_NAME)(code - 1)).ToString() : null;
    }
}
