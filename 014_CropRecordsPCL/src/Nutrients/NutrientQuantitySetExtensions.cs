/*
 * Builds area-weighted averages of per-zone pounds-per-acre figures. CreateWeightedFrom multiplies
 * one zone's values by its acres, callers can sum such sets with AddNutrientQuantitySet, and
 * Normalize divides by the total acres. For example, 10 acres at 100 N plus 30 acres at 60 N gives
 * 1000 + 1800 = 2800, and 2800 / 40 = 70.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsPCL.Nutrients
{
    public static class NutrientQuantitySetExtensions
    {
        public static NutrientQuantitySet CreateWeightedFrom(NPKS_lbsPerAcre npks, double zoneAcres)
        {
            var zoneNutrients = new NutrientQuantitySet(new Weight(new UnknownWeightUnit(), 1), npks);
            // Copying into a fresh set keeps the original per-acre values out of the scaling
            // below.
            var weighted = new NutrientQuantitySet(new UnknownWeightUnit());

            weighted.AddNutrientQuantitySet(zoneNutrients);
            weighted.MultiplyBy(zoneAcres);

            return weighted;
        }

        public static void NormalizeAll(IEnumerable<NutrientQuantitySet> sets, double totalAcres)
        {
            foreach (var set in sets)
            {
                Normalize(set, totalAcres);
            }
        }

        public static NutrientQuantitySet? Normalize(NutrientQuantitySet @set, double totalAcres)
        {
            if (@set == null) return null;

            // A total of zero acres multiplies every entry by 0 instead of dividing by zero.
            @set.MultiplyBy(totalAcres == 0 ? 0 : 1 / totalAcres);

            return @set;
        }
    }
}
