/*
 * Picks a zone number for a value. A caller-supplied zone from 0 to 10 wins. Otherwise the value
 * is matched against the grid's K-means ranges.
 */
using System;

namespace CropRecordsPCL.GIS.SurferGrid
{
	public static class GridSwatZoneFinder
	{
        /// <summary>
        /// Returns the zone given in IWantToOverrideThisZone if it is 0-10, otherwise the zone found from the K-means bounds.
        /// </summary>
        public static int WhatZoneIsThisPointIn(this Grid g, double value, int IWantToOverrideThisZone)
        {
            // 0 counts as a valid override. -1 or 11 fall through to the K-means search.
            if (IWantToOverrideThisZone >= 0 && IWantToOverrideThisZone <= 10)
            {
                return IWantToOverrideThisZone;
            }

            return g.WhatZoneIsThisPointInByUsingKNNBounds(value);
        }

        public static int WhatZoneIsThisPointInByUsingKNNBounds(this Grid g, double value)
        {
            var stats = g.KMeansStats;

            // An empty max list triggers the zone bounds to be worked out before the search.
            if (stats.KMeansMax.Count == 0)
            {
                GridZoneBoundsUpdater.DetermineZoneBounds(g);
            }

            // Ranges are closed at both ends and are tested in order, so a shared boundary goes to
            // the earlier zone. With [0,10] and [10,20], the value 10 gives zone 1.
            for (int i = 0; i < stats.KMeansMin.Count; i++)
            {
                if (stats.KMeansMin[i] <= value && value <= stats.KMeansMax[i])
                {
                    return i + 1;
                }
            }

            // This is reached when no range contains the value.
            throw new Exception("GRID ERROR: WhatZoneIsThisPointIn: Zone classification failed for value " + value.ToString());

        }
    }
}
