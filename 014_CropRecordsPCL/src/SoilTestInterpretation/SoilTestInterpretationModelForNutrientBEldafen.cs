/*
 * Classifies a B value by checking the inclusive upper cut points 0.4, 0.8, 1.2 and 1.6 from
 * lowest to highest and returning the first category whose cut point is met.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientBEldafen : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        if (nutrientValue <= 0.4)
        {
            return SoilTestInterpretationCategory.VeryLow;
        }
        if (nutrientValue <= 0.8)
        {
            return SoilTestInterpretationCategory.Low;
        }
        if (nutrientValue <= 1.2)
        {
            return SoilTestInterpretationCategory.Medium;
        }
        if (nutrientValue <= 1.6)
        {
            return SoilTestInterpretationCategory.High;
        }
        
        // Reached above 1.6, and also for NaN, because every comparison with NaN is false. For
        // example, 1.6 gives High and 1.61 gives VeryHigh.
        return SoilTestInterpretationCategory.VeryHigh;

    }
}
