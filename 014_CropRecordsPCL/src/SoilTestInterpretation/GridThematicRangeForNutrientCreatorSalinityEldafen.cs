/*
 * Returns a new thematic range for salinity with no bands added, so every call yields an empty
 * range.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorSalinityEldafen : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        return new GridThematicRange();
    }
}
