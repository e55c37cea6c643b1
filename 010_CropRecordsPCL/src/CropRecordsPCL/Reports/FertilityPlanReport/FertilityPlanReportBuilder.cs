/*
 * Builds a fertility plan report for one farm's plan, along with the stylesheet column data that
 * goes with it. The report holds rates, nutrient totals and projected costs for each field, plus a
 * product summary with rows for blend components. BuildReport first sets per-call state (pricing
 * flag, metric flag, farm id, output units) and loads the price list. It then reads plan blends,
 * crop plantings and crop-planting blends, and preloads nutrient and blend component data into
 * caches keyed by product. Each crop planting on an active field becomes a field row that feeds a
 * shared dictionary of per-product accumulators, which BuildProductSummary then turns into summary
 * rows. Prices come from GetPriceForProduct, which checks the loaded price list, then a per-build
 * cache, then the farm's highest recorded price.
 */
using CropRecordsPCL.Calculations.Nutrients;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Farm.Farm;
using CropRecordsPCL.Models.Fertilizer.Blend;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Models.Fertilizer.ProductNutrients;
using IProductNutrientsRepository = CropRecordsPCL.Models.IProductNutrientsRepository;

namespace CropRecordsPCL.Reports.FertilityPlanReport;

/// <summary>
/// The builder keeps per-build state in mutable fields: flags, farm id and caches. BuildReport
/// resets or refills these at the start of each call, so calls that overlap on one instance would
/// share them.
/// </summary>
[CropRecordsPCL.SRDITransient]
public class FertilityPlanReportBuilder
{
    /// <summary>
    /// One ingredient of a blend, used for summary component rows and for component-based pricing.
    /// PriceFormatted is empty when no price entry was found. A PriceValue of 0 marks an unpriced
    /// component, which blocks the per-field component cost fallback.
    /// </summary>
    private record BlendComponentInfo(
        string Description,
        double PercentByWeight,
        string PriceFormatted = "",
        double PriceValue = 0,
        string PriceUnit = "",
        double LbsPerImperialGallon = 0);

    /// <summary>
    /// Running total for one product key across all fields. The identity fields are set the first
    /// time the key is seen. TotalQty and TotalBulk stay null until an application with usable
    /// units is added, and that first application fixes their units.
    /// </summary>
    private class ProductSummaryAccumulator
    {
        public string ProductName { get; set; } = string.Empty;
        public Guid BlendId { get; set; }
        public Guid FertilizerId { get; set; }
        public IBlendProperties? Blend { get; set; }
        public IFertilizerProperties? Fertilizer { get; set; }
        public QuantityWithUnits? TotalQty { get; set; }
        public QuantityWithUnits? TotalBulk { get; set; }
        public double LbsPerImperialGallon { get; set; }
    }

    private readonly ITempDirectoryPaths _tempDirectoryPaths;
    private readonly ContactLogoLoader _contactLogoLoader;
    private readonly IFertilityPlanAsyncRepository _fertilityPlanRepo;
    private readonly IProductPriceAsyncRepository _productPriceRepo;
    private readonly IFieldAsyncRepository _fieldRepo;
    private readonly IProductNutrientsRepository _productNutrientsRepo;
    private readonly ICropPlantingAsyncRepository _cropPlantingRepo;
    private readonly ILogger<FertilityPlanReportBuilder> _logger;
    /// <summary>
    /// Loaded price list entries keyed by product id and category ("Fertilizer" or "Blend"),
    /// refilled by LoadPriceList.
    /// </summary>
    private Dictionary<(Guid ProductId, string ProductCategory), IProductPriceProperties> _priceListLookup = new();
    /// <summary>
    /// Results of the farm-wide fallback price search, null results included, so each product and
    /// category is searched at most once per build.
    /// </summary>
    private Dictionary<(Guid ProductId, string ProductCategory), IProductPriceProperties?> _fallbackPriceCache = new();
    /// <summary>
    /// Nutrient data per GetProductKey key. A missing entry means the product adds no nutrients and
    /// gets no NPKS text.
    /// </summary>
    private Dictionary<string, ProductNutrientsDto> _productNutrientsCache = new();
    /// <summary>
    /// Farm crop plantings for the plan year and the year before, used for the Crop and LastCrop
    /// columns.
    /// </summary>
    private List<CropPlantingWithVarietiesDto> _cropPlantings = new();
    /// <summary>
    /// Component lists per blend id, filled during the preload and used for component pricing and
    /// summary component rows.
    /// </summary>
    private Dictionary<Guid, List<BlendComponentInfo>> _blendComponentsCache = new();
    private bool _includePricing;
    private bool _isMetric;
    private Guid _farmId;
    /// <summary>
    /// Rate unit for the nutrient sums: kg per hectare for metric farms, lbs per acre otherwise.
    /// </summary>
    private RatePerAreaUnitOfMeasure _outputUnits;

