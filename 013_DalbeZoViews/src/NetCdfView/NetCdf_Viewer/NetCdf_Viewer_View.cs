/*
 * Backs a NetCDF browsing screen. The user picks a file, and LoadNetCdfFile opens it through the
 * NetCDF library, builds a text summary of its format, dimensions and global attributes, and
 * flattens the variables of the root group and all nested groups into a list of VariableInfo.
 * Selecting a variable runs LoadVariableData, which reads the values as strings and lays them out
 * in a DataTable shaped by rank: one cell for a scalar, index and value rows for a vector, a grid
 * for 2-D data, and one row per element with coordinate columns for higher ranks. Large
 * multi-dimensional variables are cut to a leading slice of roughly 10,000 elements. The file
 * handle stays open until another file replaces it or the view model is disposed.
 */
using CropRecordsWPF;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Input;
using JalmeDor.NetCDF;
using JalmeDor.NetCDF.Model;

namespace DalbeZo.Views.NetCdfView.NetCdf_Viewer
{
    public class NetCdf_Viewer_ViewModel : ViewModelBase
    {
        private string _netCdfFileName = "";
        private string _statusText = "";
        private string _fileInfoText = "";
        private List<VariableInfo> _variables = new();
        private VariableInfo? _selectedVariable;
        private DataTable? _variableDataTable;
        /// <summary>
        /// The currently open file; it is disposed when a new file replaces it and in Dispose.
        /// </summary>
        private INetCdfFile? _netCdfFile;

        public override Type WPFViewType() => typeof(NetCdf_Viewer_View);

        public string NetCdfFileName
        {
            get => _netCdfFileName;
            set { _netCdfFileName = value; RaisePropertyChanged("NetCdfFileName"); }
        }

        public string StatusText
        {
            get => _statusText;
            set { _statusText = value; RaisePropertyChanged("StatusText"); }
        }

        public string FileInfoText
        {
            get => _fileInfoText;
            set { _fileInfoText = value; RaisePropertyChanged("FileInfoText"); }
        }

        public List<VariableInfo> Variables
        {
            get => _variables;
            set { _variables = value; RaisePropertyChanged("Variables"); }
        }

        /// <summary>
        /// Setting a non-null variable loads its data synchronously, even if it is the same
        /// variable as before. Setting null keeps the previous table on screen.
        /// </summary>
        public VariableInfo? SelectedVariable
        {
            get => _selectedVariable;
            set
            {
                _selectedVariable = value;
                RaisePropertyChanged("SelectedVariable");
                if (value != null) LoadVariableData(value);
            }
        }

        public DataTable? VariableDataTable
        {
            get => _variableDataTable;
            set { _variableDataTable = value; RaisePropertyChanged("VariableDataTable"); }
        }

        public NetCdf_Viewer_ViewModel()
        {
            HeaderText = "NetCDF File Viewer";
        }

        /// <summary>
        /// Each read of this property creates a new command. The lambda has no await, so the file
        /// loads before the handler returns.
        /// </summary>
        public ICommand OpenNetCdfFileCommand => new DelegateCommand(async () =>
        {
            var dialog = new OpenFileDialog
            {
                Filter = "NetCDF files|*.nc;*.nc4;*.netcdf|All files|*.*"
            };
            // ShowDialog returns a nullable bool; cancel, or a null result, loads nothing.
            if (dialog.ShowDialog() == true)
            {
                LoadNetCdfFile(dialog.FileName);
            }
        });

        public ICommand OpenContainingFolderCommand => new DelegateCommand(() =>
        {
            // Does nothing when no file is loaded or the file has since been removed.
            if (string.IsNullOrEmpty(NetCdfFileName) || !File.Exists(NetCdfFileName)) return;
            // The /select switch opens the folder with the file highlighted; the quotes keep paths
            // with spaces intact.
            System.Diagnostics.Process.Start("explorer.exe", $"/select,\"{NetCdfFileName}\"");
        });

