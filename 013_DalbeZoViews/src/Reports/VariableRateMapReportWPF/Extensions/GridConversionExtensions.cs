using CropRecordsPCL.GIS.SurferGrid;
using ElreRa.Models;
using System;
using System.Globalization;

namespace DalbeZo.Views.Reports.VariableRateMapReportWPF.Extensions;

/// <summary>
/// Extension methods for converting between different grid representations
/// </summary>
public static class GridConversionExtensions
{
    /// <summary>
    /// Convert a SurferGrid.Grid to a TaskDataGrid for use with TaskData services
    /// </summary>
    /// <param name="surferGrid">The Grid from GIS.SurferGrid namespace</param>
    /// <param name="gridType">Grid type identifier (typically "1" for zone/grid override grids)</param>
    /// <returns>TaskDataGrid compatible with ElreRa services</returns>
    public static TaskDataGrid ToTaskDataGrid(this Grid surferGrid, string gridType = "1")
    {
        // Values are written with six fixed decimals, and the cell sizes are made absolute, so a
        // grid stored with negative resolution still gives positive sizes.
        return new TaskDataGrid
        {
            GridMinimumNorthPosition = surferGrid.Ylo.ToString("F6", CultureInfo.InvariantCulture),
            GridMinimumEastPosition = surferGrid.Xlo.ToString("F6", CultureInfo.InvariantCulture),
            GridCellNorthSize = Math.Abs(surferGrid.YResolution).ToString("F6", CultureInfo.InvariantCulture),
            GridCellEastSize = Math.Abs(surferGrid.XResolution).ToString("F6", CultureInfo.InvariantCulture),
            GridMaximumColumn = surferGrid.XCols.ToString(),
            GridMaximumRow = surferGrid.YRows.ToString(),
            GridType = gridType
        };
    }

    /// <summary>
    /// Load a SurferGrid.Grid from file and convert to TaskDataGrid
    /// </summary>
    /// <param name="gridFilePath">Path to the .grd file</param>
    /// <param name="gridType">Grid type identifier</param>
    /// <returns>TaskDataGrid compatible with ElreRa services</returns>
    public static TaskDataGrid CreateTaskDataGridFromFile(string gridFilePath, string gridType = "1")
    {
        // The file is loaded again from disk, so the result reflects what was saved, not the grid
        // still in memory.
        var surferGrid = CropRecordsPCL.GIS.SurferGrid.GridLoader.LoadGridFromFile(gridFilePath);
        return surferGrid.ToTaskDataGrid(gridType);
    }
}
