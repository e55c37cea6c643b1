/*
 * Settings for the spike filter. CheckInterval must be positive and DeclineWindow non-negative,
 * while the three thresholds are stored unchecked. Defaults are an 11-point interval, a 21-point
 * decline window, and thresholds of 0.03, 0.02 and 0.02.
 */
using System;

namespace RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTSoilMoisture;

public sealed class QualeVexIOTSoilMoistureSpikeFilterConfig
{
    /// <summary>
    /// ThresholdSpike, ReturnTolerance and DeclineThreshold are fractions compared with filtered
    /// percentages divided by 100, so 0.03 means three percentage points.
    /// </summary>
    private const double ThresholdSpikeDefault = 0.03;
    private const double ReturnToleranceDefault = 0.02;
    private const double DeclineThresholdDefault = 0.02;
    private const int CheckIntervalDefault = 11;
    private const int DeclineWindowDefault = 21;

    public int CheckInterval { get; }
    public int DeclineWindow { get; }
    public double ThresholdSpike { get; }
    public double ReturnTolerance { get; }
    public double DeclineThreshold { get; }
    /// <summary>
    /// Unlike the thresholds, this is compared directly with stored percentage values.
    /// </summary>
    public double EqualityEpsilon { get; } = 0.0001;

    public QualeVexIOTSoilMoistureSpikeFilterConfig(
        int checkInterval,
        int declineWindow,
        double thresholdSpike,
        double returnTolerance,
        double declineThreshold)
    {
        if (checkInterval <= 0) throw new ArgumentOutOfRangeException(nameof(checkInterval));
        if (declineWindow < 0) throw new ArgumentOutOfRangeException(nameof(declineWindow));

        CheckInterval = checkInterval;
        DeclineWindow = declineWindow;
        ThresholdSpike = thresholdSpike;
        ReturnTolerance = returnTolerance;
        DeclineThreshold = declineThreshold;
    }

    public static QualeVexIOTSoilMoistureSpikeFilterConfig Default() =>
        new(
            CheckIntervalDefault,
            DeclineWindowDefault,
            ThresholdSpikeDefault,
            ReturnToleranceDefault,
            DeclineThresholdDefault);
}
