/*
 * Classifies a POlsen value by checking the inclusive upper cut points 3, 7, 11 and 15 in order
 * and returning the first category whose cut point is met.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientPOlsenEldafen : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        if (nutrientValue <= 3)
        {
            return SoilTestInterpretationCategory.VeryLow;
        }
        if (nutrientValue <= 7)
        {
            return SoilTestInterpretationCategory.Low;
        }
        if (nutrientValue <= 11)
        {
            return SoilTestInterpretationCategory.Medium;
        }
        if (nutrientValue <= 15)
        {
            return SoilTestInterpretationCategory.High;
        }
        // Reached above 15 or for NaN. For example, 15 gives High and 15.5 gives VeryHigh.
        return SoilTestInterpretationCategory.VeryHigh;

    }
}
