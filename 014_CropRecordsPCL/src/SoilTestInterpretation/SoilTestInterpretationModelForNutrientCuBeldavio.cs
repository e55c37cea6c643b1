/*
 * Classifies a Cu value into five categories using the inclusive upper bounds 0.3, 0.5, 1 and 2,
 * tested in rising order. For example, 1 is Medium and 1.01 is High.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientCuBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        var category = SoilTestInterpretationCategory.None;

        if (nutrientValue <= 0.3)
        {
            category = SoilTestInterpretationCategory.VeryLow;
        }
        else if (nutrientValue <= 0.5)
        {
            category = SoilTestInterpretationCategory.Low;
        }
        else if (nutrientValue <= 1)
        {
            category = SoilTestInterpretationCategory.Medium;
        }
        else if (nutrientValue <= 2)
        {
            category = SoilTestInterpretationCategory.High;
        }
        else
        {
            // This branch is reached by values above 2 and by NaN, because NaN fails every <=
            // comparison.
            category = SoilTestInterpretationCategory.VeryHigh;
        }

        return category;
    }
}
