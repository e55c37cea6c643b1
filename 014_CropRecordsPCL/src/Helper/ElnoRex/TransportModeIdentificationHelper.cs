/*
 * Finds images from two different sources, keyed by ElnoRexName, that were taken close together in
 * both time and place, and returns them as the set to exclude. The two input collections are
 * merged, sorted by local time and grouped by name. Pairing runs only when there are exactly two
 * groups. In each pair the image from the second group must be within ten seconds and 9.144 metres
 * of the image from the first group. Every image that takes part in a pair goes into the returned
 * set.
 */
using CropRecordsPCL.Models.ElnoRex;

namespace CropRecordsPCL.Helper.ElnoRex
{
    public static class TransportModeIdentificationHelper
    {
        private const double FeetToMeters = 0.3048;

        /// <summary>
        /// Time tolerance in seconds, turned into ticks when the pairs are built.
        /// </summary>
        private const long TransportModeTimeComparisonRange = 10L;

        private const int MaximumTransportModeFilterElnoRexs = 2;

        /// <summary>
        /// Largest horizontal distance in metres allowed between paired images; it is compared as a
        /// square so no square root is needed.
        /// </summary>
        private const double TransportModeWidth = 9.144;
        public static HashSet<ElnoRexImageRecord> GetTransportModeExclusions(
            HashSet<ElnoRexImageRecord> images,
            IEnumerable<ElnoRexImageRecord> unidentifiedImages)
        {
            var elnoRexs = GetElnoRexsAndSortedImages(images, unidentifiedImages);

            // More than the maximum number of elnoRexs found, cannot assume pass based filtering
            if (elnoRexs.Count > MaximumTransportModeFilterElnoRexs)
            {
                return new HashSet<ElnoRexImageRecord>();
            }

            // With zero or one group GetTransportImagePairs returns no pairs too, so only exactly
            // two groups can give exclusions.
            return GetUniqueImageRecords(GetTransportImagePairs(elnoRexs));
        }

        private static HashSet<ElnoRexImageRecord> GetUniqueImageRecords(
            List<(ElnoRexImageRecord Image1, ElnoRexImageRecord Image2)> imagePairs)
        {
            // Set semantics matter: a second-group image matched by several first-group images
            // still appears once.
            HashSet<ElnoRexImageRecord> imageRecords = new HashSet<ElnoRexImageRecord>();
            foreach (var pair in imagePairs)
            {
                var image1 = pair.Image1;
                var image2 = pair.Image2;
                imageRecords.Add(image1);
                imageRecords.Add(image2);
            }

            return imageRecords;
        }

        private static List<(ElnoRexImageRecord Image1, ElnoRexImageRecord Image2)> GetTransportImagePairs(
            Dictionary<string, List<ElnoRexImageRecord>> elnoRexs)
        {
            // 10 s × 10,000,000 ticks per second gives 100,000,000 ticks.
            long timeComparisonRangeTicks = TransportModeTimeComparisonRange * TimeSpan.TicksPerSecond;
            List<(ElnoRexImageRecord Image1, ElnoRexImageRecord Image2)> imagePairs = new List<(ElnoRexImageRecord Image1, ElnoRexImageRecord Image2)>();
            HashSet<Guid> pairedImages = new HashSet<Guid>();
            var elnoRexList = elnoRexs.Values.ToList();
            if (elnoRexList.Count != 2)
            {
                return imagePairs;
            }

            var elnoRex1Images = elnoRexList[0];
            var elnoRex2Images = elnoRexList[1];
            foreach (var image1 in elnoRex1Images)
            {
                if (pairedImages.Contains(image1.ElnoRexImageId))
                {
                    continue;
                }

                // Z is fixed at 0, so only the UTM easting/northing distance counts.
                var point1 = new SRVectorD3(image1.LongitudeUtm, image1.LatitudeUtm, 0);
                foreach (var image2 in elnoRex2Images)
                {
                    // The window is inclusive, so images exactly ten seconds apart still qualify.
                    if (Math.Abs(image1.LocalTimeTicks - image2.LocalTimeTicks) > timeComparisonRangeTicks)
                    {
                        continue;
                    }

                    var point2 = new SRVectorD3(image2.LongitudeUtm, image2.LatitudeUtm, 0);

                    double distSqrd = point1.DistanceToSquared(point2);

                    // 9.144² is about 83.61 m², so an image 9 m away (81) passes and one 10 m away
                    // (100) is skipped.
                    if (distSqrd > (TransportModeWidth * TransportModeWidth))
                    {
                        continue;
                    }

                    imagePairs.Add((image1, image2));

                    pairedImages.Add(image1.ElnoRexImageId);
                    // Stopping at the first match gives each first-group image one partner at
                    // most, and it is the earliest in time. Second-group images are never marked,
                    // so they can be paired again.
                    break;
                }
            }

            return imagePairs;
        }

        private static Dictionary<string, List<ElnoRexImageRecord>> GetElnoRexsAndSortedImages(
            IEnumerable<ElnoRexImageRecord> images,
            IEnumerable<ElnoRexImageRecord> unidentifiedImages)
        {
            var allImages = new List<ElnoRexImageRecord>();
            allImages.AddRange(images);
            allImages.AddRange(unidentifiedImages);
            Dictionary<string, List<ElnoRexImageRecord>> elnoRexs = new Dictionary<string, List<ElnoRexImageRecord>>();
            // Sorting before grouping leaves each name's list in ascending time order, which the
            // first-match pairing depends on.
            foreach (var image in allImages.OrderBy(x => x.LocalTimeTicks))
            {
                // Inputs are merged first, so the grouped lists no longer record which collection
                // an image came from.
                if (!elnoRexs.TryGetValue(image.ElnoRexName, out List<ElnoRexImageRecord>? value))
                {
                    value = new List<ElnoRexImageRecord>();
                    elnoRexs.Add(image.ElnoRexName, value);
                }

                value.Add(image);
            }

            return elnoRexs;
        }
    }
}
