using System.Text;
using CropRecordsPCL.Helper;

namespace RenraTec.CSV
{
    /// <summary>
    /// Builds CSV text in memory. Headings and cells pass through Delimit first, and each row is
    /// stored as an already joined line.
    /// </summary>
    public class CRCSV
    {
        #region Public Methods

        public void AddHeadings(List<string> headings)
        {
            // Calling this again replaces the heading row instead of adding to it.
            _headings.Clear();
            foreach (var heading in headings)
            {
                _headings.Add(Delimit(heading));
            }
        }

        public void AddRow(List<string> columns)
        {
            List<string> rowValues = new List<string>();

            foreach (var column in columns)
            {
                rowValues.Add(Delimit(column));
            }

            _rows.Add(String.Join(",", rowValues));
        }

        /// <summary>
        /// Returns the CSV represntation of the WelteToCSV.
        /// </summary>
        public override string ToString()
        {
            var output = new StringBuilder();

            // With no headings, the output starts directly with the first row.
            if (_headings.Count > 0)
            {
                output.AppendLine(String.Join(",", _headings));
            }
            foreach (var row in _rows)
            {
                output.AppendLine(row);
            }

            return output.ToString();
        }

        #endregion Public Methods

        #region Private Fields

        List<string> _headings = new List<string>();
        List<string> _rows = new List<string>();

        #endregion Private Fields

        #region Private Methods

        /// <summary>
        /// Double quotes are removed, not escaped, so a cell never contains one. A cell with a
        /// comma or line break is then wrapped in quotes: a,"b" becomes "a,b".
        /// </summary>
        string Delimit(string col)
        {
            if (String.IsNullOrWhiteSpace(col))
            {
                // Having a value count of 0 will screw up a lot of other (excel) things.
                return "\"\"";
            }

            col = col.Replace("\"", "");

            if (col.Contains(",") || col.Contains("\n") || col.Contains("\r"))
            {
                col = "\"" + col + "\"";
            }

            return col;
        }

        public void Save(string filePath)
        {
            // Creates the target folder first. WriteAllText overwrites any existing file.
            FilePaths_Helper.MakeFoldersIfTheyDontExist(filePath);
            File.WriteAllText(filePath, ToString());
        }

        #endregion Private Methods
    }
}
