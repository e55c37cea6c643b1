using System;

namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridRasterForEachPoint
{
    /// <summary>
    /// Run an anonymous method for every point.  Anonymous method will have xPos, yPos as it's only parameters and will return void.
    /// </summary>
    /// <param name="gridRaster"></param>
    /// <param name="callbackFunction"></param>
    public static void ForEachPoint(this GridRaster gridRaster, Action<int, int> callbackFunction)
    {
        for (var xi = 0; xi < gridRaster.XCols; xi++)
        {
            for (var yi = 0; yi < gridRaster.YRows; yi++)
            {
                callbackFunction(xi, yi);
            }
        }
    }
}
