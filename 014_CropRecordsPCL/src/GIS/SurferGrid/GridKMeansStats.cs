/*
 * Holds the maximum, middle and minimum value of each zone in three parallel lists, indexed by
 * zone number minus one. The cloner copies those values into new lists, so changes to a clone's
 * lists leave the source unchanged.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.GIS.SurferGrid
{
    public class GridKMeansStats
    {
        public List<double> KMeansMax { set; get; } = new List<double>();
        public List<double> KMeansMid { set; get; } = new List<double>();
        public List<double> KMeansMin { set; get; } = new List<double>();

        public double MinValueForZone(int zone)
        {
            // Zones are 1-based, so zone 1 reads index 0; a zone past the list's end makes the
            // List indexer throw ArgumentOutOfRangeException.
            return KMeansMin[zone-1];
        }

        public double MaxValueForZone(int zone)
        {
            return KMeansMax[zone-1];
        }
    }

    public static class GridKMeansStatsCloner
    {
        /// <summary>
        /// Empty source lists simply produce empty lists in the clone.
        /// </summary>
        public static GridKMeansStats Clone(this GridKMeansStats gridKMeansStats)
        {
            var retval = new GridKMeansStats();
            if (gridKMeansStats.KMeansMax.Count > 0)
            {
                foreach (var i in gridKMeansStats.KMeansMax)
                {
                    retval.KMeansMax.Add(i);
                }
            }
            if (gridKMeansStats.KMeansMid.Count > 0)
            {
                foreach (var i in gridKMeansStats.KMeansMid)
                {
                    retval.KMeansMid.Add(i);
                }
            }
            if (gridKMeansStats.KMeansMin.Count > 0)
            {
                foreach (var i in gridKMeansStats.KMeansMin)
                {
                    retval.KMeansMin.Add(i);
                }
            }

            return retval;
        }
    }
}
