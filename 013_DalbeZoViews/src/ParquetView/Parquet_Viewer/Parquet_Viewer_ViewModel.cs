/*
 * Loads a Parquet file chosen by the user into a DataTable of strings for display.
 * OpenParquetFileCommand asks for a path and awaits LoadParquetFileAsync. That method reads the
 * schema to make one column per data field, then reads each row group column by column and turns
 * the columns into rows. ReadColumnAsync chooses how to read a column from its CLR type and sends
 * value types through the generic ReadValuesAsync. ParquetFileName is set at the start of a load
 * and is the file OpenContainingFolderCommand reveals in Explorer.
 */
using CropRecordsWPF;
using System;
using System.Data;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;

using Microsoft.Win32;
using Parquet;

namespace DalbeZo.Views.ParquetView.Parquet_Viewer
{
    public class Parquet_Viewer_ViewModel : ViewModelBase
    {
        private string _parquetFileName = "";
        private string _rowCountText = "";
        public override Type WPFViewType() { return typeof(Parquet_Viewer_View); }

        public string ParquetFileName { get => _parquetFileName; set { _parquetFileName = value; RaisePropertyChanged(); } }
        public string RowCountText { get => _rowCountText; set { _rowCountText = value; RaisePropertyChanged(); } }

        private DataTable _parquetDataTable;
        public DataTable ParquetDataTable { get => _parquetDataTable; set { _parquetDataTable = value; RaisePropertyChanged(); } }

        public Parquet_Viewer_ViewModel()
        {
            HeaderText = "Parquet File Viewer";
        }

        /// <summary>
        /// Each read of this property returns a new command object. The dialog filter lists
        /// .parquet files first, with an all-files fallback.
        /// </summary>
        public ICommand OpenParquetFileCommand => new DelegateCommand(async () =>
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Parquet files|*.parquet|All files|*.*";
            if (openFileDialog.ShowDialog().GetValueOrDefault())
            {
                await LoadParquetFileAsync(openFileDialog.FileName);
            }
        });

        public ICommand OpenContainingFolderCommand => new DelegateCommand(() =>
        {
            // Does nothing before a file has been loaded, or once the file no longer exists on
            // disk.
            if (string.IsNullOrEmpty(ParquetFileName) || !File.Exists(ParquetFileName)) return;
            // The /select switch opens the folder with the file highlighted; the quotes keep a
            // path with spaces as one argument.
            System.Diagnostics.Process.Start("explorer.exe", $"/select,\"{ParquetFileName}\"");
        });

        public async Task LoadParquetFileAsync(string filePath)
        {
            // Name and header are set before reading, so they already show the new file even if
            // the read then fails.
            ParquetFileName = filePath;
            HeaderText = $"Parquet - {Path.GetFileName(filePath)}";

            using var stream = File.OpenRead(filePath);
            await using var reader = await ParquetReader.CreateAsync(stream);

            var dataFields = reader.Schema.DataFields;
            var dt = new DataTable();

            foreach (var field in dataFields)
            {
                // Columns are added by name only, so every DataTable column keeps the default
                // string type.
                dt.Columns.Add(field.Name);
            }

            for (int rowGroupIdx = 0; rowGroupIdx < reader.RowGroupCount; rowGroupIdx++)
            {
                using var rowGroupReader = reader.OpenRowGroupReader(rowGroupIdx);

                // Each row group is read whole, as one array per column with RowCount entries,
                // before any rows are built from it.
                var columns = new object?[dataFields.Length][];
                for (int i = 0; i < dataFields.Length; i++)
                {
                    columns[i] = await ReadColumnAsync(rowGroupReader, dataFields[i]);
                }

                var rowCount = (int)rowGroupReader.RowCount;
                for (int row = 0; row < rowCount; row++)
                {
                    var dataRow = dt.NewRow();
                    for (int col = 0; col < columns.Length; col++)
                    {
                        // A row is assembled by taking the same index from every column array. A
                        // null value becomes an empty string and anything else becomes its
                        // ToString text.
                        var val = columns[col][row];
                        dataRow[col] = val?.ToString() ?? "";
                    }
                    dt.Rows.Add(dataRow);
                }
            }

            // N0 groups thousands and shows no decimals. For example, 12345 rows over 4 columns
            // reads "12,345 rows, 4 columns" in an English culture.
            RowCountText = $"{dt.Rows.Count:N0} rows, {dt.Columns.Count} columns";
            // Assigned last, so the bound view receives the finished table in a single change
            // notification.
            ParquetDataTable = dt;
        }

        /// <summary>
        /// One column of a row group, each value boxed (null where the file holds none).
        /// </summary>
        private static async Task<object?[]> ReadColumnAsync(ParquetRowGroupReader rowGroupReader, Parquet.Schema.DataField field)
        {
            // Unwraps Nullable, so an int? field and an int field both resolve to int.
            var type = Nullable.GetUnderlyingType(field.ClrType) ?? field.ClrType;
            if (type == typeof(string))
            {
                var strings = new string[rowGroupReader.RowCount];
                await rowGroupReader.ReadAsync(field, strings.AsMemory(), null);
                return strings;
            }
            if (type == typeof(byte[]))
            {
                var bytes = new byte[rowGroupReader.RowCount][];
                await rowGroupReader.ReadAsync(field, bytes.AsMemory(), null);
                return bytes;
            }
            // Other types go through reflection because ReadValuesAsync<T> needs T as a struct
            // type argument. For an int field, this builds ReadValuesAsync<int> and awaits the
            // Task<object?[]> it returns.
            var read = typeof(Parquet_Viewer_ViewModel).GetMethod(nameof(ReadValuesAsync), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)!.MakeGenericMethod(type);
            return await (Task<object?[]>)read.Invoke(null, [rowGroupReader, field])!;
        }

        private static async Task<object?[]> ReadValuesAsync<T>(ParquetRowGroupReader rowGroupReader, Parquet.Schema.DataField field) where T : struct
        {
            // Nullable slots let the reader leave null where the file holds no value. ConvertAll
            // then boxes each entry and keeps nulls as null.
            var values = new T?[rowGroupReader.RowCount];
            await rowGroupReader.ReadAsync<T>(field, values.AsMemory(), null);
            return Array.ConvertAll(values, v => (object?)v);
        }
    }
}
