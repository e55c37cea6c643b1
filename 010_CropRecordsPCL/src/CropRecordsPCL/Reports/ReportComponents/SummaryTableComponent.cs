/*
 * Plain data for up to three summary tables of label/value rows; each table has its own row list
 * and width setting, and every list and string starts non-null.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.Reports.ReportComponents;

public class SummaryTableXml
{
    public List<SummaryTableRow> Table1Rows { get; set; } = new();
    public List<SummaryTableRow> Table2Rows { get; set; } = new();
    public List<SummaryTableRow> Table3Rows { get; set; } = new();

    // Table configuration
    public int Table1Width { get; set; } = 85;
    public int Table2Width { get; set; } = 85;
    public int Table3Width { get; set; } = 85;
}

public class SummaryTableRow
{
    public string Label { get; set; } = "";
    public string Value { get; set; } = "";

    /// <summary>
    /// Lets a row be created empty and filled in through its setters.
    /// </summary>
    public SummaryTableRow() { }
    public SummaryTableRow(string label, string value)
    {
        Label = label;
        Value = value;
    }
}
