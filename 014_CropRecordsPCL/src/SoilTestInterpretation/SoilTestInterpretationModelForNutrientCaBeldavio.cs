/*
 * Classifies a Ca value into five categories using the inclusive upper bounds 500, 1000, 1500 and
 * 2000, tested from the lowest up. For example, 1000 is Low and 1000.5 is Medium.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientCaBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        // Every branch below overwrites this value, so None is never returned; NaN input falls to
        // the else branch and gives VeryHigh.
        var category = SoilTestInterpretationCategory.None;

        if (nutrientValue <= 500)
        {
            category = SoilTestInterpretationCategory.VeryLow;
        }
        else if (nutrientValue <= 1000)
        {
            category = SoilTestInterpretationCategory.Low;
        }
        else if (nutrientValue <= 1500)
        {
            category = SoilTestInterpretationCategory.Medium;
        }
        else if (nutrientValue <= 2000)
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
