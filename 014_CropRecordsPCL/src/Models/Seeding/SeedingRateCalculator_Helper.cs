/*
 * Computes a seeding rate from a tkw value in one of three units, a desired plant stand, and
 * germination and mortality percentages. The tkw is first brought to one scale, then the stand is
 * scaled up for expected losses. The function returns 0 when mortality is 100, germination is 0,
 * or the arithmetic yields NaN.
 */
namespace CropRecordsPCL.Models.Seeding
{
    public static class SeedingRateCalculator_Helper
    {
        public static double CalculateSeedingRate(
            double tkw, string tkw_Unit,
            double desiredPlantStand, string desiredPlantStandUnit,
            double germination,
            double mortality)
        {
            // This stays 0 when the mortality and germination guard below skips the calculation.
            double desiredSeedingRate = 0;

            {
                // Calculate a seeding rate

                // kg to kernals conversion
                double tkw_KernalsPerK = tkw;

                if (tkw_Unit == "seeds/lb")
                {
                    // Turns seeds per pound into weight per 1000 seeds using 453.592 g per lb.
                    // Example: 4000 seeds/lb gives (1/4000) × 453.592 × 1000 ≈ 113.4.
                    tkw_KernalsPerK = ((1 / tkw) * 453.592) * 1000;
                }
                else if (tkw_Unit == "kg/140,000 kernel")
                {
                    // Rescales weight per 140,000 kernels to a per-1000 figure. Example: 3.5 gives
                    // 3.5 × 1000 / 140 = 25. Any other unit string leaves tkw unchanged.
                    tkw_KernalsPerK = tkw * (1000.0 / 140);
                }

                // Excludes the two cases where no seed survives, which would otherwise divide by
                // zero below.
                if (mortality != 100 && germination != 0)
                {
                    double stankonia = 1;
                    // A stand given in plants/acre is divided by 43560 at the end; any other unit
                    // uses a divisor of 1.
                    if (desiredPlantStandUnit == "plants/acre") stankonia = 43560;

                    // The percent of seeds expected to become plants. Example: germination 90 and
                    // mortality 10 give 90 × 90 / 100 = 81.
                    double gxn = ((germination * (100 - mortality)) / 100);
                    double desiredPlantPopulation = 0;
                    if (gxn > 0)
                    {
                        // Scales the stand up by the survival percent. Example: a stand of 30 with
                        // gxn 81 gives 3000 / 81 ≈ 37.04. A negative gxn, possible when mortality
                        // is over 100, leaves this at 0.
                        desiredPlantPopulation = (desiredPlantStand * 100) / gxn;
                    }

                    desiredSeedingRate = ((desiredPlantPopulation * 43.56) * tkw_KernalsPerK) / 453.592 / stankonia;
                }
            }

            // Only NaN is mapped to 0; an infinite result is returned as is.
            if (Double.IsNaN(desiredSeedingRate))
            {
                return 0;
            }

            return desiredSeedingRate;
        }
    }
}
