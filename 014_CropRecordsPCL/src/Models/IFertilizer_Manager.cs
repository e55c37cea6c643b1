/*
 * Extension methods on IFertilizer that choose a price, convert prices and application rates to a
 * per-pound or weight basis, and turn a rate into nutrient amounts. Price lookup runs from season
 * to a single date, then to the farm's own prices, then to the default prices. Each step takes the
 * lowest price whose date range covers that date. Rates are converted either from unit strings or
 * from RatePerArea objects, and volume rates are first turned into weight using the fertilizer's
 * pounds per imperial gallon. The column-heading helper reconciles a stored unit label with the
 * fertilizer's default unit for the farm's metric or imperial setting.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.Farm;
using CropRecordsPCL.Models.Farm.Farm;
using CropRecordsPCL.Nutrients;
using OneOf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Models
{
    public static class IFertilizer_Manager
    {
        /// <summary>
        /// Scans the default price list and returns the cheapest price whose DateFrom..DateTo range
        /// contains PriceDate, with both ends inclusive, or null when no price covers the date.
        /// Because the test is a strict less-than, a tie keeps the first price found.
        /// </summary>
        public static IProductPrice GetBestDefaultPriceForDate(this IFertilizer fertilizer, DateTime PriceDate, IFarm farm)
        {
            List<IProductPrice> fertilizerPrices = fertilizer.IGetDefaultPrices(farm);
            IProductPrice bestPrice = null;
            // Starting ceiling for the scan, so a price of 1,000,000 or more is never chosen.
            double LowestPriceFound = 1000000;

            foreach (IProductPrice fertilizerPrice in fertilizerPrices)
            {
                if ((fertilizerPrice.DateFrom <= PriceDate) & (fertilizerPrice.DateTo >= PriceDate))
                {
                    if (fertilizerPrice.Price < LowestPriceFound)
                    {
                        LowestPriceFound = fertilizerPrice.Price;
                        bestPrice = fertilizerPrice;
                    }
                }
            }

            return bestPrice;
        }

        /// <summary>
        /// Runs the same cheapest-covering-price scan over the prices stored for this farm's
        /// FarmID. The default list is consulted only when no farm price covers PriceDate at all.
        /// </summary>
        public static IProductPrice GetBestCurrentPriceForFarmAndDate(
            this IFertilizer fertilizer, IFarm farm, DateTime PriceDate)
        {

            List<IProductPrice> fertilizerPrices = fertilizer.IGetPricesForFarm(farm.FarmID);
            IProductPrice bestPrice = null;
            bool pricesForCurrentDate = false;
            double LowestPriceFound = 1000000;

            foreach (IProductPrice fertilizerPrice in fertilizerPrices)
            {
                if ((fertilizerPrice.DateFrom <= PriceDate) & (fertilizerPrice.DateTo >= PriceDate))
                {
                    if (fertilizerPrice.Price < LowestPriceFound)
                    {
                        LowestPriceFound = fertilizerPrice.Price;
                        bestPrice = fertilizerPrice;
                    }
                    // Set for any covering price, even one that is not cheaper, so a single farm
                    // price on the date blocks the fallback. If every covering farm price is at or
                    // above the ceiling, the result stays null.
                    pricesForCurrentDate = true;
                }
            }

            if (!pricesForCurrentDate)
            {
                bestPrice = fertilizer.GetBestDefaultPriceForDate(PriceDate, farm);
            }

            return bestPrice;
        }

        /// <summary>
        /// Maps the season to one reference date in Year and prices on that date: day 15 of month 5
        /// for Spring, and day 15 of month 9 for every other Season value.
        /// </summary>
        public static IProductPrice GetBestCurrentPriceForFarmAndSeason(
            this IFertilizer fertilizer, IFarm farm, int Year, Season season)
        {
            DateTime PriceDate = new DateTime();
            if (season == Season.Spring)
            {
                PriceDate = new DateTime(Year, 5, 15);
            }
            else
            {
                PriceDate = new DateTime(Year, 9, 15);
            }

            return fertilizer.GetBestCurrentPriceForFarmAndDate(farm, PriceDate);
        }

        /// <summary>
        /// Converts a price to dollars per pound from its PriceUnit string; an unrecognised unit
        /// yields 0. Example: 3.00 $/gal US for a product weighing 10 lbs per imperial gallon gives
        /// 3.00 × 1.201 / 10 = 0.3603 $/lb.
        /// </summary>
        public static double ProductPricePerLb(this IFertilizer fertilizer, IProductPrice price)
        {
            double retval = 0;
            switch (price.PriceUnit)
            {
                case "$/lb":
                    retval = price.Price;
                    break;
                case "$/tonne":
                    retval = price.Price / UnitConversion.LbsPerTonne;
                    break;
                // Multiplying by 1.201 turns a per-US-gallon price into a per-imperial-gallon
                // price, because an imperial gallon is about 1.201 US gallons and the weight basis
                // here is the imperial gallon.
                case "$/gal US":
                    retval = price.Price * 1.201 / fertilizer.LbsPerImperialGallon();
                    break;
                case "$/gal IMP":
                    retval = price.Price / fertilizer.LbsPerImperialGallon();
                    break;
                default:
                    break;
            }
            return retval;
        }

        /// <summary>
        /// Converts a rate given in the fertilizer's default unit (the metric or imperial label,
        /// chosen by isMetric) into product weight per area, then builds nutrient amounts from the
        /// fertilizer's analysis. An unrecognised unit passes the rate through unchanged.
        /// </summary>
        public static NPKS_lbsPerAcre NPKS_lbsPerAcre_AtRate(this IFertilizer fertilizer, double rate, bool isMetric)
        {
            double lbsPerAcre = rate;
            string unit = isMetric ? fertilizer.DefaultUnitsMetric : fertilizer.DefaultUnits;
            // In this branch the factors scale to a kilograms-per-hectare basis, for instance
            // lbs/ac × 1.12085 or t/ha × 1000, even though the variable keeps its per-acre name.
            if (isMetric)
            {
                switch (unit)
                {
                    case "lbs/ac":
                        lbsPerAcre = rate * 1.12085;
                        break;
                    case "kg/ha":
                        lbsPerAcre = rate;
                        break;
                    case "lbs/ac Actual N":
                        NPKS_Percent npks = fertilizer.ToNpks();
                        // Same Actual-N division as the imperial branch, followed by the
                        // per-hectare factor.
                        lbsPerAcre = 100.0 * rate / Convert.ToDouble(npks.N) * 1.12085;
                        break;
                    case "gal/ac IMP":
                        lbsPerAcre = rate * fertilizer.LbsPerImperialGallon() * 1.12085;
                        break;
                    case "gal/ac US":
                        // 0.832674 is the number of imperial gallons in a US gallon, so US gallons
                        // are turned into imperial gallons before the imperial-gallon weight is
                        // applied.
                        lbsPerAcre = rate * fertilizer.LbsPerImperialGallon() * 0.832674 * 1.12085;
                        break;
                    case "L/ha":
                        lbsPerAcre = (rate / UnitConversion.L_PER_IMP_GAL) * fertilizer.LbsPerImperialGallon() * UnitConversion.KilogramsPerPound;
                        break;
                    case "L/ac":
                        lbsPerAcre = rate * (fertilizer.LbsPerImperialGallon() / UnitConversion.L_PER_IMP_GAL) * 1.12085;
                        break;
                    case "t/ha":
                        lbsPerAcre = rate * 1000.0;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (unit)
                {
                    case "lbs/ac":
                        lbsPerAcre = rate;
                        break;
                    case "kg/ha":
                        // Example: 100 kg/ha × 0.892179 = 89.2 lbs/ac.
                        lbsPerAcre = rate * 0.892179;
                        break;
                    case "lbs/ac Actual N":
                        NPKS_Percent npks = fertilizer.ToNpks();
                        // An Actual-N rate is a rate of nitrogen, so dividing by the N percent
                        // gives the product rate: 46 lbs of N on a product with 46% N is 100 × 46
                        // / 46 = 100 lbs. An N of 0 gives Infinity or NaN, which the
                        // NPKS_lbsPerAcre constructor turns into all-zero amounts.
                        lbsPerAcre = 100.0 * rate / Convert.ToDouble(npks.N);
                        break;
                    case "gal/ac IMP":
                        lbsPerAcre = rate * fertilizer.LbsPerImperialGallon();
                        break;
                    case "gal/ac US":
                        lbsPerAcre = rate * fertilizer.LbsPerImperialGallon() * 0.832674;
                        break;
                    case "L/ha":
                        lbsPerAcre = rate * (fertilizer.LbsPerImperialGallon() / UnitConversion.L_PER_IMP_GAL) / UnitConversion.AC_PER_HA;
                        break;
                    case "L/ac":
                        lbsPerAcre = rate * (fertilizer.LbsPerImperialGallon() / UnitConversion.L_PER_IMP_GAL);
                        break;
                    case "t/ha":
                        lbsPerAcre = rate * 892.179;
                        break;
                    default:
                        break;
                }
            }
            // Each nutrient amount comes out as percent × lbsPerAcre / 100.
            return new NPKS_lbsPerAcre(fertilizer.ToNpks(), lbsPerAcre);
        }

        /// <summary>
        /// Picks the fertilizer's default unit label for the rate's area unit, metric or not, and
        /// converts to a weight rate when that default is a volume unit. It then pairs the weight
        /// with the fertilizer's nutrient percentages.
        /// </summary>
        public static NutrientQuantitySet NutrientQuantitySet_AtRate(this IFertilizer fertilizer, RatePerArea ratePerArea, IFertilizer_LazyLoader fertilizerLazyLoader = null)
        {
            var ratePerAreaUOM = RatePerAreaUOMFactory.GetRatePerAreaUOM(IsMetric(ratePerArea.RatePerAreaUnitOfMeasure.AreaUom.AreaUnitName) ? fertilizer.DefaultUnitsMetric : fertilizer.DefaultUnits);

            // The test looks at the default unit, while the conversion uses the given rate's own
            // unit; ConvertRateToWeightBasedRate returns weight rates unchanged.
            RatePerArea convertedRate = ratePerAreaUOM.QuantityUnit is VolumeUnit ? fertilizer.ConvertRateToWeightBasedRate(ratePerArea, null) : ratePerArea;
            SolverNutrients nutrientset = fertilizer.NPKS_Total_PercentDouble();
            // Fertilizers defined by Actual Nitrogen have 'derived' default values. So lbsPerAcre starts out
            // proportionally for the amount of Nitrogen available.  Scale that back to the total NPKS representation,
            // from the nutrient Nitrogen representation percentage.
            // Worked out in a local, so the caller's RatePerArea keeps its Rate. An N of 0 gives
            // Infinity.
            var rate = convertedRate.Rate;
            if (convertedRate.RatePerAreaUnitOfMeasure is LbsPerAcreActualN)
            {
                rate /= (nutrientset.N / 100.0);
            }
            Weight weight = new Weight(convertedRate.RatePerAreaUnitOfMeasure.QuantityUnit as WeightUnit, rate);

            return new NutrientQuantitySet(weight, nutrientset);
        }

        /// <summary>
        /// Turns a volume-per-area rate into a weight-per-area rate over the same area unit, using
        /// the fertilizer's pounds per imperial gallon as density. A rate already in a weight unit
        /// is returned as is. Metric volume units convert to kilograms and all others to pounds.
        /// </summary>
        public static RatePerArea ConvertRateToWeightBasedRate(this IFertilizer fertilizer, RatePerArea ratePerArea, IFertilizer_LazyLoader? fertilizerLazyLoader = null)
        {
            var quantityUnit = ratePerArea.RatePerAreaUnitOfMeasure.QuantityUnit;
            if (quantityUnit is WeightUnit)
            {
                return ratePerArea;
            }
            var volumeUnit = quantityUnit as VolumeUnit;
            var volume = new Volume(volumeUnit, ratePerArea.Rate);
            WeightUnit convertUnit = getWeightUnitForVolumeUnit(volumeUnit);
            var lpig = fertilizer.LbsPerImperialGallon();
            var weight = volume.ConvertToWeight(convertUnit, lpig);
            RatePerArea retRatePerArea = new RatePerArea()
            {
                Rate = weight.Value,
                RatePerAreaUnitOfMeasure = getweightRatePerAreaUnitOfMeasure(weight, ratePerArea.RatePerAreaUnitOfMeasure)
            };
            return retRatePerArea;
        }

        /// <summary>
        /// Maps the converted weight unit and the original area unit to a rate unit: pounds or
        /// kilograms over acres or hectares. Any other combination throws NotImplementedException,
        /// which propagates out of ConvertRateToWeightBasedRate.
        /// </summary>
        private static RatePerAreaUnitOfMeasure getweightRatePerAreaUnitOfMeasure(Weight weight, RatePerAreaUnitOfMeasure ratePerAreaUnitOfMeasure)
        {
            if (weight.Unit is Lbs)
            {
                if (ratePerAreaUnitOfMeasure.AreaUom is AreaUOMAcre)
                {
                    return new LbsPerAcre();
                }
                else if (ratePerAreaUnitOfMeasure.AreaUom is AreaUOMHectare)
                {
                    return new LbsPerHectare();
                }
            }
            else if (weight.Unit is Kilograms)
            {
                if (ratePerAreaUnitOfMeasure.AreaUom is AreaUOMHectare)
                {
                    return new KgPerHectare();
                }
                else if (ratePerAreaUnitOfMeasure.AreaUom is AreaUOMAcre)
                {
                    return new KgPerAcre();
                }
            }
            throw new NotImplementedException();

        }

        private static WeightUnit getWeightUnitForVolumeUnit(VolumeUnit volumeUnit)
        {
            if(volumeUnit.Metric)
            {
                return new Kilograms();
            }
            else return new Lbs();
        }

        /// <summary>
        /// Returns the fertilizer's analysis as SolverNutrients percentages. A null fertilizer
        /// yields a new, unfilled SolverNutrients instead of throwing.
        /// </summary>
        public static SolverNutrients NPKS_Total_PercentDouble(this IFertilizer fertilizer)
        {
            SolverNutrients retNutrients = new SolverNutrients();
            if (fertilizer == null)
            {
                return retNutrients;
            }

            retNutrients += new SolverNutrients(fertilizer.ToNpks());
            return retNutrients;
        }
        /// <summary>
        /// Decides whether the unit is metric by placing the string in a FarmDto's AcresUnit and
        /// asking that FarmDto.
        /// </summary>
        [Obsolete("Use IFarmProperties.IsMetric() extension method instead")]
        public static bool IsMetric(string unit)
        {
            return new FarmDto() { AcresUnit = unit }.IsMetric();
        }

        /// <summary>
        /// Chooses the unit label for a column heading. The default unit for the farm's system wins
        /// when the stored label is blank, equals the default, or is a bare "gal/ac" on a metric
        /// farm. Otherwise the stored label is kept if it holds "%", is contained in the default
        /// ignoring case, or shares nearly all its characters with the default; if none of these
        /// hold, the default is used.
        /// </summary>
        public static string HandleColumnDescriptionLine2(IFertilizerProperties fertilizer, string areaUnit)
        {
            /*  These are the value possibilities I have found  
             *  $/lb, $/tonne, $/gal US, $/gal IMP
                gal/ac,
                lbs/ac,
                lbs/ac Actual N,
                gal/ac US,
                gal/ac IMP
                L/ac,
                L/ha,
                kg/ha on
                t/ha
                980-0-0,
                18-46-0,
             */
            bool isMetricCourse = IsMetric(areaUnit);
            string unit = isMetricCourse ? fertilizer.DefaultUnitsMetric : fertilizer.DefaultUnits;
            string selectedUnit = fertilizer.ColDescLine2;
            if (string.IsNullOrWhiteSpace(selectedUnit))
            {
                return unit;
            }
            else if (selectedUnit == unit)
            {
                return unit;
            }
            else if (isMetricCourse && selectedUnit == "gal/ac")//Sometimes there are shortcuts that don't depend on the client context.  That means gal/ac might be USA or Imperial for a metric farm  
            {
                return unit;
            }

            //At this point, column description line two isn't blank, but we should be using its default.
            if (selectedUnit.Contains("%"))//stuff in the form of 18-46-0 won't be messed with
            {
                return selectedUnit;
            }
            else if (unit.IndexOf(selectedUnit, StringComparison.OrdinalIgnoreCase) >= 0)//ignore the case
            {
                return selectedUnit;
            }
            else if (!HasCommonChars(unit, selectedUnit)) //do they have at least some characters in common?
            {
                return unit;//if not, try unit
            }
            else //keep going anyway
            {
                return selectedUnit;
            }
        }

        /// <summary>
        /// True when the two lower-cased strings share at least as many distinct characters as the
        /// shorter string's length minus one. Example: "lbs/ac" and "lb/ac" share l, b, /, a and c,
        /// and 5 ≥ 5 − 1 gives true. "kg/ha" and "lbs/ac" share only / and a, and 2 &lt; 4 gives
        /// false.
        /// </summary>
        private static bool HasCommonChars(string str1, string str2)
        {
            str1 = str1.ToLower();
            str2 = str2.ToLower();
            var shorter = str1.Length <= str2.Length ? str1 : str2;
            return str1.Intersect(str2).Count() >= shorter.Length - 1;

        }
    }
}
