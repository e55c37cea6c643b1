using CropRecordsPCL.Helper;

namespace CropRecordsPCL.GIS.ElnoRex
{
    /// <summary>
    /// Flags images whose camera sat within TransportModeWidth of every other camera imaging at
    /// about the same time, which is what happens when cameras travel bunched together.
    /// </summary>
    public static class ElnoRexTransportModeFilter
    {
        private const double FeetToMeters = 0.3048;
        private const double TransportModeTimeComparisonRange = 6;
        private const int MaximumTransportModeFilterSwaCams = 32;
        const double TransportModeWidth = 9.144; //30ft

        public static HashSet<Guid> GetTransportModeExclusions(List<ElnoRexImageBase> images, List<ElnoRexImageBase> unidentifiedImages)
        {
            var elnoRexs = GetElnoRexsAndSortedImages(images, unidentifiedImages);
            // Each camera takes one bit of a 32-bit flag further down, so more cameras than that
            // cannot be told apart; no image is excluded then.
            if (elnoRexs.Count > MaximumTransportModeFilterSwaCams)
            {
                return new HashSet<Guid>(); //this number should never be so great
            }
            List<ElnoRexImageSet> imageSets = GetElnoRexImageSets(elnoRexs);
            return GetTransportModeExclusions(imageSets);
        }

        //is made public for testing purposes
        public static HashSet<Guid> GetTransportModeExclusions(List<ElnoRexImageSet> imageSets)
        {
            if (imageSets.Count == 0)
            {
                return new HashSet<Guid>(); //should never happen
            }

            var elnoRexConfigurationImageSets = GetElnoRexConfigurationImageSets(imageSets);

            var transportModeExclusions = new HashSet<Guid>();
            foreach (var kvp in elnoRexConfigurationImageSets)
            {
                List<ElnoRexImageSet> currFrameImageSets = kvp.Value;

                foreach (ElnoRexImageSet kimage in currFrameImageSets)
                {
                    // Sets are only built when the spread is at most TransportModeWidth, so a set
                    // lying exactly on the width is kept here and not excluded.
                    if (kimage.MaxDistanceBetweenImages < TransportModeWidth)
                    {
                        transportModeExclusions.Add(kimage.KeyImageID);
                    }
                }
            }

            return transportModeExclusions;
        }

        private static List<ElnoRexImageSet> GetElnoRexImageSets(Dictionary<string, List<ElnoRexImageBase>> elnoRexs)
        {
            List<ElnoRexImageSet> imageSets = [];

            // Cameras are indexed by their position in the dictionary, and that index is the
            // camera's bit in concurrentCamerasBitFlag.
            for (int currCamLoc = 0; currCamLoc < elnoRexs.Count; currCamLoc++)
            {
                var currCameraImages = elnoRexs.ElementAt(currCamLoc).Value;

                //this array holds the numbers of the images along the cameraPaths that were added with 
                //each currCameraImage during each iteration of the loop, to save us from having to search
                //every time through
                int[] cameraPathsCurrentLocation = new int[elnoRexs.Count];

                foreach (var currCameraImage in currCameraImages)
                {
                    SRVectorD3 currCameraPosition = new(currCameraImage.Longitude, currCameraImage.Latitude, 0);

                    var (cameraPositions, concurrentCamerasBitFlag) = GetConcurrentImagePositions(elnoRexs, cameraPathsCurrentLocation, currCamLoc, currCameraPosition, currCameraImage.LocalTimeTicks);
                    cameraPositions.Add(currCameraPosition);
                    // The key camera's own bit is set as well, so the flag names the whole group
                    // of cameras that were imaging at the same time.
                    concurrentCamerasBitFlag |= (uint)(1 << currCamLoc);
                    //cameraPaths.Count returns 1 if no ConcurrentImages
                    if (cameraPositions.Count > 1)
                    {
                        // Key layout: camera bit flag in the high 32 bits, whole days since
                        // ElnoRexEraStart in the low 32 bits. Cameras 0 and 2 on day 5 give (0b101
                        // << 32) | 5.
                        ulong imageHashMaybe = (ulong)concurrentCamerasBitFlag << 32;
                        //8-7-24 THis ElnoRex Era Start thing is probably not the best way to do this, because it assumes that cameras are all installed at the same time
                        //eventually that may be the case, but it is not true yet and we should investigate how to do better if sensitivity is too low
                        imageHashMaybe |= (ulong)(new DateTime(currCameraImage.LocalTimeTicks).Date - ElnoRexMapGeneration.ElnoRexEraStart).TotalDays;
                        var maxDistanceBetweenImages = GetMaxDistanceBetweenImages(cameraPositions);
                        if (maxDistanceBetweenImages <= TransportModeWidth)
                        {
                            // An image spacing of 0 is read as 65 feet; the feet value is then
                            // turned into metres.
                            double imageSpacing = currCameraImage.ImageSpacing == 0 ? 65 : currCameraImage.ImageSpacing;
                            imageSpacing = UnitConversion.ConvertUnits(imageSpacing, "feet", "m");               
                            ElnoRexImageSet imgSet = new(currCameraImage.ElnoRexImageID, imageHashMaybe, maxDistanceBetweenImages, imageSpacing);
                            imageSets.Add(imgSet);
                        }
                    }
                }
            }
            return imageSets;
        }