    public FertilityPlanReportBuilder(
        ITempDirectoryPaths tempDirectoryPaths,
        ContactLogoLoader contactLogoLoader,
        IFertilityPlanAsyncRepository fertilityPlanRepo,
        IProductPriceAsyncRepository productPriceRepo,
        IFieldAsyncRepository fieldRepo,
        IProductNutrientsRepository productNutrientsRepo,
        ICropPlantingAsyncRepository cropPlantingRepo,
        ILogger<FertilityPlanReportBuilder> logger)
    {
        _tempDirectoryPaths = tempDirectoryPaths;
        _contactLogoLoader = contactLogoLoader;
        _fertilityPlanRepo = fertilityPlanRepo;
        _productPriceRepo = productPriceRepo;
        _fieldRepo = fieldRepo;
        _productNutrientsRepo = productNutrientsRepo;
        _cropPlantingRepo = cropPlantingRepo;
        _logger = logger;
    }

    /// <summary>
    /// Returns the report and stylesheet data for one plan. A fieldIdFilter of Guid.Empty includes
    /// every field; any other value limits rows, totals and the product summary to crop plantings
    /// on that field.
    /// </summary>
    public async Task<(FertilityPlanReportXML report, FertilityPlanStyleSheetData styleSheetData)> BuildReport(
        IFertilityPlanProperties plan,
        IFarmProperties farm,
        IContact contact,
        Guid fieldIdFilter,
        bool includePricing)
    {
        // These fields must be set before LoadPriceList and PreloadProductNutrients run, because
        // component prices are looked up through GetPriceForProduct during the preload, and that
        // method reads the pricing flag and farm id.
        _includePricing = includePricing;
        _isMetric = farm.IsMetric();
        _farmId = farm.FarmID;
        _outputUnits = _isMetric ? new KgPerHectare() : new LbsPerAcre();
        // The caches live on the instance, so they are emptied here to keep prices and nutrients
        // from an earlier build out of this one.
        _fallbackPriceCache.Clear();
        _productNutrientsCache.Clear();

        await LoadPriceList(plan.PriceListID);

        // Remove any duplicate crop planting blend rows
        await _fertilityPlanRepo.RemoveCropPlantingBlendDuplicates(plan.FertilityPlanID, null);

        // The three lists are read after the duplicate removal above. fullBlends fixes the column
        // order that every field row and the stylesheet follow.
        var fullBlends = (await _fertilityPlanRepo.FullBlends(plan.FertilityPlanID, null)).ToList();
        var fullCropPlantings = (await _fertilityPlanRepo.FullCropPlantings(plan.FertilityPlanID, null)).ToList();
        var fullCpBlends = (await _fertilityPlanRepo.FullCropPlantingBlends(plan.FertilityPlanID, null)).ToList();

        // Only active fields are keyed here, so crop plantings on any other field are skipped in
        // the loop below.
        var fields = (await _fieldRepo.ActiveForFarmAsync(farm.FarmID, null))
            .ToDictionary(f => f.FieldID);

        await PreloadProductNutrients(fullBlends);

        // The range reaches back to the year before the plan year so each field's previous crop
        // can be found for LastCrop.
        var cropPlantingYearRange = new Helper.DateRange(
            new DateTime(plan.CropYear - 1, 1, 1),
            new DateTime(plan.CropYear, 12, 31));
        _cropPlantings = (await _cropPlantingRepo.ForFarm(farm.FarmID, cropPlantingYearRange)).ToList();

        var report = new FertilityPlanReportXML
        {
            TempDirectoryPaths = _tempDirectoryPaths,
            IncludePricing = includePricing,
            Description = plan.Description ?? string.Empty,
            CropYearValue = plan.CropYear,
            FertilityPlanTitle = plan.FertilityPlanTitle,
            AcresUnit = AcresConverter.AcresUnitHeading(farm.AcresUnit),
            AcresUnitShort = AcresConverter.AcresUnitAbbreviation(farm.AcresUnit),
            TotalNPKSUnit = AcresConverter.AcresUnitToWeightPerArea(farm.AcresUnit)
        };

        // One timestamp feeds both header and footer so they always show the same date.
        var now = DateTime.Now;
        report.ReportHeader = new FertilityPlanReportHeader
        {
            Date = now.ToString("MMMM dd, yyyy"),
            ConsultantInfoLine1 = contact.FullName,
            ConsultantInfoLine2 = string.IsNullOrWhiteSpace(contact.Cellular) ? string.Empty : $"Cell: {contact.Cellular}",
            FarmName = farm.FarmName,
            ConsultantLogo = _contactLogoLoader.Load(contact, report.TempDirectoryPath)
        };
        report.ReportFooter = new FertilityPlanReportFooter
        {
            ReportDate = now.ToString("MMMM dd, yyyy"),
            ConsultantInfoLine1 = contact.FullName,
            ConsultantInfoLine2 = string.IsNullOrWhiteSpace(contact.Cellular) ? string.Empty : $"Cell: {contact.Cellular}"
        };

        var productTotals = new Dictionary<string, ProductSummaryAccumulator>();

        foreach (var fullCp in fullCropPlantings)
        {
            var cp = fullCp.CropPlanting;
            if (fieldIdFilter != Guid.Empty && cp.FieldID != fieldIdFilter)
                continue;

            if (!fields.TryGetValue(cp.FieldID, out var field))
                continue;

            var fieldRow = await BuildFieldRow(plan, farm, field, cp, fullCp, fullBlends, fullCpBlends, productTotals);
            report.Fields.Add(fieldRow);
            // Acres are converted into the farm's area unit before summing, so fields recorded in
            // different units add up consistently.
            var fieldAcresInFarmUnits = AcresConverter.ConvertUnits(cp.Acres, field.AcresUnit, farm.AcresUnit);
            report.TotalAcres += fieldAcresInFarmUnits;
            var fieldCost = fieldRow.FieldTotalCost();
            report.TotalFarmProjectedCost += fieldCost;
            // Only fields with a positive cost count toward priced acres, so unpriced fields do
            // not pull the average down. Example: a 100-acre field costing 5000 plus an unpriced
            // 50-acre field give TotalPricedAcres 100 and an average of 50.
            if (fieldCost > 0)
                report.TotalPricedAcres += fieldAcresInFarmUnits;
        }

        report.TotalFarmProjectedAvgCost = report.TotalPricedAcres > 0
            ? report.TotalFarmProjectedCost / report.TotalPricedAcres
            : 0;

        // Must run after every field row is built, because the accumulators are filled inside
        // BuildFieldRow.
        await BuildProductSummary(report, productTotals);

        var styleSheetData = BuildStyleSheetData(plan, farm.AcresUnit, _isMetric, fullBlends);

        return (report, styleSheetData);
    }

