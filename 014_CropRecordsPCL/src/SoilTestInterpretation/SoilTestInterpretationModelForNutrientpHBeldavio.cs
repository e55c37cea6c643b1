/*
 * Classifies a pH value into five categories using the exclusive upper bounds 5.5, 6.5, 7.5 and
 * 8.5. A value on a bound moves up, so 7 is Medium and 7.5 is High.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientpHBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        var category = SoilTestInterpretationCategory.None;

        if (nutrientValue < 5.5)
        {
            category = SoilTestInterpretationCategory.VeryLow;
        }
        else if (nutrientValue < 6.5)
        {
            category = SoilTestInterpretationCategory.Low;
        }
        else if (nutrientValue < 7.5)
        {
            category = SoilTestInterpretationCategory.Medium;
        }
        else if (nutrientValue < 8.5)
        {
            category = SoilTestInterpretationCategory.High;
        }
        else
        {
            // This branch covers 8.5 and above, and also NaN, because NaN fails every < test.
            category = SoilTestInterpretationCategory.VeryHigh;
        }

        return category;
    }
}
