/*
 * Smooths a series of soil moisture readings by replacing outliers with a centered rolling median.
 * Processing runs in the constructor. Raw NaN values become nulls and interior gaps are linearly
 * interpolated. Rolling median and median absolute deviation are then computed over that series,
 * and each raw reading too far from its window median is swapped for the median. Results are
 * written through SetFilteredSoilMoisture, and Result lists every item plus the changed ones.
 */
using MathNet.Numerics.Statistics;
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTSoilMoisture;

namespace RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTSoilMoisture;

/// <summary>
/// QualeVex High Frequency filter:
/// centered rolling median on interpolated values,
/// rolling MAD,
/// outlier if |value - median| > threshold * MAD
/// </summary>
public class QualeVexIOTSoilMoistureHighFrequencyFilter : IQualeVexIOTSoilMoistureFilter
{
    /// <summary>
    /// Scales the raw MAD so it estimates a standard deviation for normally distributed data, which
    /// puts OutlierThreshold in roughly standard-deviation units.
    /// </summary>
    private const double MadScaleFactor = 1.4826;

    private readonly QualeVexIOTSoilMoistureHighFrequencyFilterConfig _cfg;

    public QualeVexIOTSoilMoistureFilterResult Result { get; }

    public QualeVexIOTSoilMoistureHighFrequencyFilter(
        QualeVexIOTSoilMoistureHighFrequencyFilterConfig cfg,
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

        // Vector = values with nulls linearly interpolated
        double?[] interpolated = BuildInterpolatedArray(items);

        // Rolling statistics need at least WindowSize usable points; with fewer, each raw value
        // passes through unchanged, and NaN becomes null.
        if (interpolated.Count(v => v.HasValue) >= _cfg.WindowSize)
        {
            var rolledMedian = RollMedianCentered(interpolated, _cfg.WindowSize);
            var rolledMad = RollMadCentered(interpolated, _cfg.WindowSize);

            for (int i = 0; i < n; i++)
            {
                double value = items[i].SoilMoistureValue;

                // Raw NaN stays null. Where no full window exists, such as edge positions or
                // windows touching uninterpolated end gaps, the raw value is kept.
                if (double.IsNaN(value) || rolledMedian[i] is null || rolledMad[i] is null)
                {
                    items[i].SetFilteredSoilMoisture(double.IsNaN(value) ? null : value);
                    continue;
                }

                // The test uses the raw reading, not the interpolated one. Example: median 30,
                // scaled MAD 1 and threshold 2 give a limit of 2, so 33 becomes 30 while 31.5 is
                // kept. A flat window with MAD 0 replaces any reading that differs from the
                // median.
                double diff = Math.Abs(value - rolledMedian[i]!.Value);
                double threshold = _cfg.OutlierThreshold * rolledMad[i]!.Value;

                items[i].SetFilteredSoilMoisture(diff > threshold ? rolledMedian[i] : value);
            }
        }
        else
        {
            for (int i = 0; i < n; i++)
            {
                double v = items[i].SoilMoistureValue;
                items[i].SetFilteredSoilMoisture(double.IsNaN(v) ? null : v);
            }
        }

        var changed = new List<QualeVexIOTSoilDto>();
        foreach (var x in items)
        {
            double rawVal = x.SoilMoistureValue;
            double? filteredVal = x.SoilMoistureFilteredValue;

            bool rawNull = double.IsNaN(rawVal);
            bool filteredNull = filteredVal is null || double.IsNaN(filteredVal.Value);

            // A row counts as changed when null-ness differs or the values differ by more than
            // EqualityEpsilon. Because NaN always maps to null above, only readings replaced by a
            // median more than EqualityEpsilon away are reported.
            if (rawNull != filteredNull ||
                (!rawNull && !filteredNull && Math.Abs(rawVal - filteredVal!.Value) > _cfg.EqualityEpsilon))
            {
                changed.Add(x);
            }
        }

        return new QualeVexIOTSoilMoistureFilterResult(items.ToList(), changed);
    }

