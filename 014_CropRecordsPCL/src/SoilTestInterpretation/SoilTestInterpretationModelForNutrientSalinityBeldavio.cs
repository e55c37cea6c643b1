/*
 * Classifies a salinity value into five categories using the inclusive upper bounds 0.2, 1, 2 and
 * 4, tested from the lowest up. For example, 4 is High and 4.1 is VeryHigh.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientSalinityBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        var category = SoilTestInterpretationCategory.None;

        if (nutrientValue <= 0.2)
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
        else if (nutrientValue <= 4)
        {
            category = SoilTestInterpretationCategory.High;
        }
        else
        {
            // Values above 4 end here, and so does NaN, because it fails every comparison.
            category = SoilTestInterpretationCategory.VeryHigh;
        }

        return category;
    }
}
