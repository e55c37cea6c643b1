/*
 * Classifies an S value into five categories using the exclusive upper bounds 20, 30, 50 and 120.
 * A value on a bound goes to the higher category, so 30 is Medium and 120 is VeryHigh.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientSBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        var category = SoilTestInterpretationCategory.None;

        // Zero and negative values are VeryLow; NaN fails every < test and becomes VeryHigh.
        if (nutrientValue < 20)
        {
            category = SoilTestInterpretationCategory.VeryLow;
        }
        else if (nutrientValue < 30)
        {
            category = SoilTestInterpretationCategory.Low;
        }
        else if (nutrientValue < 50)
        {
            category = SoilTestInterpretationCategory.Medium;
        }
        else if (nutrientValue < 120)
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
