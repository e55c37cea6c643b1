/*
 * Classifies an Mn value by checking the inclusive upper cut points 0.5, 1, 2 and 10 in order.
 * High covers the wide span above 2 up to 10.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientMnEldafen : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        if (nutrientValue <= 0.5)
        {
            return SoilTestInterpretationCategory.VeryLow;
        }
        if (nutrientValue <= 1)
        {
            return SoilTestInterpretationCategory.Low;
        }
        if (nutrientValue <= 2)
        {
            return SoilTestInterpretationCategory.Medium;
        }
        if (nutrientValue <= 10)
        {
            return SoilTestInterpretationCategory.High;
        }
        // Reached above 10 or for NaN. For example, 2 gives Medium, 2.1 gives High and 10.5 gives
        // VeryHigh.
        return SoilTestInterpretationCategory.VeryHigh;

    }
}
