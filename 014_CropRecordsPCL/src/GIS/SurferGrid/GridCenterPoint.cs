/*
 * Returns the midpoint of the grid's GPS extents as (Y, X). It throws if any low still equals
 * double.MaxValue or any high still equals double.MinValue.
 */
using System;

namespace CropRecordsPCL.GIS.SurferGrid;

public static class GridCenterPoint
{
    public static Tuple<double, double> getGPSCenterpointOfGrid(this Grid grid)
    {
        if (grid.XloGPS != double.MaxValue && grid.XhiGPS != double.MinValue && grid.YloGPS != double.MaxValue && grid.YhiGPS != double.MinValue)
        {
            return Tuple.Create((grid.YhiGPS + grid.YloGPS) / 2.0, (grid.XhiGPS + grid.XloGPS) / 2.0);
        }
        else
        { throw new Exception("GPS extremities for this grid are not defined."); }
    }
}
