using System;
using System.Globalization;
using System.IO;
using ElreRa;
using ElreRa.Models;

namespace ElreRa.Services
{
    /// <summary>
    /// Reads and parses grid data files from TaskData packages
    /// </summary>
    public class GridFileReader
    {
        /// <summary>
        /// Reads grid data from a .BIN file
        /// </summary>
        /// <param name="filePath">Path to the .BIN file</param>
        /// <param name="dataType">Expected data type (optional, will be inferred if not specified)</param>
        /// <returns>Parsed grid data instance</returns>
        public GridData ReadGridFile(string filePath, GridDataType? dataType = null)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException($"Grid file not found: {filePath}");
            }

            var data = File.ReadAllBytes(filePath);
            return ParseGridData(data, dataType);
        }

        /// <summary>
        /// Reads grid data from a byte array
        /// </summary>
        /// <param name="data">Raw binary data</param>
        /// <param name="dataType">Expected data type (optional, will be inferred if not specified)</param>
        /// <returns>Parsed grid data instance</returns>
        public GridData ReadGridFile(byte[] data, GridDataType? dataType = null)
        {
            return ParseGridData(data, dataType);
        }

        /// <summary>
        /// Reads and configures a grid file using metadata from a TaskDataGrid
        /// </summary>
        /// <param name="filePath">Path to the .BIN file</param>
        /// <param name="taskDataGridInfo">Grid metadata from TASKDATA.XML</param>
        /// <returns>Configured grid data instance</returns>
        public GridData ReadGridFile(string filePath, TaskDataGrid taskDataGridInfo)
        {
            var dataType = DetermineDataTypeFromGridType(taskDataGridInfo.GridType);
            var gridData = ReadGridFile(filePath, dataType);
            PopulateHeaderFromGridInfo(gridData, taskDataGridInfo);
            return gridData;
        }

        /// <summary>
        /// Reads and configures grid data from byte array using metadata
        /// </summary>
        /// <param name="data">Raw binary data</param>
        /// <param name="taskDataGridInfo">Grid metadata from TASKDATA.XML</param>
        /// <returns>Configured grid data instance</returns>
        public GridData ReadGridFile(byte[] data, TaskDataGrid taskDataGridInfo)
        {
            var dataType = DetermineDataTypeFromGridType(taskDataGridInfo.GridType);
            var gridData = ReadGridFile(data, dataType);
            PopulateHeaderFromGridInfo(gridData, taskDataGridInfo);
            return gridData;
        }

        /// <summary>
        /// Parsing never throws for bad data; it reports failure through IsValid and ErrorMessage,
        /// so callers must check IsValid.
        /// </summary>
        private GridData ParseGridData(byte[] data, GridDataType? dataType = null)
        {
            var gridData = new GridData
            {
                RawData = data,
                FileSize = data.Length,
                DataType = dataType ?? GridDataType.UInt32
            };

            // Inputs under 4 bytes are rejected even for UInt8 grids, where one byte would be a
            // whole cell.
            if (data.Length < 4) // Minimum size for at least one grid value
            {
                gridData.IsValid = false;
                gridData.ErrorMessage = "File too small to contain valid grid data";
                return gridData;
            }

            try
            {
                using var stream = new MemoryStream(data);
                using var reader = new BinaryReader(stream);

                // Try to determine data characteristics if not provided
                if (dataType == null)
                {
                    // TotalCells is still zero on a fresh GridData, so inference returns UInt32
                    // here.
                    gridData.DataType = InferDataTypeFromSize(data.Length, gridData.TotalCells);
                }

                // Parse grid values based on data type
                var expectedCells = gridData.TotalCells;
                // Without header counts the cell count comes from the file length. For example, 10
                // bytes as UInt32 gives 2 cells, and the 2 trailing bytes are ignored.
                if (expectedCells == 0)
                {
                    // Estimate from file size
                    expectedCells = EstimateCellCount(data.Length, gridData.DataType);
                }

                // Read the data based on the determined type
                Array gridValues;
                switch (gridData.DataType)
                {
                    case GridDataType.UInt8:
                        gridValues = ReadUInt8Data(reader, expectedCells);
                        break;
                    case GridDataType.UInt16:
                        gridValues = ReadUInt16Data(reader, expectedCells);
                        break;
                    case GridDataType.UInt32:
                        gridValues = ReadUInt32Data(reader, expectedCells);
                        break;
                    case GridDataType.Float32:
                        gridValues = ReadFloatData(reader, expectedCells);
                        break;
                    default:
                        throw new ArgumentException($"Unsupported data type: {gridData.DataType}");
                }

                gridData.GridValues = gridValues;
                gridData.IsValid = true;
            }
            catch (Exception ex)
            {
                gridData.IsValid = false;
                gridData.ErrorMessage = ex.Message;
            }

            return gridData;
        }

        private GridDataType DetermineDataTypeFromGridType(string gridType)
        {
            return gridType switch
            {
                "1" => GridDataType.UInt8,
                "2" => GridDataType.UInt16,
                "3" => GridDataType.UInt32,
                "4" => GridDataType.Float32,
                _ => GridDataType.UInt32 // Default
            };
        }

        /// <summary>
        /// With a known cell count the per-cell width picks the type. For example, 400 bytes over
        /// 100 cells gives 4.0, which is read as UInt32.
        /// </summary>
        private GridDataType InferDataTypeFromSize(int remainingBytes, uint totalCells)
        {
            if (totalCells == 0)
                return GridDataType.UInt32; // Default

            var bytesPerCell = (double)remainingBytes / totalCells;

            return bytesPerCell switch
            {
                1.0 => GridDataType.UInt8,
                2.0 => GridDataType.UInt16,
                4.0 => remainingBytes % 4 == 0 ? GridDataType.UInt32 : GridDataType.Float32,
                _ => GridDataType.UInt32 // Default
            };
        }

        /// <summary>
        /// Checking the length up front gives a clear message and avoids allocating a large array
        /// for a truncated file. The long cast stops the product overflowing.
        /// </summary>
        private static void EnsureCellsAvailable(BinaryReader reader, uint totalCells, int bytesPerCell)
        {
            var remaining = reader.BaseStream.Length - reader.BaseStream.Position;
            if (totalCells * bytesPerCell > remaining)
            {
                throw new EndOfStreamException(
                    $"Grid data contains {remaining} bytes but {totalCells} cells of {bytesPerCell} bytes were expected");
            }
        }

        private byte[] ReadUInt8Data(BinaryReader reader, uint totalCells)
        {
            EnsureCellsAvailable(reader, totalCells, sizeof(byte));
            var values = new byte[totalCells];
            // The loop index is an int compared with a uint; counts are limited by the byte array
            // length, so they stay within int range.
            for (int i = 0; i < totalCells; i++)
            {
                values[i] = reader.ReadByte();
            }
            return values;
        }

        private ushort[] ReadUInt16Data(BinaryReader reader, uint totalCells)
        {
            EnsureCellsAvailable(reader, totalCells, sizeof(ushort));
            var values = new ushort[totalCells];
            for (int i = 0; i < totalCells; i++)
            {
                // BinaryReader reads little-endian values regardless of the platform.
                values[i] = reader.ReadUInt16();
            }
            return values;
        }

        private uint[] ReadUInt32Data(BinaryReader reader, uint totalCells)
        {
            EnsureCellsAvailable(reader, totalCells, sizeof(uint));
            var values = new uint[totalCells];
            for (int i = 0; i < totalCells; i++)
            {
                values[i] = reader.ReadUInt32();
            }
            return values;
        }

        private float[] ReadFloatData(BinaryReader reader, uint totalCells)
        {
            EnsureCellsAvailable(reader, totalCells, sizeof(float));
            var values = new float[totalCells];
            for (int i = 0; i < totalCells; i++)
            {
                values[i] = reader.ReadSingle();
            }
            return values;
        }

        /// <summary>
        /// Integer division drops any trailing partial cell.
        /// </summary>
        private uint EstimateCellCount(int fileSize, GridDataType dataType)
        {
            var bytesPerCell = dataType switch
            {
                GridDataType.UInt8 => 1,
                GridDataType.UInt16 => 2,
                GridDataType.UInt32 => 4,
                GridDataType.Float32 => 4,
                _ => 4
            };

            return (uint)(fileSize / bytesPerCell);
        }

        /// <summary>
        /// Each header field is set only if its string parses. Decimal fields are parsed with the
        /// invariant culture, so a decimal point is read the same on any machine's locale.
        /// </summary>
        private void PopulateHeaderFromGridInfo(GridData gridData, TaskDataGrid taskDataGridInfo)
        {
            // Parse header values from TaskDataGrid if available
            if (double.TryParse(taskDataGridInfo.GridMinimumNorthPosition, NumberStyles.Float, CultureInfo.InvariantCulture, out var minNorth))
            {
                gridData.Header.MinimumNorthCoordinate = minNorth;
            }

            if (double.TryParse(taskDataGridInfo.GridMinimumEastPosition, NumberStyles.Float, CultureInfo.InvariantCulture, out var minEast))
            {
                gridData.Header.MinimumEastCoordinate = minEast;
            }

            if (float.TryParse(taskDataGridInfo.GridCellNorthSize, NumberStyles.Float, CultureInfo.InvariantCulture, out var northSize))
            {
                gridData.Header.CellSizeNorth = northSize;
            }

            if (float.TryParse(taskDataGridInfo.GridCellEastSize, NumberStyles.Float, CultureInfo.InvariantCulture, out var eastSize))
            {
                gridData.Header.CellSizeEast = eastSize;
            }

            if (uint.TryParse(taskDataGridInfo.GridMaximumColumn, out var maxColumn))
            {
                gridData.Header.CellsEastCount = maxColumn;
            }

            if (uint.TryParse(taskDataGridInfo.GridMaximumRow, out var maxRow))
            {
                gridData.Header.CellsNorthCount = maxRow;
            }

            // Re-parse grid values with the correct expected cell count
            if (gridData.TotalCells > 0 && gridData.RawData.Length > 0)
            {
                try
                {
                    using var stream = new MemoryStream(gridData.RawData);
                    using var reader = new BinaryReader(stream);

                    Array gridValues;
                    var expectedCells = gridData.TotalCells;
                    
                    switch (gridData.DataType)
                    {
                        case GridDataType.UInt8:
                            gridValues = ReadUInt8Data(reader, expectedCells);
                            break;
                        case GridDataType.UInt16:
                            gridValues = ReadUInt16Data(reader, expectedCells);
                            break;
                        case GridDataType.UInt32:
                            gridValues = ReadUInt32Data(reader, expectedCells);
                            break;
                        case GridDataType.Float32:
                            gridValues = ReadFloatData(reader, expectedCells);
                            break;
                        default:
                            throw new ArgumentException($"Unsupported data type: {gridData.DataType}");
                    }

                    gridData.GridValues = gridValues;
                }
                catch (Exception ex)
                {
                    // If re-parsing fails, keep the original values and mark the grid invalid
                    gridData.IsValid = false;
                    gridData.ErrorMessage = $"Error re-reading grid data: {ex.Message}";
                }
            }
        }
    }
}
