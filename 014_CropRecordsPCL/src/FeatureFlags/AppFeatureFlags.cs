/*
 * Holds on/off feature switches and reports, by reflection, the names of the switches set to true.
 */
using System.Reflection;

namespace CropRecordsPCL.FeatureFlags;

public class AppFeatureFlags
{
    public bool CompanyTelveVexReporting { get; init; }
    public bool RxExporting { get; init; }
    public bool FarmManagementLabData { get; init; }
    public bool Deprecated { get; init; }

    public List<string> GetActiveFeatures()
    {
        // Any public bool instance property is picked up with no list to update, and other
        // property types are filtered out before the cast.
        var activeFeatures = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.PropertyType == typeof(bool) && (bool)p.GetValue(this)!)
            .Select(p => p.Name)
            .ToList();

        return activeFeatures;
    }
}
