/*
 * Wraps each PolygridsSoilSampleStrategy value with its raw name and a spaced display name, and
 * builds a list holding one option per enum value.
 */
using System.Text.RegularExpressions;

namespace CropRecordsPCL.Enums;

public class PolygridsSoilSampleStrategyOption
{
    public PolygridsSoilSampleStrategy EnumValue { get; set; }
    public string EnumName { get; set; }
    public string DisplayName { get; set; }

    public PolygridsSoilSampleStrategyOption(PolygridsSoilSampleStrategy enumValue)
    {
        EnumValue = enumValue;
        EnumName = enumValue.ToString();
        DisplayName = SplitCamelCase(enumValue.ToString());
    }

    private static string SplitCamelCase(string input)
    {
        // Puts a space before every capital letter and trims the leading one, so "ZoneBased"
        // becomes "Zone Based", while a run of capitals like "GPSGrid" becomes "G P S Grid".
        return Regex.Replace(input, "([A-Z])", " $1").Trim();
    }

    public static List<PolygridsSoilSampleStrategyOption> GetAllOptions()
    {
        return Enum.GetValues<PolygridsSoilSampleStrategy>()
                   .Select(e => new PolygridsSoilSampleStrategyOption(e))
                   .ToList();
    }
}
