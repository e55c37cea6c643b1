namespace CropRecordsPCL.Models.SoilTest.Formats
{
    /// <summary>
    /// Abstract base describing one soil test CSV format variant.
    /// Each concrete subclass encodes a known lab/system export layout.
    /// </summary>
    public abstract class SoilTestFormat
    {
        protected SoilTestFormat() { }

        /// <summary>
        /// Human-readable name for this format, e.g. "Eldafen Custom".
        /// Set in the subclass constructor.
        /// </summary>
        public string ImportType { get; protected set; } = "Unknown";

        /// <summary>
        /// Header row(s) that define the expected columns for this format.
        /// </summary>
        public List<SoilTestFormatColumnHeader> ColumnHeaderList { get; } = [];

        /// <summary>
        /// When true, the file must have exactly as many columns as ColumnHeaderList.
        /// </summary>
        public bool ExactNumberOfColumns { get; protected set; }

        /// <summary>
        /// When true, the file may contain optional comment columns.
        /// </summary>
        public bool ContainsComments { get; set; }

        /// <summary>
        /// Number of lines between the header row and the first data row that
        /// hold unit information (e.g. P (Mehlich) [ppm], K (Mehlich) [ppm]).
        /// 0 means no unit lines.
        /// </summary>
        public int UnitsLineCount { get; set; }

        /// <summary>
        /// Optional transformation applied to the trimmed line list before parsing.
        /// Set per-format as needed.
        /// </summary>
        public Func<List<string>, List<string>>? PreProcessInput { get; protected set; }

        /// <summary>
        /// Replaces the expected column headers with the given ones.
        /// </summary>
        protected void SetColumnHeaders(params SoilTestFormatColumnHeader[] headers)
        {
            ColumnHeaderList.Clear();
            ColumnHeaderList.AddRange(headers);
        }

        /// <summary>
        /// Validates the UnitsLineCount lines that follow a DATA line.
        /// Default implementation always returns true.
        /// </summary>
        public virtual bool IsUnitSetValid(List<string> fileLines, int dataLineNumber)
        {
            return true;
        }

        /// <summary>
        /// Matches the file's column-header list to this format's expected headers.
        /// Each expected header must exactly match a file header, and its ColumnInFile is set.
        /// When ExactNumberOfColumns is true the list length must equal ColumnHeaderList.Count,
        /// and every file header must match an expected header (ignoring case).
        /// </summary>
        /// <param name="fileColumnHeaders">Column-header values from the file's header row.</param>
        /// <returns>True when all expected headers were found; false otherwise.</returns>
        public bool VerifyFormat(List<string> fileColumnHeaders)
        {
            // In exact mode, the column count must match before any header is looked at.
            if (fileColumnHeaders.Count != ColumnHeaderList.Count && ExactNumberOfColumns)
                return false;

            foreach (var expectedHeader in ColumnHeaderList)
            {
                // Contains and IndexOf compare with case, while the reverse check below ignores
                // case, so exact mode needs exact case anyway. With duplicate headers, the first
                // position is used.
                if (fileColumnHeaders.Contains(expectedHeader.ColumnName))
                {
                    // ColumnInFile is stored on shared header objects, so verifying one file
                    // overwrites the positions from the previous file. A failed match can leave
                    // some positions already updated.
                    expectedHeader.ColumnInFile = fileColumnHeaders.IndexOf(expectedHeader.ColumnName);
                }
                else
                {
                    // Returns at the first missing header, so headers checked earlier keep their
                    // new ColumnInFile values.
                    return false;
                }
            }

            if (ExactNumberOfColumns)
            {
                foreach (var fileColumnHeader in fileColumnHeaders)
                {
                    // Extra file columns are rejected only in exact mode; otherwise unknown
                    // columns are allowed and ignored.
                    if (!ColumnHeaderList.Any(x => x.ColumnName.ToLowerInvariant() == fileColumnHeader.ToLowerInvariant()))
                        return false;
                }
            }

            return true;
        }
    }
}
