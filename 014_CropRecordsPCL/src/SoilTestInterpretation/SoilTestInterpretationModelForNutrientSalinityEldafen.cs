/*
 * Classifies a salinity value by checking the inclusive upper cut points 0.25, 0.5, 0.75 and 2 in
 * order. High spans the wide range above 0.75 up to 2.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientSalinityEldafen : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        if (nutrientValue <= 0.25)
        {
            return SoilTestInterpretationCategory.VeryLow;
        }
        if (nutrientValue <= 0.5)
        {
            return SoilTestInterpretationCategory.Low;
        }
        if (nutrientValue <= 0.75)
        {
            return SoilTestInterpretationCategory.Medium;
        }
        if (nutrientValue <= 2)
        {
            return SoilTestInterpretationCategory.High;
        }
        // Reached above 2 or for NaN. For example, 0.75 gives Medium, 1 gives High and 2.01 gives
        // VeryHigh.
        return SoilTestInterpretationCategory.VeryHigh;

    }
}
