/*
 * Classifies an OM value into five categories using the exclusive upper bounds 1.5, 3, 4.5 and 6.
 * A value exactly on a bound moves up a category, so 1.5 is Low and 4.5 is High.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientOMBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        var category = SoilTestInterpretationCategory.None;

        if (nutrientValue < 1.5)
        {
            category = SoilTestInterpretationCategory.VeryLow;
        }
        else if (nutrientValue < 3)
        {
            category = SoilTestInterpretationCategory.Low;
        }
        else if (nutrientValue < 4.5)
        {
            category = SoilTestInterpretationCategory.Medium;
        }
        else if (nutrientValue < 6)
        {
            category = SoilTestInterpretationCategory.High;
        }
        else
        {
            // This branch covers 6 and above, and also NaN, because every < test is false for it.
            category = SoilTestInterpretationCategory.VeryHigh;
        }

        return category;
    }        
}