        public void LoadNetCdfFile(string filePath)
        {
            // Open the next file first, then release the previous handle, so switching files does not
            // leave the old one open. If Open throws, the name, header and current handle still
            // describe the previous file.
            var newFile = NetCdfFile.Open(filePath);
            _netCdfFile?.Dispose();
            _netCdfFile = newFile;
            NetCdfFileName = filePath;
            HeaderText = $"NetCDF - {Path.GetFileName(filePath)}";

            var info = new List<string>();
            info.Add($"Format: {_netCdfFile.Format}");
            // These counts cover only the root group; variables in nested groups appear in
            // Variables but are not counted here or in StatusText.
            info.Add($"Dimensions: {_netCdfFile.Dimensions.Count}");
            info.Add($"Variables: {_netCdfFile.Variables.Count}");
            info.Add($"Global Attributes: {_netCdfFile.Attributes.Count}");
            foreach (var dim in _netCdfFile.Dimensions.Values)
            {
                // Each dimension gets an indented line, for example "  Dim: time = 12
                // (unlimited)".
                info.Add($"  Dim: {dim.Name} = {dim.Length}{(dim.IsUnlimited ? " (unlimited)" : "")}");
            }
            foreach (var attr in _netCdfFile.Attributes.Values)
            {
                info.Add($"  Attr: {attr.Name} = {attr.GetValue()}");
            }
            FileInfoText = string.Join(Environment.NewLine, info);

            // Collect all variables (flattening groups)
            var vars = new List<VariableInfo>();
            CollectVariables(_netCdfFile, "", vars);
            // The whole list is replaced, so the binding sees a single change.
            Variables = vars;

            StatusText = $"{_netCdfFile.Variables.Count} variables, {_netCdfFile.Dimensions.Count} dimensions";

            // Auto-select first variable if available
            if (vars.Count > 0) SelectedVariable = vars[0];
        }

        /// <summary>
        /// Walks the groups depth-first: first the group's own variables, then each subgroup with
        /// its name and a slash appended to the prefix. For example, variable temp in group met
        /// inside group obs becomes obs/met/temp. Entries follow the enumeration order of the
        /// library's dictionaries.
        /// </summary>
        private void CollectVariables(INetCdfGroup group, string prefix, List<VariableInfo> variables)
        {
            foreach (var variable in group.Variables.Values)
            {
                // Builds display strings such as "time:12, lat:180" for the dimensions, "12 x 180"
                // for the shape, and "units=K; long_name=…" for the attributes.
                var dimNames = string.Join(", ", variable.Dimensions.Select(d => $"{d.Name}:{d.Length}"));
                var shape = string.Join(" x ", variable.Shape);
                var attrs = string.Join("; ", variable.Attributes.Values.Select(a => $"{a.Name}={a.GetValue()}"));

                variables.Add(new VariableInfo
                {
                    Name = prefix + variable.Name,
                    DataType = variable.DataType.ToString(),
                    Dimensions = dimNames,
                    Shape = shape,
                    Rank = variable.Rank,
                    Attributes = attrs,
                    Variable = variable
                });
            }

            foreach (var sub in group.Groups.Values)
            {
                CollectVariables(sub, prefix + sub.Name + "/", variables);
            }
        }

