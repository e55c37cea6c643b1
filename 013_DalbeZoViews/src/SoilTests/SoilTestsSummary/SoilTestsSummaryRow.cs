/*
 * Describes one field's row in the soil test summary. FieldName is the one attributed, read-only
 * column, and FieldID keeps the field's identity for opening its history.
 */
using CropRecordsClientDB;

namespace DalbeZo.Views.SoilTests.SoilTestsSummary;
public class SoilTestsSummaryRow : AttributeRow
{
    public SoilTestsSummaryRow(Guid fieldID, string fieldName)
    {
        FieldID = fieldID;
        FieldName = fieldName;
    }

    #region Members

    public Guid FieldID { get; set; }

    [ListColumn(1, IsEditable = false, Width = 160, ReportWidth = -1)]
    public string FieldName { get; set; }

    #endregion
}
