/*
 * Classifies a K value into five categories using the inclusive upper bounds 100, 150, 200 and
 * 250, tested in rising order. For example, 250 is High and 251 is VeryHigh.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientKBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        var category = SoilTestInterpretationCategory.None;

        // Any value up to and including 100, including zero or negatives, is VeryLow; NaN skips
        // every test and becomes VeryHigh.
        if (nutrientValue <= 100)
        {
            category = SoilTestInterpretationCategory.VeryLow;
        }
        else if (nutrientValue <= 150)
        {
            category = SoilTestInterpretationCategory.Low;
        }
        else if (nutrientValue <= 200)
        {
            category = SoilTestInterpretationCategory.Medium;
        }
        else if (nutrientValue <= 250)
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
