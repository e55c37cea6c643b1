/*
 * Enumerates fertilizer product names, tagging each member with its display text in a Description
 * attribute. An extension turns a member back into that text. Member names are identifiers and
 * cannot hold spaces, punctuation or a leading digit, so the Description keeps the exact text
 * instead.
 */
using System.ComponentModel;

namespace CropRecordsPCL.Alneto;

/// <summary>
/// Members get implicit values from declaration order, starting at 0 for ASF and 1 for AllPurpose.
/// Inserting a member shifts every later value, which matters wherever these are stored or compared
/// as numbers.
/// </summary>
public enum ProductNameType
{   
    [Description("A.S.F.")]
    ASF,
    [Description("All Purpose")]
    AllPurpose,
    /// <summary>
    /// This Description contains the text of A.S.F., so a substring match would hit both members.
    /// Only an exact comparison keeps them apart.
    /// </summary>
    [Description("AMMONIUM SULFATE (A.S.F.)")]
    AMMONIUM_SULFATE_ASF,
    [Description("ANHYDROUS AMMONIA")]
    ANHYDROUS_AMMONIA,
    [Description("A-N-H-20")]
    A_N_H_20,
    [Description("Barnyard")]
    Barnyard,
    [Description("BLACK RIVER")]
    BLACK_RIVER,
    /// <summary>
    /// CALCIUM_ACETATE and CALCIUM_NITRATE have separate Descriptions, so each gives its own string
    /// and text can be mapped back to a single member.
    /// </summary>
    [Description("CALCIUM ACETATE")]
    CALCIUM_ACETATE,
    [Description("B")]
    B,
    [Description("Blend")]
    Blend,
    [Description("Boron")]
    Boron,
    [Description("CALCIUM CHLORIDE")]
    CALCIUM_CHLORIDE,
    [Description("CALCIUM CYANAMIDE")]
    CALCIUM_CYANAMIDE,
    [Description("CALCIUM NITRATE")]
    CALCIUM_NITRATE,
    /// <summary>
    /// Identifiers cannot start with a digit, so names beginning with a number get a leading
    /// underscore. The Description keeps the text as written.
    /// </summary>
    [Description("10*34*0")]
    _10340,
    [Description("10*34*0* BORON")]
    _10340_BORON,
    [Description("Cert Ammonia")]
    Cert_Ammonia,
    [Description("Cert Urea")]
    Cert_Urea,
    [Description("Chicken Litter")]
    Chicken_Litter,
    [Description("Compost")]
    Compost,
    [Description("CUSTOM BLEND")]
    CUSTOM_BLEND,
    [Description("DAP")]
    DAP,
    [Description("Dolomite")]
    Dolomite,
    [Description("DOLOMITIC LIMESTONE")]
    DOLOMITIC_LIMESTONE,
    [Description("FERROUS SULPHATE")]
    FERROUS_SULPHATE,
    [Description("FORMULA 16")]
    FORMULA_16,
    [Description("FORMULA 22")]
    FORMULA_22,
    [Description("FORMULA 30")]
    FORMULA_30,
    [Description("FORMULA 4")]
    FORMULA_4,
    [Description("FORMULA 45")]
    FORMULA_45,
    [Description("GARDEN N")]
    GARDEN_N,
    [Description("GARDEN S")]
    GARDEN_S,
    [Description("GRANULAR SOP")]
    GRANULAR_SOP,
    [Description("Gypsum")]
    Gypsum,
    [Description("Horse Manure")]
    Horse_Manure,
    [Description("ICF A")]
    ICF_A,
    [Description("ICF A2")]
    ICF_A2,
    [Description("ICF K")]
    ICF_K,
    [Description("ICF L")]
    ICF_L,
    [Description("ICF P2")]
    ICF_P2,
    [Description("KCL")]
    KCL,
    [Description("KELP")]
    KELP,
    [Description("Lime")]
    Lime,
    [Description("LIME NITRATE")]
    LIME_NITRATE,
    [Description("Liquid")]
    Liquid,
    [Description("LIQUID BORON")]
    LIQUID_BORON,
    [Description("LIQUID ZINC")]
    LIQUID_ZINC,
    [Description("Manure")]
    Manure,
    [Description("Peat Moss")]
    Peat_Moss,
    [Description("Phosquest")]
    Phosquest,
    [Description("PHOSQUEST Z60")]
    PHOSQUEST_Z60,
    [Description("SOP")]
    SOP,
    [Description("SOP (NEW)")]
    SOP_NEW,
    [Description("Solubor")]
    Solubor,
    [Description("Sulpomag")]
    Sulpomag,
    [Description("Sulpomag XL")]
    Sulpomag_XL,
    [Description("Sulpomag XS")]
    Sulpomag_XS,
    [Description("Sulphur")]
    Sulphur,
    /// <summary>
    /// This Description and the one for Sulpomag_XS differ only by letter case. Text matched
    /// against Descriptions must therefore be compared case-sensitively to tell the two members
    /// apart.
    /// </summary>
    [Description("SULPOMAG XS")]
    SULPOMAG_XS,
    [Description("SUPERFOS")]
    SUPERFOS,
    [Description("TERM 10")]
    TERM_10,
    [Description("TERM 15")]
    TERM_15,
    [Description("TERM 20")]
    TERM_20,
    [Description("TERM 2040")]
    TERM_2040,
    [Description("TERM 2050")]
    TERM_2050,
    [Description("TERM 25")]
    TERM_25,
    [Description("TERM 30")]
    TERM_30,
    [Description("TERM 30/5")]
    TERM_30_SLASH_5,
    [Description("TERM 35")]
    TERM_35,
    [Description("Term 9-33-17S")]
    Term_9_33_17S,
    [Description("Ultra MAP")]
    Ultra_MAP,
    [Description("URAN 28")]
    URAN_28,
    [Description("URAN 28 BORON")]
    URAN_28_BORON,
    [Description("UREA")]
    UREA,
    [Description("ZINC BLEND")]
    ZINC_BLEND,
    [Description("ZINC SULPHATE")]
    ZINC_SULPHATE,
    [Description("FAN 17")]
    FAN_17,
    [Description("FAN 26")]
    FAN_26,
    [Description("FAN 28")]
    FAN_28
}

public static class AlnetoProductNameTypeExtensions
{
    /// <summary>
    /// Returns the Description when one is present and the member name otherwise. For example,
    /// ProductNameType.TERM_30_SLASH_5 gives "TERM 30/5". The lookup uses reflection on every call.
    /// </summary>
    public static string ToOriginalString(this ProductNameType product)
    {
        return Attribute.GetCustomAttribute(product.GetType().GetField(product.ToString()),
                    typeof(DescriptionAttribute)) is DescriptionAttribute attribute
            ? attribute.Description
            : product.ToString();
    }
}
