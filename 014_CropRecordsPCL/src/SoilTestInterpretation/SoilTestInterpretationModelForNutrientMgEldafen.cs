/*
 * Classifies an Mg value by checking the inclusive upper cut points 83, 166, 250 and 400 in order.
 * The High band, from 250 to 400, is wider than the others.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientMgEldafen : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        if (nutrientValue <= 83)
        {
            return SoilTestInterpretationCategory.VeryLow;
        }
        if (nutrientValue <= 166)
        {
            return SoilTestInterpretationCategory.Low;
        }
        if (nutrientValue <= 250)
        {
            return SoilTestInterpretationCategory.Medium;
        }
        if (nutrientValue <= 400)
        {
            return SoilTestInterpretationCategory.High;
        }
        // Reached above 400 or for NaN. For example, 400 gives High and 401 gives VeryHigh.
        return SoilTestInterpretationCategory.VeryHigh;

    }
}
