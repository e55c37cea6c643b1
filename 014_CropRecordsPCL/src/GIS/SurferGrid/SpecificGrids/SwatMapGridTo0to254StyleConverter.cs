using CropRecordsPCL.GIS.SurferGrid.GRD;

namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

/// <summary>
/// Rescales values linearly to 0-254. For example, with low 2 and high 6, the value 4 becomes
/// floor(254*2/4) = 127.
/// </summary>
public static class SwatMapGridTo0to254StyleConverter
{
    /// <summary>
    /// Converts an SwatMapGrid grid to a 0-254 style grid.
    /// If it's already in that style, effectively it's a No-Op.
    /// </summary>
    /// <param name="swatMapGrid"></param>
    public static void ConvertTo0to254StyleSwatMapGrid(this SwatMapGrid swatMapGrid)
    {
        //Don't convert it if it's already in the 0-254 style.
        if (isAlready0to254Grid(swatMapGrid))
        {
            // A grid is treated as already rescaled when ValueHigh is above 200, so a raw grid
            // whose high value is above 200 is left unchanged.
            return;
        }

        List<GridPoint> points = swatMapGrid.Points;
        double maxValue = swatMapGrid.ValueHigh;
        double minValue = swatMapGrid.ValueLow;
        double range = maxValue - minValue;
        foreach (GridPoint point in points)
        {
            if (point.Value > maxValue || point.Value < minValue)
            {
                // Values outside the low-high range, such as null markers, are left untouched.
                continue;
            }
            point.Value = range == 0 ? 0 : Math.Floor(254 * (point.Value - minValue) / range);
        }
        // After rescaling, the stored low and high must be updated, or the next call would rescale
        // again.
        GridUpdateXYZLoAndHi.UpdateValueLowAndValueHigh(swatMapGrid);
    }

    private static bool isAlready0to254Grid(this SwatMapGrid swatMapGrid)
    {
        return swatMapGrid.ValueHigh > 200;
    }

}
