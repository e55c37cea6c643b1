/*
 * Classifies a P Olsen value into five categories using the inclusive upper bounds 8, 15, 30 and
 * 40. This is the model registered for Nutrient_P; for example, 30 is Medium and 30.5 is High.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientPOlsenBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        var category = SoilTestInterpretationCategory.None;

        if (nutrientValue <= 8)
        {
            category = SoilTestInterpretationCategory.VeryLow;
        }
        else if (nutrientValue <= 15)
        {
            category = SoilTestInterpretationCategory.Low;
        }
        else if (nutrientValue <= 30)
        {
            category = SoilTestInterpretationCategory.Medium;
        }
        else if (nutrientValue <= 40)
        {
            category = SoilTestInterpretationCategory.High;
        }
        else
        {
            // Values above 40 end here, and so does NaN, because it fails every <= test.
            category = SoilTestInterpretationCategory.VeryHigh;
        }

        return category;
    }
}
