/*
 * Thins a weighted map of region-to-region transitions by dropping the weakest outgoing edges of
 * each source region, then rescaling the surviving edges so that each source's outflow returns to
 * its original total. Self-loops skip this step and are copied unchanged. The public method splits
 * self-loops from external edges and passes the external ones, converted to doubles, to the
 * internal routine. It then rounds the results back to integers. The internal routine first calls
 * GetStrongestConnections to protect every node's heaviest incoming and outgoing edge, then trims
 * and rescales edges one source at a time.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalmeDor.Core.GIS.WaterFlow;

/// <summary>
/// Simplifies region-to-region transitions based on configured preservation percentages.
/// </summary>
public static class RegionTransitionSimplifier
{
    /// <summary>
    /// Consolidates weak external transitions, keeping self-loops unchanged.
    /// </summary>
    /// <param name="transitions">All transitions, including self-loops</param>
    /// <param name="flowPreservationPercentage">Flow percentage to preserve (default: 90%)</param>
    /// <returns>Simplified transition dictionary with consolidated flows</returns>
    public static Dictionary<(int source, int target), int> ConsolidateWeakTransitions(
        Dictionary<(int source, int target), int> transitions,
        double flowPreservationPercentage = 0.90)
    {
        // First separate self-loops
        var selfLoops = transitions
            .Where(kvp => kvp.Key.source == kvp.Key.target)
            .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

        // Process external transitions
        var processedExternal = ConsolidateWeakTransitionsInternal(
            transitions
                .Where(kvp => kvp.Key.source != kvp.Key.target)
                .ToDictionary(kvp => kvp.Key, kvp => (double)kvp.Value),
            flowPreservationPercentage);

        // Combine results
        var result = new Dictionary<(int source, int target), int>(selfLoops);
        // External keys always have source different from target, so they never overwrite a
        // self-loop already in the result.
        foreach (var kvp in processedExternal)
        {
            // Math.Round uses banker's rounding by default, so 2.5 becomes 2. After rounding, a
            // source's outflow can differ slightly from its original integer total.
            result[kvp.Key] = (int)Math.Round(kvp.Value);
        }

        return result;
    }

    private static Dictionary<(int source, int target), double> ConsolidateWeakTransitionsInternal(
        Dictionary<(int source, int target), double> externalTransitions,
        double flowPreservationPercentage = 0.90)
    {
        // Get strongest incoming and outgoing for each node
        var strongestConnections = GetStrongestConnections(externalTransitions);

        // Build set of must-preserve transitions
        var mustPreserve = new HashSet<(int source, int target)>();
        // Each node adds at most two protected edges. A single edge can be the strongest outgoing
        // edge of its source and also the strongest incoming edge of its target, and the set
        // collapses such duplicates.
        foreach (var (nodeId, connections) in strongestConnections)
        {
            var (incomingFrom, outgoingTo) = connections;

            if (incomingFrom.HasValue)
                mustPreserve.Add((incomingFrom.Value, nodeId));

            if (outgoingTo.HasValue)
                mustPreserve.Add((nodeId, outgoingTo.Value));
        }

        // Process each source node
        var processedTransitions = new Dictionary<(int source, int target), double>();

        // Only nodes that appear as a source get a group here. A node that only receives flow
        // contributes no outgoing edges to the output.
        foreach (var sourceGroup in externalTransitions.GroupBy(t => t.Key.source))
        {
            var sourceNode = sourceGroup.Key;
            var transitions = sourceGroup.ToList();

            // Calculate original total outflow
            double originalTotal = transitions.Sum(t => t.Value);

            // Calculate target flow to preserve
            double targetFlowToPreserve = originalTotal * (1 - flowPreservationPercentage);

            // Sort transitions by flow amount
            var sortedTransitions = transitions
                .Where(t => !mustPreserve.Contains(t.Key))
                .OrderBy(t => t.Value)
                .ToList();

            // Calculate cumulative flow to determine which to remove
            double cumulativeFlow = 0;
            // The removal budget is (1 - percentage) of the source's total. For example, a total
            // of 100 at 0.90 allows up to 10 units of flow to be removed.
            var transitionsToRemove = new List<KeyValuePair<(int source, int target), double>>();

            foreach (var transition in sortedTransitions)
            {
                // Candidates are scanned from smallest to largest and removed greedily while the
                // budget holds. With unprotected flows 3, 4 and 5 and a budget of 10, the 3 and 4
                // are removed (7 in total) and the 5 is kept because it would push the total to
                // 12.
                if (cumulativeFlow + transition.Value <= targetFlowToPreserve)
                {
                    transitionsToRemove.Add(transition);
                    cumulativeFlow += transition.Value;
                }
            }

            // Except compares whole key-value pairs. Since keys are unique within a source, it
            // removes exactly the chosen entries.
            var transitionsToKeep = transitions.Except(transitionsToRemove).ToList();
            // Every source with outgoing edges has its strongest outgoing edge protected, so at
            // least one transition per source is kept.
            double totalToKeep = transitionsToKeep.Sum(t => t.Value);

            // Verify preservation
            double actualPreserved = totalToKeep / originalTotal;

            // Normalize to preserve exactly 100% of flow
            double normalizationFactor = originalTotal / totalToKeep;

            // Continuing the example, 93 units are kept out of 100. The factor is 100 / 93 ≈
            // 1.075, which brings the kept flows back to a total of 100.
            foreach (var transition in transitionsToKeep)
            {
                double normalizedFlow = transition.Value * normalizationFactor;
                processedTransitions[transition.Key] = normalizedFlow;
            }
        }

        // Final verification
        var verificationFailures = new List<string>();
        // Records, as text, each protected edge that does not appear in the processed output.
        foreach (var kvp in mustPreserve)
        {
            if (!processedTransitions.ContainsKey(kvp))
            {
                verificationFailures.Add($"{kvp.source}->{kvp.target}");
            }
        }

        // Verify node flow preservation
        var originalNodeOutflows = externalTransitions
            .GroupBy(t => t.Key.source)
            .ToDictionary(g => g.Key, g => g.Sum(t => t.Value));

        var processedNodeOutflows = processedTransitions
            .GroupBy(t => t.Key.source)
            .ToDictionary(g => g.Key, g => g.Sum(t => t.Value));

        var nodePreservationFailures = new List<string>();
        foreach (var kvp in originalNodeOutflows)
        {
            int nodeId = kvp.Key;
            double originalTotal = kvp.Value;
            double processedTotal = processedNodeOutflows.ContainsKey(nodeId) ? processedNodeOutflows[nodeId] : 0;
            // This is the relative change in a source's total outflow. A change larger than 1% is
            // recorded for that node.
            double percentDiff = Math.Abs((processedTotal - originalTotal) / originalTotal);

            if (percentDiff > 0.01)
            {
                nodePreservationFailures.Add($"Node {nodeId}: {originalTotal:F2}->{processedTotal:F2} ({percentDiff:P1} change)");
            }
        }

        return processedTransitions;
    }

    /// <summary>
    /// Returns an entry for every node that appears as either a source or a target. A side is null
    /// when the node has no edges in that direction.
    /// </summary>
    private static Dictionary<int, (int? incomingFrom, int? outgoingTo)> GetStrongestConnections(
        Dictionary<(int source, int target), double> transitions)
    {
        var result = new Dictionary<int, (int?, int?)>();

        // Get all nodes
        var allNodes = new HashSet<int>();
        foreach (var kvp in transitions)
        {
            allNodes.Add(kvp.Key.source);
            allNodes.Add(kvp.Key.target);
        }

        // Nodes start as (null, null) so that a node seen on only one side keeps null for the
        // other side.
        foreach (var node in allNodes)
        {
            result[node] = (null, null);
        }

        // Find strongest incoming for each node
        foreach (var targetGroup in transitions.GroupBy(t => t.Key.target))
        {
            // The group is never empty, so First always succeeds. OrderByDescending is stable, so
            // among edges with equal weight the one enumerated first wins.
            var strongest = targetGroup.OrderByDescending(t => t.Value).First();
            var current = result[targetGroup.Key];
            result[targetGroup.Key] = (strongest.Key.source, current.Item2);
        }

        // Find strongest outgoing for each node
        foreach (var sourceGroup in transitions.GroupBy(t => t.Key.source))
        {
            var strongest = sourceGroup.OrderByDescending(t => t.Value).First();
            var current = result[sourceGroup.Key];
            result[sourceGroup.Key] = (current.Item1, strongest.Key.target);
        }

        return result;
    }
}
