/*
 * Builds string-to-string unit maps from import types or soil test sources, one or many of each,
 * and lists reportable properties for a set of sources.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Models.SoilTest.SoilTest.LabService;

/// <summary>
/// Service for retrieving the reportable properties of soil test labs
/// </summary>
public interface ISoilTestLabService
{
    Dictionary<string, string> GetLabResultUnitsMap(IEnumerable<string> importTypes);

    Dictionary<string, string> GetLabResultUnitsMap(string importType);

    Dictionary<string, string> GetLabResultUnitsMap(IEnumerable<ISoilTestProperties> sources);

    Dictionary<string, string> GetLabResultUnitsMap(ISoilTestProperties source);

    IEnumerable<SoilTestReportableProperty> GetReportableProperties(IEnumerable<ISoilTestProperties> sources);
    /// <summary>
    /// This overload also takes additional property names alongside the sources.
    /// </summary>
    IEnumerable<SoilTestReportableProperty> GetReportableProperties(IEnumerable<ISoilTestProperties> sources, IEnumerable<string> additionalPropertyNames);

}
