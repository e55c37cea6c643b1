
/*
 * Grid subtype holding a yield map divided by its mean.
 */
namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

public class NormalizedYieldMapGrid : Grid
{
    public NormalizedYieldMapGrid()
    {

    }
}
