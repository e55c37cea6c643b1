/*
 * Checks six soil values against fixed inclusive ranges, collecting one message per value outside
 * its range; the boolean form is true only when that list is empty.
 */
namespace CropRecordsPCL.WaterModel;

/// <summary>
/// The ranges the soil water model holds for: sand and clay 2-96%, organic matter 0-8%, gravel
/// 0-65%, density factor 0.9-1.3, salinity 0-20 dS/m.
/// </summary>
public static class SoilPropertiesRangeChecker
{
    public static bool areTheseValuesWithinAccepableRanges(double sand, double clay, double organicMatter, double gravels, double densityFactor, double salinity)
    {
        return CheckForValuesOutOfRange(sand, clay, organicMatter, gravels, densityFactor, salinity).Count == 0;
    }

    public static List<string> CheckForValuesOutOfRange(double sand, double clay, double organicMatter, double gravels, double densityFactor, double salinity)
    {
        var errors = new List<string>();
        // The negated test also catches NaN: any comparison with NaN is false, so a NaN value adds
        // its message. Example: sand 1.5 fails, while 2 and 96 both pass.
        if (!(sand >= 2 && sand <= 96)) errors.Add("Sand must be 2-96%");
        if (!(clay >= 2 && clay <= 96)) errors.Add("Clay must be 2-96%");
        if (!(organicMatter >= 0 && organicMatter <= 8)) errors.Add("Organic matter must be 0-8%");
        if (!(gravels >= 0 && gravels <= 65)) errors.Add("Gravels must be 0-65%");
        if (!(densityFactor >= 0.9 && densityFactor <= 1.3)) errors.Add("Density factor must be 0.9-1.3");
        if (!(salinity >= 0 && salinity <= 20)) errors.Add("Salinity must be 0-20 dS/m");
        return errors;
    }
}
