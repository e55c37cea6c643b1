/*
 * Classifies a Cl value into five categories using the inclusive upper bounds 5, 10, 20 and 40,
 * checked from the lowest up. For example, 20 is Medium and 20.1 is High.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientClBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        var category = SoilTestInterpretationCategory.None;

        // Zero and negative values also satisfy this test, so they are reported as VeryLow rather
        // than rejected.
        if (nutrientValue <= 5)
        {
            category = SoilTestInterpretationCategory.VeryLow;
        }
        else if (nutrientValue <= 10)
        {
            category = SoilTestInterpretationCategory.Low;
        }
        else if (nutrientValue <= 20)
        {
            category = SoilTestInterpretationCategory.Medium;
        }
        else if (nutrientValue <= 40)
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
