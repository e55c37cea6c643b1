/*
 * Classifies an Mg value into five categories using the inclusive upper bounds 100, 150, 250 and
 * 400. The bands widen as values rise, so Medium spans 150 to 250 and High spans 250 to 400; for
 * example, 400 is High.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientMgBeldavio : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        var category = SoilTestInterpretationCategory.None;

        if (nutrientValue <= 100)
        {
            category = SoilTestInterpretationCategory.VeryLow;
        }
        else if (nutrientValue <= 150)
        {
            category = SoilTestInterpretationCategory.Low;
        }
        else if (nutrientValue <= 250)
        {
            category = SoilTestInterpretationCategory.Medium;
        }
        else if (nutrientValue <= 400)
        {
            category = SoilTestInterpretationCategory.High;
        }
        else
        {
            // Values above 400 end here, and so does NaN, because it fails every comparison.
            category = SoilTestInterpretationCategory.VeryHigh;
        }

        return category;
    }
}
