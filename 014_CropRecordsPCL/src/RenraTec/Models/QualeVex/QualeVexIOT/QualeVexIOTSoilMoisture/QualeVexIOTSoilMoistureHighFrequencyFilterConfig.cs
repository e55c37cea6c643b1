/*
 * Validated settings for the high frequency filter. Window size and outlier threshold must both be
 * positive, and Default supplies a 151-point window with threshold 2.
 */
using System;

namespace RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTSoilMoisture;

public sealed class QualeVexIOTSoilMoistureHighFrequencyFilterConfig
{
    private const int WindowSizeDefault = 151;
    private const double OutlierThresholdDefault = 2.0;

    public int WindowSize { get; }
    public double OutlierThreshold { get; }
    /// <summary>
    /// Fixed tolerance, in the same units as the stored values, for deciding whether a filtered
    /// value counts as changed.
    /// </summary>
    public double EqualityEpsilon { get; } = 0.0001;

    public QualeVexIOTSoilMoistureHighFrequencyFilterConfig(
        int windowSize,
        double outlierThreshold)
    {
        if (windowSize <= 0) throw new ArgumentOutOfRangeException(nameof(windowSize));
        if (outlierThreshold <= 0) throw new ArgumentOutOfRangeException(nameof(outlierThreshold));

        WindowSize = windowSize;
        OutlierThreshold = outlierThreshold;
    }

    public static QualeVexIOTSoilMoistureHighFrequencyFilterConfig Default() =>
        new(WindowSizeDefault, OutlierThresholdDefault);
}
