/*
 * Classifies a Cu value by checking the inclusive upper cut points 0.2, 0.4, 0.6 and 0.8 in order
 * and returning the first category whose cut point is met.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientCuEldafen : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        if (nutrientValue <= 0.2)
        {
            return SoilTestInterpretationCategory.VeryLow;
        }
        if (nutrientValue <= 0.4)
        {
            return SoilTestInterpretationCategory.Low;
        }
        if (nutrientValue <= 0.6)
        {
            return SoilTestInterpretationCategory.Medium;
        }
        if (nutrientValue <= 0.8)
        {
            return SoilTestInterpretationCategory.High;
        }
        // Reached above 0.8 or for NaN. For example, a reading of 0.8 returns High, while 0.81
        // returns VeryHigh.
        return SoilTestInterpretationCategory.VeryHigh;

    }
}
