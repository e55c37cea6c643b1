using DalbeZo.Views.Reports.VariableRateMapReportWPF.Extensions;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.VariableRate.Prescriptions;
using CropRecordsPCL.Prescriptions;
using ElreRa.Models;
using ElreRa.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using RenraTec.Prescriptions;

namespace DalbeZo.Views.Reports.VariableRateMapReportWPF;

/// <summary>
/// Variable Rate Prescription Generator - Facade/Wrapper for PCL prescription generation
/// This class now serves as a wrapper around the PCL-based prescription generation to eliminate
/// code duplication while maintaining backward compatibility with WPF components.
/// </summary>
[SRDITransient]
public class VariableRatePrescriptionGenerator
{
    /// <summary>
    /// The repository is injected once; farm and user come later through Init, so every generate
    /// call assumes Init has already run.
    /// </summary>
    IFileSyncTopicRepository _fileSyncTopicRepository;
    Farm_Desktop? _farm;
    ClientDeviceUser? _clientDeviceUser;

    public VariableRatePrescriptionGenerator(IFileSyncTopicRepository fileSyncTopicRepository)
    {
        _fileSyncTopicRepository = fileSyncTopicRepository;
    }

    /// <summary>
    /// Initialize the generator with farm and user context
    /// </summary>
    public void Init(Farm_Desktop farm, ClientDeviceUser clientDeviceUser)
    {
        _farm = farm;
        _clientDeviceUser = clientDeviceUser;
    }

    /// <summary>
    /// Generate prescription files for a single prescription using PCL infrastructure
    /// </summary>
    /// <param name="prescription">Prescription DTO</param>
    /// <param name="exportSettings">Export settings configuration</param>
    /// <returns>Dictionary mapping prescription ID to generated file path</returns>
    public async Task<Dictionary<Guid, string>> GenerateSinglePrescription(
        Prescription_Dto prescription,
        PrescriptionExportSettingsDto exportSettings)
    {
        // Throws unless the farm has exactly one active Rx file sync topic, so zero or several
        // topics stop the export before any file is written.
        string rxFilesDirectory = await GetRxFilesDirectory();

        // Use PCL-based generator with directory path - no UTM services needed for single prescriptions
        return await CropRecordsPCL.Prescriptions.VariableRatePrescriptionGenerator.GenerateSinglePrescription(
            prescription, exportSettings, rxFilesDirectory);
    }

    /// <summary>
    /// Generate prescription files for a group of prescriptions (same field) using PCL infrastructure
    /// </summary>
    /// <param name="prescriptionGroup">Prescription group DTO</param>
    /// <param name="exportSettings">Export settings configuration</param>
    /// <returns>Dictionary mapping prescription ID to generated file path</returns>
    public async Task<Dictionary<Guid, string>> GenerateGroupPrescription(
        PrescriptionGroup_Dto prescriptionGroup,
        PrescriptionExportSettingsDto exportSettings)
    {
        string rxFilesDirectory = await GetRxFilesDirectory();
        // Group exports are projected into the farm's UTM zone and hemisphere; single
        // prescriptions are passed no zone at all.
        int utmZone = Farm_Manager.GetUTMZoneNumber(_farm);
        string utmHemisphere = Farm_Manager.GetUTMZoneNS(_farm);

        // Use PCL-based generator with directory path and UTM information
        return await CropRecordsPCL.Prescriptions.VariableRatePrescriptionGenerator.GenerateGroupPrescription(
            prescriptionGroup, exportSettings, rxFilesDirectory, utmZone, utmHemisphere);
    }

    /// <summary>
    /// Generate TASKDATA-style prescription using ElreRa services
    /// </summary>
    /// <param name="prescription">Prescription to generate TASKDATA for</param>
    /// <param name="exportSettings">Export settings</param>
    /// <returns>Dictionary of prescription GUID to TASKDATA file path</returns>
    public Dictionary<Guid, string> GenerateTaskDataPrescription(
        Prescription_Dto prescription,
        PrescriptionExportSettingsDto exportSettings)
    {
        var field = prescription.Field;
        var prescriptionData = prescription.PrescriptionData;

        // Create working directory
        string workingDirectory = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
            "TASKDATA_Exports",
            $"TASKDATA_{string.Join("_", (field.FieldName ?? string.Empty).Split(Path.GetInvalidFileNameChars()))}_{Guid.NewGuid()}");
        // Each export gets its own folder under the desktop, named with the field name and a fresh
        // GUID, so repeated exports of one field never overwrite each other.
        Directory.CreateDirectory(workingDirectory);

