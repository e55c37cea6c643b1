/*
 * Returns a new GridThematicRange with no bands added, leaving callers an empty range.
 */
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;

namespace CropRecordsPCL.SoilTestInterpretation;

public class GridThematicRangeForNutrientCreatorNaEldafen : GridThematicRangeForNutrientCreator
{
    public static GridThematicRange CreateGridThematicRange()
    {
        var result = new GridThematicRange();


        return result;
    }
}