    /// <summary>
    /// Produces one column per plan blend in fullBlends order, which matches the BlendIndex
    /// sequence BuildFieldRow assigns to each field's cells.
    /// </summary>
    private static FertilityPlanStyleSheetData BuildStyleSheetData(
        IFertilityPlanProperties plan,
        string acresUnit,
        bool isMetric,
        List<IFertilityPlanFullBlend<IFertilityPlanBlendProperties, IBlendProperties, IFertilizerProperties>> fullBlends)
    {
        var data = new FertilityPlanStyleSheetData
        {
            CropYear = plan.CropYear,
            AcresUnit = acresUnit
        };

        foreach (var fb in fullBlends)
        {
            var col = new FertilityPlanStyleSheetData.BlendColumnInfo();
            var fpBlend = fb.FertilityPlanBlend;

            // A blend id takes precedence over a fertilizer id. If neither product is loaded, the
            // column is still added with title and units as constructed, so later columns keep
            // their positions.
            if (fpBlend.BlendID != Guid.Empty && fb.Blend != null)
            {
                // Blends have a single DefaultUnits; only fertilizers switch between metric and
                // standard units.
                col.Title = fb.Blend.Description;
                col.Units = fb.Blend.DefaultUnits;
            }
            else if (fpBlend.FertilizerID != Guid.Empty && fb.Fertilizer != null)
            {
                col.Title = fb.Fertilizer.FertilizerName;
                col.Units = isMetric ? fb.Fertilizer.DefaultUnitsMetric : fb.Fertilizer.DefaultUnits;
            }

            data.BlendColumns.Add(col);
        }

        return data;
    }

    /// <summary>
    /// Builds one field row with one blend cell per plan blend, in fullBlends order. As side
    /// effects it adds the field's cost and updates the per-product totals.
    /// </summary>
    private async Task<FertilityPlanReportField> BuildFieldRow(
        IFertilityPlanProperties plan,
        IFarmProperties farm,
        IFieldProperties field,
        ICropPlantingProperties cropPlanting,
        IFertilityPlanFullCropPlanting<IFertilityPlanCropPlantingProperties, ICropPlantingProperties> fullCp,
        List<IFertilityPlanFullBlend<IFertilityPlanBlendProperties, IBlendProperties, IFertilizerProperties>> fullBlends,
        List<IFertilityPlanFullCropPlantingBlend<IFertilityPlanBlendProperties, IBlendProperties, IFertilizerProperties, IFertilityPlanCropPlantingProperties, ICropPlantingProperties, IFertilityPlanCropPlantingBlendProperties>> allCpBlends,
        Dictionary<string, ProductSummaryAccumulator> productTotals)
    {
        // The row is built with the farm's area unit, while FieldAreaUOM carries the field's own
        // unit. AcresUnit is filled only when the two differ.
        var fieldRow = new FertilityPlanReportField(AreaUOM.LoadFromString(farm.AcresUnit))
        {
            FieldName = field.FieldName,
            LandLocation = field.LandLocation,
            Acres = cropPlanting.Acres,
            AcresUnit = farm.AcresUnit != field.AcresUnit ? field.AcresUnit : string.Empty,
            FieldAreaUOM = AreaUOM.LoadFromString(field.AcresUnit),
            Crop = !string.IsNullOrEmpty(cropPlanting.PlantingDescription)
                ? $"{GetCropDescriptionForPlanting(cropPlanting.CropPlantingID)} - {cropPlanting.PlantingDescription}"
                : GetCropDescriptionForPlanting(cropPlanting.CropPlantingID),
            LastCrop = GetCropDescription(cropPlanting.FieldID, plan.CropYear - 1)
        };

        // Narrows all crop-planting blend rows of the plan to those of this crop planting.
        var cpBlends = allCpBlends.Where(cpb => cpb.FertilityPlanCropPlanting.FertilityPlanCropPlantingID == fullCp.FertilityPlanCropPlanting.FertilityPlanCropPlantingID).ToList();
        var fieldNutrients = new NutrientsDto();
        // BlendIndex starts at 1 and advances for every plan blend, matched or not.
        var blendIndex = 0;

        foreach (var fb in fullBlends)
        {
            blendIndex++;
            var fpBlend = fb.FertilityPlanBlend;
            // Blends match on BlendID alone. Fertilizers must also match ApplicationPeriod, so one
            // fertilizer applied in two periods fills two separate columns.
            var cpBlend = cpBlends.FirstOrDefault(cpb =>
            {
                var p = cpb.FertilityPlanCropPlantingBlend;
                if (fpBlend.BlendID != Guid.Empty)
                    return p.BlendID == fpBlend.BlendID;
                return p.FertilizerID == fpBlend.FertilizerID && p.ApplicationPeriod == fpBlend.ApplicationPeriod;
            });

            var reportBlend = new CropFertilityPlanReportBlend
            {
                BlendIndex = blendIndex
            };

            // A plan blend with no matching row still adds a cell holding only its index, keeping
            // the cells aligned with the stylesheet columns.
            if (cpBlend != null)
            {
                var rate = cpBlend.FertilityPlanCropPlantingBlend.Rate;
                var productKey = GetProductKey(fpBlend);

                reportBlend.Quantity = rate.ToString();
                reportBlend.Unit = GetProductUnits(fpBlend, fb);

                // Nutrients are added only when the preload produced data and the calculator
                // succeeds for this rate; otherwise the product is silently left out of
                // TotalNutrients.
                if (_productNutrientsCache.TryGetValue(productKey, out var nutrients))
                {
                    var (success, nutrientsQuantities) = NutrientsCalculator.TryGetNutrientsQuantities(nutrients, rate, _isMetric, _outputUnits);
                    if (success)
                        fieldNutrients.SumNutrients(nutrientsQuantities);
                }

                if (_includePricing)
                    await AddFieldCostForProduct(fieldRow, fpBlend, fb, rate);

                // Totals accumulate whether or not pricing is included, since summary quantities
                // do not depend on prices.
                AccumulateProductTotal(productTotals, productKey, fpBlend, fb, rate, cropPlanting, field, farm);
            }

            fieldRow.Blends.Add(reportBlend);
        }

        fieldRow.TotalNutrients = fieldNutrients;
        return fieldRow;
    }

