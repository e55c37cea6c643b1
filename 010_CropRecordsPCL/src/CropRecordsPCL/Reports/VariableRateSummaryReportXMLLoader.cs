/*
 * Builds the data for a variable-rate summary report, with one page per field showing crops,
 * per-zone nutrient totals, yield goals, costs, a product summary and a fertility plan sub-report.
 * LoadReport drives the work. For each field it finds the latest crop planting that has a
 * prescription, then takes the newest prescription data for that planting to fill the zones and
 * their averages. It then totals the products across the year's prescriptions and merges those
 * totals into rows from the fertility plan. A price cache is created at the start of each
 * LoadReport call and reused by every zone cost lookup in that call. Zone costs depend on
 * CurrentCropYear, which must already be set on the page before they are computed.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Nutrients;
using CropRecordsPCL.Reports.CropFertilityPlanReport;

namespace CropRecordsPCL.Reports;

/// <summary>
/// Builds the Variable Rate Summary report data for the fields of a report.
/// </summary>
[SRDISingleton]
public class VariableRateSummaryReportXMLLoader
{
    /// <summary>
    /// Injected services kept for the lifetime of the instance; the fertilizer and blend loaders
    /// are passed on to helper and manager calls rather than only used here.
    /// </summary>
    private readonly IFieldRepository                        fieldRepository;
    private readonly ITempDirectoryPaths                     tempDirectoryPaths;
    private readonly VRMRProductCalculator                   vrmrProductCalculator;
    private readonly CropFertilityPlanReportXMLLoader        cropFertilityPlanReportXmlLoader;
    private readonly ReportsHelper                           reportsHelper;
    private readonly IFertilizer_LazyLoader                  fertilizerLazyLoader;
    private readonly IBlend_LazyLoader                       blendLazyLoader;
    private readonly IVariableRatePrescription_Manager       variableRatePrescriptionManager;

    /// <summary>
    /// Stores the injected services; LoadReport and the private helpers read them while processing
    /// every field.
    /// </summary>
    public VariableRateSummaryReportXMLLoader(IFieldRepository fieldRepository,
                                              ITempDirectoryPaths tempDirectoryPaths,
                                              VRMRProductCalculator vrmrProductCalculator,
                                              CropFertilityPlanReportXMLLoader cropFertilityPlanReportXmlLoader,
                                              ReportsHelper reportsHelper,
                                              IFertilizer_LazyLoader fertilizerLazyLoader,
                                              IBlend_LazyLoader blendLazyLoader,
                                              IVariableRatePrescription_Manager variableRatePrescriptionManager)
    {
        this.fieldRepository = fieldRepository;
        this.tempDirectoryPaths = tempDirectoryPaths;
        this.vrmrProductCalculator = vrmrProductCalculator;
        this.cropFertilityPlanReportXmlLoader = cropFertilityPlanReportXmlLoader;
        this.reportsHelper = reportsHelper;
        this.fertilizerLazyLoader = fertilizerLazyLoader;
        this.blendLazyLoader = blendLazyLoader;
        this.variableRatePrescriptionManager = variableRatePrescriptionManager;
    }
    /// <summary>
    /// Price cache shared by all fields and zones of one LoadReport call; it is replaced at the
    /// start of each call, so prices are reused within a report but not carried over to the next
    /// one.
    /// </summary>
    private PricePerQuantityCache _pricePerQuantityCache;

    /// <summary>
    /// Builds one report page per field.
    /// </summary>
    /// <param name="reportFieldsOverride">
    /// When provided, used instead of <see cref="IVariableRateSummaryReport.IVariableRateSummaryReportFields"/>.
    /// </param>
    public VariableRateSummaryReportXML LoadReport(IVariableRateSummaryReport variableRateSummaryReport,
                                                   IContact                  contact,
                                                   List<IVariableRateSummaryReportField> reportFieldsOverride = null)
    {
        var retval                            = new VariableRateSummaryReportXML();
        // The cache is reset before the null check, so even an empty report starts from a fresh
        // cache.
        _pricePerQuantityCache                 = new PricePerQuantityCache();
        retval.TempDirectoryPaths = tempDirectoryPaths;
        // A null report yields an empty result that has only its temp directory paths set.
        if (variableRateSummaryReport is null)
            return retval;
        var reportDate = variableRateSummaryReport.ReportDate;
        var farm       = variableRateSummaryReport.IFarm;
        // The logo is resolved once per report and reused as the header logo on every field page.
        var logoPath   = GetLogoPath(contact, retval);
        // The footer is filled only when a contact is given. The date uses the full month name, a
        // two-digit day and a four-digit year, the same format as each page header.
        if (contact != null) retval.PageFooter.Load(contact, reportDate.ToString("MMMM dd, yyyy"));
        // An override list replaces the report's own fields completely, so an empty override
        // produces no pages.
        var fieldsToRender = reportFieldsOverride
                             ?? variableRateSummaryReport.IVariableRateSummaryReportFields().ToList();
        foreach (var summaryReportField in fieldsToRender)
        {
            // Null entries produce no page.
            if (summaryReportField is null) continue;
            var vrsrField = new VariableRateSummaryReportXMLField();
            vrsrField.Header.ConsultantLogo = logoPath;
            // Backslashes are turned into forward slashes, so a path such as temp\logo.jpg becomes
            // temp/logo.jpg.
            vrsrField.Header.ConsultantLogo = vrsrField.Header.ConsultantLogo.Replace("\\", "/");
            vrsrField.Header.Date           = reportDate.ToString("MMMM dd, yyyy");
            vrsrField.Header.FarmName       = farm?.FarmName ?? string.Empty;
            var field = summaryReportField.IField;
            vrsrField.Landlocation   = field.LandLocation;
            vrsrField.FieldName      = field.FieldName;
            vrsrField.Acres          = field.AcresNominal.ToString();
            vrsrField.AcresGPS       = field.AcresGPS.ToString();
            vrsrField.AcresUnitHeader = AcresConverter.AcresUnitHeading(field.AcresUnit);
            vrsrField.AcresUnitAbbreviation = AcresConverter.AcresUnitAbbreviation(field.AcresUnit);
            // The yield goal unit heading stays empty when the field has no acres unit.
            vrsrField.YieldGoalUnitHeader   = field.AcresUnit != null
                ? AcresConverter.AcresUnitToYieldGoalUnits(field.AcresUnit) : string.Empty;
            // Prescriptions are fetched with the end of the report date's year as the cutoff. The
            // same set feeds crop selection, zone data, product summaries and zone costs.
            var currentPrescriptions = fieldRepository.VariableRatePrescriptions_BeforeReportDate(
                                                       field, CRDateTimeHelper.EndOfYear(reportDate));
            // The year returned here is the crop year of the chosen planting, or -1 when no
            // planting has a prescription.
            var currentCropPlantingResult = GetCurrentCropPlanting(field, currentPrescriptions);
            var currentCropPlanting       = currentCropPlantingResult.cropPlanting;
            var currentCropYear           = currentCropPlantingResult.cropYear;
            // Without a planting that has a prescription, the page keeps only its header, acres
            // and summary table.
            if (currentCropPlanting is not null)
            {
                vrsrField.CurrentCrop     = currentCropPlanting.CropsAndVarietiesPlantedString();
                vrsrField.CurrentCropYear = currentCropPlanting.CropYear.ToString();
                // The previous crop year's plantings fill up to two "last crop" slots, in the
                // order the repository returns them; any further plantings are ignored.
                var lastCropYear    = currentCropPlanting.CropYear - 1;
                var lastCropPlantings = fieldRepository.CropPlantingsForYear(field, lastCropYear);
                if (lastCropPlantings.Count > 0)
                {
                    vrsrField.LastCrop     = lastCropPlantings[0].CropsAndVarietiesPlantedString();
                    vrsrField.LastCropYear = lastCropPlantings[0].CropYear.ToString();
                }
                if (lastCropPlantings.Count > 1)
                {
                    vrsrField.LastCrop2     = lastCropPlantings[1].CropsAndVarietiesPlantedString();
                    vrsrField.LastCropYear2 = lastCropPlantings[1].CropYear.ToString();
                }
                // Picks the newest prescription for this planting and crop year that has data,
                // along with its legend if it has one.
                var prescriptionData = GetCommonPrescriptionData(
                    currentPrescriptions, currentCropPlanting, currentCropYear);
                var vrprescriptionData    = prescriptionData.prescription;
                var legendData            = prescriptionData.legend;
                if (vrprescriptionData is not null)
                {
                    // Zone rows, averages and costs are filled only when prescription data was
                    // found.
                    PopulateZonesAndAverages(variableRateSummaryReport, field, currentCropPlanting,
                                             currentCropYear, vrprescriptionData, legendData,
                                             vrsrField, farm, currentPrescriptions.ToList());
                }
                var prescriptionsForSummary = VariableRateSummaryReportXMLHelper
                    .GetPrescriptionsForSummary(currentPrescriptions, currentCropYear);
                // BuildProductSummaries fills this list as it goes, adding one entry per
                // prescription whose data it accepted, so the product loader below only sees those
                // prescriptions.
                var variableRatePrescriptionDataV1s = new List<VariableRatePrescription_Data_V1>();
                var productSummariesByProductId = BuildProductSummaries(prescriptionsForSummary, variableRatePrescriptionDataV1s);
                var (fertilizersLoaded, blendsLoaded) =
                    VariableRateSummaryReportXMLHelper.LoadProductsForMultiplePrescriptions(variableRatePrescriptionDataV1s,
                                                                  fertilizerLazyLoader,
                                                                  blendLazyLoader);
                // Null products and those with an empty ID are dropped before the products are
                // indexed by ID.
                var fertilizersById = (fertilizersLoaded ?? new List<IFertilizer>())
                    .Where(x => x?.FertilizerID is not null && x.FertilizerID != Guid.Empty)
                    .ToDictionary(x => x.FertilizerID,
                                  x => x);
                var blendsById = (blendsLoaded ?? new List<IBlend>())
                    .Where(x => x?.BlendID is not null && x.BlendID != Guid.Empty)
                    .ToDictionary(x => x.BlendID,
                                  x => x);
                // The summaries are keyed by product name at this point; the helper sets their
                // ProductID from the loaded fertilizers and blends.
                VariableRateSummaryReportXMLHelper.AssignProductIdsToSummaries(productSummariesByProductId,
                                                                               fertilizersLoaded,
                                                                               blendsLoaded);
                // The summaries are re-keyed by product ID. Any summary whose ID is still empty,
                // because no loaded product matched it, is left out of the fertility plan section.
                var productSummariesByProductId2 = productSummariesByProductId.Values
                                                                             .Where(x => x.ProductID != Guid.Empty)
                                                                             .ToDictionary(x => x.ProductID,
                                                                                           x => x);
                BuildFertilityPlanSection(currentCropPlanting, contact, field, farm,
                                          productSummariesByProductId2, fertilizersById,
                                          blendsById, vrsrField);
            }
            // The summary table is built for every page, including pages with no current crop.
            vrsrField.SummaryTable = VariableRateSummaryReportXMLHelper.BuildSummaryTable(vrsrField, reportDate);
            retval.Fields.Add(vrsrField);
        }
        return retval;
    }

    /// <summary>
    /// Copies the contact's logo into the report's temp directory. A placeholder image is used when
    /// there is no contact or logo reference, when the copy returns null, or when the copied file
    /// does not exist.
    /// </summary>
    private string GetLogoPath(IContact contact, VariableRateSummaryReportXML retval)
    {
        string logoPath = null;
        if (contact?.ILogoFileReference() is { } logoFileReference)
            logoPath = logoFileReference.CopyToTemporaryFile(retval.TempDirectoryPath);
        if (logoPath == null || !File.Exists(logoPath))
            logoPath = reportsHelper.GetPlaceholderJPG(
                new FilePathApp(retval.TempDirectoryPath));
        return logoPath;
    }

    /// <summary>
    /// Scans all of the field's plantings and keeps the one with the highest crop year that has at
    /// least one matching prescription. Because the comparison is strict, ties keep the first
    /// planting in repository order. A null prescription list matches nothing, which gives (null,
    /// -1).
    /// </summary>
    private (ICropPlanting? cropPlanting, int cropYear) GetCurrentCropPlanting(
        IField field, IEnumerable<IVariableRatePrescription> currentPrescriptions)
    {
        var max = -1;
        ICropPlanting cropPlanting = null;
        foreach (var cp in fieldRepository.CropPlantings(field))
        {
            var hasPrescription = currentPrescriptions != null &&
                currentPrescriptions.Any(p => p.CropPlantingID == cp.CropPlantingID);
            if (cp.CropYear > max && hasPrescription)
            {
                max = cp.CropYear;
                cropPlanting = cp;
            }
        }
        return (cropPlanting, max);
    }

    /// <summary>
    /// Filters prescriptions by planting ID and NPKSTotalsCropYear, sorted newest first. The first
    /// prescription whose manager data is not null wins; older ones are skipped by the continue
    /// below. The legend comes only from that winning prescription.
    /// </summary>
    private (VariableRatePrescription_Data_V1 prescription, VariableRateLegend_Data_V1 legend)
        GetCommonPrescriptionData(IEnumerable<IVariableRatePrescription> currentPrescriptions,
                                  ICropPlanting currentCropPlanting, int currentCropYear)
    {
        var vrForZone = (currentPrescriptions ?? Enumerable.Empty<IVariableRatePrescription>())
            .Where(c => c.CropPlantingID == currentCropPlanting.CropPlantingID
                     && c.NPKSTotalsCropYear == currentCropYear)
            .OrderByDescending(c => c.PrescriptionDate)
            .ToArray();
        VariableRatePrescription_Data_V1 vrprescriptionData = null;
        VariableRateLegend_Data_V1 legendData = null;
        if (vrForZone.Length > 0)
            foreach (var p in vrForZone)
            {
                // The manager result is cast straight to the V1 data type.
                var data = (VariableRatePrescription_Data_V1)variableRatePrescriptionManager.GetPrescriptionData(p);
                if (data is null) continue;
                // Once a prescription has been chosen, the remaining older prescriptions are
                // skipped even if they have data.
                if (vrprescriptionData is not null) continue;
                vrprescriptionData = data;
                if (vrprescriptionData.LegendColors != null)
                    legendData = VariableRateLegend_Data_V1.Load(vrprescriptionData.LegendColors);
            }
        return (vrprescriptionData, legendData);
    }

    /// <summary>
    /// Fills one row per zone and computes acre-weighted averages as sum(value × zone acres) ÷
    /// total acres. For example, zones of 10 and 30 acres with yield goals 40 and 60 add 400 + 1800
    /// = 2200, and 2200 ÷ 40 gives 55. Costs are computed last, after the zone rows exist.
    /// </summary>
    private void PopulateZonesAndAverages(IVariableRateSummaryReport variableRateSummaryReport,
                                          IField field, ICropPlanting currentCropPlanting,
                                          int currentCropYear,
                                          VariableRatePrescription_Data_V1 commonPrescriptionData,
                                          VariableRateLegend_Data_V1 legendData,
                                          VariableRateSummaryReportXMLField summaryReportField,
                                          IFarm farm,
                                          List<IVariableRatePrescription> currentPrescriptions)
    {
        var totalAcres = 0.0;
        summaryReportField.InitializeZones(commonPrescriptionData.NumberOfZones);
        for (var index = 0; index < commonPrescriptionData.NumberOfZones; index++)
        {
            // Zone numbers passed to the report are 1-based, so index 0 asks for zone 1.
            summaryReportField.Zones[index].NPKS =
                variableRateSummaryReport.IGetFieldVrZoneNpksTotal(
                    field, currentCropPlanting.CropPlantingID,
                    currentCropYear, index + 1, vrmrProductCalculator,
                    fertilizerLazyLoader, blendLazyLoader, currentPrescriptions);
            // Each zone's totals are wrapped as pound quantities so that micronutrient values can
            // be read per nutrient below.
            summaryReportField.Zones[index].NPKSQuantitySet =
                new NutrientQuantitySet(new Weight(new Lbs()), summaryReportField.Zones[index].NPKS);
            var acres = commonPrescriptionData.ZoneAcres[index];
            summaryReportField.Zones[index].ZoneAcres = acres.ToString();
            totalAcres += acres;
            // NPKSAverage and YieldGoalAverage hold acre-weighted sums until the loop ends. The
            // yield term is rounded to an integer for each zone before it is added.
            summaryReportField.NPKSAverage            += new SolverNutrients(summaryReportField.Zones[index].NPKS) * commonPrescriptionData.ZoneAcres[index];
            summaryReportField.Zones[index].ZoneYieldGoal =  commonPrescriptionData.YieldGoals[index];
            summaryReportField.YieldGoalAverage           += (int)Math.Round(commonPrescriptionData.YieldGoals[index] * commonPrescriptionData.ZoneAcres[index]);
            if (legendData != null)
            {
                // Zone colors and names are set only when the prescription carried legend colors.
                summaryReportField.Zones[index].ZoneColor = legendData.GetZoneColor(index);
                summaryReportField.Zones[index].ZoneName  = legendData.GetZoneName(index);
            }
        }
        // The sums become averages here. TotalZoneAcres shows at most one decimal, so 40.0 prints
        // as "40" and 40.44 as "40.4".
        summaryReportField.YieldGoalAverage     = (int)Math.Round(summaryReportField.YieldGoalAverage / totalAcres);
        summaryReportField.NPKSAverage          /= totalAcres;
        summaryReportField.TotalZoneAcres       =  totalAcres.ToString("0.#");

        //we need the weightedAverage set pounds per acre
        var tempNutrientQSet                             =  new NutrientQuantitySet(new Weight(new Lbs(), 100.0), summaryReportField.NPKSAverage);
        // Walks every nutrient of the averaged set to decide which micronutrient columns the page
        // shows.
        using var i = tempNutrientQSet.NutrientQuantities.GetEnumerator();
        while (i.MoveNext())
        {
            var nutrient = i.Current;
            // Only micronutrients with a non-zero field average get a column. The CCE and SOC
            // nutrient types are excluded even if non-zero.
            if (nutrient.Quantity.Value == 0 || !nutrient.Nutrient.MicroNutrient) continue;
            var n = nutrient.Nutrient;
            if (n is Nutrient_CCE or Nutrient_SOC) continue;
            // The column header, the field average and each zone's value are appended in the same
            // pass, so the lists stay aligned by position.
            summaryReportField.IncludedMicronutrients.Add(nutrient.Nutrient.Abbrev);
            summaryReportField.IncludedMicronutrientAverages.Add(nutrient.Nutrient
                .FormatedDecimalPlaces(nutrient.Quantity.Value));
            summaryReportField.Zones.ForEach(x => x.IncludedMicronutrientValues
                .Add(nutrient.Nutrient.FormatedDecimalPlaces(x.NPKSQuantitySet
                    .GetNutrientQuantity(nutrient.Nutrient).Quantity.Value)));
        }
        // The cost column narrows by 16 for each added micronutrient column; three micronutrients
        // take 48 off its width.
        summaryReportField.CostPerAcreColumnWidth -= summaryReportField.IncludedMicronutrients.Count * 16;

        CalculateZoneCosts(summaryReportField, farm, currentPrescriptions, currentCropYear, variableRateSummaryReport);
    }

    /// <summary>
    /// Groups product totals by product name, ignoring case, so "Urea" and "urea" share one
    /// summary. Acres are set from the zone acres sum of the first accepted prescription that has
    /// the product. Each later prescription only adds its weighted average to WeightedAverageSum.
    /// </summary>
    private Dictionary<string, VRSummaryReportProductSummary> BuildProductSummaries(
        IEnumerable<IVariableRatePrescription> prescriptionsForSummary,
        List<VariableRatePrescription_Data_V1> variableRatePrescriptionDataV1s)
    {
        var retval = new Dictionary<string, VRSummaryReportProductSummary>(StringComparer.OrdinalIgnoreCase);
        if (prescriptionsForSummary is null) return retval;
        foreach (var currentPrescription in prescriptionsForSummary)
        {
            // A prescription is skipped unless its data is V1 and has both zone acres and
            // products. Only accepted prescriptions are added to the caller's list.
            if (variableRatePrescriptionManager.GetPrescriptionData(currentPrescription) is not
                    VariableRatePrescription_Data_V1 prescriptionData
             || prescriptionData.ZoneAcres == null
             || prescriptionData.Products == null)
                continue;
            variableRatePrescriptionDataV1s.Add(prescriptionData);
            foreach (var vrmrProduct in prescriptionData.Products)
            {
                // Products with a blank name or no zone rates add nothing to any summary.
                if (string.IsNullOrWhiteSpace(vrmrProduct.ProductName) || vrmrProduct.ZoneRates == null)
                    continue;
                if (retval.GetValueOrDefault(vrmrProduct.ProductName) is not { } productSummary)
                {
                    productSummary = new VRSummaryReportProductSummary
                    {
                        Acres = prescriptionData.ZoneAcres.Sum(),
                    };
                    retval[vrmrProduct.ProductName] = productSummary;
                }
                // A fresh accumulator is used for each product of each prescription, so every
                // prescription adds its own acre-weighted rate to the running sum.
                var productAccumulator = new ProductAccumulator();
                productAccumulator.Add(prescriptionData.ZoneAcres, vrmrProduct.ZoneRates);
                productSummary.WeightedAverageSum += productAccumulator.GetWeightedAverage();
            }
        }
        return retval;
    }

    private void BuildFertilityPlanSection(ICropPlanting currentCropPlanting, IContact contact,
                                           IField field, IFarm? farm,
                                           IReadOnlyDictionary<Guid, VRSummaryReportProductSummary> productSummariesByProductId,
                                           IReadOnlyDictionary<Guid, IFertilizer> fertilizersById,
                                           IReadOnlyDictionary<Guid, IBlend?> blendsById,
                                           VariableRateSummaryReportXMLField summaryReportField)
    {
        // The sub-report is first set to an empty report, so it is never null even when the
        // planting has no fertility plan. In that case ProductRows is left unchanged.
        var fertilityPlanCropPlanting = ICropPlanting_Manager.GetFertilityPlanCropPlanting(currentCropPlanting);
        summaryReportField.CropFertilityPlanSubReport = new CropFertilityPlanReportXML();
        if (fertilityPlanCropPlanting != null)
        {
            // The fertility plan report is loaded for this field's ID, using the same contact as
            // the main report.
            summaryReportField.CropFertilityPlanSubReport =
                cropFertilityPlanReportXmlLoader.LoadReport(fertilityPlanCropPlanting.IFertilityPlan,
                                                            contact,
                                                            field.FieldID,
                                                            null);
            // Only product and blend totals with a positive quantity become rows; a missing totals
            // list gives an empty row list.
            var productRows = summaryReportField.CropFertilityPlanSubReport.ProductTotals?
                                                .Where(x => x.ProductQuantity > 0)
                                                .Select(x => new ProductSummaryTableRowXML(x, farm))
                                                .ToList()
                           ?? new List<ProductSummaryTableRowXML>();
            var blendRows   = summaryReportField.CropFertilityPlanSubReport.BlendTotals?
                                                .Where(x => x.BlendQuantity > 0)
                                                .Select(x => new ProductSummaryTableRowXML(x, farm))
                                                .ToList()
                           ?? new List<ProductSummaryTableRowXML>();
            // Both row lists are adjusted against the same ID-keyed summaries and product lookups.
            VariableRateSummaryReportXMLHelper.UpdateProductRowsQuantity(productRows,
                                                                        productSummariesByProductId,
                                                                        fertilizersById,
                                                                        blendsById,
                                                                        farm);
            VariableRateSummaryReportXMLHelper.UpdateProductRowsQuantity(blendRows,
                                                                        productSummariesByProductId,
                                                                        fertilizersById,
                                                                        blendsById,
                                                                        farm);
            // Product rows come first, followed by blend rows.
            summaryReportField.ProductRows = productRows;
            if (blendRows != null) summaryReportField.ProductRows.AddRange(blendRows);
        }
    }

    /// <summary>
    /// Adds up a cost per area for each zone over every product of every summary prescription, then
    /// averages the zone costs by zone acres. The method returns early, leaving all costs unset,
    /// when there are no zones or when CurrentCropYear does not parse as an integer.
    /// </summary>
    private void CalculateZoneCosts(VariableRateSummaryReportXMLField VRSRfield,
                                   IFarm? farm,
                                   List<IVariableRatePrescription> currentPrescriptions,
                                   int currentCropYear,
                                   IVariableRateSummaryReport variableRateSummaryReport)
    {
        if (VRSRfield?.Zones == null || !int.TryParse(VRSRfield.CurrentCropYear, out var cropYear))
            return;
        // Uses the same prescription selection as the product summaries, so costs and product
        // totals cover the same prescriptions.
        var prescriptions = VariableRateSummaryReportXMLHelper.GetPrescriptionsForSummary(currentPrescriptions, currentCropYear);
        foreach (var prescription in prescriptions)
        {
            if (variableRatePrescriptionManager.GetPrescriptionData(prescription) is not
                VariableRatePrescription_Data_V1 rxData || rxData.Products == null)
                continue;

            // load the fertilizers and blends of the prescription and its fertility plan blends.
            var (fertilizersLoaded, blendsLoaded)             = VariableRateSummaryReportXMLHelper.LoadProducts(rxData, fertilizerLazyLoader, blendLazyLoader);
            // The fertility plan blend entries for each prescription are used only to work out the
            // application period.
            var fertilityPlanBlendExtendeds                  = variableRateSummaryReport.IGetPrescriptionFertilityPlanCropPlantingBlendExtendeds(prescription);
            foreach (var zone in VRSRfield.Zones)
            {
                // Zones whose number does not parse are skipped and keep their current cost.
                if (!int.TryParse(zone?.ZoneNum, out var zoneNum))
                    continue;

                foreach (var product in rxData.Products)
                {
                    // Zone numbers are 1-based, so zone 1 reads ZoneRates[0]; zones beyond a
                    // product's rate array add nothing for that product.
                    if (product.ZoneRates == null || zoneNum - 1 < 0 || zoneNum - 1 >= product.ZoneRates.Length)
                        continue;

                    //determine period of application... Spring or Fall
                    var applicationPeriod = ResolveApplicationPeriod(product, prescription, fertilityPlanBlendExtendeds);

                    // calculate costPerAcre from of the product [Blend or fertilizer]
                    var costPerAcreObj = new CostPerAcre();
                    // The blend ID is checked first, so a product with both IDs is priced as a
                    // blend. Blend pricing does not receive the application period or the farm.
                    if (product.BlendID != Guid.Empty)
                    {
                        var blend = blendsLoaded.FirstOrDefault(x => x?.BlendID == product.BlendID);
                        if (blend != null)
                            CostPerAcre_Manager.FromBlend(
                                costPerAcreObj,
                                blend,
                                cropYear,
                                product.ZoneRates[zoneNum - 1],
                                _pricePerQuantityCache, fertilizerLazyLoader);
                    }
                    else if (product.FertilizerID != Guid.Empty)
                    {
                        // If neither ID matches a loaded product, the unfilled CostPerAcre object
                        // is still added below.
                        var fertilizer = fertilizersLoaded.FirstOrDefault(x => x?.FertilizerID == product.FertilizerID);
                        if (fertilizer != null)
                            CostPerAcre_Manager.FromFertilizer(
                                costPerAcreObj,
                                fertilizer,
                                farm,
                                cropYear,
                                product.ZoneRates[zoneNum - 1],
                                applicationPeriod,
                                _pricePerQuantityCache);
                    }

                    // Apply $/acre or $/hectare based on field acres unit
                    var costForProduct = VRSRfield.AcresUnitHeader == "Acres"
                        ? costPerAcreObj.Value
                        : CostPerAcre_Manager.CostPerHectare(costPerAcreObj);
                    // Costs add up across all products and all summary prescriptions for the zone.
                    zone.CostPerAcre += costForProduct;
                }
            }
        }

        // Each zone cost is shown with two decimals, for example "$ 12.50".
        foreach (var zone in VRSRfield.Zones)
            zone.CostPerAcreString = "$ " + zone.CostPerAcre.ToString("0.00");

        // Zones whose acres do not parse or are not positive are left out. For example, 10 acres
        // at $20 and 30 acres at $40 give (200 + 1200) ÷ 40 = $35.00. With no usable acres the
        // average is 0.
        var totalCost  = 0.0;
        var totalAcres = 0.0;
        foreach (var zone in VRSRfield.Zones)
        {
            if (!double.TryParse(zone.ZoneAcres, out var acres) || !(acres > 0))
                continue;
            totalAcres += acres;
            totalCost  += zone.CostPerAcre * acres;
        }
        VRSRfield.AverageCostPerAcre = totalAcres > 0 ? totalCost / totalAcres : 0;
        VRSRfield.AverageCostPerAcreString = "$ " + VRSRfield.AverageCostPerAcre.ToString("0.00");
    }

    /// <summary>
    /// Resolves the application period (e.g. Spring, Fall) for a product from the fertility plan
    /// blend extended list, then from the prescription, or default "Spring".
    /// </summary>
    private static string ResolveApplicationPeriod(
        VRMRProduct product,
        IVariableRatePrescription prescription,
        List<FertilityPlanCropPlantingBlendExtended>? fertilityPlanBlendExtendeds)
    {
        // The fertility plan entries are checked only when the list has any; otherwise the
        // prescription decides directly.
        if (fertilityPlanBlendExtendeds is { Count: > 0 })
        {
            // The first lookup uses the product name together with the prescription and its file
            // name. An entry with an empty period does not stop the search.
            var found = FertilityPlanCropPlantingBlendExtended.FindFertilityPlanCropPlantingBlendExtended(
                product.ProductName,
                fertilityPlanBlendExtendeds,
                prescription,
                prescription.PrescriptionFileName);
            if (found?.FertilityPlanCropPlantingBlend is { } fpcpb)
            {
                var period = fpcpb.ApplicationPeriod;
                if (!string.IsNullOrEmpty(period))
                    return period;
            }
            // The ID fallback matches the blend ID when the product has one, otherwise the
            // fertilizer ID; with neither ID there is nothing to match.
            var byId = product.BlendID != Guid.Empty
                ? fertilityPlanBlendExtendeds.FirstOrDefault(x =>
                    x.FertilityPlanCropPlantingBlend?.BlendID == product.BlendID)
                : product.FertilizerID != Guid.Empty
                    ? fertilityPlanBlendExtendeds.FirstOrDefault(x =>
                        x.FertilityPlanCropPlantingBlend?.FertilizerID == product.FertilizerID)
                    : null;
            if (byId?.FertilityPlanCropPlantingBlend is { } fpcpb2)
            {
                var period = fpcpb2.ApplicationPeriod;
                if (!string.IsNullOrEmpty(period))
                    return period;
            }
        }

        // Fallback: from the prescription
        var fromRx = FertilityPlanCropPlantingBlendExtended.TryToGetSpringOrFall(prescription);
        // "Unknown" means the prescription could not settle the period, so the method falls
        // through to the default.
        if (fromRx != "Unknown")
            return fromRx;

        // Reached when no fertility plan entry gives a period and the prescription does not name
        // one.
        return "Spring";
    }
}