        // Create zone grid using the PCL prescription generator
        Grid zoneGrid = CropRecordsPCL.Prescriptions.VariableRatePrescriptionGenerator.CreateZoneGrid(prescription.PrescriptionFieldSwatMapGrid);
        
        // Save a copy to working directory for analysis
        string zoneGridPath = SaveZoneGridForTaskData(zoneGrid, workingDirectory);
        
        // Convert to TaskDataGrid format
        TaskDataGrid zoneTaskDataGrid = GridConversionExtensions.CreateTaskDataGridFromFile(zoneGridPath, "1");

        // Read grid data using GridFileReader
        var gridReader = new GridFileReader();
        // The grid is saved and read back so its header and cell values come from the same file
        // the task data grid was built from.
        GridData gridData = gridReader.ReadGridFile(zoneGridPath, zoneTaskDataGrid);

        // Create CNH_Field using the grid data
        var cnhField = new CNH_Field
        {
            FieldName = field.FieldName,
            MinimumNorthCoordinate = gridData.Header.MinimumNorthCoordinate,
            MinimumEastCoordinate = gridData.Header.MinimumEastCoordinate,
            CellsNorthCount = gridData.Header.CellsNorthCount,
            CellsEastCount = gridData.Header.CellsEastCount,
            CellSizeNorth = gridData.Header.CellSizeNorth,
            CellSizeEast = gridData.Header.CellSizeEast,
            Products = prescriptionData.Products
                .Where(p => p.IsValidLayer())
                .Select(p => new CNH_Product
                {
                    ProductName = p.ProductName,
                    ProductValues = CreatePrescriptionProductValues(
                        gridData, 
                        prescription.PrescriptionFieldSwatMapGrid,
                        p.ZoneRates)
                })
                .ToList()
        };

        // Create CNH_Farm
        var cnhFarm = new CNH_Farm
        {
            FarmName = _farm!.FarmName,
            Fields = new List<CNH_Field> { cnhField }
        };

        // Create CNH_Args for TaskData export
        var cnhArgs = new CNH_Args
        {
            CropType = prescription.CropGroup ?? string.Empty,
            CustomerName = _farm.FarmName,
            ProductGroup = exportSettings.OperationType,
            Worker = _clientDeviceUser!.Contact?.FullName ?? string.Empty,
            Farms = new List<CNH_Farm> { cnhFarm }
        };

        // Export using CNH_TaskData_Exporter with the working directory
        bool exportSuccess = CNH_TaskData_Exporter.ExportSingleFieldPrescription(cnhArgs, workingDirectory);
        
        // A failed export throws instead of returning an empty dictionary, and the working folder
        // it made is left on disk.
        if (!exportSuccess)
        {
            // The whole working folder is returned rather than the file paths inside it.
            throw new InvalidOperationException($"Failed to export TaskData prescription");
        }