    /// <summary>
    /// Adds this product's cost per area to the field row. Fertilizers use their own price entry
    /// only. Blends use a Blend price entry first, then fall back to summing priced components.
    /// When no price is found, nothing is added.
    /// </summary>
    private async Task AddFieldCostForProduct(
        FertilityPlanReportField fieldRow,
        IFertilityPlanBlendProperties fpBlend,
        IFertilityPlanFullBlend<IFertilityPlanBlendProperties, IBlendProperties, IFertilizerProperties> fb,
        double rate)
    {
        const string fertCategory = "Fertilizer";
        const string blendCategory = "Blend";
        var units = GetProductUnits(fpBlend, fb);

        if (fpBlend.BlendID == Guid.Empty)
        {
            // Regular fertilizer — price lookup
            var priceEntry = await GetPriceForProduct(fpBlend.FertilizerID, fertCategory);
            // For fertilizers, the density and the N value from ToNpks go into the quantity built
            // from the rate; both blend paths below pass no N value.
            if (priceEntry != null)
                AddCostFromPrice(fieldRow, priceEntry, units, rate,
                    fb.Fertilizer?.LbsPerImperialGallon() ?? 0,
                    fb.Fertilizer?.ToNpks().N ?? 0);
            return;
        }

        // Blend: try registered blend price entry first
        var blendPriceEntry = await GetPriceForProduct(fpBlend.BlendID, blendCategory);
        if (blendPriceEntry != null)
        {
            // Blend density comes from the nutrient cache and is 0 unless the blend is liquid.
            var lbsPerImpGal = GetBlendDensity(fpBlend);
            AddCostFromPrice(fieldRow, blendPriceEntry, units, rate, lbsPerImpGal);
            return;
        }

        // Fallback: calculate cost from tracked component fertilizer prices
        if (_blendComponentsCache.TryGetValue(fpBlend.BlendID, out var components)
            && components.All(c => c.PriceValue > 0))
        {
            // Each component is priced on its share of the rate, in its own price unit and
            // density. Example: a rate of 200 and a 30% component give a compRate of 60. Every
            // component must have a positive price, or the blend adds no cost; an empty component
            // list adds nothing.
            foreach (var comp in components)
            {
                var compRate = rate * (comp.PercentByWeight / 100.0);
                var compQpa = new QuantityPerArea();
                QuantityPerArea_Manager.BuildQuantityPerArea(compQpa, units, compRate, 0);
                var compUnitPrice = new PricePerQuantity
                {
                    Price = comp.PriceValue,
                    UnitPer = comp.PriceUnit,
                    LbsPerImperialGallon = comp.LbsPerImperialGallon
                };
                fieldRow.totalPricePerAcreForField += compUnitPrice * compQpa;
            }
        }
    }

