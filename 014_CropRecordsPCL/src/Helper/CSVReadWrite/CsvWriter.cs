using System.Collections.Generic;
using CropRecordsPCL.Models.SoilTest.ImportSoftCoded;

namespace CropRecordsPCL.Helper.CSVReadWrite
{
    /// <summary>
    /// Collects rows and writes them as CSV text (CsvParser.ToCsvString): a field holding a comma,
    /// a quote or a line break is quoted, its quotes doubled.
    /// </summary>
    public class CsvWriter
    {
        private readonly List<List<string>> _rows = new List<List<string>>();

        public void AddRow(List<string> row)
        {
            _rows.Add(row);
        }

        public string Write()
        {
            return new CsvParser().ToCsvString(_rows);
        }
    }
}
