/*
 * Classifies an Fe value by checking the inclusive upper cut points 2.5, 5, 7.5 and 10 in order
 * and returning the first category whose cut point is met.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientFeEldafen : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        if (nutrientValue <= 2.5)
        {
            return SoilTestInterpretationCategory.VeryLow;
        }
        if (nutrientValue <= 5)
        {
            return SoilTestInterpretationCategory.Low;
        }
        if (nutrientValue <= 7.5)
        {
            return SoilTestInterpretationCategory.Medium;
        }
        if (nutrientValue <= 10)
        {
            return SoilTestInterpretationCategory.High;
        }
        // Reached above 10 or for NaN. For example, 7.5 gives Medium, 7.6 gives High and 10.1
        // gives VeryHigh.
        return SoilTestInterpretationCategory.VeryHigh;

    }
}
