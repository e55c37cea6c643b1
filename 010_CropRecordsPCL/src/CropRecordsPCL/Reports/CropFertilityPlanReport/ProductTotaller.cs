/*
 * Builds per-product totals for a fertility plan report in a list the caller supplies, one row per
 * fertilizer or blend per season. The caller first hands over the list with SetTotals, then calls
 * an add method for each application. An add finds a row by product ID and season text, creates
 * and prices the row when none exists, then adds the quantity and its weight. A new row's price is
 * turned into dollars per pound, the share owed to nitrogen at the farm's N reference price is
 * subtracted, and the rest is spread over P, K and S. ApplyConversionsAndRounding runs last.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Fertilizer.BlendFertilizer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Reports.CropFertilityPlanReport
{
    [SRDITransient]
    public class ProductTotaller
    {
        /// <summary>
        /// Used only to fetch the farm's N reference price when a new row is priced.
        /// </summary>
        IFarmRepository md;

        /// <summary>
        /// Null until SetTotals runs, and every add method and ApplyConversionsAndRounding reads
        /// it, so SetTotals must come first. Rows are added to the caller's own list object.
        /// </summary>
        List<CropFertilityPlanProductTotal> _productTotals;

        public ProductTotaller(IFarmRepository farmRepository)
        {
            md = farmRepository;
        }

        public void SetTotals(List<CropFertilityPlanProductTotal> productTotals)
        {
            _productTotals = productTotals;
        }

        /// <summary>
        /// Ignores a null fertilizer or an empty FertilizerID. Otherwise it finds or creates the
        /// row for this product and season, then accumulates the quantity into it.
        /// </summary>
        public void AddFertilizerToTotals(IFertilizerProperties fertilizer, Quantity quantity, IFarm farm, int cropYear, Season season)
        {
            if (fertilizer == null) { return; }
            if (fertilizer.FertilizerID == Guid.Empty) { return; }
            CropFertilityPlanProductTotal total = FindExistingCropFertilityPlanProductTotal(fertilizer, season);
            if (total == null)
            {
                // The cast needs the argument to also implement IFertilizer; otherwise it throws
                // InvalidCastException, but only when no matching row exists yet.
                total = AddNewCropFertilityPlanProductTotal((IFertilizer)fertilizer, quantity, farm, cropYear, season);
            }
            // This also runs for a newly created row, which starts at ProductQuantity 0, so the
            // first application is counted exactly once.
            UpdateExistingCropFertilityPlanProductTotal(total, fertilizer, quantity);
        }

        public void AddBlendFertilizerToTotals(IBlendFertilizer blendFertilizer, Quantity quantity, IFarm farm, int cropYear, Season season)
        {
            // Blends with an empty ID are skipped and add nothing to the list.
            if (blendFertilizer.BlendFertilizerID == Guid.Empty) { return; }
            CropFertilityPlanProductTotal total = FindExistingCropFertilityPlanBlendFertilizerProductTotal(blendFertilizer, season);
            if (total == null)
            {
                // The returned total is already in the list, even when no N price exists, so the
                // quantity added below reaches the report.
                total = AddNewCropFertilityPlanBlendFertilizerProductTotal(blendFertilizer, quantity, farm, cropYear, season);
            }
            UpdateExistingCropFertilityPlanBlendFertilizerProductTotal(total, blendFertilizer, quantity);
        }

        private CropFertilityPlanProductTotal FindExistingCropFertilityPlanProductTotal(IFertilizerProperties fertilizer, Season season)
        {
            string seasonString = season.ToString();
            // The season is matched by its ToString text, the same text stored in
            // ApplicationPeriod when the row was made.
            return _productTotals.FirstOrDefault(t => t.FertilizerID == fertilizer.FertilizerID && t.ApplicationPeriod == seasonString);
        }

        private CropFertilityPlanProductTotal FindExistingCropFertilityPlanBlendFertilizerProductTotal(IBlendFertilizer blendFertilizer, Season season)
        {
            string seasonString = season.ToString();
            return _productTotals.FirstOrDefault(t => t.BlendFertilizerID == blendFertilizer.BlendFertilizerID && t.ApplicationPeriod == seasonString);
        }

        private void UpdateExistingCropFertilityPlanProductTotal(CropFertilityPlanProductTotal cropFertilityPlanProductTotal, IFertilizerProperties fertilizer, Quantity quantity)
        {
            // A zero quantity changes neither the quantity nor the weight total, but a row created
            // just before still stays in the list.
            if (quantity.Value == 0) { return; }
            // The raw value is added in whatever unit the row recorded when it was created.
            cropFertilityPlanProductTotal.ProductQuantity += quantity.Value;
            UpdateProductTonnes(cropFertilityPlanProductTotal, fertilizer.LbsPerImperialGallon(), quantity);
        }

        private void UpdateExistingCropFertilityPlanBlendFertilizerProductTotal(CropFertilityPlanProductTotal cropFertilityPlanProductTotal, IBlendFertilizer blendFertilizer, Quantity quantity)
        {
            if (quantity.Value == 0) { return; }
            cropFertilityPlanProductTotal.ProductQuantity += quantity.Value;
            UpdateProductTonnes(cropFertilityPlanProductTotal, IBlendFertilizer_Manager.LbsPerImperialGallon(blendFertilizer), quantity);
        }

        /// <summary>
        /// Adds this application's weight to the row. A quantity that is not a weight is first
        /// converted to tonnes using the product's pounds per imperial gallon. The unit is then
        /// chosen from the row's farm: Canada or hectares give tonnes, other acre farms give tons,
        /// and any other case keeps the current weight unit.
        /// </summary>
        private void UpdateProductTonnes(CropFertilityPlanProductTotal cropFertilityPlanProductTotal, double lbsPerImperialGallon, Quantity quantity)
        {
            string farmCountry = cropFertilityPlanProductTotal.FarmCountry;
            AreaUOM areaUom = cropFertilityPlanProductTotal.AreaUom;
            if (!(quantity.QuantityUnit is WeightUnit))
            {
                QuantityWithUnits qu = new QuantityWithUnits() { Quantity = quantity.Value, Unit = quantity.QuantityUnit.Name, LbsPerImperialGallon = lbsPerImperialGallon };
                qu = QuantityWithUnits_Manager.ConvertTo(qu, "tonne");
                quantity = QuantityFactory.CreateQuantity(qu.Quantity, new Tonnes());
            }
            if (farmCountry == "Canada" || areaUom is AreaUOMHectare)
            {
                if (!(quantity.QuantityUnit is Tonnes))
                {
                    quantity = QuantityManager.ConvertToNewUnits(quantity, new Tonnes());
                }
            }
            else if (farmCountry != "Canada" && areaUom is AreaUOMAcre && !(quantity.QuantityUnit is Tons))
            {
                quantity = QuantityManager.ConvertToNewUnits(quantity, new Tons());
            }
            cropFertilityPlanProductTotal.ProductTonnes += quantity.Value;
            // This is overwritten on each call, so the label reflects the unit of the latest
            // addition.
            cropFertilityPlanProductTotal.ProductTonnesUnit = quantity.QuantityUnit.Name;
        }

        private CropFertilityPlanProductTotal AddNewCropFertilityPlanProductTotal(IFertilizer fertilizer, Quantity quantity, IFarm farm, int cropYear, Season season)
        {
            CropFertilityPlanProductTotal productTotal = new CropFertilityPlanProductTotal();

            productTotal.FertilizerID = fertilizer.FertilizerID;
            productTotal.ProductDescription = fertilizer.FertilizerName;
            productTotal.ProductQuantity = 0.0;
            productTotal.ProductQuantityUnit = quantity.QuantityUnit.Name;
            productTotal.AreaUom = farm.AreaUnitOfMeasure();
            productTotal.FarmCountry = farm.Country;
            productTotal.ApplicationPeriod = season.ToString();
            int year = cropYear;
            // For a Fall application, the product's own price is looked up one year before
            // cropYear. The N reference price below still uses cropYear unshifted.
            if (string.Compare(productTotal.ApplicationPeriod, "Fall") == 0) { year = year - 1; }
            IProductPrice price = fertilizer.GetBestCurrentPriceForFarmAndSeason(farm, year, season);
            NPKS_Percent fnpks = fertilizer.ToNpks();
            // Despite its name, this holds dollars per pound for every listed unit: $/lb passes
            // through, and the other units are divided down to a pound. An unlisted unit or a
            // missing price leaves it at 0.
            double productValuePerTonne = 0.0;
            if (price != null)
            {
                switch (price.PriceUnit)
                {
                    case ("$/lb"):
                        productValuePerTonne = price.Price;
                        break;
                    case ("$/tonne"):
                        productValuePerTonne = price.Price / UnitConversion.LbsPerTonne;
                        break;
                    case ("$/gal US"):
                        // The US gallon price is scaled by 1.201 before being divided by pounds
                        // per imperial gallon.
                        productValuePerTonne = price.Price * 1.201 / fertilizer.LbsPerImperialGallon();
                        break;
                    case ("$/gal IMP"):
                        productValuePerTonne = price.Price / fertilizer.LbsPerImperialGallon();
                        break;
                    case ("$/kg"):
                        productValuePerTonne = price.Price / UnitConversion.LbsPerKg;
                        break;
                }
            }

            productTotal.DollarsPerLbActualN = 0;
            productTotal.DollarsPerLbActualP = 0;
            productTotal.DollarsPerLbActualK = 0;
            productTotal.DollarsPerLbActualS = 0;

            double remainingDollarsPerLb = productValuePerTonne;
            // The rest of the pricing runs only when a reference product ID is set. Otherwise all
            // four per-nutrient costs stay 0.
            IProductPrice pr = md.GetNPriceForCropYear(farm, cropYear, season);
            if (pr.ProductID != Guid.Empty)
            {
                IFertilizer rFt = pr.IFertilizer;
                double costperlb = 0;
                if (rFt != null)
                {
                    NPKS_Percent rnpks = rFt.ToNpks();
                    // This gives the cost per pound of actual N. For example, a reference priced
                    // at 0.50 $/lb with 46% N gives 100 × 0.50 / 46 ≈ 1.087 $/lb N.
                    costperlb = 100 * rFt.ProductPricePerLb(pr) / Convert.ToDouble(rnpks.N);
                }
                // A NaN, such as a zero price over 0% N, skips the deduction and leaves the
                // remainder at the full product price.
                if (!double.IsNaN(costperlb))
                {
                    remainingDollarsPerLb -= (costperlb) * Convert.ToDouble(fnpks.N) / 100.0;
                }

                double totalpks = Convert.ToDouble(fnpks.P + fnpks.K + fnpks.S);

                // Only a pure N product gets an N cost, based on its full price. A product that
                // also carries P, K or S keeps N at 0, because its N share was already removed
                // from the remainder.
                if (fnpks.N > 0 && fnpks.P == 0 && fnpks.K == 0 && fnpks.S == 0)
                {
                    productTotal.DollarsPerLbActualN = 100 * productValuePerTonne / Convert.ToDouble(fnpks.N);
                }
                if (fnpks.P > 0)
                {
                    // Every nutrient below reduces to 100 × remaining / (P+K+S). For 11-52-0 at
                    // 0.40 $/lb with N at 1.087: remaining = 0.40 − 1.087 × 11/100 ≈ 0.280, so P ≈
                    // 0.539 $/lb.
                    productTotal.DollarsPerLbActualP = 100 * remainingDollarsPerLb * (Convert.ToDouble(fnpks.P) / totalpks) / Convert.ToDouble(fnpks.P);
                }
                if (fnpks.K > 0)
                {
                    productTotal.DollarsPerLbActualK = 100 * remainingDollarsPerLb * (Convert.ToDouble(fnpks.K) / totalpks) / Convert.ToDouble(fnpks.K);
                }
                if (fnpks.S > 0)
                {
                    productTotal.DollarsPerLbActualS = 100 * remainingDollarsPerLb * (Convert.ToDouble(fnpks.S) / totalpks) / Convert.ToDouble(fnpks.S);
                }
            }
            // A price of 450 gives "$ 450.00". With no price the text is just "$ " and the unit is
            // empty.
            productTotal.ProductPrice1 = "$ " + price?.Price.ToString("0.00");
            productTotal.ProductPriceUnit1 = price?.PriceUnit ?? "";
            _productTotals.Add(productTotal);
            return productTotal;
        }

        /// <summary>
        /// Blend version of the row builder. Like the fertilizer version, it adds the row even
        /// when no N reference price exists.
        /// </summary>
        private CropFertilityPlanProductTotal AddNewCropFertilityPlanBlendFertilizerProductTotal(IBlendFertilizer blendFertilizer, Quantity quantity, IFarm farm, int cropYear, Season season)
        {

            CropFertilityPlanProductTotal productTotal = new CropFertilityPlanProductTotal();
            productTotal.BlendFertilizerID = blendFertilizer.BlendFertilizerID;
            productTotal.ProductDescription = blendFertilizer.FertilizerName;
            productTotal.ProductQuantity = 0.0;
            productTotal.ProductQuantityUnit = quantity.QuantityUnit.Name;
            productTotal.AreaUom = farm.AreaUnitOfMeasure();
            productTotal.FarmCountry = farm.Country;
            productTotal.ApplicationPeriod = season.ToString();
            int year = cropYear;
            if (string.Compare(productTotal.ApplicationPeriod, "Fall") == 0) { year = year - 1; }
            IProductPrice price = IBlendFertilizer_Manager.GetBestCurrentPriceForFarmAndSeason(blendFertilizer, farm, year, season);
            double productValuePerTonne = 0.0;
            if (price != null)
            {
                switch (price.PriceUnit)
                {
                    case ("$/lb"):
                        productValuePerTonne = price.Price;
                        break;
                    case ("$/tonne"):
                        productValuePerTonne = price.Price / UnitConversion.LbsPerTonne;
                        break;
                    case ("$/gal US"):
                        productValuePerTonne = price.Price * 1.201 / IBlendFertilizer_Manager.LbsPerImperialGallon(blendFertilizer);
                        break;
                    case ("$/gal IMP"):
                        productValuePerTonne = price.Price / IBlendFertilizer_Manager.LbsPerImperialGallon(blendFertilizer);
                        break;
                    case ("$/kg"):
                        productValuePerTonne = price.Price / UnitConversion.LbsPerKg;
                        break;
                }
            }

            productTotal.DollarsPerLbActualN = 0;
            productTotal.DollarsPerLbActualP = 0;
            productTotal.DollarsPerLbActualK = 0;
            productTotal.DollarsPerLbActualS = 0;

            double remainingDollarsPerLb = productValuePerTonne;
            IProductPrice pr = md.GetNPriceForCropYear(farm, cropYear, season);
            if (pr.ProductID != Guid.Empty)
            {
                IBlendFertilizer rbFt = pr.IBlendFertilizer;
                // As in the fertilizer path, a missing reference blend leaves the N cost at 0. A
                // straight fertilizer's price (urea) loads here as an empty blend with no N.
                double costperlb = rbFt == null || rbFt.N == 0 ? 0 : 100*IBlendFertilizer_Manager.ProductPricePerLb(rbFt, pr)/Convert.ToDouble(rbFt.N);
                if (!double.IsNaN(costperlb))
                {
                    remainingDollarsPerLb -= (costperlb) * Convert.ToDouble(blendFertilizer.N) / 100.0;
                }

                // This uses the same split as the fertilizer version, driven by the blend's own N,
                // P, K and S percentages.
                double totalpks = Convert.ToDouble(blendFertilizer.P + blendFertilizer.K + blendFertilizer.S);

                // The non-short-circuit & evaluates all four tests, but on booleans it gives the
                // same result as &&.
                if (blendFertilizer.N > 0 & blendFertilizer.P == 0 & blendFertilizer.K == 0 & blendFertilizer.S == 0)
                {
                    productTotal.DollarsPerLbActualN = 100 * productValuePerTonne / Convert.ToDouble(blendFertilizer.N);
                }
                if (blendFertilizer.P > 0)
                {
                    productTotal.DollarsPerLbActualP = 100 * remainingDollarsPerLb * (Convert.ToDouble(blendFertilizer.P) / totalpks) / Convert.ToDouble(blendFertilizer.P);
                }
                if (blendFertilizer.K > 0)
                {
                    productTotal.DollarsPerLbActualK = 100 * remainingDollarsPerLb * (Convert.ToDouble(blendFertilizer.K) / totalpks) / Convert.ToDouble(blendFertilizer.K);
                }
                if (blendFertilizer.S > 0)
                {
                    productTotal.DollarsPerLbActualS = 100 * remainingDollarsPerLb * (Convert.ToDouble(blendFertilizer.S) / totalpks) / Convert.ToDouble(blendFertilizer.S);
                }
            }
            // As in the fertilizer version, a missing N price still gives a total.
            productTotal.ProductPrice1 = "$ " + price?.Price.ToString("0.00");
            productTotal.ProductPriceUnit1 = price?.PriceUnit ?? "";
            _productTotals.Add(productTotal);
            return productTotal;
        }

        /// <summary>
        /// Changes only rows whose unit is "gal IMP": it divides the quantity by 0.83267384 and
        /// relabels it "gal US", so 100 becomes about 120.1. Run it after every add, or later adds
        /// would put raw imperial values into a row already labelled gal US.
        /// </summary>
        public void ApplyConversionsAndRounding()
        {
            foreach (CropFertilityPlanProductTotal productTotal in _productTotals)
            {
                if (string.Compare(productTotal.ProductQuantityUnit, "gal IMP") == 0)
                {
                    productTotal.ProductQuantity = productTotal.ProductQuantity / 0.83267384;
                    productTotal.ProductQuantityUnit = "gal US";
                }
            }
        }
    }
}
