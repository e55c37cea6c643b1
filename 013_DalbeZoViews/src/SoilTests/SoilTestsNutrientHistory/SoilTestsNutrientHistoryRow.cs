/*
 * Describes one row of a per-field nutrient history list. Only Nutrient (column 1, width 80) and
 * FieldArea (column 2) carry ListColumn attributes, and both are read-only. FieldID, FieldName and
 * SortOrder are plain properties set by the constructor.
 */
using CropRecordsClientDB;

namespace DalbeZo.Views.SoilTests.SoilTestsNutrientHistory;
internal class SoilTestsNutrientHistoryRow : AttributeRow
{
    public SoilTestsNutrientHistoryRow(Guid fieldID, string fieldName, string fieldArea, string nutrient, int sortOrder)
    {
        FieldID = fieldID;
        FieldName = fieldName;
        FieldArea = fieldArea;
        Nutrient = nutrient;
        SortOrder = sortOrder;
    }

    #region Members

    public Guid FieldID { get; set; }

    public string FieldName { get; set; }

    public int SortOrder { get; set; }

    [ListColumn(1, IsEditable = false, Width = 80, ReportWidth = -1)]    
    public string Nutrient { get; set; } // ie. N lbs

    [ListColumn(2, IsEditable = false, ReportWidth = -1)]
    public string FieldArea { get; set; }

    #endregion
}
