/*
 * Adds up per-zone nutrient quantities across several prescriptions, each paired with its list of
 * product zone nutrients. The static method does the work and the extension class only forwards to
 * it, so both call forms give the same array, indexed by zone.
 */
using CropRecordsPCL.Models.VariableRate.VariableRatePrescription.ProductZoneNutrients;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace CropRecordsPCL.Models.VariableRate.VariableRatePrescription
{
    public class VariableRatePrescriptionProductZoneNutrientsDto
    {
        public VariableRatePrescriptionDto Prescription { get; set; }
        public List<ProductZoneNutrientsDto> ProductZoneNutrientsList { get; set; }

        /// <summary>
        /// Example: two targets with three zones each give an array of three fresh NutrientsDto
        /// accumulators, and slot j is passed each target's zone j value through SumNutrients;
        /// units go through unchanged and default to null.
        /// </summary>
        public static INutrients[] GetZoneNutrientsQuantitySums(IEnumerable<VariableRatePrescriptionProductZoneNutrientsDto> targets, RatePerAreaUnitOfMeasure units = null)
        {
            var targetsList = targets.ToList();
            // An empty input returns an empty array before First() can fail on it.
            if (targetsList.Count == 0)
            {
                return [];
            }
            var numZones = targetsList.First().ProductZoneNutrientsList.GetZoneLength();
            var sums = Enumerable.Range(0, numZones).Select(_ => (INutrients)new NutrientsDto()).ToArray();
            foreach (var target in targetsList)
            {
                // The zone count comes from the first target, so every later target must match it;
                // a mismatch throws partway through, and the partly filled local sums are dropped.
                if (target.ProductZoneNutrientsList.GetZoneLength() != numZones)
                {
                    throw new System.ArgumentException("All prescriptions should have the number of zones or sum calculations will be incorrect");
                }
                var targetZoneNutrients = target.ProductZoneNutrientsList.GetZoneNutrientQuantitySums(units);
                for (var j = 0; j < numZones; j++)
                {
                    sums[j].SumNutrients(targetZoneNutrients[j]);
                }
            }
            return sums;
        }
    }

    public static class VariableRatePrescriptionProductZoneNutrientsDtoExtensions
    {
        public static INutrients[] GetZoneNutrientsQuantitySums(this IEnumerable<VariableRatePrescriptionProductZoneNutrientsDto> targets, RatePerAreaUnitOfMeasure units = null)
        {
            return VariableRatePrescriptionProductZoneNutrientsDto.GetZoneNutrientsQuantitySums(targets, units);
        }
    }
}
