/*
 * Records the outcome of checking an import file's headings: overall success, sample count, and
 * the expected and found heading for each column.
 */
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public class TissueTestRawImportValidationResult
    {
        public bool Succeeded = false;
        public int SampleCount = 0;
        public List<TissueTestImportColumn> Columns = new List<TissueTestImportColumn>();

    }

    public class TissueTestImportColumn
    {
        public bool RequiredColumn = false;
        public int ColumnNumber = 0;
        /// <summary>
        /// Formats as, for example, "Column 3 Mismatch. Expected: K Found: Ca", whatever
        /// ColumnHeadingsMatch holds.
        /// </summary>
        public override string ToString()
        {
            return "Column " + ColumnNumber.ToString() + " Mismatch. Expected: " + ColumnHeadingExpected + " Found: " + ColumnHeadingFound;
        }
        
        public string ColumnHeadingExpected = "";
        public string ColumnHeadingFound = "";

        public bool ColumnHeadingsMatch = true;
    }
}
