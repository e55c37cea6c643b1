using System.Collections.Generic;
using System.Globalization;
using System.IO;
using CsvHelper.Configuration;

namespace CropRecordsPCL.Helper.CSVReadWrite
{
    /// <summary>
    /// How CSV text is split: the field separator and the quote that lets a field hold separators,
    /// quotes (doubled) and line breaks.
    /// </summary>
    public class CsvConfig
    {
        public char Delimiter { get; set; } = ',';
        public char Quote { get; set; } = '"';

        public static CsvConfig Default => new CsvConfig();
    }

    /// <summary>
    /// Reads CSV text row by row through CsvHelper's parser; each row is the array of its fields,
    /// quotes removed. Blank lines give no row.
    /// </summary>
    public class CsvReader
    {
        private readonly CsvConfig _config;

        public CsvReader() : this(CsvConfig.Default)
        {
        }

        public CsvReader(CsvConfig config)
        {
            _config = config;
        }

        public IEnumerable<string[]> Read(string text)
        {
            var configuration = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                Delimiter = _config.Delimiter.ToString(),
                Quote = _config.Quote
            };
            using var parser = new CsvHelper.CsvParser(new StringReader(text), configuration);
            while (parser.Read())
            {
                yield return parser.Record;
            }
        }
    }
}