    /// <summary>
    /// Returns the raw values with NaN as null. Interior gaps are filled only when more than two
    /// real values exist; leading and trailing nulls remain null.
    /// </summary>
    private static double?[] BuildInterpolatedArray(List<QualeVexIOTSoilDto> items)
    {
        int n = items.Count;
        var values = new double?[n];

        for (int i = 0; i < n; i++)
        {
            double v = items[i].SoilMoistureValue;
            values[i] = double.IsNaN(v) ? null : v;
        }

        int nonNull = values.Count(v => v.HasValue);
        if (nonNull > 2)
        {
            int nulls = values.Count(v => !v.HasValue);
            if (nulls > 0 && nulls < n)
            {
                LinearInterpolateNulls(values);
            }
        }

        return values;
    }

    /// <summary>
    /// Fills each null between the first and last real value on a straight line between its nearest
    /// real neighbours; positions outside that span stay null.
    /// </summary>
    private static void LinearInterpolateNulls(double?[] values)
    {
        int n = values.Length;

        int firstNonNull = -1;
        int lastNonNull = -1;

        for (int i = 0; i < n; i++)
        {
            if (values[i].HasValue)
            {
                if (firstNonNull < 0) firstNonNull = i;
                lastNonNull = i;
            }
        }

        if (firstNonNull < 0 || firstNonNull == lastNonNull) return;

        int prev = firstNonNull;

        for (int i = firstNonNull + 1; i <= lastNonNull; i++)
        {
            if (!values[i].HasValue) continue;

            if (i - prev > 1)
            {
                double v0 = values[prev]!.Value;
                double v1 = values[i]!.Value;
                int steps = i - prev;

                for (int k = prev + 1; k < i; k++)
                {
                    // Example: 10, null, null, 16 gives steps 3, so t is 1/3 and 2/3 and the gaps
                    // become 12 and 14.
                    double t = (k - prev) / (double)steps;
                    values[k] = v0 + (v1 - v0) * t;
                }
            }

            prev = i;
        }
    }

    /// <summary>
    /// Centered rolling median.
    /// Full window only; otherwise null.
    /// </summary>
    private static double?[] RollMedianCentered(double?[] values, int windowSize)
    {
        int n = values.Length;
        var result = new double?[n];

        // Keep an odd window so it has a center
        if ((windowSize & 1) == 0) windowSize++;

        // Only positions half through n - half - 1 get a window. With the default of 151, half is
        // 75, so the first and last 75 positions stay null.
        int half = windowSize / 2;

        for (int i = half; i < n - half; i++)
        {
            var window = new List<double>();

            for (int k = i - half; k <= i + half; k++)
            {
                if (values[k].HasValue)
                    window.Add(values[k]!.Value);
            }

            // A window containing any null yields no median, because its count then falls short of
            // windowSize.
            if (window.Count == windowSize)
            {
                result[i] = window.Median();
            }
        }

        return result;
    }

    /// <summary>
    /// Centered rolling MAD, same windows.
    /// </summary>
    private static double?[] RollMadCentered(double?[] values, int windowSize)
    {
        int n = values.Length;
        var result = new double?[n];

        if ((windowSize & 1) == 0) windowSize++;

        int half = windowSize / 2;

        for (int i = half; i < n - half; i++)
        {
            var window = new List<double>();

            for (int k = i - half; k <= i + half; k++)
            {
                if (values[k].HasValue)
                    window.Add(values[k]!.Value);
            }

            if (window.Count == windowSize)
            {
                result[i] = Mad(window);
            }
        }

        return result;
    }

    /// <summary>
    /// Example: 1, 2, 3, 4, 10 has median 3 and absolute deviations 2, 1, 0, 1, 7 with median 1, so
    /// the MAD is 1.4826.
    /// </summary>
    private static double Mad(List<double> values)
    {
        double median = values.Median();
        double mad = values.Select(x => Math.Abs(x - median)).Median() * MadScaleFactor;
        return mad;
    }
}
