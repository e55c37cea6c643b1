/*
 * Base for color schemes that turn a requested range count into a thematic range and carry their
 * color map type.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.GIS.SurferGrid.GridColorMaps;

public abstract class GridColorScheme
{
    public GridColorMapTypes ColorMapType { get; protected set; }
    public abstract GridThematicRange GetGridThematicRange(int numberOfRanges);
}
