namespace CropRecordsPCL.Models;

public static class ISoilTestReport_Manager
{
    /// <summary>
    /// The heading a soil test column shows when its format gives none: the column's label, e.g.
    /// "OMPercent" gives "OM"; a column without a label shows its own name.
    /// </summary>
    public static string GetSoilTestColumnDescription(string columnName)
    {
        return SwatConstants.SoilTests.ReportablePropertyLabelMap.TryGetValue(columnName, out string label) ? label : columnName;
    }
}
