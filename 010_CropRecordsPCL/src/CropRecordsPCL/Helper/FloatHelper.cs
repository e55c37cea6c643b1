/*
 * Clamps a float into [min, max]; NaN passes through unchanged.
 */
namespace CropRecordsPCL.Helper;

public static class FloatHelper
{
    public static float Clamp(this float value, float min, float max)
    {
        return (value < min) ? min : (value > max) ? max : value;
    }
}
