namespace CropRecordsPCL.QualeVex.HydrologyGrids;

public class HydrologyGridIntervalFactory
{
    public static HydrologyGridInterval GetHydrologyGridInterval(string interval)
    {
        // Matching is exact and case-sensitive; any other text, including null, falls back to
        // AtTime.
        switch (interval)
        {
            case "at time":
                return HydrologyGridInterval.AtTime;
            case "cumulative":
                return HydrologyGridInterval.Cumulative;
            default:
                return HydrologyGridInterval.AtTime;
        }
    }
}
