/*
 * Classifies a CCE value by checking the inclusive upper cut points 1, 2.5, 5 and 10 in order and
 * returning the first category whose cut point is met.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientCCEEldafen : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        // Zero and negative values land here too. A value of exactly 1 is VeryLow, while 1.01
        // moves on to Low.
        if (nutrientValue <= 1)
        {
            return SoilTestInterpretationCategory.VeryLow;
        }
        if (nutrientValue <= 2.5)
        {
            return SoilTestInterpretationCategory.Low;
        }
        if (nutrientValue <= 5)
        {
            return SoilTestInterpretationCategory.Medium;
        }
        if (nutrientValue <= 10)
        {
            return SoilTestInterpretationCategory.High;
        }
        return SoilTestInterpretationCategory.VeryHigh;

    }
}
