/*
 * Classifies a Ca value by checking the inclusive upper cut points 500, 1000, 1500 and 2000 in
 * order and returning the first category whose cut point is met.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientCaEldafen : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        if (nutrientValue <= 500)
        {
            return SoilTestInterpretationCategory.VeryLow;
        }
        if (nutrientValue <= 1000)
        {
            return SoilTestInterpretationCategory.Low;
        }
        if (nutrientValue <= 1500)
        {
            return SoilTestInterpretationCategory.Medium;
        }
        if (nutrientValue <= 2000)
        {
            return SoilTestInterpretationCategory.High;
        }
        // Reached only above 2000 or for NaN. For example, 2000 is High and 2000.5 is VeryHigh,
        // because each test uses less-than-or-equal.
        return SoilTestInterpretationCategory.VeryHigh;

    }
}
