/*
 * Builds an acre-weighted average rate whose running sums keep growing across Add calls.
 */
using System;

namespace CropRecordsPCL.Reports;

public class ProductAccumulator
{
    public double TotalAcres { get; private set; }
    public double WeightedRateSum { get; private set; }

    public void Add(double[] zoneAcres, double[] zoneRates)
    {
        for (int i = 0; i < Math.Min(zoneAcres.Length, zoneRates.Length); i++)
        {
            double acres = zoneAcres[i];
            // Zones with zero or negative acres are skipped, so acres {10, 0, 30} with rates {2,
            // 9, 4} give (20 + 120) / 40 = 3.5.
            if (acres <= 0)
                continue;

            WeightedRateSum += zoneRates[i] * acres;
            TotalAcres += acres;
        }
    }

    public double GetWeightedAverage()
    {
        if (TotalAcres <= 0)
            return 0;

        return WeightedRateSum / TotalAcres;
    }
}
