/*
 * Checks one zone's sand, clay, organic matter, gravel, density factor and salinity against the
 * model's ranges; classification and starting moisture go unchecked.
 */
namespace CropRecordsPCL.WaterModel;

public static class HydrologyZoneSoilCompositionValidator
{
    public static bool ParametersForThisZoneAreWithinLimits(HydrologyZoneSoilComposition zone)
    {
        return SoilPropertiesRangeChecker.areTheseValuesWithinAccepableRanges(zone.Sand__percentage, zone.Clay__percentage, zone.OrganicMatter__percentage,
            zone.Gravels__percentage, zone.DensityFactor__unitless, zone.Salinity__DsPerM);
    }
}
