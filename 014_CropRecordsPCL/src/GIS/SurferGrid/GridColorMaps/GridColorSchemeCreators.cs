/*
 * Each factory method wraps one color table map in the generic scheme, so callers never name the
 * map classes.
 */
namespace CropRecordsPCL.GIS.SurferGrid.GridColorMaps;

public class GridColorSchemeCreators
{
    public static GridColorScheme Desert()
    {
        return new GridColorSchemeGenericGridColTab(new GridColTabColorMap_Desert());
    }

    public static GridColorScheme RedYellowGreen()
    {
        return new GridColorSchemeGenericGridColTab(new GridColTabColorMap_RedYellowGreen());
    }
}
