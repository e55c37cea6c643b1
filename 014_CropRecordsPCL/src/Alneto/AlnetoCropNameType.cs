/*
 * Crop names, each tagged with a Description string. A title-case group comes first, then a
 * snake_case group, and UNDEFINED ends the list. Members take implicit integer values in
 * declaration order, so inserting one mid-list shifts the value of every later member.
 */
using System.ComponentModel;

namespace CropRecordsPCL.Alneto;

public enum AlnetoCropNameType
{
    /// <summary>
    /// Descriptions in this first group use title case and may contain spaces and hyphens, as in
    /// "Rye - Fall" and "Wheat - Spring".
    /// </summary>
    [Description("Alfalfa")]
    ALFALFA,
    [Description("Barley")]
    BARLEY,
    [Description("Beans")]
    BEANS,
    [Description("Canola")]
    CANOLA,
    [Description("Chickpeas")]
    CHICKPEAS,
    [Description("Corn")]
    CORN,
    [Description("Durum")]
    DURUM,
    [Description("Flax")]
    FLAX,
    [Description("Lentils")]
    LENTILS,
    [Description("Mixed Forage")]
    MIXED_FORAGE,
    [Description("Mustard")]
    MUSTARD,
    [Description("Oats")]
    OATS,
    [Description("Peas")]
    PEAS,
    [Description("Potatoes")]
    POTATOES,
    [Description("Rye - Fall")]
    RYE_FALL,
    [Description("Soybeans")]
    SOYBEANS,
    [Description("Sunflowers")]
    SUNFLOWERS,
    [Description("Wheat - Spring")]
    WHEAT_SPRING,
    [Description("Wheat - Winter")]
    WHEAT_WINTER,
    /// <summary>
    /// From here on, descriptions switch to lowercase snake_case strings, roughly alphabetical by
    /// member.
    /// </summary>
    [Description("alternative_blend_cover_crop")]
    ALTERNATIVE_BLEND_COVER_CROP,
    [Description("alternative_single_species_cover_crop")]
    ALTERNATIVE_SINGLE_SPECIES_COVER_CROP,
    [Description("basic_cover_crop")]
    BASIC_COVER_CROP,
    [Description("buckwheat")]
    BUCKWHEAT,
    [Description("camelina")]
    CAMELINA,
    [Description("clover")]
    CLOVER,
    [Description("corn_silage")]
    CORN_SILAGE,
    [Description("cotton")]
    COTTON,
    [Description("dry_bean")]
    DRY_BEAN,
    [Description("faba_bean")]
    FABA_BEAN,
    [Description("grass_annual")]
    GRASS_ANNUAL,
    [Description("hay")]
    HAY,
    [Description("hemp")]
    HEMP,
    [Description("legume_cover_crop")]
    LEGUME_COVER_CROP,
    [Description("millet")]
    MILLET,
    [Description("miscanthus")]
    MISCANTHUS,
    [Description("orchardgrass")]
    ORCHARDGRASS,
    [Description("pasture")]
    PASTURE,
    [Description("peanut")]
    PEANUT,
    [Description("pop_or_orn_corn")]
    POP_OR_ORN_CORN,
    [Description("premium_cover_crop_mix")]
    PREMIUM_COVER_CROP_MIX,
    [Description("pumpkin")]
    PUMPKIN,
    [Description("radish")]
    RADISH,
    [Description("rice")]
    RICE,
    [Description("rice_upland")]
    RICE_UPLAND,
    [Description("rye")]
    RYE,
    [Description("rye_spring")]
    RYE_SPRING,
    [Description("ryegrass")]
    RYEGRASS,
    [Description("safflower")]
    SAFFLOWER,
    [Description("sorghum")]
    SORGHUM,
    [Description("sorghum_silage")]
    SORGHUM_SILAGE,
    [Description("speltz")]
    SPELTZ,
    [Description("sugar_beet")]
    SUGAR_BEET,
    [Description("sunn_hemp")]
    SUNN_HEMP,
    [Description("sweet_corn")]
    SWEET_CORN,
    [Description("sweet_potato")]
    SWEET_POTATO,
    [Description("switchgrass")]
    SWITCHGRASS,
    [Description("teff")]
    TEFF,
    [Description("tomato")]
    TOMATO,
    [Description("traditional_blend_cover_crop")]
    TRADITIONAL_BLEND_COVER_CROP,
    [Description("triticale")]
    TRITICALE,
    [Description("turnip")]
    TURNIP,
    [Description("vetch")]
    VETCH,
    [Description("watermelon")]
    WATERMELON,
    /// <summary>
    /// These two members carry the snake_case spellings of the wheat crops, while WHEAT_SPRING and
    /// WHEAT_WINTER above keep the title-case forms. A lookup by description string therefore lands
    /// on a different member depending on which spelling it matches.
    /// </summary>
    [Description("wheat_spring")]
    WHEAT_SPRING_LOWERCASE,
    [Description("wheat_winter")]
    WHEAT_WINTER_LOWERCASE,
    [Description("wheatgrass")]
    WHEATGRASS,
    /// <summary>
    /// CANARY_SEED sits after WHEATGRASS rather than in alphabetical place, and its description
    /// "canaryseed" has no underscore although the member name has one.
    /// </summary>
    [Description("canaryseed")]
    CANARY_SEED,
    /// <summary>
    /// UNDEFINED is last, so it holds the highest implicit value, and default(AlnetoCropNameType)
    /// is ALFALFA, not UNDEFINED.
    /// </summary>
    [Description("undefined")]
    UNDEFINED
}
