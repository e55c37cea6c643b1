namespace CropRecordsPCL.Models
{
    /// <summary>
    /// One expected column of a soil test format: the header text in the file, the soil test field
    /// it fills, and its position in the file (set by SoilTestFormat.VerifyFormat).
    /// </summary>
    public class SoilTestFormatColumnHeader
    {
        public SoilTestFormatColumnHeader(string columnName, SoilTestDBColumn soilTestDBColumn)
        {
            ColumnName = columnName;
            SoilTestDBColumn = soilTestDBColumn;
        }

        public SoilTestFormatColumnHeader(string columnName, SoilTestDBColumn soilTestDBColumn, int columnInFile)
            : this(columnName, soilTestDBColumn)
        {
            ColumnInFile = columnInFile;
        }

        public string ColumnName { get; set; }

        public SoilTestDBColumn SoilTestDBColumn { get; set; }

        public int ColumnInFile { get; set; }
    }
}