    /// <summary>
    /// Turns a price entry and a rate into cost per area. The price unit is normalized with
    /// ToUnitPer, the rate becomes a QuantityPerArea in the product's units, and their product is
    /// added to the field total. n stays 0 for blends.
    /// </summary>
    private static void AddCostFromPrice(
        FertilityPlanReportField fieldRow,
        IProductPriceProperties priceEntry,
        string units,
        double rate,
        double lbsPerImpGal,
        double n = 0)
    {
        var unitPrice = new PricePerQuantity
        {
            Price = priceEntry.Price,
            UnitPer = CropRecordsPCL.SwatConstants.FertilizerPricing.Units.ToUnitPer(priceEntry.PriceUnit),
            LbsPerImperialGallon = lbsPerImpGal
        };
        var qpa = new QuantityPerArea();
        QuantityPerArea_Manager.BuildQuantityPerArea(qpa, units, rate, n);
        fieldRow.totalPricePerAcreForField += unitPrice * qpa;
    }

    /// <summary>
    /// Adds one crop planting's application of a product to that product's accumulator. The
    /// accumulator is created before the units check, so a product with no units still gets a
    /// summary row, with zero quantities.
    /// </summary>
    private void AccumulateProductTotal(
        Dictionary<string, ProductSummaryAccumulator> totals,
        string productKey,
        IFertilityPlanBlendProperties fpBlend,
        IFertilityPlanFullBlend<IFertilityPlanBlendProperties, IBlendProperties, IFertilizerProperties> fb,
        double rate,
        ICropPlantingProperties cp,
        IFieldProperties field,
        IFarmProperties farm)
    {
        if (!totals.TryGetValue(productKey, out var acc))
        {
            acc = new ProductSummaryAccumulator
            {
                ProductName = fpBlend.BlendID != Guid.Empty ? fb.Blend?.Description ?? string.Empty : fb.Fertilizer?.FertilizerName ?? string.Empty,
                BlendId = fpBlend.BlendID,
                FertilizerId = fpBlend.FertilizerID,
                Blend = fb.Blend,
                Fertilizer = fb.Fertilizer
            };
            totals[productKey] = acc;
        }

        var units = GetProductUnits(fpBlend, fb);
        if (string.IsNullOrEmpty(units))
            return;

        // Density starts from the fertilizer; a blend has none there, so a liquid blend takes it
        // from the nutrient cache. It stays 0 for dry products.
        var productLbsPerImpGal = fb.Fertilizer?.LbsPerImperialGallon() ?? 0;

        if (productLbsPerImpGal <= 0 && fpBlend.BlendID != Guid.Empty)
        {
            var key = GetProductKey(fpBlend);
            if (_productNutrientsCache.TryGetValue(key, out var nutrients) && nutrients.IsLiquid)
                productLbsPerImpGal = nutrients.LbsPerImperialGallon;
        }

        var ncForNutrients = fpBlend.BlendID == Guid.Empty
            ? fb.Fertilizer?.ToNpks().N ?? 0
            : 0;
        var qpa = new QuantityPerArea();
        QuantityPerArea_Manager.BuildQuantityPerArea(qpa, units, rate, ncForNutrients);
        var storageUnit = qpa.UnitOf;

        // The applied amount is the per-area quantity times the planting's acres in farm units.
        // Example: a quantity of 100 on 80 acres adds 8000 in storageUnit.
        var acresInFarmUnits = AcresConverter.ConvertUnits(cp.Acres, field.AcresUnit, farm.AcresUnit);
        var appliedQty = qpa.Quantity * acresInFarmUnits;

        // The first application fixes TotalQty's unit and density and picks the bulk unit: "ton"
        // when the farm's Country is "USA", "tonne" otherwise.
        if (acc.TotalQty == null)
        {
            var bulk = farm.Country == "USA" ? "ton" : "tonne";
            acc.TotalQty = new QuantityWithUnits { Quantity = 0, Unit = storageUnit, LbsPerImperialGallon = productLbsPerImpGal };
            acc.TotalBulk = new QuantityWithUnits { Quantity = 0, Unit = bulk, LbsPerImperialGallon = productLbsPerImpGal };
            acc.LbsPerImperialGallon = productLbsPerImpGal;
        }

        // TotalQty adds appliedQty without conversion, while each application is converted on its
        // own into the bulk unit before being added to TotalBulk.
        acc.TotalQty.Quantity += appliedQty;
        var converted = QuantityWithUnits.ConvertUnits(
            new QuantityWithUnits { Quantity = appliedQty, Unit = storageUnit, LbsPerImperialGallon = productLbsPerImpGal },
            acc.TotalBulk!.Unit);
        acc.TotalBulk.Quantity += converted.Quantity;
    }

    /// <summary>
    /// Returns a liquid blend's pounds per imperial gallon from the nutrient cache, or 0 when the
    /// blend is dry or has no cached nutrients.
    /// </summary>
    private double GetBlendDensity(IFertilityPlanBlendProperties fpBlend)
    {
        var productKey = GetProductKey(fpBlend);
        return _productNutrientsCache.TryGetValue(productKey, out var nutrients) && nutrients.IsLiquid
            ? nutrients.LbsPerImperialGallon
            : 0;
    }

    /// <summary>
    /// This key is shared by the nutrient cache, the accumulators and the summary NPKS lookup.
    /// Blends key on id only, while fertilizers add the application period. So one fertilizer in
    /// two periods yields two keys, two summary rows and two nutrient entries.
    /// </summary>
    private string GetProductKey(IFertilityPlanBlendProperties fpBlend)
    {
        return fpBlend.BlendID != Guid.Empty
            ? $"blend:{fpBlend.BlendID}"
            : $"fert:{fpBlend.FertilizerID}:{fpBlend.ApplicationPeriod}";
    }

