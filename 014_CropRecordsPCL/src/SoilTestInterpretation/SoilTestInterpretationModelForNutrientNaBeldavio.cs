/*
 * Classifies an Na value into five categories using the inclusive upper bounds 40, 80, 120 and
 * 160, spaced evenly and tested in rising order. For example, 120 is Medium and 121 is High.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientNaBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        var category = SoilTestInterpretationCategory.None;

        if (nutrientValue <= 40)
        {
            category = SoilTestInterpretationCategory.VeryLow;
        }
        else if (nutrientValue <= 80)
        {
            category = SoilTestInterpretationCategory.Low;
        }
        else if (nutrientValue <= 120)
        {
            category = SoilTestInterpretationCategory.Medium;
        }
        else if (nutrientValue <= 160)
        {
            category = SoilTestInterpretationCategory.High;
        }
        else
        {
            // Values above 160 end here, and so does NaN, because it fails every comparison.
            category = SoilTestInterpretationCategory.VeryHigh;
        }

        return category;
    }
}
