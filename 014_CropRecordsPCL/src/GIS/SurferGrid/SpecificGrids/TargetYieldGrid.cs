/*
 * Grid subtype whose legend starts with the rainbow color map.
 */
namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

public class TargetYieldGrid : Grid
{
    public TargetYieldGrid()
    {
        LegendSettings.ColorMap = GridColorMapTypes.Rainbow;
    }
}