        //This next part uses indexes, so even though this is called for every image, it only iterates over the images that were NOT altered by previous calls
        private static (List<SRVectorD3> cameraPositions, uint concurrentCamerasBitFlag) GetConcurrentImagePositions(Dictionary<string, List<ElnoRexImageBase>> elnoRexs, int[] cameraPathsCurrentLocation, int currentCameraID, SRVectorD3 currentCameraImagePosition, long currentCameraImageLocalTimeTicks)
        {
            List<SRVectorD3> cameraPositions = new();
            uint concurrentCamerasBitFlag = 0;
            for (int forCameraID = 0; forCameraID < elnoRexs.Count; forCameraID++)
            {
                if (forCameraID != currentCameraID)
                {
                    var cameraImagesToMatchTimingWith = elnoRexs.ElementAt(forCameraID).Value;
                    //increment cameraPath to position of nearest camera image time, but don't overshoot
                    while (cameraPathsCurrentLocation[forCameraID] < cameraImagesToMatchTimingWith.Count
                        && cameraImagesToMatchTimingWith[cameraPathsCurrentLocation[forCameraID]].LocalTimeTicks < currentCameraImageLocalTimeTicks - TimeSpan.FromSeconds(TransportModeTimeComparisonRange).Ticks)
                    {
                        cameraPathsCurrentLocation[forCameraID]++;
                    }
                    //i is now the position of or just after the cameras time equals or is just after the Key camera image being processed
                    //now we calculate number of subPaths for this camera and store them in cameraPathsCurrentLocation
                    if (cameraPathsCurrentLocation[forCameraID] < cameraImagesToMatchTimingWith.Count
                        && TryGetNearestImagePosition(currentCameraImagePosition, currentCameraImageLocalTimeTicks, cameraImagesToMatchTimingWith, cameraPathsCurrentLocation[forCameraID], out SRVectorD3 nearestImagePosition))
                    {
                        cameraPositions.Add(nearestImagePosition);
                        concurrentCamerasBitFlag |= (uint)(1 << forCameraID);
                    }
                }
            }

            return (cameraPositions, concurrentCamerasBitFlag);
        }

        /// <summary>
        /// Largest pairwise distance, in the same units as the longitude and latitude inputs.
        /// Compares squared distances and takes one square root at the end. Returns 0 for fewer
        /// than two positions.
        /// </summary>
        private static double GetMaxDistanceBetweenImages(List<SRVectorD3> cameraPositions)
        {
            double maxDistanceToSquared = 0;
            for (int i = 0; i < cameraPositions.Count - 1; i++)
            {
                for (int j = i + 1; j < cameraPositions.Count; j++)
                {
                    double distanceToSquared = cameraPositions[i].DistanceToSquared(cameraPositions[j]);

                    if (distanceToSquared > maxDistanceToSquared)
                    {
                        maxDistanceToSquared = distanceToSquared;
                    }
                }
            }
            return Math.Sqrt(maxDistanceToSquared);
        }

