/*
 * Classifies a CCE value into five categories using the inclusive upper bounds 1, 2.5, 5 and 10.
 * These are tested in rising order, so the first bound reached wins: 2.5 gives Low and 2.6 gives
 * Medium.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientCCEBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        var category = SoilTestInterpretationCategory.None;

        if (nutrientValue <= 1)
        {
            category = SoilTestInterpretationCategory.VeryLow;
        }
        else if (nutrientValue <= 2.5)
        {
            category = SoilTestInterpretationCategory.Low;
        }
        else if (nutrientValue <= 5)
        {
            category = SoilTestInterpretationCategory.Medium;
        }
        else if (nutrientValue <= 10)
        {
            category = SoilTestInterpretationCategory.High;
        }
        else
        {
            // Everything above 10 ends here, and so does NaN, because it fails every <= test.
            category = SoilTestInterpretationCategory.VeryHigh;
        }

        return category;
    }
}