        /// <summary>
        /// Builds a fresh table and assigns it only at the end, so the bound grid switches once to
        /// the finished data.
        /// </summary>
        private void LoadVariableData(VariableInfo info)
        {
            var variable = info.Variable;
            var dt = new DataTable();

            // A scalar becomes one row with one Value cell.
            if (variable.Rank == 0)
            {
                dt.Columns.Add("Value");
                var row = dt.NewRow();
                row[0] = ReadScalar(variable);
                dt.Rows.Add(row);
            }
            else if (variable.Rank == 1)
            {
                // A vector becomes one row per element, with its position in a long Index column.
                dt.Columns.Add("Index", typeof(long));
                dt.Columns.Add(variable.Name);
                var data = ReadAsStrings(variable);
                for (int i = 0; i < data.Length; i++)
                {
                    var row = dt.NewRow();
                    row[0] = i;
                    row[1] = data[i];
                    dt.Rows.Add(row);
                }
            }
            else
            {
                var shape = variable.Shape;
                // Element count is the product of all extents; for example, [12, 180, 360] gives
                // 777,600.
                long totalElements = shape.Aggregate(1L, (a, b) => a * b);
                const long maxDisplay = 10000;

                // Slicing happens only when the total exceeds 10,000 and the first dimension is
                // not empty; otherwise the whole variable is read.
                if (totalElements > maxDisplay && shape[0] > 0)
                {
                    // Large variable — read only first N elements of the first dimension
                    long firstDimCount = shape[0];
                    // Takes as many leading slices of the first dimension as fit in 10,000
                    // elements, at least one. For example, [100, 20, 10] has 200 elements per
                    // slice, giving 50 slices and exactly 10,000 elements. [365, 180, 360] has
                    // 64,800 per slice, which yields 0 slices, raised to 1, so 64,800 elements are
                    // still shown because one slice cannot be split.
                    long slicesToRead = Math.Min(firstDimCount,
                        Math.Max(1, maxDisplay / Math.Max(1, totalElements / firstDimCount)));

                    // An all-zero origin starts the read at the first index of every dimension.
                    var origin = new long[variable.Rank];
                    // ToArray makes a copy, so shortening the first extent leaves the variable's
                    // own shape untouched.
                    var sliceShape = shape.ToArray();
                    sliceShape[0] = slicesToRead;

                    var data = ReadSliceAsStrings(variable, origin, sliceShape);
                    BuildMultiDimTable(dt, variable, sliceShape, data);

                    // This message stays until something writes StatusText again; the branches
                    // that do not slice leave StatusText unchanged.
                    StatusText = $"{info.Name}: showing first {slicesToRead} of {firstDimCount} slices ({string.Join(" x ", sliceShape)} of {string.Join(" x ", shape)})";
                }
                else
                {
                    var data = ReadAsStrings(variable);
                    BuildMultiDimTable(dt, variable, shape.ToArray(), data);
                }
            }

            VariableDataTable = dt;
        }

        /// <summary>
        /// The data arrives as a flat array in row-major order, with the last dimension varying
        /// fastest, and shape must describe exactly that array.
        /// </summary>
        private void BuildMultiDimTable(DataTable dt, INetCdfVariable variable, long[] shape, string[] data)
        {
            if (variable.Rank == 2)
            {
                dt.Columns.Add("Row");
                // Extents are cast to int for the column and row loops.
                for (int c = 0; c < (int)shape[1]; c++)
                    dt.Columns.Add($"[{c}]");
                for (int r = 0; r < (int)shape[0]; r++)
                {
                    var row = dt.NewRow();
                    row[0] = r;
                    for (int c = 0; c < (int)shape[1]; c++)
                        row[c + 1] = data[r * (int)shape[1] + c];
                    dt.Rows.Add(row);
                }
                return;
            }

            // For rank 3+, use flat index with dimension labels
            for (int d = 0; d < variable.Rank; d++)
            {
                // Columns are named after the dimensions, so a variable that uses the same
                // dimension name twice, or one named Value, makes Columns.Add throw.
                dt.Columns.Add($"{variable.Dimensions[d].Name}", typeof(long));
            }
            dt.Columns.Add("Value");

            // A single coordinate buffer is reused for every element; its values are copied into
            // each row before it is overwritten.
            var indices = new long[variable.Rank];
            for (long i = 0; i < data.Length; i++)
            {
                // Convert flat index to multi-dimensional coordinates
                var row = dt.NewRow();
                long remaining = i;
                // Peels coordinates off from the last dimension. For example, with shape [2, 3, 4]
                // and i=17: 17 % 4 = 1 leaves 4, then 4 % 3 = 1 leaves 1, then 1 % 2 = 1, giving
                // (1, 1, 1), and 1·12 + 1·4 + 1 = 17.
                for (int d = variable.Rank - 1; d >= 0; d--)
                {
                    indices[d] = remaining % shape[d];
                    remaining /= shape[d];
                }
                for (int d = 0; d < variable.Rank; d++)
                    row[d] = indices[d];
                row[variable.Rank] = data[i];
                dt.Rows.Add(row);
            }
        }

        /// <summary>
        /// Reads the variable and keeps element 0. NetCDF byte is signed, hence sbyte. Types not
        /// listed here, including the unsigned ones, go through the float default branch.
        /// </summary>
        private string ReadScalar(INetCdfVariable variable)
        {
            return variable.DataType switch
            {
                NetCdfDataType.Float => variable.Read<float>()[0].ToString(),
                NetCdfDataType.Double => variable.Read<double>()[0].ToString(),
                NetCdfDataType.Int => variable.Read<int>()[0].ToString(),
                NetCdfDataType.Short => variable.Read<short>()[0].ToString(),
                NetCdfDataType.Byte => variable.Read<sbyte>()[0].ToString(),
                NetCdfDataType.String => variable.Read<string>()[0],
                NetCdfDataType.Int64 => variable.Read<long>()[0].ToString(),
                _ => variable.Read<float>()[0].ToString()
            };
        }

