/*
 * Classifies Zn for corn and dry beans, using the thresholds registered under the suffixed Zn key.
 * The exclusive upper bounds are checked in order: 0.3, 1, 1 and 2.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientZnForCornAndDryBeansBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        var category = SoilTestInterpretationCategory.None;

        // Traced through the chain, 0.29 is VeryLow, 0.5 is Low, 1 is High and 2 is VeryHigh; NaN
        // also ends as VeryHigh.
        if (nutrientValue < 0.3)
        {
            category = SoilTestInterpretationCategory.VeryLow;
        }
        else if (nutrientValue < 1)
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
            category = SoilTestInterpretationCategory.VeryHigh;
        }

        return category;
    }
}
