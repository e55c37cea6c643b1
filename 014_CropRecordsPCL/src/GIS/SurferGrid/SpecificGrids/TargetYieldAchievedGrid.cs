/*
 * Grid subtype whose pixel values are counted into fixed ranges for acreage.
 */
namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

public class TargetYieldAchievedGrid : Grid
{
    public TargetYieldAchievedGrid()
    {

    }

}
