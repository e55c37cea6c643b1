using System;

namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridRainbow
{

    /// <summary>
    /// Only works on a rainbow grid.  Rainbow grid.  Get the value the grid file where the color = lime green on the
    /// rainbow color set according to grid.Xlo and grid.Xhi which can vary.  Really the point is at 30% between value high and 
    /// value low.
    /// </summary>
    /// <param name="grid"></param>
    /// <returns>a double</returns>
    public static double GetLimeGreenValue(this Grid grid)
    {
        // A rainbow colour table is recognised by having exactly 256 distinct colours.
        if (grid.GridColTab.CountDistinctGridColors() != 256)
        {
            throw new Exception("30% Lime green color point can only be determined on a rainbow grid, not anything else.");
        }
            

        // Low and high values are refreshed first, so the result reflects the current cell values.
        grid.UpdateValueLowAndValueHigh();

        // 30% of the way from low to high, rounded to 3 decimals. For example, values 10 to 20
        // give 13.
        var lmchartposition = 0.30;
        return System.Math.Round(((grid.ValueHigh - grid.ValueLow) * lmchartposition + grid.ValueLow), 3);
    }

}
