/*
 * Classifies an Fe value into five categories using the inclusive upper bounds 2.5, 5, 7.5 and 10,
 * checked from the lowest up. For example, 7.5 is Medium and 7.6 is High.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientFeBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        // Every path through the chain assigns a category, so this None is never the result; NaN
        // ends as VeryHigh.
        var category = SoilTestInterpretationCategory.None;

        if (nutrientValue <= 2.5)
        {
            category = SoilTestInterpretationCategory.VeryLow;
        }
        else if (nutrientValue <= 5)
        {
            category = SoilTestInterpretationCategory.Low;
        }
        else if (nutrientValue <= 7.5)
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
