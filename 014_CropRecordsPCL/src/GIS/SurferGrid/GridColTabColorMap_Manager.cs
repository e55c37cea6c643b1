namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridColTabColorMap_Manager
{
    /// <summary>
    /// The preset colour table of a colour map type, or null for a type that has none.
    /// </summary>
    public static GridColTabColorMap GetGridColTabColorMapByName(GridColorMapTypes colorMapType)
    {
        return GridColTabColorMap_Factory.GetGridColTabColorMap(colorMapType);
    }

    /// <summary>
    /// Sets the grid's colour map to the preset whose table is the one loaded with the grid. A
    /// table that matches no preset (a computed one) leaves the colour map as it is.
    /// </summary>
    public static void DetermineColormapForGridFromCOL_TAB(Grid grid)
    {
        var colTab = grid.GridColTab;
        var colTabBytes = new byte[4 + colTab.Colors.Count * 4];
        Array.Copy(colTab.FirstFourBytes, colTabBytes, 4);
        for (var i = 0; i < colTab.Colors.Count; i++)
        {
            colTabBytes[4 + i * 4] = colTab.Colors[i].Red;
            colTabBytes[4 + i * 4 + 1] = colTab.Colors[i].Green;
            colTabBytes[4 + i * 4 + 2] = colTab.Colors[i].Blue;
            colTabBytes[4 + i * 4 + 3] = colTab.Colors[i].Alpha;
        }

        var colTabMap = new GridColTabColorMap { ColorMapBytes = colTabBytes };
        colTabMap.RefreshColorMapBytesHash(true);
        foreach (GridColorMapTypes colorMapType in Enum.GetValues(typeof(GridColorMapTypes)))
        {
            if (GetGridColTabColorMapByName(colorMapType)?.ColorMapBytesHash == colTabMap.ColorMapBytesHash)
            {
                grid.LegendSettings.ColorMap = colorMapType;
                return;
            }
        }
    }
}
