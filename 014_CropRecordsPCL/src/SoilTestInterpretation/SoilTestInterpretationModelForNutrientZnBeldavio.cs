/*
 * Classifies a Zn value into five categories using the exclusive upper bounds 0.3, 0.5, 1 and 2. A
 * value on a bound moves up, so 0.5 is Medium and 2 is VeryHigh.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientZnBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        var category = SoilTestInterpretationCategory.None;

        if (nutrientValue < 0.3)
        {
            category = SoilTestInterpretationCategory.VeryLow;
        }
        else if (nutrientValue < 0.5)
        {
            category = SoilTestInterpretationCategory.Low;
        }
        else if (nutrientValue < 1)
        {
            category = SoilTestInterpretationCategory.Medium;
        }
        else if (nutrientValue < 2)
        {
            category = SoilTestInterpretationCategory.High;
        }
        else
        {
            // This branch catches 2 and above, and also NaN, because every < comparison is false
            // for it.
            category = SoilTestInterpretationCategory.VeryHigh;
        }

        return category;
    }
}
