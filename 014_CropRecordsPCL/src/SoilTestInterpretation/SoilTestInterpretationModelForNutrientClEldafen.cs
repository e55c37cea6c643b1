/*
 * Classifies a Cl value by checking the inclusive upper cut points 15, 30, 40 and 60 in order. The
 * steps are not even: Medium spans 10 units, High spans 20.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientClEldafen : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        if (nutrientValue <= 15)
        {
            return SoilTestInterpretationCategory.VeryLow;
        }
        if (nutrientValue <= 30)
        {
            return SoilTestInterpretationCategory.Low;
        }
        if (nutrientValue <= 40)
        {
            return SoilTestInterpretationCategory.Medium;
        }
        if (nutrientValue <= 60)
        {
            return SoilTestInterpretationCategory.High;
        }
        // Reached above 60, and also for NaN, since every comparison with NaN is false. For
        // example, 60 gives High and 61 gives VeryHigh.
        return SoilTestInterpretationCategory.VeryHigh;

    }
}
