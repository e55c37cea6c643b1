/*
 * Classifies a Zn value with exclusive cut points 0.3, 0.6, 1 and 2, checked in order. Because
 * each test is strictly less-than, boundary values fall into the higher category.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientZnEldafen : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        if (nutrientValue < 0.3)
        {
            return SoilTestInterpretationCategory.VeryLow;
        }
        if (nutrientValue <    0.6)
        {
            return SoilTestInterpretationCategory.Low;
        }
        if (nutrientValue < 1)
        {
            return SoilTestInterpretationCategory.Medium;
        }
        if (nutrientValue < 2)
        {
            return SoilTestInterpretationCategory.High;
        }
        // Reached at 2 and above, and also for NaN. For example, 0.6 gives Medium and 2 gives
        // VeryHigh.
        return SoilTestInterpretationCategory.VeryHigh;

    }
}