        /// <summary>
        /// Groups the sets by configuration key, which is the same camera group on the same day.
        /// </summary>
        private static Dictionary<ulong, List<ElnoRexImageSet>> GetElnoRexConfigurationImageSets(List<ElnoRexImageSet> imageSets)
        {
            Dictionary<ulong, List<ElnoRexImageSet>> elnoRexConfigurationImageSets = new();
            foreach (var kimage in imageSets)
            {
                List<ElnoRexImageSet>? elnoRexImageset;
                if (!elnoRexConfigurationImageSets.TryGetValue(kimage.ElnoRexConfigurationID, out elnoRexImageset))
                {
                    elnoRexImageset = new List<ElnoRexImageSet>();
                    elnoRexConfigurationImageSets.Add(kimage.ElnoRexConfigurationID, elnoRexImageset);
                }
                elnoRexImageset.Add(kimage);
            }

            return elnoRexConfigurationImageSets;
        }

        /// <summary>
        /// Images are sorted by time before grouping, so each camera's list is in time order, as
        /// the forward-only index walk needs.
        /// </summary>
        private static Dictionary<string, List<ElnoRexImageBase>> GetElnoRexsAndSortedImages(List<ElnoRexImageBase> images, List<ElnoRexImageBase> unidentifiedImages)
        {
            List<ElnoRexImageBase> allElnorexImages = new();
            allElnorexImages.AddRange(images);
            allElnorexImages.AddRange(unidentifiedImages);

            var elnoRexs = new Dictionary<string, List<ElnoRexImageBase>>();
            var elnoRexImages = allElnorexImages.OrderBy(x => x.LocalTimeTicks);
            foreach (var currImage in elnoRexImages)
            {
                List<ElnoRexImageBase>? currElnoRexImages;
                if (!elnoRexs.TryGetValue(currImage.ElnoRexName, out currElnoRexImages))
                {
                    currElnoRexImages = new List<ElnoRexImageBase>();
                    elnoRexs.Add(currImage.ElnoRexName, currElnoRexImages);
                }
                currElnoRexImages.Add(currImage);
            }

            return elnoRexs;
        }
        /// <summary>
        /// Scans images up to 6 seconds after the key time. Each image is compared with the key
        /// position both as a point and as the midpoint to the next image. The closer of the two
        /// wins if it beats the best so far.
        /// </summary>
        private static bool TryGetNearestImagePosition(SRVectorD3 imagePosition, long imageLocalTimeTicks, List<ElnoRexImageBase> cameraPathToMatch, int cameraPathSubPathStartLocation, out SRVectorD3 nearestImagePosition)
        {
            bool nearestImagePositionFound = false;
            double minDistanceToSquared = double.MaxValue;
            nearestImagePosition = new();
            while (cameraPathSubPathStartLocation < cameraPathToMatch.Count
                && cameraPathToMatch[cameraPathSubPathStartLocation].LocalTimeTicks < imageLocalTimeTicks + TimeSpan.FromSeconds(TransportModeTimeComparisonRange).Ticks)
            {
                SRVectorD3 cameraImage = new(cameraPathToMatch[cameraPathSubPathStartLocation].Longitude, cameraPathToMatch[cameraPathSubPathStartLocation].Latitude, 0);
                //create another subPath vector if not the last one
                SRVectorD3 otherCameraImage = cameraImage;
                // The last image has no next one, so its midpoint is the image itself.
                if (cameraPathSubPathStartLocation + 1 < cameraPathToMatch.Count)
                {
                    otherCameraImage = new(cameraPathToMatch[cameraPathSubPathStartLocation + 1].Longitude, cameraPathToMatch[cameraPathSubPathStartLocation + 1].Latitude, 0);
                }
                SRVectorD3 midpOfImageSubPath = (otherCameraImage + cameraImage) / 2;

                double cameraImageDistanceToSquared = imagePosition.DistanceToSquared(cameraImage);
                double midpOfImageDistanceToSquared = imagePosition.DistanceToSquared(midpOfImageSubPath);

                // On a tie the midpoint is taken.
                if (cameraImageDistanceToSquared < midpOfImageDistanceToSquared && cameraImageDistanceToSquared < minDistanceToSquared)
                {
                    nearestImagePosition = cameraImage;
                    minDistanceToSquared = cameraImageDistanceToSquared;
                    nearestImagePositionFound = true;
                }
                else if (midpOfImageDistanceToSquared < minDistanceToSquared)
                {
                    nearestImagePosition = midpOfImageSubPath;
                    minDistanceToSquared = midpOfImageDistanceToSquared;
                    nearestImagePositionFound = true;
                }

                cameraPathSubPathStartLocation++;
            }
            return nearestImagePositionFound;
        }
    }
}
