/*
 * Adapts any color table map to GridColorScheme. The map's type is copied at construction, and
 * thematic ranges are delegated to the shared color-table-to-ranges converter with the requested
 * count.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.GIS.SurferGrid.GridColorMaps;

public class GridColorSchemeGenericGridColTab : GridColorScheme
{
    private readonly GridColTabColorMap _gridColTabColorMap;
    public GridColorSchemeGenericGridColTab(GridColTabColorMap gridColTabColorMap)
    {
        this._gridColTabColorMap = gridColTabColorMap;
        ColorMapType = gridColTabColorMap.ColorMapType;
    }

    public override GridThematicRange GetGridThematicRange(int numberOfRanges)
    {
        return GridColTabColorMapToThemeRanges.GetThematicRange(this._gridColTabColorMap, numberOfRanges);
    }
}
