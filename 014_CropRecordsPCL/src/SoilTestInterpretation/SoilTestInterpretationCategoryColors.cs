/*
 * Maps each interpretation category to a fixed SkiaSharp color built from red, green and blue
 * components, for drawing results. Categories without a case, including None, come back white.
 */
using SkiaSharp;

namespace CropRecordsPCL.SoilTestInterpretation;

public static class SoilTestInterpretationCategoryColors
{
    public static SKColor GetSKColor(SoilTestInterpretationCategory category)
    {
        switch (category)
        {
            case SoilTestInterpretationCategory.VeryLow:
                return new SKColor(160, 0, 0);

            case SoilTestInterpretationCategory.Low:
                return new SKColor(226, 101, 0);

            case SoilTestInterpretationCategory.Medium:
                return new SKColor(203, 225, 10);

            case SoilTestInterpretationCategory.High:
                return new SKColor(7, 167, 101);

            case SoilTestInterpretationCategory.VeryHigh:
                return new SKColor(2, 145, 207);

            // This branch also catches enum values cast from integers outside the named members.
            default:
                return SKColors.White;
        }
    }
}