    /// <summary>
    /// Fills the nutrient and blend component caches once per key and once per blend id. A failure
    /// is logged and skipped rather than stopping the build, so that product just lacks nutrients,
    /// component rows or component pricing.
    /// </summary>
    private async Task PreloadProductNutrients(List<IFertilityPlanFullBlend<IFertilityPlanBlendProperties, IBlendProperties, IFertilizerProperties>> fullBlends)
    {
        _productNutrientsCache.Clear();
        _blendComponentsCache.Clear();

        foreach (var fb in fullBlends)
        {
            var fpBlend = fb.FertilityPlanBlend;
            var key = GetProductKey(fpBlend);

            // Pre-load blend components for blend products (for component-based pricing fallback)
            if (fpBlend.BlendID != Guid.Empty && fb.Blend != null && !_blendComponentsCache.ContainsKey(fpBlend.BlendID))
            {
                try
                {
                    _blendComponentsCache[fpBlend.BlendID] = await BuildBlendComponentList(fb.Blend);
                }
                catch (Exception ex)
                {
                    _logger.LogWarning(ex, "Failed to load blend components for blend {BlendId}", fpBlend.BlendID);
                }
            }

            if (_productNutrientsCache.ContainsKey(key))
                continue;

            try
            {
                ProductNutrientsDto? nutrients;
                // Entries with neither a loaded blend nor a fertilizer id get no nutrient entry.
                if (fpBlend.BlendID != Guid.Empty && fb.Blend != null)
                    nutrients = await _productNutrientsRepo.Build(fb.Blend);
                else if (fpBlend.FertilizerID != Guid.Empty)
                    nutrients = await _productNutrientsRepo.Build(fpBlend.FertilizerID);
                else
                    continue;

                if (nutrients != null)
                    _productNutrientsCache[key] = nutrients;
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed to build product nutrients for {ProductKey}", key);
            }
        }
    }

    /// <summary>
    /// Loads the chosen price list into _priceListLookup. Nothing is loaded when pricing is off or
    /// no list is set. A later record with the same product id and category replaces an earlier
    /// one.
    /// </summary>
    private async Task LoadPriceList(Guid priceListId)
    {
        _priceListLookup.Clear();
        if (!_includePricing || priceListId == Guid.Empty)
            return;

        var records = await _productPriceRepo.ForPriceList(priceListId);
        foreach (var record in records)
            _priceListLookup[(record.ProductID, record.ProductCategory)] = record;
    }

    /// <summary>
    /// Writes one summary row per accumulator, in the dictionary's enumeration order, and follows
    /// each blend's row with its component rows.
    /// </summary>
    private async Task BuildProductSummary(FertilityPlanReportXML report, Dictionary<string, ProductSummaryAccumulator> totals)
    {
        // Assign alternating row colors per unique product (incremented per product, not per row)
        int colorGroupIndex = 0;
        foreach (var (key, acc) in totals)
        {
            // Example: the first, second and third products get the gray, white and gray colors,
            // and component rows take their blend's color.
            var rowColor = colorGroupIndex % 2 == 0 ? "#F0F0F0" : "#FFFFFF";
            colorGroupIndex++;

            var priceFormatted = await GetFormattedPrice(acc);

            var npks = string.Empty;
            // Products whose nutrients were not preloaded get an empty NPKS cell.
            if (_productNutrientsCache.TryGetValue(key, out var nutrients))
            {
                // Regular fertilizers rated in actual N use the original nutrient factors
                var useOriginal = acc.BlendId == Guid.Empty && acc.Fertilizer?.DefaultUnits == "lbs/ac Actual N";
                npks = (useOriginal ? nutrients.OriginalNutrientFactors : nutrients.NutrientsFactors)
                    .ToNutrientString();
            }

            report.ProductSummaryItems.Add(new FertilityPlanProductSummaryItem
            {
                ProductName = acc.ProductName,
                QtyAppliedValue = acc.TotalQty?.Quantity ?? 0,
                QtyUnit = acc.TotalQty?.Unit ?? string.Empty,
                BulkAppliedValue = acc.TotalBulk?.Quantity ?? 0,
                BulkUnit = acc.TotalBulk?.Unit ?? string.Empty,
                NPKS = npks,
                PriceFormatted = priceFormatted,
                IsBlendComponent = "false",
                RowColor = rowColor,
                KeepWithNext = "auto",
                KeepWithPrevious = "auto"
            });

            // Add component rows after blend rows, grouped with the blend
            if (acc.BlendId != Guid.Empty)
            {
                const string blendCategory = "Blend";
                // Only the loaded price list is checked here; without a Blend entry in it, the
                // component rows show their own prices.
                var hasBlendEntry = _priceListLookup.ContainsKey((acc.BlendId, blendCategory));
                AddBlendComponentRows(report, acc.BlendId, acc.ProductName, rowColor,
                    isComponentPricing: !hasBlendEntry);
            }
        }
    }

