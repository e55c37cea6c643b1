/*
 * Maps a crop planting to one crop enum value by testing its combined crops-and-varieties text
 * against an ordered chain of case-insensitive substring checks. The first test that matches wins,
 * so narrower or compound names are checked before the broader words they contain. A planting that
 * names several crops is mapped by whichever test comes first in the chain, not by the order of
 * crops in the text. Names that match nothing, including an empty string, give UNDEFINED.
 */
using System;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Alneto;

/// <summary>
/// Provides methods to convert crop names to <see cref="AlnetoCropNameType"/> values.
/// </summary>
[SRDISingletonAsInterfaces]
public class AlnetoCropNameTypeFactory : IAlnetoCropNameTypeFactory
{
    /// <summary>
    /// Converts the crops planted in a crop planting to the corresponding <see cref="AlnetoCropNameType"/>.
    /// </summary>
    /// <param name="cropPlanting">The crop planting.</param>
    /// <returns>The corresponding <see cref="AlnetoCropNameType"/>.</returns>
    public AlnetoCropNameType FromCropPlanting(ICropPlanting cropPlanting)
    {
        // The whole planting is reduced to one string, so every test below sees all crops and
        // varieties at once; the string must not be null, since each Contains call would then
        // throw NullReferenceException.
        string cropName = cropPlanting.CropsAndVarietiesPlantedString();

        // Check for various crop names and return corresponding enum value
        if (cropName.Contains("alfalfa", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.ALFALFA;
        // Order matters from here: for a planting text such as "Barley, Peas", this test returns
        // BARLEY before the pea test is reached, because the order of crops in the text plays no
        // part.
        if (cropName.Contains("barley", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.BARLEY;
        // Soybean is tested before the generic bean checks, because "soybean" also contains "bean"
        // and would otherwise fall through to DRY_BEAN, FABA_BEAN or BEANS.
        if (cropName.Contains("soybean", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.SOYBEANS;
        if (cropName.Contains("bean", StringComparison.OrdinalIgnoreCase) && cropName.Contains("dry", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.DRY_BEAN;
        if (cropName.Contains("bean", StringComparison.OrdinalIgnoreCase) && cropName.Contains("faba", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.FABA_BEAN;
        // Reached only when neither "dry" nor "faba" appears alongside "bean"; the two compound
        // tests above must stay ahead of this catch-all.
        if (cropName.Contains("bean", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.BEANS;
        if (cropName.Contains("canola", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.CANOLA;
        // Peanut, chickpea and pearl millet all contain "pea", so they must all be tested before
        // the PEAS catch-all below; "pearl millet" maps to MILLET here, ahead of the generic
        // millet test much further down.
        if (cropName.Contains("peanut", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.PEANUT;
        if (cropName.Contains("chickpea", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.CHICKPEAS;
        if (cropName.Contains("pearl millet", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.MILLET;
        if (cropName.Contains("pea", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.PEAS;
        // Corn silage is tested before sweet corn and popcorn, so "sweet corn silage" maps to
        // CORN_SILAGE; plain CORN is the last corn test.
        if (cropName.Contains("corn", StringComparison.OrdinalIgnoreCase) && cropName.Contains("silage", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.CORN_SILAGE;
        if (cropName.Contains("sorghum", StringComparison.OrdinalIgnoreCase) && cropName.Contains("silage", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.SORGHUM_SILAGE;
        if (cropName.Contains("sorghum", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.SORGHUM;
        if (cropName.Contains("corn", StringComparison.OrdinalIgnoreCase) && cropName.Contains("sweet", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.SWEET_CORN;
        if (cropName.Contains("corn", StringComparison.OrdinalIgnoreCase) && cropName.Contains("pop", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.POP_OR_ORN_CORN;
        if (cropName.Contains("corn", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.CORN;
        if (cropName.Contains("durum", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.DURUM;
        if (cropName.Contains("flax", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.FLAX;
        if (cropName.Contains("lentil", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.LENTILS;
        if (cropName.Contains("mixed", StringComparison.OrdinalIgnoreCase) && cropName.Contains("forage", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.MIXED_FORAGE;
        if (cropName.Contains("mustard", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.MUSTARD;
        if (cropName.Contains("oat", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.OATS;
        // Sweet potato must come before the plain potato test, otherwise every potato name would
        // map to POTATOES.
        if (cropName.Contains("potato", StringComparison.OrdinalIgnoreCase) && cropName.Contains("sweet", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.SWEET_POTATO;
        if (cropName.Contains("potato", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.POTATOES;
        if (cropName.Contains("sunflower", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.SUNFLOWERS;
        // Ryegrass is matched before the rye tests because it contains "rye"; spring and fall rye
        // are then separated from plain RYE by the season word.
        if (cropName.Contains("ryegrass", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.RYEGRASS;
        if (cropName.Contains("rye", StringComparison.OrdinalIgnoreCase) && cropName.Contains("spring", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.RYE_SPRING;
        if (cropName.Contains("rye", StringComparison.OrdinalIgnoreCase) && cropName.Contains("fall", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.RYE_FALL;
        if (cropName.Contains("rye", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.RYE;
        if (cropName.Contains("camelina", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.CAMELINA;
        // Wheatgrass and buckwheat both contain "wheat" and so are tested before the wheat pair;
        // after them, any wheat name without "winter" defaults to WHEAT_SPRING, and "durum wheat"
        // never gets here because durum is tested earlier.
        if (cropName.Contains("wheatgrass", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.WHEATGRASS;
        if (cropName.Contains("buckwheat", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.BUCKWHEAT;
        if (cropName.Contains("wheat", StringComparison.OrdinalIgnoreCase) && cropName.Contains("winter", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.WHEAT_WINTER;
        if (cropName.Contains("wheat", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.WHEAT_SPRING;
        if (cropName.Contains("clover", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.CLOVER;
        if (cropName.Contains("cotton", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.COTTON;
        if (cropName.Contains("hay", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.HAY;
        // Sunn hemp needs both words; any other hemp name falls to HEMP.
        if (cropName.Contains("sunn", StringComparison.OrdinalIgnoreCase) && cropName.Contains("hemp", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.SUNN_HEMP;
        if (cropName.Contains("hemp", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.HEMP;
        if (cropName.Contains("millet", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.MILLET;
        if (cropName.Contains("orchard", StringComparison.OrdinalIgnoreCase) && cropName.Contains("grass", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.ORCHARDGRASS;
        // Upland rice needs both words and comes before the general rice test, which takes every
        // other rice name.
        if (cropName.Contains("upland", StringComparison.OrdinalIgnoreCase) && cropName.Contains("rice", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.RICE_UPLAND;
        if (cropName.Contains("rice", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.RICE;
        if (cropName.Contains("pumpkin", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.PUMPKIN;
        if (cropName.Contains("tomato", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.TOMATO;
        if (cropName.Contains("radish", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.RADISH;
        if (cropName.Contains("safflower", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.SAFFLOWER;
        if (cropName.Contains("speltz", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.SPELTZ;
        if (cropName.Contains("miscanthus", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.MISCANTHUS;
        if (cropName.Contains("switchgrass", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.SWITCHGRASS;
        if (cropName.Contains("teff", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.TEFF;
        if (cropName.Contains("pasture", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.PASTURE;
        if (cropName.Contains("sugar", StringComparison.OrdinalIgnoreCase) && cropName.Contains("beet", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.SUGAR_BEET;
        if (cropName.Contains("triticale", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.TRITICALE;
        if (cropName.Contains("turnip", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.TURNIP;
        if (cropName.Contains("watermelon", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.WATERMELON;
        if (cropName.Contains("vetch", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.VETCH;
        // A name needs both "grass" and "annual" here; grasses already matched by name above, such
        // as ryegrass or orchard grass, never reach it.
        if (cropName.Contains("grass", StringComparison.OrdinalIgnoreCase) && cropName.Contains("annual", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.GRASS_ANNUAL;
        // Cover crops are matched in two stages: the name must contain both "cover" and "crop",
        // then a qualifier picks the type. Without a recognised qualifier the block returns
        // nothing and matching continues below, so "cover crop" alone ends as UNDEFINED unless it
        // also contains "canary".
        if (cropName.Contains("cover", StringComparison.OrdinalIgnoreCase) && cropName.Contains("crop", StringComparison.OrdinalIgnoreCase))
        {
            // Blend is tested before species, so a name with "alternative", "blend" and "species"
            // gives the blend type.
            if (cropName.Contains("alternative", StringComparison.OrdinalIgnoreCase) && cropName.Contains("blend", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.ALTERNATIVE_BLEND_COVER_CROP;
            if (cropName.Contains("alternative", StringComparison.OrdinalIgnoreCase) && cropName.Contains("species", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.ALTERNATIVE_SINGLE_SPECIES_COVER_CROP;
            if (cropName.Contains("basic", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.BASIC_COVER_CROP;
            if (cropName.Contains("legume", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.LEGUME_COVER_CROP;
            if (cropName.Contains("premium", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.PREMIUM_COVER_CROP_MIX;
            if (cropName.Contains("traditional", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.TRADITIONAL_BLEND_COVER_CROP;
        }
        // Canary seed is the final test, placed after the cover crop block, so it is only reached
        // when no earlier crop word matched.
        if (cropName.Contains("canary", StringComparison.OrdinalIgnoreCase)) return AlnetoCropNameType.CANARY_SEED;

        // If no matches return Undefined
        return AlnetoCropNameType.UNDEFINED;
    }
}
