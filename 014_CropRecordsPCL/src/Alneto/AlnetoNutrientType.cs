/*
 * Lists the nutrient codes for the export's nutrient column. An extension returns a member's
 * Description text and falls back to the lowercased member name.
 */
using System.ComponentModel;

namespace CropRecordsPCL.Alneto;

public enum AlnetoNutrientType
{
    [Description("lime")]
    lime,

    [Description("gypsum")]
    gypsum,

    [Description("n")]
    n,

    [Description("p")]
    p,

    [Description("k")]
    k,

    [Description("s")]
    s,

    [Description("b")]
    b,

    [Description("fe")]
    fe,

    [Description("mn")]
    mn,

    [Description("mo")]
    mo,

    [Description("cu")]
    cu,

    [Description("zn")]
    zn,

    [Description("cl")]
    cl,
}

public static class AlnetoNutrientTypeExtensions
{
    /// <summary>
    /// Example: AlnetoNutrientType.fe gives "fe" from its Description. Every named member here has
    /// a Description, so the lowercase fallback is not reached for them.
    /// </summary>
    public static string ToLowerCaseString(this AlnetoNutrientType nutrient)
    {
        return Attribute.GetCustomAttribute(nutrient.GetType().GetField(nutrient.ToString()),
                    typeof(DescriptionAttribute)) is DescriptionAttribute attribute
            ? attribute.Description
            : nutrient.ToString().ToLower();
    }
}
