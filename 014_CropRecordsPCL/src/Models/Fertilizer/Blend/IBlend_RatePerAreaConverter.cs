/*
 * Declares a static class in the blend namespace that has no members.
 */
namespace CropRecordsPCL.Models.Fertilizer.Blend;

public static class IBlend_RatePerAreaConverter
{
}
