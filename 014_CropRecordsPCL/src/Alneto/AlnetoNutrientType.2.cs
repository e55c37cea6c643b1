/*
 * Four nutrient kinds, each tagged with a lowercase Description string.
 */
using System.ComponentModel;

namespace CropRecordsPCL.Alneto;

public enum AlnetoNutrientType
{
    [Description("nitrogen")]
    NITROGEN,
    [Description("phosphorous")]
    PHOSPHOROUS,
    [Description("potash")]
    POTASH,
    [Description("sulfur")]
    SULFUR
}
