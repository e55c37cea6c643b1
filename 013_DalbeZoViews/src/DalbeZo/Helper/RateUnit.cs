/*
 * Pairs a display name with a value string; both can be changed after construction.
 */
namespace DalbeZo.Helper;

public class RateUnit(string displayName, string value)
{
    public string DisplayName { get; set; } = displayName;

    public string Value { get; set; } = value;
}
