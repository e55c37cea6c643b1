/*
 * Classifies a K value by checking the inclusive upper cut points 40, 80, 120 and 160 in order and
 * returning the first category whose cut point is met.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientKEldafen : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        if (nutrientValue <= 40)
        {
            return SoilTestInterpretationCategory.VeryLow;
        }
        if (nutrientValue <= 80)
        {
            return SoilTestInterpretationCategory.Low;
        }
        if (nutrientValue <= 120)
        {
            return SoilTestInterpretationCategory.Medium;
        }
        if (nutrientValue <= 160)
        {
            return SoilTestInterpretationCategory.High;
        }
        
        // Reached above 160 or for NaN. For example, 160 gives High and 161 gives VeryHigh.
        return SoilTestInterpretationCategory.VeryHigh;

    }
}
