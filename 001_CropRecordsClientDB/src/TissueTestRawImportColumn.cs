namespace CropRecordsClientDB
{
    /// <summary>
    /// Describes one expected CSV column: its header text, its zero-based position in the line, and
    /// whether it is required.
    /// </summary>
    public class TissueTestRawImportColumn
    {
        public string ColumnName = "";
        public int ColumnNumber = -1;
        public bool Required;

        public TissueTestRawImportColumn(string columnName, int columnNumber, bool required)
        {
            ColumnName = columnName;
            ColumnNumber = columnNumber;
            Required = required;
        }
    }
}
