/*
 * Classifies an N value by checking the inclusive upper cut points 20, 40, 60 and 80 in order and
 * returning the first category whose cut point is met.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientNEldafen : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        if (nutrientValue <= 20)
        {
            return SoilTestInterpretationCategory.VeryLow;
        }
        if (nutrientValue <= 40)
        {
            return SoilTestInterpretationCategory.Low;
        }
        if (nutrientValue <= 60)
        {
            return SoilTestInterpretationCategory.Medium;
        }
        if (nutrientValue <= 80)
        {
            return SoilTestInterpretationCategory.High;
        }
        // Reached above 80 or for NaN. For example, 80 gives High and 80.1 gives VeryHigh.
        return SoilTestInterpretationCategory.VeryHigh;

    }
}
