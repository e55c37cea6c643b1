using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CropRecordsPCL.Helper.CSVReadWrite
{
    /// <summary>
    /// Collects rows and writes them as CSV text; a field holding the separator, a quote or a line
    /// break is quoted, its quotes doubled.
    /// </summary>
    public class CsvWriter
    {
        private readonly CsvConfig _config;
        private readonly List<List<string>> _rows = new List<List<string>>();

        public CsvWriter() : this(CsvConfig.Default)
        {
        }

        public CsvWriter(CsvConfig config)
        {
            _config = config;
        }

        public void AddRow(List<string> row)
        {
            _rows.Add(row);
        }

        public string Write()
        {
            var text = new StringBuilder();
            foreach (var row in _rows)
            {
                text.AppendLine(string.Join(_config.Delimiter, row.Select(Escape)));
            }
            return text.ToString();
        }

        private string Escape(string field)
        {
            field ??= "";
            if (field.IndexOf(_config.Delimiter) < 0 && field.IndexOf(_config.Quote) < 0 && field.IndexOf('\n') < 0 && field.IndexOf('\r') < 0)
                return field;
            string quote = _config.Quote.ToString();
            return quote + field.Replace(quote, quote + quote) + quote;
        }
    }
}
