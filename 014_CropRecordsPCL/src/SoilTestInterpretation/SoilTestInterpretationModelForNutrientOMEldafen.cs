/*
 * Classifies an OM value with exclusive cut points 1.5, 3, 4.5 and 6, checked in order. Because
 * each test is strictly less-than, a boundary value falls into the higher category.
 */
namespace CropRecordsPCL.SoilTestInterpretation;

public class SoilTestInterpretationModelForNutrientOMEldafen : SoilTestInterpretationModelForNutrient
{
    public override SoilTestInterpretationCategory GetSoilTestInterpretationCategory(double nutrientValue)
    {
        // For example, 1.49 is VeryLow but 1.5 is Low, and 6 itself goes on to VeryHigh. NaN fails
        // every test and also ends as VeryHigh.
        if (nutrientValue < 1.5)
        {
            return SoilTestInterpretationCategory.VeryLow;
        }
        if (nutrientValue <    3)
        {
            return SoilTestInterpretationCategory.Low;
        }
        if (nutrientValue < 4.5)
        {
            return SoilTestInterpretationCategory.Medium;
        }
        if (nutrientValue < 6)
        {
            return SoilTestInterpretationCategory.High;
        }
        return SoilTestInterpretationCategory.VeryHigh;

    }
}
