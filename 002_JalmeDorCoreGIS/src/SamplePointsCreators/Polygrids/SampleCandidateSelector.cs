/*
 * Picks sample locations from a candidate list in three passes that share one HashSet: first per
 * landform, then topping up zones 1 to 10, then topping up each soil polygon. The caller's list is
 * first shuffled in place with a fixed seed, so the result repeats for the same input order. Each
 * pass walks edge-distance thresholds from 5 down to 1 and, within each, size thresholds from 10
 * down to 1, taking larger candidates first and stopping once its quota is met. Only the landform
 * pass enforces spacing between picks, and only it ignores what is already in the shared set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalmeDor.Core.GIS.SamplePointsCreators.Polygrids
{
    public static class SampleCandidateSelector
    {
        /// <summary>
        /// Outer loop of every pass: edge-distance thresholds run from strictest to loosest, so a
        /// lower one is used only when all sizes at the higher one left the quota unmet.
        /// </summary>
        private static int[] distanceRequirements = new int[] { 5, 4, 3, 2, 1 };
        /// <summary>
        /// Inner loop: size thresholds run from largest to smallest. Each threshold re-queries the
        /// candidates, so a looser pass sees what stricter passes left plus the newly qualifying
        /// candidates.
        /// </summary>
        private static int[] sizeRequirements = new int[] { 10, 8, 6, 4, 3, 2, 1 };

        /// <summary>
        /// Returns the union of all three passes with no instance repeated, or an empty list for no
        /// candidates. targetCellCount serves as the per-landform target and as the per-polygon
        /// total. The list comes from HashSet enumeration, which is not guaranteed to follow
        /// selection order.
        /// </summary>
        public static List<SampleLocation> SelectOptimalCandidates(
            int targetCellCount,
            List<SampleLocation> allCandidates,
            List<int> sampleableLandFormIDs,
            List<int> landformsToSampleIDs
        ) {
            int allPossibleZones = 10;
            // Integer division comes first: a target of 25 gives 25 / 10 = 2, times 2 = 4 per
            // zone. Any target under 10 gives 0, and ProcessZones then adds nothing.
            int samplesPerZone = (targetCellCount / allPossibleZones) * 2;

            // Shared by all three passes; later passes count and exclude what earlier ones put
            // here.
            HashSet<SampleLocation> selectedCandidates = new HashSet<SampleLocation>();

            // Average candidates per requested point, taken as a side length: 1000 candidates, a
            // target of 10 and 2 landforms give sqrt(1000 / 20) ≈ 7.07. The Max keeps the divisor
            // at least 1 when the target or the landform list is zero.
            double fishNetSpacing = Math.Sqrt(allCandidates.Count / Math.Max(1.0, targetCellCount * landformsToSampleIDs.Count));

            // Spacing between points of one landform, in the units of X and Y: 7.07 * 0.7 ≈ 4.95.
            // The floor of 3 applies when candidates are sparse.
            double intraLandformMinDistance = Math.Max(3.0, fishNetSpacing * 0.7);

            // The fixed seed makes the shuffle, and therefore the whole selection, repeat for the
            // same input order.
            Random random = new Random(42);
            // Fisher-Yates shuffle of the caller's list in place. OrderByDescending is stable, so
            // candidates that tie on the sort keys keep this shuffled order, and ties are broken
            // pseudo-randomly rather than by input position.
            for (int i = allCandidates.Count - 1; i > 0; i--)
            {
                int swapIndex = random.Next(i + 1);
                (allCandidates[i], allCandidates[swapIndex]) = (allCandidates[swapIndex], allCandidates[i]);
            }

            // Process each land form
            ProcessLandforms(
                targetCellCount,
                allCandidates,
                sampleableLandFormIDs,
                landformsToSampleIDs,
                selectedCandidates,
                intraLandformMinDistance
            );

            // Process each zone
            ProcessZones(
                allCandidates,
                allPossibleZones,
                samplesPerZone,
                selectedCandidates
            );

            // Process each soil polygon
            ProcessSoilPolygonIDs(
                targetCellCount,
                allCandidates,
                selectedCandidates
            );

            // Return final list
            return selectedCandidates.ToList();
        }

        /// <summary>
        /// Runs ProcessLandform for each requested ID that is also sampleable, in the order of
        /// landformsToSampleIDs. A requested ID missing from sampleableLandFormIDs is skipped
        /// without any message.
        /// </summary>
        private static void ProcessLandforms(
            int targetCellCount,
            List<SampleLocation> allCandidates,
            List<int> sampleableLandFormIDs,
            List<int> landformsToSampleIDs,
            HashSet<SampleLocation> selectedCandidates,
            double intraLandformMinDistance
        ) {
            foreach (int landformID in landformsToSampleIDs) {
                if (!sampleableLandFormIDs.Contains(landformID)) {
                    continue;
                }

                ProcessLandform(
                    landformID,
                    targetCellCount,
                    allCandidates,
                    selectedCandidates,
                    intraLandformMinDistance
                );
            }
        }

        /// <summary>
        /// Counts picks per zone once, before any zone is topped up. The snapshot stays correct
        /// because ProcessZone only adds candidates of its own zone. Zones outside
        /// 1..allPossibleZones are never topped up.
        /// </summary>
        private static void ProcessZones(
            List<SampleLocation> allCandidates,
            int allPossibleZones,
            int samplesPerZone,
            HashSet<SampleLocation> selectedCandidates
        ) {
            // Initialize a dictionary to count selected candidates per zone
            Dictionary<int, int> zoneIDs = new Dictionary<int, int>();
            for (int zoneID = 1; zoneID <= allPossibleZones; zoneID++)
            {
                int selectedCountForZone = selectedCandidates.Count(c => c.ZoneID == zoneID);
                zoneIDs[zoneID] = selectedCountForZone; 
            }

            for (int zoneID = 1; zoneID <= allPossibleZones; zoneID++)
            {
                // A zone already at or above samplesPerZone, for example from landform picks, gets
                // nothing more.
                int currentZoneCount = zoneIDs[zoneID];

                // Only process if we need more candidates for this zone
                if (currentZoneCount < samplesPerZone)
                {
                    ProcessZone(
                        zoneID,
                        allCandidates,
                        samplesPerZone,
                        selectedCandidates,
                        currentZoneCount
                    );
                }
            }
        }

        /// <summary>
        /// Gives every soil polygon that has at least one candidate up to targetCellCount selected
        /// points in total. Picks from the earlier passes count toward that total.
        /// </summary>
        private static void ProcessSoilPolygonIDs(
            int targetCellCount,
            List<SampleLocation> allCandidates,
            HashSet<SampleLocation> selectedCandidates
        ) {
            List<string> soilPolygonIDs = allCandidates.Select(c => c.SoilPolygonID).Distinct().ToList();

            foreach (string soilPolygonID in soilPolygonIDs)
            {
                // Count currently selected for this polygon
                int selectedForPolygon = selectedCandidates.Count(c => c.SoilPolygonID == soilPolygonID);

                // If we need more candidates for this polygon
                if (selectedForPolygon < targetCellCount)
                {
                    // Get unselected candidates for this polygon
                    List<SampleLocation> availableCandidates = allCandidates
                        .Where(c => c.SoilPolygonID == soilPolygonID)
                        .Except(selectedCandidates)
                        .ToList();

                    // Calculate how many more are needed
                    int neededCount = Math.Min(targetCellCount - selectedForPolygon, availableCandidates.Count);

                    // neededCount is zero once every candidate of the polygon is selected. With a
                    // target of 5, 2 selected and 1 left, it is min(3, 1) = 1. With 0 left it is
                    // 0, and the call is skipped.
                    if (neededCount > 0)
                    {
                        ProcessSoilPolygonID(
                            soilPolygonID,
                            selectedCandidates,
                            availableCandidates,
                            neededCount
                        );
                    }
                }
            }
        }

        // Process a single landform
        private static void ProcessLandform(
            int landformID,
            int targetCellCount,
            List<SampleLocation> allCandidates,
            HashSet<SampleLocation> selectedCandidates, // Candidates selected *before* this landform's processing
            double intraLandformMinDistance
        ) {
            // Picks up to targetCellCount points of one landform, first with spacing and then
            // without it, and merges them into the shared set only at the end. Points already in
            // the shared set are not excluded, so each landform's count starts from zero.
            Console.WriteLine($"Processing Landform {landformID} (target: {targetCellCount} candidates)...");

            // These will store candidates selected *within* this landform's processing
            HashSet<SampleLocation> selectedForThisLandform = new HashSet<SampleLocation>();

            foreach (int minDistance in distanceRequirements)
            {
                foreach (int minSize in sizeRequirements)
                {
                    // Keeps candidates of this landform that meet the current thresholds, drops
                    // this landform's earlier picks, and sorts by largest Size first.
                    var availableCandidates = allCandidates
                                                .Where(c => c.LandformID == landformID &&
                                                            c.DistanceFromEdge >= minDistance &&
                                                            c.Size >= minSize)
                                                .Except(selectedForThisLandform) // Exclude already selected from this landform
                                                .OrderByDescending(c => c.Size)
                                                .ToList();

                    if (availableCandidates.Any())
                    {
                        Console.WriteLine($"  Requirements: DistanceFromEdge >= {minDistance}, Size >= {minSize} ({availableCandidates.Count} available)");

                        List<SampleLocation> selectedInPass = new List<SampleLocation>();

                        // Phase 1: Try to strictly adhere to intraLandformMinDistance
                        int remainingSpotsInPass = targetCellCount - selectedForThisLandform.Count;

                        foreach (var candidate in availableCandidates)
                        {
                            // remainingSpotsInPass caps this pass, so the landform never exceeds
                            // targetCellCount.
                            if (selectedInPass.Count >= remainingSpotsInPass) break; // Don't select more than needed

                            double intraMinDistOkToUse = intraLandformMinDistance; // Base intra distance

                            // Spacing loosens as the landform fills. With a target of 10 and a
                            // base of 4.95, more than 3 picks gives 3.465, and more than 7 gives
                            // 4.95 * 0.35 ≈ 1.73. The count used excludes this pass's own picks,
                            // so the factor changes only between passes.
                            if (selectedForThisLandform.Count > targetCellCount * 0.3)
                                intraMinDistOkToUse *= 0.7;
                            if (selectedForThisLandform.Count > targetCellCount * 0.7)
                                intraMinDistOkToUse *= 0.5;

                            // We need to pass a combined list of already selected points for the *current landform*
                            // (from selectedForThisLandform) AND points selected in this current pass (selectedInPass)
                            // to the distance check.
                            HashSet<SampleLocation> combinedCurrentSelection = new HashSet<SampleLocation>(selectedForThisLandform);
                            // Picks from this pass are included, so points chosen in the same pass
                            // are spaced from each other too.
                            combinedCurrentSelection.UnionWith(selectedInPass);

                            if (IsIntraLandformMinDistanceOk(candidate, combinedCurrentSelection, intraMinDistOkToUse))
                            {
                                selectedInPass.Add(candidate);
                            }
                        }

                        // Phase 2: If not enough, relax spatial constraint to meet quantity/quality
                        int totalAfterPhase1 = selectedForThisLandform.Count + selectedInPass.Count;
                        // Phase 2 tops up with the largest remaining candidates of this pass,
                        // without any spacing check. With a target of 10, 3 earlier picks and 4
                        // spaced picks, it takes 3 more.
                        if (totalAfterPhase1 < targetCellCount)
                        {
                            int spatiallyFilledCount = selectedInPass.Count;

                            // Take additional best candidates from this pass without spatial checks
                            var additionalCandidates = availableCandidates
                                .Except(selectedInPass) // Ensure we don't re-add
                                .Take(targetCellCount - totalAfterPhase1);

                            selectedInPass.AddRange(additionalCandidates);
                            Console.WriteLine($"    Spatial constraints filled {spatiallyFilledCount}, added {selectedInPass.Count - spatiallyFilledCount} for quality");
                        }

                        // Add selected candidates from this pass to the landform's temporary collection
                        foreach (var candidate in selectedInPass)
                        {
                            // A pick here cannot repeat an earlier one, since availableCandidates
                            // already excluded this set.
                            selectedForThisLandform.Add(candidate);
                        }
                        Console.WriteLine($"    Added {selectedInPass.Count} candidates, total for landform: {selectedForThisLandform.Count}");

                        // If we've met or exceeded the target, we can break out of all loops for this landform
                        if (selectedForThisLandform.Count >= targetCellCount)
                        {
                            Console.WriteLine($"  Landform {landformID}: Reached target of {targetCellCount} candidates");
                            // Leaves only the size loop; the check after the size loop leaves the
                            // distance loop.
                            break;
                        }
                    }
                }
                if (selectedForThisLandform.Count >= targetCellCount)
                {
                    break;
                }
            }

            // After all passes for this landform are done, add them to the main selectedCandidates
            foreach (var candidate in selectedForThisLandform)
            {
                // Merges into the shared set; the HashSet ignores a candidate that is already
                // there.
                selectedCandidates.Add(candidate);
            }

            Console.WriteLine($"  Landform {landformID}: Final count {selectedForThisLandform.Count} candidates");
        }

        // Process a single zone
        private static void ProcessZone(
            int zoneID,
            List<SampleLocation> allCandidates,
            int samplesPerZone,
            HashSet<SampleLocation> selectedCandidates, // Overall selected candidates (before this zone)
            int currentCount // How many candidates this zone already has
        ) {
            // needed is positive here, since ProcessZones calls this only when currentCount is
            // below samplesPerZone.
            int needed = samplesPerZone - currentCount; // How many more this zone needs

            Console.WriteLine($"Processing Zone {zoneID} (needs {needed} more candidates)...");

            // These will store candidates selected *within* this zone's processing
            HashSet<SampleLocation> selectedForThisZone = new HashSet<SampleLocation>();

            // Try each combination of requirements
            foreach (int minDistance in distanceRequirements)
            {
                // Unlike the landform pass, each query here excludes the shared set. Only unchosen
                // points, from any landform, can fill the zone, and no spacing check applies.
                foreach (int minSize in sizeRequirements)
                {
                    // Find unselected candidates with this zone that meet both requirements
                    var availableCandidates = allCandidates
                                                .Where(c => c.ZoneID == zoneID &&
                                                            c.DistanceFromEdge >= minDistance &&
                                                            c.Size >= minSize)
                                                .Except(selectedCandidates) // Exclude overall selected
                                                .Except(selectedForThisZone) // Exclude already selected for this zone
                                                .OrderByDescending(c => c.Size)
                                                .ToList();

                    if (availableCandidates.Any())
                    {
                        Console.WriteLine($"  Requirements: DistanceFromEdge >= {minDistance}, Size >= {minSize} ({availableCandidates.Count} available)");

                        // Takes at most the remaining shortfall, largest Size first: needing 4
                        // with 1 already added takes up to 3.
                        List<SampleLocation> selectedInPass = availableCandidates.Take(needed - selectedForThisZone.Count).ToList();
                        foreach (SampleLocation candidate in selectedInPass)
                        {
                            selectedForThisZone.Add(candidate);
                        }

                        Console.WriteLine($"    Added {selectedInPass.Count} candidates, total for zone: {selectedForThisZone.Count}");

                        // Check if we've met the target count for this zone
                        if (selectedForThisZone.Count >= needed)
                        {
                            Console.WriteLine($"  Zone {zoneID}: Reached needed count of {needed} candidates");
                            // Leaves the size loop; the check below also ends the distance loop.
                            break;
                        }
                    }
                }

                if (selectedForThisZone.Count >= needed)
                {
                    break; // Break from the distance requirements loop as well
                }
            }

            // Add selected candidates from this zone to the overall selectedCandidates
            foreach (SampleLocation candidate in selectedForThisZone)
            {
                selectedCandidates.Add(candidate);
            }

            Console.WriteLine($"  Zone {zoneID}: Added {selectedForThisZone.Count} candidates");
        }
        /// <summary>
        /// Tops up one polygon by needed points from availableCandidates, which the caller already
        /// stripped of selected points; no spacing check applies.
        /// </summary>
        private static void ProcessSoilPolygonID(
            string soilPolygonID,
            HashSet<SampleLocation> selectedCandidates,
            List<SampleLocation> availableCandidates,
            int needed
        ) {
            Console.WriteLine($"Processing Soil Polygon '{soilPolygonID}' (needs {needed} more candidates, {availableCandidates.Count} available)...");

            // Store newly selected candidates in a temporary collection
            HashSet<SampleLocation> selectedForThisPolygon = new HashSet<SampleLocation>();

            // Try each combination of requirements
            foreach (int minDistance in distanceRequirements)
            {
                foreach (int minSize in sizeRequirements)
                {
                    // Ties on Size are broken by larger DistanceFromEdge, then by the shuffled
                    // order.
                    List<SampleLocation> passCandidates = availableCandidates
                                                .Where(c => c.DistanceFromEdge >= minDistance &&
                                                            c.Size >= minSize)
                                                .Except(selectedForThisPolygon)
                                                .OrderByDescending(c => c.Size)
                                                .ThenByDescending(c => c.DistanceFromEdge) // Then by distance from edge
                                                .ToList();

                    if (passCandidates.Any())
                    {
                        Console.WriteLine($"  Requirements: DistanceFromEdge >= {minDistance}, Size >= {minSize} ({passCandidates.Count} available)");

                        List<SampleLocation> selectedInPass = passCandidates.Take(needed - selectedForThisPolygon.Count).ToList();

                        foreach (SampleLocation candidate in selectedInPass)
                        {
                            selectedForThisPolygon.Add(candidate);
                        }

                        Console.WriteLine($"    Added {selectedInPass.Count} candidates, total for soil polygon: {selectedForThisPolygon.Count}");

                        if (selectedForThisPolygon.Count >= needed)
                        {
                            Console.WriteLine($"  Soil Polygon '{soilPolygonID}': Reached target of {needed} additional candidates");
                            break;
                        }
                    }
                }

                if (selectedForThisPolygon.Count >= needed)
                {
                    break;
                }
            }

            // Add selected candidates from this polygon to the selectedCandidates
            foreach (SampleLocation candidate in selectedForThisPolygon)
            {
                // Merges into the shared set once all passes for the polygon are done.
                selectedCandidates.Add(candidate);
            }

            Console.WriteLine($"  Soil Polygon '{soilPolygonID}': Added {selectedForThisPolygon.Count} candidates");
        }

        // Helper method to check Intra Min Distance Ok
        private static bool IsIntraLandformMinDistanceOk(
            SampleLocation candidate,
            HashSet<SampleLocation> selectedForThisLandform,
            double minDist
        ) {
            // Rejects the candidate if any existing pick lies strictly closer than minDist. An
            // empty set accepts any candidate, and a point exactly at minDist passes.
            foreach (var selected in selectedForThisLandform)
            {
                // Comparing the squared distance with minDist squared avoids a square root.
                // Candidate (0, 0) and pick (3, 4) give 25, which passes a minDist of 4.95 since
                // 4.95² ≈ 24.5.
                double distance = Math.Pow(candidate.X - selected.X, 2) + Math.Pow(candidate.Y - selected.Y, 2);

                if (distance < (minDist * minDist))
                {
                    return false; 
                }
            }

            return true; 
        }
    }
}