    /// <summary>
    /// Appends one row per cached component directly after its blend. Nothing is added when the
    /// blend's components were not loaded.
    /// </summary>
    private void AddBlendComponentRows(FertilityPlanReportXML report, Guid blendId, string blendDescription,
        string rowColor, bool isComponentPricing)
    {
        if (!_blendComponentsCache.TryGetValue(blendId, out var components))
            return;

        foreach (var comp in components)
        {
            // The percent shows at most one decimal, so 33.33 becomes " (33.3%)"; a zero percent
            // gets no suffix.
            var pctSuffix = comp.PercentByWeight > 0 ? $" ({comp.PercentByWeight:0.#}%)" : string.Empty;
            report.ProductSummaryItems.Add(new FertilityPlanProductSummaryItem
            {
                ProductName = comp.Description + pctSuffix,
                PriceFormatted = isComponentPricing ? comp.PriceFormatted : string.Empty,
                IsBlendComponent = "true",
                BlendParentName = blendDescription,
                RowColor = rowColor,
                KeepWithPrevious = "always"
            });
        }
    }

    /// <summary>
    /// Formats the price shown on a summary row, in the same order as AddFieldCostForProduct: the
    /// fertilizer entry, or for blends the blend entry and then a price computed from components.
    /// </summary>
    private async Task<string> GetFormattedPrice(ProductSummaryAccumulator acc)
    {
        const string fertCategory = "Fertilizer";
        const string blendCategory = "Blend";

        if (acc.BlendId == Guid.Empty)
        {
            var priceEntry = await GetPriceForProduct(acc.FertilizerId, fertCategory);
            return priceEntry != null
                ? FormatPriceEntry(priceEntry)
                : string.Empty;
        }

        // Blend: try registered blend price entry first
        var blendPriceEntry = await GetPriceForProduct(acc.BlendId, blendCategory);
        if (blendPriceEntry != null)
            return FormatPriceEntry(blendPriceEntry);

        // Fallback: calculate from tracked component fertilizer prices
        if (_blendComponentsCache.TryGetValue(acc.BlendId, out var components) && components.Count > 0
            && components.All(c => !string.IsNullOrEmpty(c.PriceFormatted)))
        {
            return CalculateBlendPriceFromComponents(acc.Blend, components);
        }

        return string.Empty;
    }

    /// <summary>
    /// Blends use DefaultUnits regardless of the metric flag, and fertilizers pick metric or
    /// standard defaults. With no loaded product the result is empty, which AccumulateProductTotal
    /// treats as nothing to total.
    /// </summary>
    private string GetProductUnits(IFertilityPlanBlendProperties fpBlend, IFertilityPlanFullBlend<IFertilityPlanBlendProperties, IBlendProperties, IFertilizerProperties> fb)
    {
        if (fpBlend.BlendID != Guid.Empty && fb.Blend != null)
            return fb.Blend.DefaultUnits;

        if (fb.Fertilizer != null)
            return _isMetric ? fb.Fertilizer.DefaultUnitsMetric : fb.Fertilizer.DefaultUnits;

        return string.Empty;
    }

    /// <summary>
    /// Returns the planting's display text, or an empty string when the planting is not among those
    /// loaded for the two-year range.
    /// </summary>
    private string GetCropDescriptionForPlanting(Guid cropPlantingId)
    {
        var cpWithVarieties = _cropPlantings.FirstOrDefault(cp => cp.Planting.CropPlantingID == cropPlantingId);
        return cpWithVarieties?.ToDisplayString() ?? string.Empty;
    }

    /// <summary>
    /// Joins every planting on the field in that year, skipping empty display strings; returns
    /// empty when there are none.
    /// </summary>
    private string GetCropDescription(Guid fieldId, int cropYear)
    {
        var cropsForYear = _cropPlantings
            .Where(cp => cp.Planting.FieldID == fieldId && cp.Planting.CropYear == cropYear)
            .ToList();

        if (cropsForYear.Count == 0)
            return string.Empty;

        return string.Join(", ", cropsForYear.Select(p => p.ToDisplayString()).Where(s => !string.IsNullOrEmpty(s)));
    }

