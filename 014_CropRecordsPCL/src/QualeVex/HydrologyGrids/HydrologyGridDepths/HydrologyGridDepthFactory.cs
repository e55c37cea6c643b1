/*
 * Maps a display label to a depth option, where each recognised label yields a new instance of a
 * member-less marker type, so callers tell depths apart by type. "Undeveloped Root Zone" gives
 * PotentialRootZoneHydrologyGridDepth and "Total Potential Root Zone" gives
 * TotalRootZoneGridDepth.
 */
namespace CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;

public class HydrologyGridDepthFactory
{
    public static IHydrologyGridDepth? HydrologyGridDepth(string? hydrologyDepth)
    {
        switch (hydrologyDepth)
        {
            case "Total Profile":
                return new TotalProfileHydrologyGridDepth();
            case "Evaporable Zone":
                return new EvaporableZoneHydrologyGridDepth();
            case "Developed Root Zone":
                return new RootZoneHydrologyGridDepth();
            case "Total Potential Root Zone":
                return new TotalRootZoneGridDepth();
            case "SubSoil":
                return new SubsoilHydrologyGridDepth();
            case "Undeveloped Root Zone":
                return new PotentialRootZoneHydrologyGridDepth();
        }

        // Matching is exact and case-sensitive, so null, unknown labels or labels with other case
        // or spacing all return null.
        return null;
    }
}
