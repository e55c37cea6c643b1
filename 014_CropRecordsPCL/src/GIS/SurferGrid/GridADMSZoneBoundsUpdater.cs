/*
 * Widens the k-means zones of a grid by moving zone boundaries down, then recomputes each zone's
 * midpoint. It first calls GridZoneBoundsUpdater.DetermineZoneBounds so that grid.KMeansStats
 * holds fresh bounds. It then edits those arrays in place, which means the grid's own KMeansStats
 * object is changed. KMeansMin[0] is never moved, so the overall bottom stays where it was.
 * KMeansMax[9] and both index-10 bounds are never moved either.
 */
using System;

namespace CropRecordsPCL.GIS.SurferGrid
{
    //This class will find the max and min and make the range of 1 zone wider according to the 9-point scale for
    //the erosion info it is being colored by.

    public static class GridADMSZoneBoundsUpdater
    {
        /// <summary>
        /// Any zone bounds the grid already held are overwritten by the call below before the
        /// shifts are applied, so calling this twice does not shift them twice.
        /// </summary>
        public static void DetermineApproximateADMSZoneBounds(this Grid grid)
        {
            GridZoneBoundsUpdater.DetermineZoneBounds(grid);

            GridKMeansStats kmeans = grid.KMeansStats;

            // The unit of shift is the spread from zone 0's low to zone 9's high, divided by 256.
            // For example, a low of 0 and a high of 512 give a step of 2, so zone 1's low drops by
            // about 1.858.
            double rangeOfRangesForWiderZones = (kmeans.KMeansMax[9] - kmeans.KMeansMin[0])/256; //new 256
            
            double decreaseZone1LowPercentage = .928825073; //237 new 256
            double decreaseZone2LowPercentage = .869538367; //222 new 256
            double decreaseZone3LowPercentage = 0.818156554; //209 new 256
            double decreaseZone4LowPercentage = 0.766774741; //196 new 256
            double decreaseZone5LowPercentage = 0.715392929; //183 new 256
            double decreaseZone6LowPercentage = .652153775; //167 new 256
            double decreaseZone7LowPercentage = .57705728; //147 new 256
            double decreaseZone8LowPercentage = .505913231; //129 new 256
            double decreaseZone9LowPercentage = 0.391292265;

            
            // For i from 1 to 9, each KMeansMin[i] drops by the step times fraction i and is
            // rounded to 3 decimals.
            kmeans.KMeansMin[1] = Math.Round(kmeans.KMeansMin[1] - (rangeOfRangesForWiderZones * decreaseZone1LowPercentage),3);
            kmeans.KMeansMin[2] = Math.Round(kmeans.KMeansMin[2] - (rangeOfRangesForWiderZones * decreaseZone2LowPercentage),3);
            kmeans.KMeansMin[3] = Math.Round(kmeans.KMeansMin[3] - (rangeOfRangesForWiderZones * decreaseZone3LowPercentage),3);
            kmeans.KMeansMin[4] = Math.Round(kmeans.KMeansMin[4] - (rangeOfRangesForWiderZones * decreaseZone4LowPercentage),3);
            kmeans.KMeansMin[5] = Math.Round(kmeans.KMeansMin[5] - (rangeOfRangesForWiderZones * decreaseZone5LowPercentage),3);
            kmeans.KMeansMin[6] = Math.Round(kmeans.KMeansMin[6] - (rangeOfRangesForWiderZones * decreaseZone6LowPercentage),3);
            kmeans.KMeansMin[7] = Math.Round(kmeans.KMeansMin[7] - (rangeOfRangesForWiderZones * decreaseZone7LowPercentage),3);
            kmeans.KMeansMin[8] = Math.Round(kmeans.KMeansMin[8] - (rangeOfRangesForWiderZones * decreaseZone8LowPercentage),3);
            kmeans.KMeansMin[9] = Math.Round(kmeans.KMeansMin[9] - (rangeOfRangesForWiderZones * decreaseZone9LowPercentage),3);


            // KMeansMax[i] uses fraction i+1, the same fraction as KMeansMin[i+1]. If the two
            // bounds were equal before, they are still equal after. For example, with a step of 1,
            // a max[0] and min[1] of 10 both become 9.071.
            kmeans.KMeansMax[0] = Math.Round(kmeans.KMeansMax[0] - (rangeOfRangesForWiderZones * decreaseZone1LowPercentage),3);
            kmeans.KMeansMax[1] = Math.Round(kmeans.KMeansMax[1] - (rangeOfRangesForWiderZones * decreaseZone2LowPercentage),3);
            kmeans.KMeansMax[2] = Math.Round(kmeans.KMeansMax[2] - (rangeOfRangesForWiderZones * decreaseZone3LowPercentage),3);
            kmeans.KMeansMax[3] = Math.Round(kmeans.KMeansMax[3] - (rangeOfRangesForWiderZones * decreaseZone4LowPercentage),3);
            kmeans.KMeansMax[4] = Math.Round(kmeans.KMeansMax[4] - (rangeOfRangesForWiderZones * decreaseZone5LowPercentage),3);
            kmeans.KMeansMax[5] = Math.Round(kmeans.KMeansMax[5] - (rangeOfRangesForWiderZones * decreaseZone6LowPercentage),3);
            kmeans.KMeansMax[6] = Math.Round(kmeans.KMeansMax[6] - (rangeOfRangesForWiderZones * decreaseZone7LowPercentage),3);
            kmeans.KMeansMax[7] = Math.Round(kmeans.KMeansMax[7] - (rangeOfRangesForWiderZones * decreaseZone8LowPercentage),3);
            kmeans.KMeansMax[8] = Math.Round(kmeans.KMeansMax[8] - (rangeOfRangesForWiderZones * decreaseZone9LowPercentage),3);

            // Midpoints are rebuilt for all 11 entries, including index 10, whose bounds were not
            // shifted. For example, a min of 4 and a max of 10 give a midpoint of 7.
            for (int i = 0; i <= 10; i++)
            {
                kmeans.KMeansMid[i] = ((kmeans.KMeansMax[i] - kmeans.KMeansMin[i]) / 2) + kmeans.KMeansMin[i];
            }

        }

    }
}
