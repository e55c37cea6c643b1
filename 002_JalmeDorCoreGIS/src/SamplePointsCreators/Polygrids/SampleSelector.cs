/*
 * Picks sample locations from candidate grid cells in two passes. SelectOptimalLocations keeps
 * only cells whose LandformID is targeted. A primary pass then fills per-landform quotas, always
 * serving the landform with the smallest fraction filled. A compensation pass tops up any
 * shortfall by drawing from the soil polygon with the fewest picks. Both passes share one growing
 * selectedCells list and reject cells closer than the minimum distance to anything already chosen.
 * Both leave the final pick to SelectCandidateByZoneQuota, which favours the zone furthest below
 * its quota and then scores cells by size, spacing and soil polygon need.
 */
using JalmeDor.Core.GIS.SamplePointsCreators.LandformSelection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalmeDor.Core.GIS.SamplePointsCreators.Polygrids {
    /// <summary>
    /// Every member is static and all state travels through the lists passed in, so separate calls
    /// do not affect each other.
    /// </summary>
    public class SampleSelector {
        /// <summary>
        /// The result can hold fewer than targetSampleCount cells when proximity leaves no room. It
        /// can hold more when the landform counts add up to more than targetSampleCount, since
        /// compensation only ever adds.
        /// </summary>
        public static List<SampleLocation> SelectOptimalLocations(List<SampleLocation> candidates, List<int> targetLandformIDs, List<int> landformSampleCounts, int targetSampleCount, double minimumProximityDistance, List<int> zoneSampleCounts) {
            var validCells = GetCellsThatMatchTargetLandforms(candidates, targetLandformIDs);
            return PerformStratifiedSampling(validCells, targetLandformIDs, landformSampleCounts, targetSampleCount, minimumProximityDistance, zoneSampleCounts);
        }
        /// <summary>
        /// Keeps input order, which later decides ties in grouping and scoring.
        /// </summary>
        private static List<SampleLocation> GetCellsThatMatchTargetLandforms(List<SampleLocation> candidates, List<int> targetLandformIDs) {
            return candidates.Where(p => targetLandformIDs.Contains(p.LandformID)).ToList();
        }
        private static List<SampleLocation> PerformStratifiedSampling(List<SampleLocation> validCells, List<int> targetLandformIDs,
            List<int> targetLandformSampleCounts, int targetSampleCount, double minimumProximityDistance, List<int> zoneSampleCounts) {
            // Calculate proportional allocation per soil polygon (spread samples across all soil polygons)
            var soilPolygonCounts = validCells.GroupBy(c => c.SoilPolygonID).ToDictionary(g => g.Key, g => g.Count());
            int totalCandidates = validCells.Count;
            // Each soil polygon gets a share of targetSampleCount proportional to its cell count,
            // floored at 1, and Math.Round rounds halves to even. With 200 valid cells and 10
            // samples: 30 cells give 1.5 → 2, 50 cells give 2.5 → 2, and 5 cells give 0.25 → 0 →
            // 1. Because of the floor the targets can exceed targetSampleCount; they only weigh
            // scoring, not hard limits. An empty validCells yields no entries, so no division by a
            // zero total happens.
            var soilPolygonTargets = soilPolygonCounts.ToDictionary(kvp => kvp.Key, kvp => Math.Max(1, (int)Math.Round((double)kvp.Value / totalCandidates * targetSampleCount)));
            var selectedCells = new List<SampleLocation>();

            // PHASE 1: Primary selection - use PRIORITY-based landform selection
            PerformPrimarySampling(validCells, targetLandformIDs, targetLandformSampleCounts, soilPolygonTargets, minimumProximityDistance, selectedCells, zoneSampleCounts);

            // PHASE 2: Compensation - if we're short, use round-robin soil polygon selection
            int totalSelected = selectedCells.Count;
            // totalSelected is passed on so the compensation pass knows how many cells it must
            // add.
            if (totalSelected < targetSampleCount) {
                CompensateForLandformTargetUnavailability(validCells, soilPolygonTargets, targetSampleCount, minimumProximityDistance, selectedCells, totalSelected, zoneSampleCounts);
            }

            return selectedCells;
        }
        /// <summary>
        /// Quotas are consumed by decrementing currentLandformCounts, so it holds what is still
        /// needed, not what has been picked. targetLandformSampleCounts must have at least as many
        /// entries as targetLandformIDs, paired by index.
        /// </summary>
        private static void PerformPrimarySampling(List<SampleLocation> validCells, List<int> targetLandformIDs, List<int> targetLandformSampleCounts,
            Dictionary<string, int> soilPolygonTargets, double minimumProximityDistance, List<SampleLocation> selectedCells, List<int> zoneSampleCounts) {
            // Track current counts per landform
            var currentLandformCounts = new Dictionary<int, int>();
            for (int i = 0; i < targetLandformIDs.Count; i++)
            {
                // A duplicated landform ID keeps the count from its last position.
                currentLandformCounts[targetLandformIDs[i]] = targetLandformSampleCounts[i];
            }

            // Each pass either picks one cell and lowers one count or zeroes an exhausted
            // landform, so the sum falls every time and the loop ends.
            while (currentLandformCounts.Sum(kvp => kvp.Value) > 0)
            {
                // Find landforms that still need samples, sorted by completion percentage (lowest first = highest priority)
                var priorityLandforms = new List<(int landformID, double completionPercentage, int remainingCount)>();
                
                for (int i = 0; i < targetLandformIDs.Count; i++)
                {
                    int landformId = targetLandformIDs[i];
                    int originalTarget = targetLandformSampleCounts[i];
                    int currentCount = currentLandformCounts[landformId];
                    // Since currentCount is the amount still needed, remainingCount is actually
                    // the number already picked, and completionPercentage is picked divided by
                    // target. Example: target 4 with 3 still needed gives 1/4 = 0.25.
                    int remainingCount = originalTarget - currentCount;
                    
                    // Calculate completion percentage (0.0 = no samples selected, 1.0 = fully satisfied)
                    double completionPercentage = originalTarget > 0 ? (double)remainingCount / originalTarget : 1.0;
                    
                    // Only consider landforms that still need samples
                    if (currentCount > 0)
                    {
                        // Landforms with a zero target never enter, since their count starts at 0;
                        // the third tuple value carries the still-needed amount.
                        priorityLandforms.Add((landformId, completionPercentage, currentCount));
                    }
                }

                if (!priorityLandforms.Any())
                    break; // All landform targets met

                // Sort by completion percentage (lowest completion = highest priority)
                var orderedLandforms = priorityLandforms.OrderBy(lc => lc.completionPercentage).ToList();
                
                // Select from the LEAST complete landform
                var priorityLandform = orderedLandforms.First();

                // Ties keep targetLandformIDs order because OrderBy is stable. Example with
                // targets L1:4 and L2:2: after one L1 pick, L1 is at 0.25 and L2 at 0.0, so L2
                // goes next; then L1 at 0.25 beats L2 at 0.5, so the landforms interleave.
                Console.WriteLine($"PRIORITY: Landform {priorityLandform.landformID} ({priorityLandform.completionPercentage:P1} complete, {priorityLandform.remainingCount} remaining)");

                // Rebuilt every pass against the current selection, because each pick can rule out
                // nearby cells.
                var landformCells = validCells.Where(c => c.LandformID == priorityLandform.landformID)
                    .Except(selectedCells)
                    .Where(c => IsValidProximity(c, selectedCells, minimumProximityDistance)).ToList();

                if (!landformCells.Any())
                {
                    // Zeroing the count is what retires a landform that can no longer be served;
                    // without it the same landform would be chosen again forever.
                    Console.WriteLine($"  No valid candidates for Landform {priorityLandform.landformID} (proximity constraints)");
                    // Remove this landform from future consideration since it's exhausted
                    currentLandformCounts[priorityLandform.landformID] = 0;
                    continue;
                }

                // Use zone deficit selection within this landform
                var selectedCandidate = SelectCandidateByZoneQuota(landformCells, selectedCells, soilPolygonTargets, $"Landform {priorityLandform.landformID}", zoneSampleCounts);
                
                if (selectedCandidate == null)
                {
                    Console.WriteLine($"  No valid candidates found for any zone in Landform {priorityLandform.landformID}");
                    // Remove this landform from future consideration since it's exhausted
                    currentLandformCounts[priorityLandform.landformID] = 0;
                    continue;
                }

                selectedCells.Add(selectedCandidate);
                currentLandformCounts[priorityLandform.landformID]--;

                // Show selection logic
                Console.WriteLine($"    Progress: {string.Join(", ", currentLandformCounts.Where(kvp => kvp.Value > 0).Select(kvp => $"L{kvp.Key}:{kvp.Value}"))}");
            }
        }
        /// <summary>
        /// Adds up to targetSampleCount minus totalSelected cells, spreading them over soil
        /// polygons by how many picks each already has, regardless of landform quotas.
        /// </summary>
        private static void CompensateForLandformTargetUnavailability(List<SampleLocation> validCells, Dictionary<string, int> soilPolygonTargets, int targetSampleCount,
            double minimumProximityDistance, List<SampleLocation> selectedCells, int totalSelected, List<int> zoneSampleCounts) {
            int shortfall = targetSampleCount - totalSelected;
            Console.WriteLine($"COMPENSATION PHASE: {shortfall} samples short, using soil polygon round-robin...");

            // Create a pool of remaining available cells
            var remainingCells = validCells.Except(selectedCells).Where(c => IsValidProximity(c, selectedCells, minimumProximityDistance)).ToList();

            // An empty pool means proximity or earlier picks left nothing, and the selection is
            // returned short.
            if (!remainingCells.Any())
            {
                Console.WriteLine("COMPENSATION FAILED: No additional valid candidates available with proximity constraints");
                return;
            }

            // Count current selections per soil polygon for round-robin selection
            var soilPolygonCounts = selectedCells.GroupBy(c => c.SoilPolygonID).ToDictionary(g => g.Key, g => g.Count());
            // soilPolygonCounts here counts already selected cells per polygon, unlike the
            // per-polygon candidate counts used for soilPolygonTargets.
            int compensationAdded = 0;

            // Each pass either adds one cell or breaks, so the two bounds coincide and at most
            // shortfall cells are added.
            for (int i = 0; i < shortfall && compensationAdded < shortfall; i++)
            {
                // Find soil polygons with remaining candidates, prioritizing those with fewer selections
                var soilPolygonPriority = remainingCells.GroupBy(c => c.SoilPolygonID)
                    .Select(g => new
                    {
                        SoilPolygon = g.Key,
                        CurrentCount = soilPolygonCounts.GetValueOrDefault(g.Key, 0),
                        Candidates = g.ToList()
                    })
                    .OrderBy(sp => sp.CurrentCount) // Prioritize soil polygons with fewer current selections
                    .ToList();

                // The grouping is rebuilt each pass from the pruned pool. Polygons tied on count
                // keep their first-appearance order in remainingCells, and a polygon with no picks
                // counts as 0.
                if (!soilPolygonPriority.Any())
                    break;

                // Select from the soil polygon with the fewest current selections
                var selectedSoilPolygon = soilPolygonPriority.First();
                // Only the least-sampled polygon's cells reach the zone selector, so zone quotas
                // apply within that polygon.
                var compensationCandidate = SelectCandidateByZoneQuota(selectedSoilPolygon.Candidates, selectedCells, soilPolygonTargets, $"Soil '{selectedSoilPolygon.SoilPolygon}'", zoneSampleCounts);

                if (compensationCandidate != null)
                {
                    selectedCells.Add(compensationCandidate);
                    compensationAdded++;
                    soilPolygonCounts[compensationCandidate.SoilPolygonID] = soilPolygonCounts.GetValueOrDefault(compensationCandidate.SoilPolygonID, 0) + 1;
                    // Explicit removal matters when minimumProximityDistance is 0 or less, since
                    // the proximity pruning below would then keep the chosen cell.
                    remainingCells.Remove(compensationCandidate);
                    // Pruning cells now too close to the new pick keeps the pool consistent with
                    // IsValidProximity for the next pass.
                    remainingCells.RemoveAll(c => !IsValidProximity(c, selectedCells, minimumProximityDistance));

                    Console.WriteLine($"  COMPENSATION: Soil '{selectedSoilPolygon.SoilPolygon}' sample " +
                        $"(Size: {compensationCandidate.Size}, DistanceFromEdge: {compensationCandidate.DistanceFromEdge}, Zone: {compensationCandidate.ZoneGroupID})");
                }
                else
                {
                    // The selector returns null when no candidate scores above -1; stopping avoids
                    // retrying the same polygon endlessly.
                    break; // No valid cells found
                }
            }

            Console.WriteLine($"COMPENSATION COMPLETE: Added {compensationAdded} soil polygon round-robin samples");
        }

        /// <summary>
        /// A cell passes when every selected cell is at least minDistance away; exactly minDistance
        /// passes, and an empty selection lets every cell through.
        /// </summary>
        private static bool IsValidProximity(SampleLocation candidate, List<SampleLocation> selectedCells, double minDistance) {
            foreach (var selected in selectedCells) {
                if (CalculateDistance(candidate, selected) < minDistance) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the best-scoring cell of the zone with the largest quota deficit, so a higher
        /// deficit beats a better score elsewhere. It moves to the next zone only if no cell scores
        /// above -1, and returns null when no zone yields one, including for an empty list.
        /// </summary>
        private static SampleLocation SelectCandidateByZoneQuota(List<SampleLocation> candidates, List<SampleLocation> selectedCells, Dictionary<string, int> soilPolygonTargets, string context, List<int> zoneSampleCounts) {
            // Get zone targets from zone list and counts
            var uniqueZones = candidates.Select(c => c.ZoneGroupID).Distinct().OrderBy(z => z).ToList();
            
            // Calculate current zone distribution in selected samples
            var currentZoneCounts = new Dictionary<int, int>();
            foreach (var zoneID in uniqueZones)
            {
                currentZoneCounts[zoneID] = selectedCells.Count(c => c.ZoneGroupID == zoneID);
            }
            
            // Build zone targets from zone list and zone sample counts
            var zoneTargets = new Dictionary<int, int>();
            // Quotas are paired by rank: the i-th smallest zone ID present in these candidates
            // gets zoneSampleCounts[i]. Example: zones {3, 7} with counts [5, 2, 4] give Z3:5 and
            // Z7:2, and the 4 goes unused. Zones without a matching count get target 0. The
            // pairing depends on which zones these candidates contain.
            for (int i = 0; i < Math.Min(zoneSampleCounts.Count, uniqueZones.Count); i++)
            {
                int zoneID = uniqueZones[i];
                zoneTargets[zoneID] = zoneSampleCounts[i];
            }

            Console.WriteLine($"  Current zone distribution: {string.Join(", ", currentZoneCounts.Select(kvp => $"Z{kvp.Key}:{kvp.Value}"))}");
            Console.WriteLine($"  Target zone distribution: {string.Join(", ", zoneTargets.Select(kvp => $"Z{kvp.Key}:{kvp.Value}"))}");

            // Deficit is the zone target minus cells already selected in that zone, floored at 0;
            // zones tied on deficit keep first-appearance order in candidates.
            var zonesWithDeficit = candidates.GroupBy(c => c.ZoneGroupID)
                .Select(g => new
                {
                    Zone = g.Key,
                    Candidates = g.ToList(),
                    DeficitScore = Math.Max(0, zoneTargets.GetValueOrDefault(g.Key, 0) - currentZoneCounts[g.Key])
                })
                .OrderByDescending(zg => zg.DeficitScore) // Highest deficit first
                .ToList();

            foreach (var zoneGroup in zonesWithDeficit)
            {
                if (!zoneGroup.Candidates.Any())
                    continue;

                // Get current soil polygon distribution for selected samples
                var currentSoilPolygonCounts = selectedCells.GroupBy(c => c.SoilPolygonID)
                    .ToDictionary(g => g.Key, g => g.Count());

                SampleLocation? bestCandidate = null;
                double bestScore = -1;

                // Score = min(3 × DistanceFromEdge, distance to nearest selected cell) + √Size +
                // 0.5 × polygon shortfall. Example: edge 2, nearest pick 4, Size 16, polygon
                // target 3 with 1 picked: min(6, 4) + 4 + 1.0 = 9.0. With nothing selected yet,
                // the edge term stands alone.
                foreach (var candidate in zoneGroup.Candidates)
                {
                    // Score based on Size (primary), with distance to existing samples and soil polygon deficit as secondary factors
                    double distanceToExisting = candidate.DistanceFromEdge * 3.0; // Weight for internal positioning
                    
                    // Distance to existing selected samples (prefer spreading out)
                    if (selectedCells.Any())
                    {
                        double minDistanceToSelected = selectedCells.Min(selected => CalculateDistance(candidate, selected));
                        distanceToExisting = Math.Min(distanceToExisting, minDistanceToSelected); // Use closest distance
                    }

                    // Soil polygon deficit - prefer soil polygons that need more samples
                    double sizeScore = Math.Sqrt(candidate.Size);
                    int currentSoilPolygonSamples = currentSoilPolygonCounts.GetValueOrDefault(candidate.SoilPolygonID, 0);
                    // A polygon missing from soilPolygonTargets is treated as needing one sample.
                    int neededSoilPolygonSamples = soilPolygonTargets.GetValueOrDefault(candidate.SoilPolygonID, 1);
                    double soilPolygonDeficitScore = Math.Max(0, neededSoilPolygonSamples - currentSoilPolygonSamples) * 0.5;

                    // Combined score: prioritize zone selection first, then Size (primary), distance (secondary), then soil polygon deficit
                    double score = distanceToExisting + sizeScore + soilPolygonDeficitScore;

                    // The strict comparison keeps the earliest of equally scored candidates.
                    if (score > bestScore)
                    {
                        bestScore = score;
                        bestCandidate = candidate;
                    }
                }

                if (bestCandidate != null)
                {
                    // Show what we're selecting and why
                    int currentSoilPolygonSamples = currentSoilPolygonCounts.GetValueOrDefault(bestCandidate.SoilPolygonID, 0);
                    int neededSoilPolygonSamples = soilPolygonTargets.GetValueOrDefault(bestCandidate.SoilPolygonID, 1);
                    int currentZoneSamples = currentZoneCounts.GetValueOrDefault(zoneGroup.Zone, 0);
                    int neededZoneSamples = zoneTargets.GetValueOrDefault(zoneGroup.Zone, 0);
                    Console.WriteLine($"  Selected from MOST DEFICIT zone {zoneGroup.Zone} (deficit: {zoneGroup.DeficitScore}, current: {currentZoneSamples}/{neededZoneSamples}) in {context} -> " +
                                     $"Size: {bestCandidate.Size}, DistanceFromEdge: {bestCandidate.DistanceFromEdge}, " +
                                     $"Score: {bestScore:F1}, Soil: {bestCandidate.SoilPolygonID} ({currentSoilPolygonSamples}/{neededSoilPolygonSamples})");
                    return bestCandidate;
                }
            }

            return null; // No valid candidates in any zone
        }

        private static double CalculateDistance(SampleLocation p1, SampleLocation p2) {
            // Plain Euclidean distance in whatever units X and Y use; minimumProximityDistance
            // must be given in the same units.
            return Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));
        }
    }
}
