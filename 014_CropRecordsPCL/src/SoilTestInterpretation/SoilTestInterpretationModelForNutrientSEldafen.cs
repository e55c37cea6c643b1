/*
 * Classifies an S value with exclusive cut points 6, 14, 30 and 40, checked in order. A boundary
 * value moves up a category: 6 is Low, not VeryLow.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientSEldafen : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        if (nutrientValue < 6)
        {
            return SoilTestInterpretationCategory.VeryLow;
        }
        if (nutrientValue <    14)
        {
            return SoilTestInterpretationCategory.Low;
        }
        if (nutrientValue < 30)
        {
            return SoilTestInterpretationCategory.Medium;
        }
        if (nutrientValue < 40)
        {
            return SoilTestInterpretationCategory.High;
        }
        // Reached at 40 and above, and also for NaN. For example, 39.9 gives High and 40 gives
        // VeryHigh.
        return SoilTestInterpretationCategory.VeryHigh;

    }
}
