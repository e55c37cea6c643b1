/*
 * Color scheme tagged with the KMeans10 map type, set in the constructor so callers can branch on
 * ColorMapType.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.GIS.SurferGrid.GridColorMaps;

public class GridColorSchemeKMeans10 : GridColorScheme
{
    public GridColorSchemeKMeans10()
    {
        ColorMapType = GridColorMapTypes.KMeans10;
    }

    public override GridThematicRange GetGridThematicRange(int numberOfRanges)
    {
        throw new NotImplementedException();
    }
}