        // Return the working directory path (not individual files)
        return new Dictionary<Guid, string>
        {
            { prescription.VariableRatePrescriptionID, workingDirectory }
        };
    }

    /// <summary>
    /// Create prescription values array by matching zone grid values with Swat zones and applying rates
    /// </summary>
    static float[,] CreatePrescriptionProductValues(
        GridData gridData, 
        Grid zoneGrid, 
        double[] zoneRates)
    {
        // The header counts are doubles or wider types, so they are cast to int to size the output
        // array.
        int rows = (int)gridData.Header.CellsNorthCount;
        int cols = (int)gridData.Header.CellsEastCount;
        var prescriptionValues = new float[rows, cols];
        
        for (int rowIndex = 0; rowIndex < rows; rowIndex++)
        {
            for (int colIndex = 0; colIndex < cols; colIndex++)
            {
                // Cells are flattened row-major: with 4 columns, row 2 column 3 gives index 2 * 4
                // + 3 = 11.
                int index = rowIndex * cols + colIndex;
                
                // Get zone value for this cell from the grid data
                int alignedZoneValue = GetZoneValueFromGridData(gridData, zoneGrid, index);
                
                // Apply rate based on exact Swat zone value (zone values are 1-based)
                if (alignedZoneValue > 0 && alignedZoneValue <= zoneRates.Length)
                {
                    // Zones are 1-based while the rate array is 0-based, so zone 3 takes
                    // zoneRates[2].
                    prescriptionValues[rowIndex, colIndex] = (float)zoneRates[alignedZoneValue - 1];
                }
                else
                {
                    // Zero, negative and too-high zones all get a rate of 0 instead of throwing.
                    prescriptionValues[rowIndex, colIndex] = 0.0f;
                }
            }
        }
        
        return prescriptionValues;
    }

    /// <summary>
    /// Get zone value for a cell of the grid data, looked up from the source surfer grid
    /// </summary>
    static int GetZoneValueFromGridData(GridData gridData, Grid sourceGrid, int index)
    {
        // A missing value array or an index past its end counts as no zone, never as an error.
        if (gridData.GridValues == null || index >= gridData.GridValues.Length)
            return 0; // Return 0 (no zone) for out of bounds or null data

        // Read the raw value of this cell from GridValues
        int rawValue;

        // The cast in each case must match the element type that DataType reports, or the cast
        // throws.
        switch (gridData.DataType)
        {
            case GridDataType.UInt8:
                rawValue = ((byte[])gridData.GridValues)[index];
                break;

            case GridDataType.UInt16:
                rawValue = ((ushort[])gridData.GridValues)[index];
                break;

            case GridDataType.UInt32:
                rawValue = (int)((uint[])gridData.GridValues)[index];
                break;

            case GridDataType.Float32:
                // Float cells are truncated toward zero, so 0.9 counts as 0 and means no data.
                rawValue = (int)((float[])gridData.GridValues)[index];
                break;

            default:
                return 0;
        }

        // If the raw value is 0 (no data), no zone
        if (rawValue == 0)
            return 0;

        // Find the source grid cell for this index and get its zone value
        // Use the row-col mapping since both grids have the same dimensions
        var rows = gridData.Header.CellsNorthCount;
        var cols = gridData.Header.CellsEastCount;

        // Row and column are rebuilt from the flat index using the read grid's column count, and
        // assume the source grid has the same shape.
        int row = index / (int)cols;
        int col = index % (int)cols;

        // Make sure we're within bounds of both grids
        if (row < sourceGrid.YRows && col < sourceGrid.XCols)
        {
            // Both guards keep the lookup inside the source point list when the two grids differ
            // in size.
            int sourceIndex = row * sourceGrid.XCols + col;
            if (sourceIndex < sourceGrid.Points.Count)
            {
                var originalValue = sourceGrid.Points[sourceIndex].Value;

                // Check if this is the no-data value from the source grid
                if (originalValue != sourceGrid.NullValueFloat && originalValue != sourceGrid.NullValueDouble)
                {
                    // Get the zone from the original grid value
                    return GridColorToSwatZone.GetZoneOfThisValueWithinTheGridAsIfItWereAZoneMap(sourceGrid, originalValue);
                }
            }
        }
        
        // Cells outside the source grid, or holding its null value, get no zone.
        return 0; // No valid zone
    }

    /// <summary>
    /// Get the RxFiles directory for the current farm
    /// </summary>
    async Task<string> GetRxFilesDirectory()
    {
        var rxFileSyncTopics = await _fileSyncTopicRepository.GetActiveRxFileSyncTopics(_farm);
        // Exactly one topic is required; with more than one, the code cannot tell which folder to
        // use.
        if (rxFileSyncTopics.Count != 1)
        {
            throw new InvalidOperationException("Rx Files directory not found for farm.");
        }
        return rxFileSyncTopics.First().FolderPath.ToString();
    }

    /// <summary>
    /// Save zone grid to directory for TASKDATA analysis
    /// </summary>
    string SaveZoneGridForTaskData(Grid zoneGrid, string directory)
    {
        // The color map is set to grey scale before saving, and the change stays on the grid
        // object passed in.
        zoneGrid.LegendSettings.ColorMap = CropRecordsPCL.GIS.GridColorMapTypes.GrayScale;
        string fileName = Path.Combine(directory, "ZoneGrid.grd");
        // Always writes to ZoneGrid.grd, which the single-use working folder keeps from clashing
        // with other exports.
        GridSaver.SaveGrid(zoneGrid, fileName, true);
        return fileName;
    }

}
