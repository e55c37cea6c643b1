/*
 * Classifies an Mn value into five categories using the inclusive upper bounds 0.5, 1, 2 and 10,
 * tested from the lowest up. High covers the wide span above 2 up to 10, so 10 is High and 10.5 is
 * VeryHigh.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientMnBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        var category = SoilTestInterpretationCategory.None;

        // Zero and negative input also land here as VeryLow; NaN falls through to VeryHigh.
        if (nutrientValue <= 0.5)
        {
            category = SoilTestInterpretationCategory.VeryLow;
        }
        else if (nutrientValue <= 1)
        {
            category = SoilTestInterpretationCategory.Low;
        }
        else if (nutrientValue <= 2)
        {
            category = SoilTestInterpretationCategory.Medium;
        }
        else if (nutrientValue <= 10)
        {
            category = SoilTestInterpretationCategory.High;
        }
        else
        {
            category = SoilTestInterpretationCategory.VeryHigh;
        }

        return category;
    }
}
