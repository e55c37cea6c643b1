// Stand-in for ExcelDataReader.DataSet (not served): reads every sheet of an IExcelDataReader into a
// DataSet, one DataTable per sheet, optionally taking the first row as the column names.
using System.Data;

namespace ExcelDataReader
{
    public class ExcelDataSetConfiguration
    {
        public Func<IExcelDataReader, ExcelDataTableConfiguration> ConfigureDataTable { get; set; }
    }

    /// <summary>
    /// This stub's configuration holds only UseHeaderRow, while the library's class also has
    /// options such as EmptyColumnNamePrefix, FilterRow and FilterColumn.
    /// </summary>
    public class ExcelDataTableConfiguration
    {
        public bool UseHeaderRow { get; set; }
    }

    public static class ExcelDataReaderExtensions
    {
        public static DataSet AsDataSet(this IExcelDataReader reader, ExcelDataSetConfiguration configuration = null)
        {
            var dataSet = new DataSet();
            do
            {
                var tableConfiguration = configuration?.ConfigureDataTable?.Invoke(reader) ?? new ExcelDataTableConfiguration();
                var table = new DataTable(reader.Name);
                bool firstRow = true;
                while (reader.Read())
                {
                    if (firstRow)
                    {
                        firstRow = false;
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            string name = tableConfiguration.UseHeaderRow ? Convert.ToString(reader.GetValue(i)) : "";
                            table.Columns.Add(string.IsNullOrEmpty(name) || table.Columns.Contains(name) ? "Column" + i : name, typeof(object));
                        }
                        if (tableConfiguration.UseHeaderRow)
                        {
                            continue;
                        }
                    }
                    var row = table.NewRow();
                    for (int i = 0; i < reader.FieldCount && i < table.Columns.Count; i++)
                    {
                        row[i] = reader.GetValue(i) ?? DBNull.Value;
                    }
                    table.Rows.Add(row);
                }
                dataSet.Tables.Add(table);
            } while (reader.NextResult());
            return dataSet;
        }
    }
}