    /// <summary>
    /// Lists a blend's components from two sources, fertilizers in the percentage lookup and custom
    /// products, skipping empty ids and non-positive percentages. Each component's price comes
    /// through GetPriceForProduct, so pricing state must be set before this runs.
    /// </summary>
    private async Task<List<BlendComponentInfo>> BuildBlendComponentList(IBlendProperties blend)
    {
        var components = new List<BlendComponentInfo>();
        const string fertCategory = "Fertilizer";

        // Fertilizers in the percentage lookup
        var fertPercentages = blend.GetFertilizerPercentageLookUp();
        foreach (var (fertId, pct) in fertPercentages)
        {
            if (fertId == Guid.Empty || pct <= 0)
                continue;
            var fert = await _productNutrientsRepo.GetFertilizer(fertId);
            var description = fert?.FertilizerName ?? string.Empty;
            var priceEntry = await GetPriceForProduct(fertId, fertCategory);
            var formatted = priceEntry != null ? FormatPriceEntry(priceEntry) : string.Empty;
            components.Add(new BlendComponentInfo(description, pct, formatted,
                priceEntry?.Price ?? 0, priceEntry != null ? CropRecordsPCL.SwatConstants.FertilizerPricing.Units.ToUnitPer(priceEntry.PriceUnit) : string.Empty,
                fert?.LbsPerImperialGallon() ?? 0));
        }

        // Custom products
        var customProducts = await _productNutrientsRepo.GetCustomProducts(blend);
        foreach (var bf in customProducts)
        {
            if (bf.BlendPercent <= 0)
                continue;
            var priceEntry = await GetPriceForProduct(bf.BlendFertilizerID, fertCategory);
            var formatted = priceEntry != null ? FormatPriceEntry(priceEntry) : string.Empty;
            // Only liquids with a positive GallonsUSPerTonne get a LbsPerImperialGallon value,
            // taken from its reciprocal scaled by the two constants; others get 0. Example: 250
            // gives 1/250 × 2204.62 / 0.8326741881485 ≈ 10.59.
            components.Add(new BlendComponentInfo(bf.Description, bf.BlendPercent, formatted,
                priceEntry?.Price ?? 0, priceEntry != null ? CropRecordsPCL.SwatConstants.FertilizerPricing.Units.ToUnitPer(priceEntry.PriceUnit) : string.Empty,
                bf.Liquid && bf.GallonsUSPerTonne > 0 ? 1.0 / bf.GallonsUSPerTonne * 2204.62 / 0.8326741881485 : 0));
        }

        return components;
    }

    /// <summary>
    /// Computes a blend price from the priced components with BlendPriceCalculator. Returns empty
    /// text when there is no blend, no components, or a non-positive result.
    /// </summary>
    private string CalculateBlendPriceFromComponents(IBlendProperties? blend, List<BlendComponentInfo> components)
    {
        if (blend == null || components.Count == 0)
            return string.Empty;

        var fertsWithPrices = components
            .Where(c => c.PriceValue > 0)
            .Select(c => new BlendComponentPrice
            {
                Price = new PricePerQuantity
                {
                    Price = c.PriceValue,
                    UnitPer = c.PriceUnit,
                    LbsPerImperialGallon = c.LbsPerImperialGallon
                },
                Percent = c.PercentByWeight,
                LbsPerImperialGallon = c.LbsPerImperialGallon
            });

        var distinctUnits = components
            .Where(c => !string.IsNullOrEmpty(c.PriceUnit))
            .Select(c => c.PriceUnit)
            .Distinct()
            .ToList();
        // A single shared price unit is used directly. Mixed units, or none at all, fall back to
        // the converted "$/tonne" unit.
        var unitPer = distinctUnits.Count == 1 ? distinctUnits[0] : CropRecordsPCL.SwatConstants.FertilizerPricing.Units.ToUnitPer("$/tonne");

        var computed = new BlendPriceCalculator().Calculate(unitPer, fertsWithPrices);
        if (computed <= 0)
            return string.Empty;

        var shortUnit = CropRecordsPCL.SwatConstants.GetShortestUnitVariant(unitPer);
        return $"${computed:0.00}/{shortUnit}";
    }

    /// <summary>
    /// Formats a price entry as dollars with two decimals plus the shortest unit variant. Example:
    /// Price 512.5 with "$/tonne" becomes "$512.50/" followed by the short form of "tonne"; an
    /// empty short form leaves just "$512.50".
    /// </summary>
    private static string FormatPriceEntry(IProductPriceProperties priceEntry)
    {
        var unitPer = priceEntry.PriceUnit;
        var unit = unitPer.StartsWith("$/")
            ? unitPer[2..] // strip the "$/" prefix to get just "tonne", "acre", etc.
            : unitPer;
        var shortUnit = CropRecordsPCL.SwatConstants.GetShortestUnitVariant(unit);
        return !string.IsNullOrEmpty(shortUnit)
            ? $"${priceEntry.Price:0.00}/{shortUnit}"
            : $"${priceEntry.Price:0.00}";
    }

    /// <summary>
    /// Gets a price entry for a product. Looks up the loaded price list first,
    /// then falls back to the farm's recorded prices for the product in the same category.
    /// Returns null when pricing is not included or no priced record exists.
    /// </summary>
    private async Task<IProductPriceProperties?> GetPriceForProduct(Guid productId, string productCategory)
    {
        if (!_includePricing)
            return null;

        // A price list entry is returned even when its price is zero; only the fallback search
        // requires Price > 0.
        var lookupKey = (productId, productCategory);

        // 1. Check loaded price list
        if (_priceListLookup.TryGetValue(lookupKey, out var priceEntry))
            return priceEntry;

        // 2. Check fallback cache
        if (_fallbackPriceCache.TryGetValue(lookupKey, out var cachedFallback))
            return cachedFallback;

        // 3. Fallback: highest-priced record for this product+category with Price > 0
        var allPrices = await _productPriceRepo.GetAllPricesForProductByFarm(_farmId, productId, null);
        // Ties on price keep the repository's order, since OrderByDescending is a stable sort.
        var fallback = allPrices
            .Where(p => p.ProductCategory == productCategory && p.Price > 0)
            .OrderByDescending(p => p.Price)
            .FirstOrDefault();

        // A null result is cached too, so an unpriced product is not searched again during this
        // build.
        _fallbackPriceCache[lookupKey] = fallback;
        return fallback;
    }
}
