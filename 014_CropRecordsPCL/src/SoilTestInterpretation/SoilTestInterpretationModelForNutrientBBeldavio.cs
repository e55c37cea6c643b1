/*
 * Classifies a B test value into one of five categories by checking the thresholds 0.3, 0.6, 1.2
 * and 2 from the lowest up. Each bound is inclusive, so 0.6 is Low and 0.61 is Medium.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientBBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        var category = SoilTestInterpretationCategory.None;

        // Negative input lands here as VeryLow. NaN fails every comparison and falls through to
        // VeryHigh.
        if (nutrientValue <= 0.3)
        {
            category = SoilTestInterpretationCategory.VeryLow;
        }
        else if (nutrientValue <= 0.6)
        {
            category = SoilTestInterpretationCategory.Low;
        }
        else if (nutrientValue <= 1.2)
        {
            category = SoilTestInterpretationCategory.Medium;
        }
        else if (nutrientValue <= 2)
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
