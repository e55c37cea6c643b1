/*
 * Chooses which named statistics series to use for a detection type. A type whose underscored,
 * lowercased name starts with "crop" resolves to the crop-prefixed key whose first ZoneStatistics
 * entry has the highest Average. One starting with "weeds" resolves to the weeds-prefixed key with
 * the lowest first Average. Any other type comes back with its spaces turned into underscores, and
 * a null dictionary gives an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.ElnoRex
{
    public class ZoneStatistics_Manager
    {

        /// <summary>
        /// Return the detection type of choice.
        /// </summary>
        public static string GetDetectionType(string detectionTypeToProcess, Dictionary<string, List<ZoneStatistics>> statistics)
        {
            try
            {
                if (statistics == null) { return ""; }

                // Underscores replace spaces before the prefix tests, so "Crop Health" becomes
                // "Crop_Health"; a null detectionTypeToProcess throws here.
                var detection = detectionTypeToProcess.Replace(" ", "_");

                var optimalStatistic = detection;

                if (detection.ToLowerInvariant().StartsWith("crop"))
                {
                    // Starting at -1 lets any non-negative average win the first comparison, and
                    // the strict > keeps the first enumerated key on ties.
                    double currMax = -1;
                    var currBestName = string.Empty;

                    foreach (var entry in statistics.Where(x => x.Key.ToLowerInvariant().StartsWith("crop")))
                    {
                        var zoneStatistics = entry.Value;

                        // Empty series are skipped because only element 0 is compared.
                        if (zoneStatistics.Count == 0) continue;

                        if (zoneStatistics[0].Average > currMax)
                        {
                            // The stored maximum keeps its fraction, so a later 12.4 does not
                            // beat an earlier 12.9.
                            currMax = zoneStatistics[0].Average;
                            currBestName = entry.Key;
                        }
                    }

                    // Stays empty when no crop key has a non-empty series whose average beats -1.
                    optimalStatistic = currBestName;
                }
                else if (detection.ToLowerInvariant().StartsWith("weeds"))
                {
                    // With int.MaxValue as the start, any realistic average replaces it at the
                    // first non-empty series.
                    double currMin = int.MaxValue;
                    var currBestName = string.Empty;

                    foreach (var entry in statistics.Where(x => x.Key.ToLowerInvariant().StartsWith("weeds")))
                    {
                        var zoneStatistics = entry.Value;

                        if (zoneStatistics.Count == 0) continue;

                        if (zoneStatistics[0].Average < currMin)
                        {
                            // The fraction is kept here too: a later 3.5 beats a stored 3.9.
                            currMin = zoneStatistics[0].Average;
                            currBestName = entry.Key;
                        }
                    }

                    optimalStatistic = currBestName;
                }

                return optimalStatistic;
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so callers see the same exception they
                // would without the try.
                throw;
            }
        }
    }
}
