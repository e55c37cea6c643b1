/*
 * Builds per-lab unit maps for soil test results and the list of properties to report. A single
 * import type's map starts from the default units and applies that lab's overrides. The multi-type
 * overload merges such maps and marks units that disagree, and the source-based overloads pass it
 * the import types found on the records. GetReportableProperties combines populated and extra
 * property names with the label, order and unit maps.
 */
using System.Collections.Frozen;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL.Models.SoilTest.SoilTest.LabService;

public class SoilTestLabService : ISoilTestLabService
{
    /// <summary>
    /// Lookups by property name; every reported name must be a key in both.
    /// </summary>
    private readonly FrozenDictionary<string, int> _orderBy = SwatConstants.SoilTests.ReportablePropertyColumnOrderMap;
    private readonly FrozenDictionary<string, string> _labels = SwatConstants.SoilTests.ReportablePropertyLabelMap;
    public Dictionary<string, string> GetLabResultUnitsMap(string importType)
    {
        // ToDictionary builds a new dictionary, so the overrides below don't change the shared
        // defaults.
        Dictionary<string, string> labMap = SwatConstants.SoilTests.ReportablePropertyUnitsMap.ToDictionary();
        // Unrecognised import types get no overrides, so they keep every default unit.
        IDictionary<string, string> overrides = importType switch
        {
            "Element"             => SwatConstants.SoilTests.LabOverrideUnits.Element,
            "Element 2"           => SwatConstants.SoilTests.LabOverrideUnits.Element2,
            "NutriScan"           => SwatConstants.SoilTests.LabOverrideUnits.NutriScan,
            "NutriScan2"          => SwatConstants.SoilTests.LabOverrideUnits.NutriScan2,
            "NutriScan3"          => SwatConstants.SoilTests.LabOverrideUnits.NutriScan3,
            "PEIAnalytical"       => SwatConstants.SoilTests.LabOverrideUnits.PEIAnalytical,
            "MidwestLaboratories" => SwatConstants.SoilTests.LabOverrideUnits.MidwesternLabs,
            _                     => new Dictionary<string, string>()
        };

        foreach (KeyValuePair<string, string> keyValuePair in overrides)
        {
            // The indexer assignment replaces a default unit or adds a key the defaults lack.
            labMap[keyValuePair.Key] = keyValuePair.Value;
        }

        return labMap;
    }

    public Dictionary<string, string> GetLabResultUnitsMap(IEnumerable<string> importTypes)
    {
        string[] types = importTypes.ToArray();
        if (types.Length == 0)
            return SwatConstants.SoilTests.ReportablePropertyUnitsMap.ToDictionary();

        // The first type's units are the baseline. A later type with a different unit turns that
        // key into "multiple", e.g. ppm then lb/ac gives "multiple", and it stays "multiple" for
        // any further type.
        Dictionary<string, string> result = GetLabResultUnitsMap(types[0]);
        if (types.Length == 1)
            return result;

        foreach (string type in types.Skip(1))
        {
            foreach (KeyValuePair<string, string> keyValuePair in GetLabResultUnitsMap(type))
            {
                if (result[keyValuePair.Key] != keyValuePair.Value)
                {
                    result[keyValuePair.Key] = "multiple";
                }
            }
        }

        return result;
    }

    public Dictionary<string, string> GetLabResultUnitsMap(IEnumerable<ISoilTestProperties> sources)
    {
        // GroupBy yields each distinct import type once, in first-seen order.
        string[] sourceTypes = sources.GroupBy(x => x.ImportType).Select(x => x.Key).ToArray();
        return GetLabResultUnitsMap(sourceTypes);
    }

    public Dictionary<string, string> GetLabResultUnitsMap(ISoilTestProperties source)
    {
        return GetLabResultUnitsMap(source.ImportType).ToDictionary();
    }

    public IEnumerable<SoilTestReportableProperty> GetReportableProperties(IEnumerable<ISoilTestProperties> sources)
    {
        return GetReportableProperties(sources, []);
    }

    public IEnumerable<SoilTestReportableProperty> GetReportableProperties(IEnumerable<ISoilTestProperties> sources, IEnumerable<string> additionalPropertyNames)
    {
        // Materialised once because the sources are read twice, for populated names and for units.
        ISoilTestProperties[] sourceList = sources.ToArray();
        HashSet<string> reportables = sourceList.GetPopulatedReportableProperties();
        foreach (string additionalPropertyName in additionalPropertyNames)
        {
            // The set ignores names already present.
            reportables.Add(additionalPropertyName);
        }

        Dictionary<string, string> units = GetLabResultUnitsMap(sourceList);
        // Runs lazily when enumerated. Results follow set order, not Order, and a name missing
        // from the label, unit or order maps throws KeyNotFoundException.
        foreach (string prop in reportables)
        {
            yield return new SoilTestReportableProperty
            {
                PropertyName = prop,
                Label = _labels[prop],
                Units = units[prop],
                Order = _orderBy[prop]
            };
        }
    }
}

public class SoilTestReportableProperty
{
    public string PropertyName { get; set; } = "unset";
    public string Label { get; set; } = "unset";
    public string Units { get; set; } = "unset";
    /// <summary>
    /// int.MaxValue places an unfilled entry after every real order in an ascending sort.
    /// </summary>
    public int Order { get; set; } = int.MaxValue;
}
