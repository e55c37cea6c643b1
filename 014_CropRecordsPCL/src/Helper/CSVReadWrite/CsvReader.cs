using System.Collections.Generic;
using System.Text;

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
    /// Reads CSV text row by row; each row is the array of its fields, quotes removed. Blank lines
    /// give no row.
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
            var fields = new List<string>();
            var field = new StringBuilder();
            bool inQuotes = false;
            bool rowHasContent = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (inQuotes)
                {
                    if (c == _config.Quote)
                    {
                        if (i + 1 < text.Length && text[i + 1] == _config.Quote)
                        {
                            field.Append(c);
                            i++;
                        }
                        else
                        {
                            inQuotes = false;
                        }
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == _config.Quote)
                {
                    inQuotes = true;
                    rowHasContent = true;
                }
                else if (c == _config.Delimiter)
                {
                    fields.Add(field.ToString());
                    field.Clear();
                    rowHasContent = true;
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                        i++;
                    if (rowHasContent || field.Length > 0)
                    {
                        fields.Add(field.ToString());
                        yield return fields.ToArray();
                    }
                    fields.Clear();
                    field.Clear();
                    rowHasContent = false;
                }
                else
                {
                    field.Append(c);
                    rowHasContent = true;
                }
            }
            if (rowHasContent || field.Length > 0)
            {
                fields.Add(field.ToString());
                yield return fields.ToArray();
            }
        }
    }
}