        /// <summary>
        /// Reads the entire variable and formats each value with the current culture; string data
        /// is returned as read.
        /// </summary>
        private string[] ReadAsStrings(INetCdfVariable variable)
        {
            return variable.DataType switch
            {
                NetCdfDataType.Float => Array.ConvertAll(variable.Read<float>(), x => x.ToString()),
                NetCdfDataType.Double => Array.ConvertAll(variable.Read<double>(), x => x.ToString()),
                NetCdfDataType.Int => Array.ConvertAll(variable.Read<int>(), x => x.ToString()),
                NetCdfDataType.Short => Array.ConvertAll(variable.Read<short>(), x => x.ToString()),
                NetCdfDataType.Byte => Array.ConvertAll(variable.Read<sbyte>(), x => x.ToString()),
                NetCdfDataType.String => variable.Read<string>(),
                NetCdfDataType.Int64 => Array.ConvertAll(variable.Read<long>(), x => x.ToString()),
                NetCdfDataType.UInt => Array.ConvertAll(variable.Read<uint>(), x => x.ToString()),
                NetCdfDataType.UShort => Array.ConvertAll(variable.Read<ushort>(), x => x.ToString()),
                NetCdfDataType.UByte => Array.ConvertAll(variable.Read<byte>(), x => x.ToString()),
                NetCdfDataType.UInt64 => Array.ConvertAll(variable.Read<ulong>(), x => x.ToString()),
                _ => Array.ConvertAll(variable.Read<float>(), x => x.ToString())
            };
        }

        /// <summary>
        /// Same type mapping as ReadAsStrings, but reads only the block that starts at origin and
        /// spans shape.
        /// </summary>
        private string[] ReadSliceAsStrings(INetCdfVariable variable, long[] origin, long[] shape)
        {
            return variable.DataType switch
            {
                NetCdfDataType.Float => Array.ConvertAll(variable.Read<float>(origin, shape), x => x.ToString()),
                NetCdfDataType.Double => Array.ConvertAll(variable.Read<double>(origin, shape), x => x.ToString()),
                NetCdfDataType.Int => Array.ConvertAll(variable.Read<int>(origin, shape), x => x.ToString()),
                NetCdfDataType.Short => Array.ConvertAll(variable.Read<short>(origin, shape), x => x.ToString()),
                NetCdfDataType.Byte => Array.ConvertAll(variable.Read<sbyte>(origin, shape), x => x.ToString()),
                NetCdfDataType.String => variable.Read<string>(origin, shape),
                NetCdfDataType.Int64 => Array.ConvertAll(variable.Read<long>(origin, shape), x => x.ToString()),
                NetCdfDataType.UInt => Array.ConvertAll(variable.Read<uint>(origin, shape), x => x.ToString()),
                NetCdfDataType.UShort => Array.ConvertAll(variable.Read<ushort>(origin, shape), x => x.ToString()),
                NetCdfDataType.UByte => Array.ConvertAll(variable.Read<byte>(origin, shape), x => x.ToString()),
                NetCdfDataType.UInt64 => Array.ConvertAll(variable.Read<ulong>(origin, shape), x => x.ToString()),
                _ => Array.ConvertAll(variable.Read<float>(origin, shape), x => x.ToString())
            };
        }

        /// <summary>
        /// Releases the open file handle before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            _netCdfFile?.Dispose();
            base.Dispose();
        }
    }

    /// <summary>
    /// A display row for the variable list: the text fields are formatted once during collection,
    /// and Variable keeps the library object so that values are read only when the variable is
    /// selected.
    /// </summary>
    public class VariableInfo
    {
        public string Name { get; set; }
        public string DataType { get; set; }
        public string Dimensions { get; set; }
        public string Shape { get; set; }
        public int Rank { get; set; }
        public string Attributes { get; set; }
        public INetCdfVariable Variable { get; set; }
    }
}
