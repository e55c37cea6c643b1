/*
 * Depth helpers: a layer thickness chosen by profile depth, and a sensor depth shifted by a
 * centimetre offset.
 */
using System;

namespace RenraTec.Models.QualeVex.QualeVexIOT;

public static class QualeVexIOTSoilDepthUtilities
{
    public static double GetLayerThickness(double profileDepth)
    {
        if (Math.Abs(profileDepth - 0.10) < 0.001) return 200.0;
        return 150.0;
    }

    public static double CalculateAdjustedDepth(double sensorDepth, double depthOffsetCm)
    {
        // Preserve surface-sensor behavior
        if (sensorDepth == 0.0) return (depthOffsetCm / 100.0) / 2.0;

        // The offset divided by 100 is added, so depth 0.3 with offset 10 gives 0.4, while depth 0
        // gives 0.05.
        return sensorDepth + ((depthOffsetCm / 100.0));
    }
}
