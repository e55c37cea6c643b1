/*
 * Finds the first and last colour index assigned to a zone by scanning forward or backward. It
 * returns -1 when the zone never occurs.
 */
namespace CropRecordsPCL.GIS.SwatMaps;

public static class SwatZones0to254ZoneLimitsFinder
{
    public static int FindMinIndexForZone(this SwatZones0to254 swatZones0To254, int zoneNumber)
    {
        for (int i = 0; i < swatZones0To254.Count; i++)
        {
            // The two ends bound the zone but do not show that it is contiguous; slots between
            // them may belong to other zones.
            if (swatZones0To254[i].Value == zoneNumber)
            {
                return i;
            }
        }
        return -1;
    }
    public static int FindMaxIndexForZone(this SwatZones0to254 swatZones0To254, int zoneNumber)
    {
        for (int i = swatZones0To254.Count - 1; i >= 0; i--)
        {
            if (swatZones0To254[i].Value == zoneNumber)
            {
                return i;
            }
        }
        return -1;
    }    
}
