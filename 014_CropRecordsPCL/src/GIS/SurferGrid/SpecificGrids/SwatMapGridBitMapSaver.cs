/*
 * Writes a zone map to a JPEG or PNG image colored by the grid's own color table. Zone bounds are
 * recomputed first, so the color mapper sees current bounds. The return value only reports whether
 * a file exists at the path afterward, which is also true if an older file was already there.
 */
using CropRecordsPCL.GIS.SurferGrid.SurferGridToBitmap;

namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

public static class SwatMapGridBitMapSaver
{
    public static bool SaveAsJpg(this SwatMapGrid swatMapGrid, string filePath)
    {
        GridZoneBoundsUpdater.DetermineZoneBounds(swatMapGrid);
        GridColTab gridColTab = swatMapGrid.GridColTab;
        IGridColorMapper gridColorMapper = new GridColorMapper_GridColTab(swatMapGrid, gridColTab);
        SurferGridToBitmapConverter.SaveAsJpg(swatMapGrid, gridColorMapper, filePath);
        return File.Exists(filePath);
    }

    public static bool SaveAsPng(this SwatMapGrid swatMapGrid, string filePath)
    {
        GridZoneBoundsUpdater.DetermineZoneBounds(swatMapGrid);
        GridColTab gridColTab = swatMapGrid.GridColTab;
        IGridColorMapper gridColorMapper = new GridColorMapper_GridColTab(swatMapGrid, gridColTab);
        SurferGridToBitmapConverter.SaveAsPng(swatMapGrid, gridColorMapper, filePath);
        return File.Exists(filePath);
    }

}
