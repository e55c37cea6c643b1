/*
 * Classifies an N value into five categories using the inclusive upper bounds 10, 25, 40 and 60.
 * These are the same edges as the N grid color scale; for example, 40 is Medium and 40.1 is High.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientNBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        var category = SoilTestInterpretationCategory.None;

        if (nutrientValue <= 10)
        {
            category = SoilTestInterpretationCategory.VeryLow;
        }
        else if (nutrientValue <= 25)
        {
            category = SoilTestInterpretationCategory.Low;
        }
        else if (nutrientValue <= 40)
        {
            category = SoilTestInterpretationCategory.Medium;
        }
        else if (nutrientValue <= 60)
        {
            category = SoilTestInterpretationCategory.High;
        }
        else
        {
            // Values above 60 end here, and so does NaN, because every <= test is false for it.
            category = SoilTestInterpretationCategory.VeryHigh;
        }

        return category;
    }
}
