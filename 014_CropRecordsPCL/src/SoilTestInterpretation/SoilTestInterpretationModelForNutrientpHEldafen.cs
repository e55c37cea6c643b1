/*
 * Classifies a pH value with exclusive cut points 5.5, 6.5, 7.5 and 8.5, checked in order. Every
 * category except VeryHigh spans exactly one pH unit.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientpHEldafen : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        if (nutrientValue < 5.5)
        {
            return SoilTestInterpretationCategory.VeryLow;
        }
        if (nutrientValue <    6.5)
        {
            return SoilTestInterpretationCategory.Low;
        }
        if (nutrientValue < 7.5)
        {
            return SoilTestInterpretationCategory.Medium;
        }
        if (nutrientValue < 8.5)
        {
            return SoilTestInterpretationCategory.High;
        }
        // Reached at 8.5 and above, and also for NaN. For example, 7.49 gives Medium, 7.5 gives
        // High and 8.5 gives VeryHigh.
        return SoilTestInterpretationCategory.VeryHigh;

    }
}
