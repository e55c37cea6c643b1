/*
 * Turns a fertilizer product's nutrient factors and application rate into nutrient weights per
 * acre, and can convert those into another solid rate-per-area unit. TryGetConversionFactor works
 * out how many pounds per acre one unit of the product's own rate gives.
 * TryGetQuantityInLbsPerAcre scales the nutrient factors by the rate and that factor.
 * TryGetNutrientsQuantities then passes the result through AsUnits unless pounds per acre were
 * asked for. A false flag means no factor was found and 1 was used in its place, so the numbers
 * are still returned but treat the rate as already being in pounds per acre.
 */
using CropRecordsPCL.Models;
using System;
using CropRecordsPCL.Models.Fertilizer.ProductNutrients;

namespace CropRecordsPCL.Calculations.Nutrients
{
    public static class NutrientsCalculator
    {
        public static ( bool hasConversionFactor, double conversionFactor ) TryGetConversionFactor(
            ProductNutrientsDto productNutrients,
            bool isForMetricFarm)
        {
            // Metric farms read the product's metric unit string; all others read the imperial
            // one.
            var unit = isForMetricFarm ? productNutrients.ProductMetricUnits : productNutrients.ProductUnits;

            RatePerAreaUnitOfMeasure originUom = RatePerAreaUOMFactory.GetRatePerAreaUOM(unit);

            // An unrecognised unit gives the neutral factor 1 with a false flag, so callers still
            // get numbers but know they were not converted.
            if (originUom is UnknownRatePerAreaUnitOfMeasure)
                return (false, 1);

            // The factor is worked out for one unit of rate, so callers multiply it by the real
            // rate.
            double originRate = 1;

            // This is an exact, case-sensitive text match and always reads ProductUnits, whatever
            // isForMetricFarm is.
            bool hasActualN = productNutrients.ProductUnits == "lbs/ac Actual N";

            // Liquid products are converted to US gallons and then weighed with their
            // pounds-per-gallon density; actual-N liquids skip the density step and are handled
            // like solids.
            bool needsDensityConversion = productNutrients.IsLiquid && !hasActualN;


            // A null result means the area unit cannot be converted to acres, which is reported as
            // no factor.
            var convertedRate = originUom.ConvertToNewArea(LbsPerAcre.AreaUom, originRate)?.Rate;

            if (convertedRate is null)
                return (false, 1);

            var originalRatePerAreaQuantity = QuantityFactory.CreateQuantity(originRate, originUom.QuantityUnit);

            // Expresses one unit of the product's quantity as gallons when density is needed and
            // as pounds otherwise.
            var quantityInLbOrGal = needsDensityConversion ? QuantityManager.ConvertToNewUnits(originalRatePerAreaQuantity, new GallonsUS()).Value : QuantityManager.ConvertToNewUnits(originalRatePerAreaQuantity, new Lbs()).Value;

            // Density (or 1) times the area factor times the unit factor. For example, a liquid in
            // gal/ac at 10 lbs per gallon gives 10 × 1 × 1 = 10, and a solid already in lbs/ac
            // gives 1.
            var conversionFactor = (needsDensityConversion ? productNutrients.LbsUSGallon : 1 ) * convertedRate.Value * quantityInLbOrGal;

            return (true,  conversionFactor );
        }
        public static (bool hasConversionFactor, NutrientsDto lbsPerAcreNutrientsDto) TryGetQuantityInLbsPerAcre(
            ProductNutrientsDto productNutrients,
            double rate,
            bool isForMetricFarm)
        {
            // When no factor was found, the multiplication below still runs with the fallback
            // factor 1.
            var conversionFactor = TryGetConversionFactor(productNutrients, isForMetricFarm);

            // Dividing the rate by 100 treats each nutrient factor as a percentage. For example, a
            // factor of 46 at a rate of 200 with a conversion factor of 1 gives 46 × 2 = 92.
            var quantity = productNutrients.NutrientsFactors.Multiply(rate / 100 * conversionFactor.conversionFactor).ToDto();
            return (conversionFactor.hasConversionFactor, quantity);
        }
        /// <summary>
        /// Converts nutrient quantities from LbsPerAcre to other solid units of measure
        /// </summary>
        /// <param name="nutrientsInLbsPerAcre"></param>
        /// <param name="ratePerAreaUnits"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        public static INutrients AsUnits(
            this INutrients nutrientsInLbsPerAcre, 
            RatePerAreaUnitOfMeasure? ratePerAreaUnits = null )
        {
            // When converting to LbsPerAcre conversion is not required
            if (ratePerAreaUnits is null or CropRecordsPCL.LbsPerAcre)
            {
                return nutrientsInLbsPerAcre;
            }

            // Only weight targets are allowed; a target measured by volume is rejected before any
            // arithmetic.
            var voluminus = ratePerAreaUnits.QuantityUnit as VolumeUnit;

            if (voluminus != null)
            {
                throw new ArgumentException($"Cannot convert to {voluminus}, only solid to solid is supported");
            }


            // Finds how many pounds one pound per acre becomes over the target area unit.
            var conversionFactor = LbsPerAcre.ConvertToNewArea(ratePerAreaUnits.AreaUom, 1)?.Rate;

            if (conversionFactor is null)
            {
                throw new ArgumentException($"Unsupported conversion: {ratePerAreaUnits.AreaUom}");
            }

            // Re-expresses that pound figure in the target's weight unit, giving one multiplier
            // that covers both area and weight.
            conversionFactor = QuantityManager.ConvertToNewUnits(
                QuantityFactory.CreateQuantity(conversionFactor.Value, new Lbs()), 
                ratePerAreaUnits.QuantityUnit).Value;

            // The multiplier is applied to every nutrient, so a nutrient of zero stays zero.
            return nutrientsInLbsPerAcre.Multiply((double)conversionFactor);
        }

        public static (bool hasConversionFactor, NutrientsDto lbsPerAcreNutrientsDto) TryGetNutrientsQuantities(
            ProductNutrientsDto productNutrients,
            double rate,
            bool isForMetricFarm,
            RatePerAreaUnitOfMeasure outputUnits)
        {
            var quantityInLbsPerAcre = TryGetQuantityInLbsPerAcre(productNutrients, rate, isForMetricFarm);

            var hasConversionFactor = quantityInLbsPerAcre.hasConversionFactor;
            var lbPerAcreNutrientsDto = quantityInLbsPerAcre.lbsPerAcreNutrientsDto;

            // Pounds per acre skips AsUnits entirely; every other unit goes through it and may
            // throw for volume targets or unsupported areas.
            NutrientsDto? outputRate = outputUnits is LbsPerAcre ? lbPerAcreNutrientsDto : (NutrientsDto)AsUnits(lbPerAcreNutrientsDto, outputUnits);

            return (hasConversionFactor, outputRate!);
        }
        /// <summary>
        /// The shared source unit for every area conversion in this class.
        /// </summary>
        private static readonly RatePerAreaUnitOfMeasure LbsPerAcre = new LbsPerAcre();
    }
}
