/*
 * Groups dated measurements into runs separated by gaps and summarizes each run. NaN and infinite
 * values are dropped and the rest are sorted by date. A new cluster starts whenever two
 * consecutive dates are at least minGapDays apart. Each cluster yields its first and last date,
 * mean date, mean value and count, and the clusters are returned newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class DatedValueClustering
{
    public record ClusterSummary(
        DateTime StartDate,
        DateTime EndDate,
        DateTime MeanDate,
        double MeanValue,
        int Count);

    public static IReadOnlyList<ClusterSummary> ClusterAndAverage(
        IReadOnlyList<(DateTime Date, double Value)> items,
        double minGapDays)
    {
        if (items == null)
        {
            throw new ArgumentNullException(nameof(items));
        }
        // Zero or negative gaps are rejected, so identical dates (gap 0) always stay in the same
        // cluster.
        if (minGapDays <= 0.0)
        {
            throw new ArgumentOutOfRangeException(nameof(minGapDays), "minGapDays must be > 0.");
        }
        if (items.Count == 0)
        {
            return Array.Empty<ClusterSummary>();
        }

        // Clean input and sort by date.
        var ordered = items
            .Where(x => !double.IsNaN(x.Value) && !double.IsInfinity(x.Value))
            .OrderBy(x => x.Date)
            .ToList();

        // Every input value was NaN or infinite, so there is nothing to cluster.
        if (ordered.Count == 0)
        {
            return Array.Empty<ClusterSummary>();
        }

        // Build clusters: start a new cluster when gap from previous exceeds threshold.
        var clusters = new List<List<(DateTime Date, double Value)>>();
        var current = new List<(DateTime Date, double Value)> { ordered[0] };

        for (int i = 1; i < ordered.Count; i++)
        {
            var gap = (ordered[i].Date - ordered[i - 1].Date).TotalDays;
            // The comparison is inclusive. With minGapDays 5, the dates Jan 1, Jan 3 and Jan 8
            // give gaps of 2 and 5, so the clusters are [Jan 1, Jan 3] and [Jan 8].
            if (gap >= minGapDays)
            {
                // Start new cluster
                clusters.Add(current);
                current = new List<(DateTime Date, double Value)>();
            }
            current.Add(ordered[i]);
        }
        // The last open cluster is only added here, after the loop.
        clusters.Add(current);

        // Summarize each cluster.
        var result = new List<ClusterSummary>(clusters.Count);

        foreach (var group in clusters)
        {
            var startDate = group.First().Date;
            var endDate = group.Last().Date;

            var meanValue = group.Average(x => x.Value);

            // Preserve time-of-day explicitly instead of relying on ToOADate rounding.
            var baseTicks = group[0].Date.Ticks;
            // Averaging tick offsets from the first date keeps the doubles small. For example,
            // offsets of 0, 2 and 4 days average to 2 days past the start, and the cast drops any
            // fractional tick.
            var meanTicks = baseTicks + (long)group.Average(x => (double)(x.Date.Ticks - baseTicks));
            // The mean date takes the Kind of the first date, whatever the Kind of the other
            // items.
            var meanDate = new DateTime(meanTicks, group[0].Date.Kind);

            result.Add(new ClusterSummary(
                StartDate: startDate,
                EndDate: endDate,
                MeanDate: meanDate,
                MeanValue: meanValue,
                Count: group.Count));
        }

        // Usually you’ll want most recent first.
        return result
            .OrderByDescending(s => s.StartDate)
            .ToList();
    }
}
