/*
 * Works out the liquid volumes of the fertilizers in a blend for the crop fertility plan report.
 * One path reads the six fixed fertilizer slots of an IBlend and returns the gallons for each slot
 * plus their sum. The other walks the blend's IBlendFertilizers list and turns each entry's
 * gallons into a rounded percentage of the total. Both multiply GallonsUSPerTonne by a percentage,
 * and both count an entry as zero gallons when its ID is empty or it is not liquid.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Reports.CropFertilityPlanReport
{
    public class BlendFertilizerPercentByVolume
    {
        /// <summary>
        /// Slots with an empty ID, a null fertilizer or a dry product give 0, so GallonsTotal sums
        /// only the liquid slots.
        /// </summary>
        public static (
                double Gallons1, double Gallons2, double Gallons3, double Gallons4, double Gallons5, double Gallons6, double GallonsTotal
            ) GetFertilizerGallons(IBlend blend)
        {
            var totalGallons1 = GetFertilizerGallons(blend.FertilizerID1, blend.IFertilizer1, blend.FertilizerPct1);
            var totalGallons2 = GetFertilizerGallons(blend.FertilizerID2, blend.IFertilizer2, blend.FertilizerPct2);
            var totalGallons3 = GetFertilizerGallons(blend.FertilizerID3, blend.IFertilizer3, blend.FertilizerPct3);
            var totalGallons4 = GetFertilizerGallons(blend.FertilizerID4, blend.IFertilizer4, blend.FertilizerPct4);
            var totalGallons5 = GetFertilizerGallons(blend.FertilizerID5, blend.IFertilizer5, blend.FertilizerPct5);
            var totalGallons6 = GetFertilizerGallons(blend.FertilizerID6, blend.IFertilizer6, blend.FertilizerPct6);
            var totalGallons = totalGallons1 + totalGallons2 + totalGallons3 + totalGallons4 + totalGallons5 + totalGallons6;

            return (totalGallons1, totalGallons2, totalGallons3, totalGallons4, totalGallons5, totalGallons6, totalGallons);
        }

        /// <summary>
        /// Returns one percentage per list entry, in list order. Non-liquid entries stay in the
        /// list as 0 rather than being dropped.
        /// </summary>
        public static List<double> GetBlendFertilizerPercentByVolume(IBlend blend)
        {
            List<IBlendFertilizer> blendFertilizers = blend.IBlendFertilizers();
            double totalGallons = 0;

            var blendPercentByVolume = new List<double>();

            // galalons on each sample
            var listBlendFertilizerGallons = new List<double>();

            foreach (var item in blendFertilizers)
            {
                double totalBlendFertilizerGallons = GetBlendFertilizerGallons(item,item.BlendPercent);

                totalGallons += totalBlendFertilizerGallons;

                listBlendFertilizerGallons.Add(totalBlendFertilizerGallons);
            }

            // A zero total (an empty list or no liquid entries) is replaced by 1. The division
            // below then gives 0 for every entry instead of NaN.
            if (totalGallons == 0)
            {
                totalGallons = 1;
            }

            foreach (var gallonOnSample in listBlendFertilizerGallons)
            {                
                 // For entries of 30 and 10 gallons the total is 40, giving 75 and 25. Because
                 // each value is rounded to two places, three equal entries give 33.33 each, which
                 // sums to 99.99.
                 blendPercentByVolume.Add(Math.Round(gallonOnSample/ totalGallons * 100,2));
            }

            return blendPercentByVolume;
        }

        /// <summary>
        /// Gallons equal GallonsUSPerTonne times fertilizerPct; for example, 200 × 0.5 gives 100.
        /// </summary>
        private static double GetFertilizerGallons(Guid fertilizerID, IFertilizerProperties fertilizer, double fertilizerPct)
        {
            if (fertilizerID != Guid.Empty && fertilizer != null && fertilizer.Liquid)
            {
                return fertilizer.GallonsUSPerTonne * fertilizerPct;
            }
            return 0;
        }

        /// <summary>
        /// Same rule as the private slot overload, but the ID and liquid flag are read from the
        /// blend fertilizer itself.
        /// </summary>
        public static double GetBlendFertilizerGallons(IBlendFertilizer blendFertilizer, double blendFertilizerPct)
        {
            if (blendFertilizer != null && blendFertilizer.BlendFertilizerID != Guid.Empty && blendFertilizer.Liquid)
            {
                return blendFertilizer.GallonsUSPerTonne * blendFertilizerPct;
            }
            return 0;
        }
    }
}
