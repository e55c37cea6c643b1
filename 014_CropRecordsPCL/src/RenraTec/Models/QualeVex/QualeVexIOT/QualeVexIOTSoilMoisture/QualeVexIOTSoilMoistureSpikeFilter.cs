/*
 * Replaces short upward spikes in a soil moisture series with a straight line, all within the
 * constructor. RollMeanCenteredExtend first overwrites every filtered value with a centered
 * rolling mean of the raw percentages. The loop then compares filtered values CheckInterval apart.
 * When a rise is followed by a return near the starting level with enough decline, the points in
 * between are interpolated. Changed is measured against a snapshot taken after the rolling mean,
 * so it holds only rows altered by spike replacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTSoilMoisture;

namespace RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTSoilMoisture;

/// <summary>
/// Spike filter writing to SoilMoistureFilteredValue.
///
/// Behavior:
/// 1. Centered rolling mean over all values, ends filled with the nearest computed mean
/// 2. Detects upward spikes using filtered values
/// 3. If value returns close to pre-spike baseline within window and meets decline criteria,
///    replaces only the spike segment using linear interpolation
/// 4. Always returns ALL, plus only changed rows
/// </summary>
public class QualeVexIOTSoilMoistureSpikeFilter : IQualeVexIOTSoilMoistureFilter
{
    private readonly QualeVexIOTSoilMoistureSpikeFilterConfig _cfg;

    public QualeVexIOTSoilMoistureFilterResult Result { get; }

    public QualeVexIOTSoilMoistureSpikeFilter(
        QualeVexIOTSoilMoistureSpikeFilterConfig cfg,
        List<QualeVexIOTSoilDto> items)
    {
        _cfg = cfg ?? throw new ArgumentNullException(nameof(cfg));
        Result = Process(items);
    }

    private QualeVexIOTSoilMoistureFilterResult Process(List<QualeVexIOTSoilDto> items)
    {
        if (items is null) throw new ArgumentNullException(nameof(items));

        int n = items.Count;
        if (n == 0)
        {
            return new QualeVexIOTSoilMoistureFilterResult(
                all: new List<QualeVexIOTSoilDto>(),
                changed: new List<QualeVexIOTSoilDto>());
        }

        // 1) roll mean on entire range
        RollMeanCenteredExtend(items, _cfg.CheckInterval);

        // Snapshot original filtered values for change detection
        var originalFiltered = items.ToDictionary(
            x => x.SoilMoistureId,
            x => x.SoilMoistureFilteredValue);

        // 2) iterative spike detection and replacement
        int idx = 0;
        // This is the last start index whose comparison point idx + CheckInterval is in range. If
        // n is at or below CheckInterval, it is negative and no search runs.
        int lastIndex = n - _cfg.CheckInterval - 1;

        while (idx <= lastIndex)
        {
            if (HasMissingFiltered(items, idx, idx + _cfg.CheckInterval))
            {
                idx++;
                continue;
            }

            // Filtered values are stored as percentages
            double pctStart = items[idx].SoilMoistureFilteredValue!.Value;
            double pctSpike = items[idx + _cfg.CheckInterval].SoilMoistureFilteredValue!.Value;

            // Filtered values are percentages while the config thresholds are fractions, hence the
            // division by 100.
            double start = pctStart / 100.0;
            double spike = pctSpike / 100.0;

            double diff = spike - start;
            double diffPerMi = diff / _cfg.CheckInterval;

            double spikePerMiThreshold = _cfg.ThresholdSpike / _cfg.CheckInterval;

            // Example with defaults: 25% at idx and 29% eleven points later give a diff of 0.04,
            // which is above 0.03, so a spike is assumed.
            if (diff > _cfg.ThresholdSpike && diffPerMi > spikePerMiThreshold)
            {
                double startValue = start;

                int spikeStart = idx;
                int spikeEnd = idx + _cfg.CheckInterval;

                int j = idx + _cfg.CheckInterval;

                while (j < n)
                {
                    double? nextNullable = items[j].SoilMoistureFilteredValue;

                    if (!nextNullable.HasValue || double.IsNaN(nextNullable.Value))
                    {
                        j++;
                        continue;
                    }

                    double curPercent = nextNullable.Value / 100.0;

                    // Looks for the first later reading back within ReturnTolerance of the start.
                    // With defaults, 26% qualifies against 25%, since 0.01 is within 0.02.
                    if (Math.Abs(curPercent - startValue) <= _cfg.ReturnTolerance)
                    {
                        // The decline window reaches back DeclineWindow points from j but never
                        // before the spike start. A gap inside it moves the search on to the next
                        // j.
                        int windowStart = Math.Max(spikeStart, j - _cfg.DeclineWindow);

                        if (HasMissingFiltered(items, windowStart, j))
                        {
                            j++;
                            continue;
                        }

                        double oldestFiltered = items[windowStart].SoilMoistureFilteredValue!.Value / 100.0;
                        double newestFiltered = curPercent;

                        double decline = oldestFiltered - newestFiltered;

                        // Requires a real fall from the window's oldest value to the return point;
                        // for example, 29% down to 26% is 0.03, above 0.02. With DeclineWindow 0
                        // the decline is always 0.
                        if (decline > _cfg.DeclineThreshold)
                        {
                            // Only interior points are replaced, so the start and return points
                            // keep their rolling-mean values as the line's endpoints.
                            int outStart = spikeStart + 1;
                            int outEnd = j - 1;

                            if (outStart <= outEnd)
                            {
                                LinearInterpolateFilteredInPlace(items, spikeStart, j, outStart, outEnd);
                            }

                            // Resuming after j keeps the replaced segment from being rescanned. If
                            // no return is found, the search simply moves on to idx + 1.
                            idx = j;
                            break;
                        }
                    }

                    j++;
                }
            }

            idx++;
        }

        // 3) only report changed rows
        var changed = new List<QualeVexIOTSoilDto>();

        foreach (var x in items)
        {
            // Lookup relies on the snapshot keyed by SoilMoistureId; duplicate ids would already
            // have made ToDictionary throw.
            double? original = originalFiltered[x.SoilMoistureId];
            double? current = x.SoilMoistureFilteredValue;

            bool originalNull = original is null || double.IsNaN(original.Value);
            bool currentNull = current is null || double.IsNaN(current.Value);

            if (originalNull != currentNull ||
                (!originalNull && !currentNull &&
                 Math.Abs(original!.Value - current!.Value) > _cfg.EqualityEpsilon))
            {
                changed.Add(x);
            }
        }

        return new QualeVexIOTSoilMoistureFilterResult(items.ToList(), changed);
    }

    /// <summary>
    /// Sets each filtered value to the mean of raw values in a centered odd-width window, then
    /// copies the nearest computed mean to the ends.
    /// </summary>
    private static void RollMeanCenteredExtend(IList<QualeVexIOTSoilDto> items, int width)
    {
        int n = items.Count;
        if (width <= 0) return;

        // If the window does not fit the data, shrink it to an odd width of at least 3
        if (width >= n)
        {
            // When the window does not fit, width becomes max(3, n - 2) made odd: n = 8 gives 5
            // and n = 4 gives 3. With n below 3 no center fits and every value stays null.
            int candidate = Math.Max(3, n - 2);
            width = (candidate % 2 == 0) ? candidate - 1 : candidate;
        }

        // Keep odd center
        if ((width & 1) == 0) width++;

        // For odd widths left and right are equal. The default of 11 gives five on each side, so
        // means are written for indexes 5 through n - 6.
        int left = (width - 1) / 2;
        int right = width - 1 - left;

        int start = left;
        int end = n - right - 1;

        // Clear all filtered values first
        for (int i = 0; i < n; i++)
            items[i].SetFilteredSoilMoisture(null);

        if (n == 0 || start > end) return;

        // Center mean only in write range
        for (int i = start; i <= end; i++)
        {
            bool missing = false;
            double sum = 0.0;

            for (int k = i - left; k <= i + right; k++)
            {
                double v = items[k].SoilMoistureValue;
                // A NaN anywhere in the window leaves this position null rather than averaging
                // fewer points.
                if (double.IsNaN(v))
                {
                    missing = true;
                    break;
                }

                // convert to 0..1 domain
                sum += (v / 100.0);
            }

            // Averaging fractions and scaling back by 100 gives the same percentage: 20, 22 and 24
            // with width 3 yield 22.
            items[i].SetFilteredSoilMoisture(
                missing ? null : (sum / width) * 100.0);
        }

        // Left replicate first computed filtered value
        for (int i = 0; i < start; i++)
            items[i].SetFilteredSoilMoisture(items[start].SoilMoistureFilteredValue);

        // The right edge copies the last computed mean. Either edge copy is null if the window at
        // start or end held a NaN.
        for (int i = end + 1; i < n; i++)
            items[i].SetFilteredSoilMoisture(items[end].SoilMoistureFilteredValue);
    }

    private static bool HasMissingFiltered(IList<QualeVexIOTSoilDto> items, int start, int end)
    {
        for (int i = start; i <= end; i++)
        {
            var v = items[i].SoilMoistureFilteredValue;
            if (!v.HasValue || double.IsNaN(v.Value))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Interpolates only the inclusive output segment [outStart, outEnd],
    /// using filtered endpoints at x0 and x1.
    /// </summary>
    private static void LinearInterpolateFilteredInPlace(
        IList<QualeVexIOTSoilDto> items,
        int x0,
        int x1,
        int outStart,
        int outEnd)
    {
        if (x0 >= x1) return;
        if (outStart > outEnd) return;

        double? y0 = items[x0].SoilMoistureFilteredValue;
        double? y1 = items[x1].SoilMoistureFilteredValue;

        if (!y0.HasValue || !y1.HasValue) return;

        double denom = x1 - x0;
        double start = y0.Value;
        double end = y1.Value;

        for (int i = outStart; i <= outEnd; i++)
        {
            // Example: x0 = 10 at 25 and x1 = 20 at 26 give 25.5 at index 15; the endpoints
            // themselves are not written.
            double t = (i - x0) / denom;
            items[i].SetFilteredSoilMoisture(start + (end - start) * t);
        }
    }
}
