/*
 * Builds one CropFertilityPlanBlendTotal per plan entry in a caller-supplied list, then fills in
 * quantities. AddFertilityPlanBlendToTotals creates the entry from either a multi-fertilizer blend
 * or a single fertilizer, recording one analysis row per component and the summed nutrients.
 * UpdateBlendTotal finds the entry by BlendID and adds the applied amount, converted from the
 * blend's default rate unit, plus the product weight in tonnes or tons. CalculateBlendTotals must
 * run after all updates. It spreads each total's quantity across its analysis rows by volume or
 * weight percent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Fertilizer.BlendFertilizer;
using CropRecordsPCL.Nutrients;

namespace CropRecordsPCL.Reports.CropFertilityPlanReport
{
    public class BlendTotaller
    {
        /// <summary>
        /// Owned by the caller; this class only appends to it and mutates its entries.
        /// </summary>
        private readonly List<CropFertilityPlanBlendTotal> _BlendTotals;
        
        public BlendTotaller(List<CropFertilityPlanBlendTotal> blendTotals)
        {
            _BlendTotals = blendTotals;
        }

        public void AddFertilityPlanBlendToTotals(IFertilityPlan fertilityPlan, IFertilityPlanBlend fertilityPlanBlend, IFarm farm, PricePerQuantityCache? pricePerQuantityCache = null)
        {
            // A non-empty BlendID takes precedence over FertilizerID. If both are empty, nothing
            // is added.
            if (fertilityPlanBlend.BlendID != Guid.Empty)
            {
                AddBlendToTotals(fertilityPlan, fertilityPlanBlend, farm, pricePerQuantityCache);
            }
            else if (fertilityPlanBlend.FertilizerID != Guid.Empty)
            {
                AddFertilizerToTotals(fertilityPlan, fertilityPlanBlend,pricePerQuantityCache);

            }
        }

        private void AddBlendToTotals(IFertilityPlan fertilityPlan, IFertilityPlanBlend fertilityPlanBlend, IFarm farm, PricePerQuantityCache? pricePerQuantityCache = null)
        {
            IBlend blend = fertilityPlanBlend.IBlend;
            // Uses the cache when one is supplied; otherwise the blend prices itself for the
            // plan's crop year.
            PricePerQuantity pricePerQuantity = pricePerQuantityCache == null ? blend.IPricePerUnit(fertilityPlan.CropYear) : pricePerQuantityCache.FetchForBlend(blend, fertilityPlan.CropYear);
            // AreaUom and FarmCountry are stored so that UpdateBlendTotal can later choose between
            // tonnes and tons.
            CropFertilityPlanBlendTotal newBlendTotal = new()
            {
                BlendID = fertilityPlanBlend.BlendID,
                BlendDescription = blend.Description,
                FertilizerCount = blend.IFertilizerCount(),
                BlendPrice1 = pricePerQuantity.Price.ToString("0.00"),
                BlendPriceUnit1 = "$/" + pricePerQuantity.UnitPer,
                AreaUom = IFarm_Manager.AreaUnitOfMeasure(farm),
                FarmCountry = farm.Country
            };

            //Calculate blend total analysis percent
            (double blendFertilizer1GallonPercent, double blendFertilizer2GallonPercent, double blendFertilizer3GallonPercent,
                double blendFertilizer4GallonPercent, double blendFertilizer5GallonPercent, double blendFertilizer6GallonPercent,
                double waterGallons) = BlendFertilizerPercentByVolume.GetFertilizerGallons(blend);

            var blendFertilizers = blend.IBlendFertilizers(); // blend volume taken up by fetilizers that are listed as part of a blend 

            double totalBlendFertilizersGallon = 0;
            bool hasGallon0Value = false;

            // Sums the gallons of every listed blend fertilizer and notes whether any contributed
            // zero. A zero entry later disables the volume percentages of all blend fertilizers.
            foreach (var blendFertilizer in blendFertilizers)
            {
                var gallons = BlendFertilizerPercentByVolume.GetBlendFertilizerGallons(blendFertilizer, blendFertilizer.BlendPercent);
                totalBlendFertilizersGallon += gallons;

                if (gallons == 0)
                {
                    hasGallon0Value = true;
                }
            }

            // This is the denominator for every volume percentage below: water gallons plus the
            // summed blend-fertilizer gallons.
            var blendTotalGallons = waterGallons + totalBlendFertilizersGallon; //blend volume taken up by blend fertilizers (by percentage) and by water

            // Example: 30 gallons against a total of 120 gives 100*30/120 = 25.00, rounded to two
            // decimals. A total that is not positive yields 0 instead of dividing.
            double blendFertilizer1GallonPercentOfBlend = blendTotalGallons > 0 ? Math.Round(100 * blendFertilizer1GallonPercent / blendTotalGallons, 2) : 0;
            double blendFertilizer2GallonPercentOfBlend = blendTotalGallons > 0 ? Math.Round(100 * blendFertilizer2GallonPercent / blendTotalGallons, 2) : 0;
            double blendFertilizer3GallonPercentOfBlend = blendTotalGallons > 0 ? Math.Round(100 * blendFertilizer3GallonPercent / blendTotalGallons, 2) : 0;
            double blendFertilizer4GallonPercentOfBlend = blendTotalGallons > 0 ? Math.Round(100 * blendFertilizer4GallonPercent / blendTotalGallons, 2) : 0;
            double blendFertilizer5GallonPercentOfBlend = blendTotalGallons > 0 ? Math.Round(100 * blendFertilizer5GallonPercent / blendTotalGallons, 2) : 0;
            double blendFertilizer6GallonPercentOfBlend = blendTotalGallons > 0 ? Math.Round(100 * blendFertilizer6GallonPercent / blendTotalGallons, 2) : 0;

            // Slots whose FertilizerPct is not positive are skipped inside the helper, so unused
            // slots add no rows.
            AddFertilizerToBlendAnalysisList(newBlendTotal, blend.IFertilizer1, blend.FertilizerPct1, blendFertilizer1GallonPercentOfBlend);
            AddFertilizerToBlendAnalysisList(newBlendTotal, blend.IFertilizer2, blend.FertilizerPct2, blendFertilizer2GallonPercentOfBlend);
            AddFertilizerToBlendAnalysisList(newBlendTotal, blend.IFertilizer3, blend.FertilizerPct3, blendFertilizer3GallonPercentOfBlend);
            AddFertilizerToBlendAnalysisList(newBlendTotal, blend.IFertilizer4, blend.FertilizerPct4, blendFertilizer4GallonPercentOfBlend);
            AddFertilizerToBlendAnalysisList(newBlendTotal, blend.IFertilizer5, blend.FertilizerPct5, blendFertilizer5GallonPercentOfBlend);
            AddFertilizerToBlendAnalysisList(newBlendTotal, blend.IFertilizer6, blend.FertilizerPct6, blendFertilizer6GallonPercentOfBlend);

            foreach (var blendFertilizer in blendFertilizers)
            {
                double blendFertiliserGallonPercentOfBlend = 0;

                // The gallons are computed again per fertilizer. The percentage stays 0 when the
                // total is zero or any blend fertilizer had zero gallons.
                if (blendTotalGallons != 0 && !hasGallon0Value)
                {
                    var gallons = BlendFertilizerPercentByVolume.GetBlendFertilizerGallons(blendFertilizer, blendFertilizer.BlendPercent);

                    blendFertiliserGallonPercentOfBlend = Math.Round(100 * gallons / blendTotalGallons, 2);
                }

                // The weight percent passed is the fertilizer's own BlendPercent, which also
                // decides whether a row is added.
                AddBlendFertilizerToBlendAnalysisList(newBlendTotal, blendFertilizer,blendFertilizer.BlendPercent, blendFertiliserGallonPercentOfBlend);
            }

            // Must follow both component loops, because it snapshots the nutrient set they
            // accumulated.
            newBlendTotal.NutrientsDescription = newBlendTotal.Nutrients.ToString();

            _BlendTotals.Add(newBlendTotal);
        }

        /// <summary>
        /// A standalone fertilizer becomes a one-component total at 100% by weight and volume,
        /// stored under its FertilizerID as BlendID. Unlike the blend path, AreaUom and FarmCountry
        /// are not set here.
        /// </summary>
        private void AddFertilizerToTotals(IFertilityPlan fertilityPlan, IFertilityPlanBlend fertilityPlanBlend, PricePerQuantityCache? pricePerQuantityCache = null)
        {
            CropFertilityPlanBlendTotal fertilizeBlendTotal = new();

            fertilizeBlendTotal.BlendID = fertilityPlanBlend.FertilizerID;

            IFertilizer fertilizer = fertilityPlanBlend.IFertilizer;
            fertilizeBlendTotal.BlendDescription = fertilizer.FertilizerName;
            fertilizeBlendTotal.FertilizerCount = 1;

            // The price depends on farm, crop year and application period. The cache is used when
            // present.
            PricePerQuantity pricePerQuantity = pricePerQuantityCache == null ?
                IFertilityPlan_Manager.PricePerUnit(fertilizer, fertilityPlan.IFarm, fertilityPlan.CropYear, fertilityPlanBlend.ApplicationPeriod)
                : pricePerQuantityCache.FetchForFertilizer(fertilizer, fertilityPlan.IFarm, fertilityPlan.CropYear, fertilityPlanBlend.ApplicationPeriod);
            fertilizeBlendTotal.BlendPrice1 = "$ " + pricePerQuantity.Price.ToString("0.00");
            fertilizeBlendTotal.BlendPriceUnit1 = "$/" + pricePerQuantity.UnitPer;

            AddFertilizerToBlendAnalysisList(fertilizeBlendTotal, fertilityPlanBlend.IFertilizer, 100, 100);

            _BlendTotals.Add(fertilizeBlendTotal);
        }

        /// <summary>
        /// Adds to the first total whose BlendID equals the blend's; a blend with no total is
        /// ignored. Values accumulate, so call once per application.
        /// </summary>
        public void UpdateBlendTotal(IBlend blend, double rate, Area area)
        {
            CropFertilityPlanBlendTotal? blendTotal = _BlendTotals.FirstOrDefault(t => t.BlendID == blend.BlendID);

            if (blendTotal != null)
            {
                WeightUnit tonnesUnit = GetTonnesUnit(blendTotal.FarmCountry, blendTotal.AreaUom);
                
                Area areaInAcres = area.ConvertTo(new AreaUOMAcre());
                Area areaInHa = area.ConvertTo(new AreaUOMHectare());
                // Starts in acres and switches to hectares for the per-hectare units, so that the
                // quantity used for weights below matches the rate's area basis.
                Area rateAreaInUnits = areaInAcres;
                // A DefaultUnits value not listed here adds nothing to BlendQuantity, though the
                // tonnes calculation below still runs.
                switch (blend.DefaultUnits)
                {
                    case "lbs/ac":
                        // Example: 100 lbs/ac over 50 ac gives 5000 lbs, which is then converted
                        // to the chosen weight unit.
                        Quantity lbsQuantity = QuantityFactory.CreateQuantity(rate * areaInAcres.Value, "lbs");
                        Quantity tonsQuantity = ConvertToTonnesUnit(lbsQuantity, tonnesUnit);
                        blendTotal.BlendQuantity += tonsQuantity.Value;
                        blendTotal.BlendQuantityUnit = tonsQuantity.QuantityUnit.Name;
                        break;

                    case "lbs/ac Actual N":
                        NutrientQuantitySet nutrientQuantitySet = IBlend_NPKS_Manager.NPKS_Total_PercentDouble(blend, new Lbs(), null);
                        // Converts an actual-N rate to product weight by dividing by the blend's N
                        // percent. Example: 50 lbs N/ac on 10 ac is 500 lbs N; at 25% N,
                        // 100/25*500 = 2000 lbs of product.
                        Quantity NitrogenPercentage = QuantityFactory.CreateQuantity(100 /nutrientQuantitySet.GetNutrientQuantity(new Nutrients.Nutrient_N()).Quantity.Value * (rate * areaInAcres.Value),"lbs");
                        Quantity converted = ConvertToTonnesUnit(NitrogenPercentage, tonnesUnit);
                        blendTotal.BlendQuantity += converted.Value;
                        blendTotal.BlendQuantityUnit = converted.QuantityUnit.Name;
                        break;

                    case "kg/ha":
                        Quantity kgQuantity = QuantityFactory.CreateQuantity(rate * areaInHa.Value, "kg");
                        Quantity convertedQuantity = ConvertToTonnesUnit(kgQuantity, tonnesUnit);
                        blendTotal.BlendQuantity += convertedQuantity.Value;
                        blendTotal.BlendQuantityUnit = convertedQuantity.QuantityUnit.Name;
                        rateAreaInUnits = areaInHa;
                        break;

                    case "gal/ac IMP":
                        // Gallon rates accumulate as volume with no conversion. The unit label is
                        // what CalculateBlendTotals tests to choose volume percentages.
                        blendTotal.BlendQuantity += rate * areaInAcres.Value;
                        blendTotal.BlendQuantityUnit = "gal imp";
                        break;

                    case "gal/ac US":
                        blendTotal.BlendQuantity += rate * areaInAcres.Value;
                        blendTotal.BlendQuantityUnit = "gal us";
                        break;

                    case "L/ha":
                        blendTotal.BlendQuantity += rate * areaInHa.Value;
                        blendTotal.BlendQuantityUnit = "l";
                        rateAreaInUnits = areaInHa;
                        break;
                }

                QuantityPerArea convertedQuantityPerArea = new QuantityPerArea();
                // Parses DefaultUnits; UnitOf gives the unit in which rate times area is expressed
                // for the weight helpers.
                QuantityPerArea_Manager.BuildQuantityPerArea(convertedQuantityPerArea, blend.DefaultUnits, rate, 0);
                string convertingUnit = convertedQuantityPerArea.UnitOf;

                double quantity = rate * rateAreaInUnits.Value;
                // Each fertilizer slot adds its weight share of the applied quantity, and empty
                // slots add 0.
                blendTotal.BlendTonnes = blendTotal.BlendTonnes + GetFertilizerTonnes(blend.IFertilizer1, convertingUnit, quantity, blend.FertilizerPct1, tonnesUnit);
                blendTotal.BlendTonnes = blendTotal.BlendTonnes + GetFertilizerTonnes(blend.IFertilizer2, convertingUnit, quantity, blend.FertilizerPct2, tonnesUnit);
                blendTotal.BlendTonnes = blendTotal.BlendTonnes + GetFertilizerTonnes(blend.IFertilizer3, convertingUnit, quantity, blend.FertilizerPct3, tonnesUnit);
                blendTotal.BlendTonnes = blendTotal.BlendTonnes + GetFertilizerTonnes(blend.IFertilizer4, convertingUnit, quantity, blend.FertilizerPct4, tonnesUnit);
                blendTotal.BlendTonnes = blendTotal.BlendTonnes + GetFertilizerTonnes(blend.IFertilizer5, convertingUnit, quantity, blend.FertilizerPct5, tonnesUnit);
                blendTotal.BlendTonnes = blendTotal.BlendTonnes + GetFertilizerTonnes(blend.IFertilizer6, convertingUnit, quantity, blend.FertilizerPct6, tonnesUnit);

                IList<IBlendFertilizer> blendFertilizers = blend.IBlendFertilizers();
                foreach (IBlendFertilizer fertilizer in blendFertilizers)
                {
                    // Blend fertilizers contribute the same way, using their own density for any
                    // volume-to-weight conversion.
                    blendTotal.BlendTonnes = blendTotal.BlendTonnes + GetProductTonnes(quantity, convertingUnit, IBlendFertilizer_Manager.LbsPerImperialGallon(fertilizer), fertilizer.BlendPercent, tonnesUnit);
                }

                blendTotal.BlendTonnesUnit = tonnesUnit.Name;
            }
        }

        /// <summary>
        /// Returns 0 for a missing slot or an empty FertilizerID. Otherwise it hands the
        /// fertilizer's density to GetProductTonnes.
        /// </summary>
        private double GetFertilizerTonnes(IFertilizer? fertilizer, string unit, double rate, double percent,WeightUnit weightUnit)
        {
            if (fertilizer == null || fertilizer.FertilizerID == Guid.Empty)
            {
                return 0;
            }

            double lbsPerImperialGallon = fertilizer.LbsPerImperialGallon();

            return GetProductTonnes(rate, unit, lbsPerImperialGallon, percent, weightUnit);
        }

        /// <summary>
        /// Non-weight quantities are first converted to tonnes using the density. The result is
        /// then expressed in the target weight unit and scaled by percent. Example: 2 tonnes at 40%
        /// returns 0.8.
        /// </summary>
        private double GetProductTonnes(double rate,string unit,double lbsPerImperialGallon,double percent,  WeightUnit weightUnit)
        {
            Quantity quantity = QuantityFactory.CreateQuantity(rate, unit);

            if (quantity.QuantityUnit is not WeightUnit) {
                QuantityWithUnits toConvert = new()
                {
                    Quantity = rate,
                    Unit = unit,
                    LbsPerImperialGallon = lbsPerImperialGallon
                };

                QuantityWithUnits convertedValue = QuantityWithUnits_Manager.ConvertTo(toConvert, "tonne");

                quantity = QuantityFactory.CreateQuantity(convertedValue.Quantity, new Tonnes());
            }

            quantity = ConvertToTonnesUnit(quantity, weightUnit);

            return quantity.Value * (percent / 100);
        }

       

        private WeightUnit GetTonnesUnit(string country, AreaUOM areaUom)
        {
            // Canada or a hectare area unit selects metric tonnes; anything else selects tons.
            if (country == "Canada" || areaUom is AreaUOMHectare)
            {
                return new Tonnes();
            }
            else
            {
                return new Tons();
            }

        }

        private Quantity ConvertToTonnesUnit(Quantity quantity, WeightUnit weightUnit)
        {
            // Non-weight quantities, such as volumes, are returned unchanged.
            if (quantity.QuantityUnit is WeightUnit)
            {
                quantity = QuantityManager.ConvertToNewUnits(quantity, weightUnit);
            }

            return quantity;
        }

        private void AddFertilizerToBlendAnalysisList(CropFertilityPlanBlendTotal blendTotal1, IFertilizer? fertilizer, double fertilizerPercentByWeight, double fertilizerPercentByVolume)
        {
            // The percent check is the only gate. With a positive percent the fertilizer must be
            // non-null, because ToNpks is called on it.
            if (fertilizerPercentByWeight > 0)
            {
                BlendAnalysis newBlendAnalysis = new();

                NPKS_Percent npks = fertilizer.ToNpks();
                
                newBlendAnalysis.BlendAnalysisDescription = npks.ToString();
                newBlendAnalysis.BlendAnalysisPercentByWeight = fertilizerPercentByWeight;
                newBlendAnalysis.BlendAnalysisPercentByVolume = fertilizerPercentByVolume;
                blendTotal1.BlendAnalysisList.Add(newBlendAnalysis);

                // Scales the analysis by the weight share before summing. For example, a 46-0-0
                // fertilizer at 50% adds 23-0-0 to the blend's nutrients.
                NPKS_Percent percentOfBlend = npks * (fertilizerPercentByWeight / 100);
                NutrientQuantitySet nutSet = new(new Weight(), percentOfBlend);
                blendTotal1.Nutrients.AddNutrientQuantitySet(nutSet);
            }
        }

        private void AddBlendFertilizerToBlendAnalysisList(CropFertilityPlanBlendTotal blendTotal1, IBlendFertilizer blendFertilizer, double fertilizerPercentByWeight, double fertilizerPercentByVolume)
        {
            if (fertilizerPercentByWeight > 0)
            {
                BlendAnalysis newBlendAnalysis = new();
                
                var nutSet = IBlendFertilizerToNutrientQuantitySetConverter.ConvertToNutrientQuantitySet(blendFertilizer);

                // The description is built before MultiplyBy scales nutSet in place, so it shows
                // the unscaled analysis. Reversing the order would change the text.
                newBlendAnalysis.BlendAnalysisDescription = NutrientQuantitySet_ToString.NPKSWithMicroNutrientsString(nutSet);
                newBlendAnalysis.BlendAnalysisPercentByWeight = blendFertilizer.BlendPercent;
                newBlendAnalysis.BlendAnalysisPercentByVolume = fertilizerPercentByVolume;
                blendTotal1.BlendAnalysisList.Add(newBlendAnalysis);

                var percentOfBlend = blendFertilizer.BlendPercent / 100;
                nutSet.MultiplyBy(percentOfBlend);
                blendTotal1.Nutrients.AddNutrientQuantitySet(nutSet);
            }
        }

        /// <summary>
        /// Assigns rather than adds, so repeated calls give the same values. The gallon check
        /// ignores case, so it matches the "gal imp"/"gal us" labels set in UpdateBlendTotal.
        /// </summary>
        public void CalculateBlendTotals()
        {
            foreach (CropFertilityPlanBlendTotal blendTotal in _BlendTotals)
            {
                foreach (BlendAnalysis blendAnalysis in blendTotal.BlendAnalysisList)
                {
                    blendAnalysis.BlendAnalysisQuantityUnit = blendTotal.BlendQuantityUnit;

                    double value;
                    if (string.Equals(blendTotal.BlendQuantityUnit, "gal IMP", StringComparison.OrdinalIgnoreCase) || string.Equals(blendTotal.BlendQuantityUnit, "gal US", StringComparison.OrdinalIgnoreCase))
                    {
                        value = blendAnalysis.BlendAnalysisPercentByVolume;
                    }
                    else
                    {
                        value = blendAnalysis.BlendAnalysisPercentByWeight;
                    }

                    // Example: 1000 gal with a row at 25% by volume gives 250. For weight units,
                    // the weight percent is used instead.
                    blendAnalysis.BlendAnalysisQuantity = blendTotal.BlendQuantity * Convert.ToDouble(value) / 100;
                }
            }
        }
    }
}
