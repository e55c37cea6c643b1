/*
 * Grid subtype for yield values, used by the normalizer, savers and mappers.
 */
namespace CropRecordsPCL.GIS.SurferGrid.SpecificGrids;

public class YieldMapGrid : Grid
{
    public YieldMapGrid()
    {

    }
}
