/*
 * Builds one report-properties entry per variable rate prescription and appends it to the report's
 * ReportProperties. Each entry gets header details, the logo, map and legend images downloaded
 * into the report's temp folder or replaced by placeholders, and per-zone product rates. For
 * prescriptions with V1 data it also gets optional applied-nutrient actuals, product averages, the
 * percent of field left off, product summaries and soil test rows. LoadReport is the entry point
 * and loads prescriptions one after another. Within one prescription, SetPrescriptionType runs
 * before the map loading and rate parsing that read IsFungicide, and product summaries are built
 * only after every zone rate is set.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Farm.Farm;
using CropRecordsPCL.Models.SoilTest.SoilTestsConsolidator;
using CropRecordsPCL.Models.VariableRate.VariableRatePrescription;
using CropRecordsPCL.Models.VariableRate.VariableRatePrescription.ProductZoneNutrients;

namespace CropRecordsPCL.Reports;

/// <summary>
/// Class to load VariableRateRxReport objects from CropRecords core models using FOP intermediate XML files.
/// </summary>
[SRDISingleton]
public partial class VariableRateRxReportXmlLoader(
   ITempDirectoryPaths tempDirectoryPaths,
   IFieldRepository fieldRepository,
   IVariableRateMapReportSoilTestLoader soilTestLoader,
   ISoilTestFieldAreaRepository soilTestFieldAreaRepository,
   ReportsHelper reportsHelper,
   IBlend_LazyLoader blendLazyLoader,
   IFertilizer_LazyLoader fertilizerLazyLoader,
   IBlendFertilizer_LazyLoader BlendFertilizerLazyLoader,
   SoilTestsConsolidator _soilTestsConsolidator,
   ISoilTest_Manager _soilTestManager,
   IFileInstanceDownloaderRepository _fileInstanceDownloader,
   IVariableRatePrescription_Manager variableRatePrescriptionManager)
{
   /// <summary>
   /// Constructor parameters kept as instance fields. The methods below reach the temp paths,
   /// reports helper, blend-fertilizer loader, soil test consolidator and manager, file downloader
   /// and prescription manager through these fields.
   /// </summary>
   private ITempDirectoryPaths tempDirectoryPaths = tempDirectoryPaths;
   private ReportsHelper reportsHelper = reportsHelper;
   private IBlendFertilizer_LazyLoader blendFertilizerLazyLoader = BlendFertilizerLazyLoader;
   private SoilTestsConsolidator soilTestsConsolidator = _soilTestsConsolidator;
   private ISoilTest_Manager soilTestManager = _soilTestManager;
   private IFileInstanceDownloaderRepository fileInstanceDownloader = _fileInstanceDownloader;
   private IVariableRatePrescription_Manager variableRatePrescriptionManager = variableRatePrescriptionManager;

   /// <summary>
   /// Read-only dependencies for prior-year plantings, fixed-format soil test rows, and blend and
   /// fertilizer lookups.
   /// </summary>
   private readonly IFieldRepository _fieldRepository = fieldRepository;
   private readonly IVariableRateMapReportSoilTestLoader _soilTestLoader = soilTestLoader;
   private readonly ISoilTestFieldAreaRepository _soilTestFieldAreaRepository = soilTestFieldAreaRepository;
   private readonly ReportsHelper _reportsHelper = reportsHelper;
   private readonly IBlend_LazyLoader _blendLazyLoader = blendLazyLoader;
   private readonly IFertilizer_LazyLoader _fertilizerLazyLoader = fertilizerLazyLoader;

   /// <summary>
   /// Adds one properties entry per prescription, in list order; reportDate is parsed later and
   /// falls back to now when blank or unparsable.
   /// </summary>
   public async Task LoadReport(
     VariableRateRxReportXML report,
     IFarm farm,
     IContact contact,
     List<IVariableRatePrescription> prescriptions,
     bool showActuals,
     bool showAnnualActuals,
     ISoilTestReportFormat soilTestReportFormat,
     string reportDate = "")
   {
      // An empty list leaves the report untouched, including its TempDirectoryPaths.
      if (prescriptions.Count <= 0)
      {
         return;
      }

      // Assigned once per call, before any prescription is loaded.
      report.TempDirectoryPaths = tempDirectoryPaths;

      foreach (var prescription in prescriptions)
      {
         // Each load is awaited before the next starts, so entries are appended in the same order
         // as the prescriptions and downloads never overlap.
         await LoadSingleVRMapReportPrescription(report, contact, prescription, farm, showActuals, showAnnualActuals, soilTestReportFormat, reportDate);
      }
   }

   /// <summary>
   /// Loads a single variable rate map report with it's soil test info.
   /// </summary>
   private async Task LoadSingleVRMapReportPrescription(VariableRateRxReportXML report, IContact contact, IVariableRatePrescription prescription, IFarm farm, bool showActuals, bool showAnnualActuals, ISoilTestReportFormat soilTestReportFormat, string reportDateString)
   {
      // A missing or unparsable date falls back to now. The header prints it as printedDate,
      // and the soil test load gets the same date.
      if (!DateTime.TryParse(reportDateString, CultureInfo.CurrentCulture, DateTimeStyles.None, out var reportDate))
      {
         reportDate = DateTime.Now;
      }

      // Full month name, two-digit day and four-digit year, with month names from the current
      // culture.
      string printedDate = reportDate.ToString("MMMM dd, yyyy");
      var field = prescription.IField;
      var cropPlanting = prescription.ICropPlanting;
      // Annual actuals need both the caller's flag and a positive NPKSTotalsCropYear on this
      // prescription; either one missing turns them off.
      bool includeAnnuals = showAnnualActuals && prescription.NPKSTotalsCropYear > 0;

      // CurrentCrop adds " - " and the planting description only when the description is
      // non-empty, and the cell line stays empty when no cell number is stored.
      VariableRateRxReportProperties f1 = new()
      {
         SoilTestFormat = GetSoilTestFormat(contact.ICompany, soilTestReportFormat),
         Date = printedDate,
         FarmName = farm.FarmName,
         ConsultantInfoLine1 = contact.FullName,
         ConsultantInfoLine2 = string.IsNullOrWhiteSpace(contact.Cellular) ? string.Empty : "Cell: " + contact.Cellular,
         Notes = prescription.Notes,
         FieldName = field.FieldName,
         LandLocation = field.LandLocation,
         AcresUnitHeading = AcresConverter.AcresUnitHeading(field.AcresUnit),
         CurrentCrop = !string.IsNullOrEmpty(cropPlanting.PlantingDescription) ? (cropPlanting.CropsAndVarietiesPlantedString() + " - " + cropPlanting.PlantingDescription) : cropPlanting.CropsAndVarietiesPlantedString()
      };
      f1.CurrentCropYear = cropPlanting.CropYear.ToString();
      f1.PrescriptionFileName = prescription.PrescriptionFileName;
      f1.MachineController = prescription.MachineControllerType;
      f1.VRWarnings = field.VRWarnings;
      // Annual actuals take precedence: both flags true with NPKSTotalsCropYear 3 gives 2, only
      // showActuals gives 1, neither gives 0.
      f1.ActualsColumnsToShow = includeAnnuals ? 2 : showActuals ? 1 : 0;
      f1.FarmCountry = farm.Country;
      // Must run before LoadMapsAndLegends and ParseProductRate, which both branch on
      // f1.IsFungicide.
      SetPrescriptionType(f1, prescription);

      var logoFileReference = contact.ILogoFileReference();

      // The logo is downloaded only when it is stored in the database.
      if (logoFileReference.ExistsInDatabase)
      {
         f1.Logo = await fileInstanceDownloader.DownloadToFolder(logoFileReference, report.TempDirectoryPath);
      }

      // Covers both a logo that was never downloaded and a path with no file behind it, by
      // switching to the default header image.
      if (!File.Exists(f1.Logo))
      {
         f1.Logo = reportsHelper.GetHeaderImagePath("jalmedor_header.png");
      }

      // Fetch the prior crop year for reference
      var priorCropPlantings = _fieldRepository.CropPlantingsForYear(field, cropPlanting.CropYear - 1);

      // With several prior-year plantings only the first is shown; with none, LastCrop and
      // LastCropYear stay unset.
      if (priorCropPlantings.Count > 0)
      {
         f1.LastCrop = priorCropPlantings[0].CropsAndVarietiesPlantedString();
         f1.LastCropYear = priorCropPlantings[0].CropYear.ToString();
      }

      await LoadMapsAndLegends(f1, report, prescription);

      var rxData = variableRatePrescriptionManager.GetPrescriptionData(prescription);

      // Only V1 prescription data yields zones, rates, actuals and soil tests; any other data
      // still adds an entry with the header and maps only.
      if (rxData is VariableRatePrescription_Data_V1 rxData1)
      {
         f1.IsMetric = IFertilizer_Manager.IsMetric(farm.AcresUnit);
         f1.NumZones = rxData1.NumberOfZones;

         // Fetch common parameters
         f1.YieldGoalUnits = rxData1.YieldGoalUnit;
         f1.YieldGoalAverage =  rxData1.YieldGoalAverage.ToString("0.0");
         // Assumes at least one product; the unit column heading comes from the first product.
         f1.Product1Unit = rxData1.Products[0].ProductUnit;

         // Calculate the yield goal per zone
         var legend = VariableRateLegend_Data_V1.Load(rxData1.LegendColors);

         // Builds one template product per layer with a 1-based Layer number, resolving names and
         // units once rather than once per zone.
         List<VariableRateRxReportZoneProduct> zoneProducts = rxData1.Products.Select((VRMRProduct product, int index) =>
         {
            return ParseZoneProduct(product, index, f1.IsMetric);
         }).ToList();

         // Zone numbers are 1-based while ZoneAcres, YieldGoals and the legend are read with the
         // 0-based index. Each zone gets its own list made with Copy() of every template.
         for (int ct = 0; ct < rxData1.NumberOfZones; ct++)
         {
            f1.ZoneRows.Add(new VariableRateRxReportZone()
            {
               Zone = ct + 1,
               ZoneAcres = rxData1.ZoneAcres[ct],
               ZoneYieldGoal = rxData1.YieldGoals[ct].ToString(CultureInfo.InvariantCulture),
               ZoneColor = legend.GetZoneColor(ct),
               ZoneName = legend.GetZoneName(ct),
               ZoneProducts = zoneProducts.Select(zp => zp.Copy()).ToList()
            });
         }
         // Calculate the product rates for each zone. Only export the first 5 layers since that's all the report can show.
         double totalAcresOn = 0;

         // Reads Products[0] to Products[4] for every zone, so the data must hold at least five
         // products and one rate per zone in each.
         for (int layerIndex = 0; layerIndex < 5; layerIndex++)
         {
            for (int zoneIndex = 0; zoneIndex < rxData1.NumberOfZones; zoneIndex++)
            {
               var product = rxData1.Products[layerIndex];

               // The rate is formatted with the invariant culture so the sentinel and "0"/"1"
               // checks in ParseProductRate match exactly; for example -10000 becomes "Off".
               var productRateString = ParseProductRate(product.ZoneRates[zoneIndex].ToString(CultureInfo.InvariantCulture), product.ProductName, f1.IsFungicide); 

               // Relies on a row for every zone and a product for every layer, since both lookups
               // are dereferenced without a null check.
               f1.ZoneRows.FirstOrDefault(x => x.Zone == zoneIndex + 1).ZoneProducts.FirstOrDefault(x => x.Layer == layerIndex + 1).Rate = productRateString;

               // Calculate the total acres of the field that is "ON" because one or more non-empty product rates are greater than 0
               if (layerIndex == 0)
               {
                  // Only layer 1 decides whether a zone is on. For zones of 10, 20 and 30 acres
                  // with layer-1 rates 50, 0 and -10000, only the first counts, so totalAcresOn is
                  // 10.
                  if (rxData1.Products[layerIndex].ZoneRates[zoneIndex] != 0 && productRateString != "Off")
                  {
                     totalAcresOn += rxData1.ZoneAcres[zoneIndex];
                  }
               }
            }
         }

         // Extra, Calculate the amount nutrients applied for each zone
         if (showActuals)
         {
            // Runs before the product summaries so that every zone row carries its nutrient values
            // first.
            await CalculateZoneActuals(f1, rxData1, prescription, cropPlanting, includeAnnuals, farm);
         }

         // Load product averages
         f1.Product1Avg = ParseProductAverage(0, rxData1);
         f1.Product2Avg = ParseProductAverage(1, rxData1);
         f1.Product3Avg = ParseProductAverage(2, rxData1);
         f1.Product4Avg = ParseProductAverage(3, rxData1);
         f1.Product5Avg = ParseProductAverage(4, rxData1);

         // Load RxAcres
         var totalAcres = rxData1.TotalAcres;
         // One optional decimal, so 152.46 prints as "152.5" and 0 prints as "0".
         f1.RxAcres = $"{totalAcres:0.#}";

         if (totalAcres == 0)
         {
            // The substitution comes after RxAcres is printed, so the report still shows the real
            // total.
            totalAcres = 1; // Avoid DIV 0 error below
         }

         // Calculate percent of field to be used for soil test percentages
         var zoneAcres = rxData1.ZoneAcres;
         // Pairs the ten zones into five soil test zones. This needs at least ten ZoneAcres
         // entries whatever NumberOfZones is; for example, zones of 30 and 20 acres on a 200-acre
         // field give 25 for the first pair.
         var percentOfFields = new List<double>
         {
            100 * (zoneAcres[0] + zoneAcres[1]) / totalAcres, // Zones 1 and 2
            100 * (zoneAcres[2] + zoneAcres[3]) / totalAcres, // Zones 3 and 4
            100 * (zoneAcres[4] + zoneAcres[5]) / totalAcres, // Zones 5 and 6
            100 * (zoneAcres[6] + zoneAcres[7]) / totalAcres, // Zones 7 and 8
            100 * (zoneAcres[8] + zoneAcres[9]) / totalAcres // Zones 9 and 10
         };

         var percentOfFieldOff = 0.0;

         if (totalAcres != 0)
         {
            // With 200 total acres and 150 acres on, the result is 25, printed as "25%"; a
            // zero-acre field with nothing on prints "100%".
            percentOfFieldOff = 100 * (1 - totalAcresOn / totalAcres);
         }

         f1.PercentOfFieldOff = percentOfFieldOff.ToString("0.#") + "%";

         // Create rows for each product summary. This must be done last after all product rates/upi's are set.
         VariableRateRxReportProductTotaller.CreateProductSummaries(f1, _blendLazyLoader, _fertilizerLazyLoader);
         // Gets the five paired percentages in zone order, plus the same report date used in the
         // header.
         LoadSoilTestDataForVariableRatePrescription(farm, prescription, f1, percentOfFields, field, report, contact, reportDate, soilTestReportFormat);

      }
      // Appended whether or not the data was V1.
      report.ReportProperties.Add(f1);
   }

   /// <summary>
   /// Calculate the amount of nutritents applied for each zone for the actuals if includeActuals is true.
   /// </summary>
   /// <param name="rxProperties"></param>
   /// <param name="rxData"></param>
   /// <param name="prescription"></param>
   /// <param name="showAnnualActuals"></param>
   /// <param name="farm"></param>
   /// <returns></returns>
   private async Task CalculateZoneActuals(VariableRateRxReportProperties rxProperties, VariableRatePrescription_Data_V1 rxData, IVariableRatePrescription prescription, ICropPlanting cropPlanting, bool showAnnualActuals, IFarm farm)
   {
      // Builds per-product zone nutrient quantities from the fertilizer, blend and
      // blend-fertilizer loaders.
      var repo = new ProductZoneNutrientsLazyLoaderRepository(_fertilizerLazyLoader, _blendLazyLoader, blendFertilizerLazyLoader);

      // All nutrient sums and averages are in kg/ha for metric farms and lb/ac otherwise.
      RatePerAreaUnitOfMeasure units = farm.IsMetric() ? new KgPerHectare() : new LbsPerAcre();

      // ToBlockingEnumerable blocks the calling thread until the async sequence ends. The result
      // is then summed per zone and indexed by the 0-based zone index.
      var zn = repo.Build(prescription, farm).ToBlockingEnumerable().GetZoneNutrientQuantitySums(units);
      // Averages are weighted by each zone's acres from this prescription.
      var znAvg = zn.GetNutrientsAreaWeightedAverage(rxData.ZoneAcres).ToDto();

      rxProperties.ApplicationActualsAverage = znAvg;

      // Expects a nutrient sum for every zone row index; a zone row missing its 1-based Zone
      // number would throw here.
      for (int zoneIndex = 0; zoneIndex < rxProperties.ZoneRows.Count; zoneIndex++)
      {
         // Zone index is zero based.
         rxProperties.ZoneRows.FirstOrDefault(x => x.Zone == zoneIndex + 1).ApplicationNutrients = zn[zoneIndex].ToDto();
      }

      // Without annual actuals, only this prescription's nutrients are filled.
      if (!showAnnualActuals)
         return;

      var cropPlantingProductZoneNutrients = new List<VariableRatePrescriptionProductZoneNutrientsDto>();

      // For every Rx in the cropplanting, add to the list and group by product+variety later. 
      await foreach (var product in repo.Build(cropPlanting.IVariableRatePrescriptions(), farm))
      {
         if (product.Prescription.NPKSTotalsCropYear > 0)
         {
            cropPlantingProductZoneNutrients.Add(product);
         }
      }

      // Calculate product amounts
      var zoneActuals = cropPlantingProductZoneNutrients.GetZoneNutrientsQuantitySums(units);
      // The crop-year totals are weighted by this prescription's zone acres, not by those of each
      // contributing prescription.
      var czn = zoneActuals.GetNutrientsAreaWeightedAverage(rxData.ZoneAcres);

      rxProperties.CropPlantingActualsAverage = czn.ToDto();

      for (int zoneIndex = 0; zoneIndex < rxProperties.ZoneRows.Count; zoneIndex++)
      {
         // Zone index is zero based.
         rxProperties.ZoneRows.FirstOrDefault(x => x.Zone == zoneIndex + 1).CropPlantingNutrients = zoneActuals[zoneIndex].ToDto();
      }
   }    

   /// <summary>
   /// Only "Fertilizer" tank operations are looked up, and a blend ID wins over a fertilizer ID.
   /// Any other product keeps an empty short name, Guid.Empty and an empty unit.
   /// </summary>
   private VariableRateRxReportZoneProduct ParseZoneProduct(VRMRProduct product, int layerIndex, bool isMetric)
   {
      string productShortName = string.Empty;
      string productUnit = string.Empty;
      Guid productId = Guid.Empty;
      bool isBlend = false;

      if (product.TankOperation == "Fertilizer")
      {
         if (product.BlendID != Guid.Empty)
         {
            var blend = _blendLazyLoader.GetByID(product.BlendID);
            isBlend = true;
            // The blend's description is used when the blend has no VR short name, and the blend
            // unit ignores isMetric.
            productShortName = string.IsNullOrWhiteSpace(blend.VRShortName) ? blend.Description : blend.VRShortName;
            productId = product.BlendID;
            productUnit = blend.DefaultUnits;
         }
         else if (product.FertilizerID != Guid.Empty)
         {
            var fertilizer = _fertilizerLazyLoader.GetByID(product.FertilizerID);
            productShortName = string.IsNullOrWhiteSpace(fertilizer.VRShortName) ? fertilizer.FertilizerName : fertilizer.VRShortName;
            productId = product.FertilizerID;
            // For fertilizers the unit follows isMetric, and the fertilizer name stands in for a
            // blank VR short name.
            productUnit = isMetric ? fertilizer.DefaultUnitsMetric : fertilizer.DefaultUnits;
         }
      }

      var rp = new VariableRateRxReportZoneProduct()
      {
         ProductName = product.ProductName,
         VRShortName = productShortName,
         ProductUnit = RatePerAreaUOMFactory.GetRatePerAreaUOM(productUnit),
         ProductId = productId,
         IsBlend = isBlend,
         Layer = layerIndex + 1,
         TankOperation = product.TankOperation
      };

      return rp;
   }

   private async Task LoadMapsAndLegends(VariableRateRxReportProperties f1, VariableRateRxReportXML report, IVariableRatePrescription prescription)
   {
      // Map 1 and map 2 are each downloaded when stored, then replaced by a placeholder in the
      // temp folder when no file exists at the path.
      var mapFileReference = prescription.IMapFileReference1;

      if (mapFileReference is not null && mapFileReference.ExistsInDatabase)
      {
         f1.VRMap1Path = await fileInstanceDownloader.DownloadToFolder(mapFileReference, report.TempDirectoryPath);
      }

      f1.VRMap1Path = GetFilePathOrPlaceholder(f1.VRMap1Path, report.TempDirectoryPath);
      f1.VRMap1Path = reportsHelper.FOPCompatiblePath(f1.VRMap1Path);

      var mapFileReference2 = prescription.IMapFileReference2;

      if (mapFileReference2 is not null && mapFileReference2.ExistsInDatabase)
      {
         f1.VRMap2Path = await fileInstanceDownloader.DownloadToFolder(mapFileReference2, report.TempDirectoryPath);
      }

      f1.VRMap2Path = GetFilePathOrPlaceholder(f1.VRMap2Path, report.TempDirectoryPath);
      f1.VRMap2Path = reportsHelper.FOPCompatiblePath(f1.VRMap2Path);

      // if the prescription is not a fungicide, swap them
      if (!f1.IsFungicide)
      {
         // For non-fungicides with only map 1 stored, map 1 moves to the second slot and a
         // placeholder takes the first.
         if (mapFileReference2 is null || !mapFileReference2.ExistsInDatabase)
         {
            if (mapFileReference is not null && mapFileReference.ExistsInDatabase)
            {
               f1.VRMap2Path = f1.VRMap1Path;
               f1.VRMap1Path = reportsHelper.GetPlaceholderJPG(new FilePathApp(report.TempDirectoryPath));
            }
         }
      }

      // For non-fungicides, whenever a file exists at the second map path, the first slot shows
      // that same image.
      if (!f1.IsFungicide && File.Exists(f1.VRMap2Path))
      {
         f1.VRMap1Path = reportsHelper.FOPCompatiblePath(f1.VRMap2Path);
      }

      // Convert any transparent pixels in the map images to white before
      // they are ultimately rendered into the PDF. Without this, FOP incorrectly renders
      // transparent pixels as black in the PDF output.
      ConvertPngTransparencyToWhite(f1.VRMap1Path);
      ConvertPngTransparencyToWhite(f1.VRMap2Path);

      // Only fungicide prescriptions download legend 1; others always end with a placeholder
      // legend.
      if (f1.IsFungicide)
      {
         var rxLegend = prescription.ILegendFileReference1;

         if (rxLegend is not null && rxLegend.ExistsInDatabase)
         {
            f1.VRLegend1Path = await fileInstanceDownloader.DownloadToFolder(rxLegend, report.TempDirectoryPath);
         }
      }

      f1.VRLegend1Path = reportsHelper.FOPCompatiblePath(GetFilePathOrPlaceholder(f1.VRLegend1Path, report.TempDirectoryPath));
   }

   /// <summary>
   /// A null path or a path with no file gets a placeholder JPG in the temp folder. Either way, the
   /// result passes through FOPCompatiblePath.
   /// </summary>
   private string GetFilePathOrPlaceholder(string filePath, string tempDirectoryPath)
   {
      if (!File.Exists(filePath))
      {
         filePath = reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
      }

      return reportsHelper.FOPCompatiblePath(filePath);
   }

   /// <summary>
   /// Maps the sentinels -10000 to "Off" and -10001 to "On". An exact "0" shows "0" only for a
   /// named product and is blank otherwise, and an exact "1" is blank on fungicides; other values
   /// such as "12.5" pass through.
   /// </summary>
   private string ParseProductRate(string productRate, string productName, bool isFungicide)
   {
      var productRateString = productRate switch
      {
         "-10000" => "Off",
         "-10001" => "On",
         _ => productRate,
      };

      if (string.CompareOrdinal(productRate, "0") == 0)
      {
         productRateString = string.IsNullOrWhiteSpace(productName) ? string.Empty : "0";
      }

      if ((string.CompareOrdinal(productRate, "1") == 0) & isFungicide)
      {
         productRateString = "";
      }
      return productRateString;
   }
   
   /// <summary>
   /// Only the three fungicide type strings, matched exactly and case-sensitively, set IsFungicide.
   /// "SWAT MAPS" gets a fixed second map name, the other two take the prescription's own, and
   /// every other type leaves Map2Name unset.
   /// </summary>
   private static void SetPrescriptionType(VariableRateRxReportProperties f1, IVariableRatePrescription prescription)
   {
      bool isFungicide = false;
      switch (prescription.PrescriptionType)
      {
          case "VR Fungicide - SWAT CAM":
          case "VR Fungicide - Imagery":
             f1.Map2Name = prescription.Map2Name;
             isFungicide = true;
             break;
          case "VR Fungicide - SWAT MAPS":
             f1.Map2Name = "SWAT MAP";
             isFungicide = true;
             break;
      }
      f1.IsFungicide = isFungicide;
   }

   /// <summary>
   /// Formats 4 and 5 come from a custom report format and are filled through the consolidator into
   /// CustomSoilTestRows with a column-based XSL table. All other formats build the fixed table of
   /// N year titles, five zone rows and a detected P test method.
   /// </summary>
   private void LoadSoilTestDataForVariableRatePrescription(IFarm farm, IVariableRatePrescription prescription,
       VariableRateRxReportProperties f1,
       List<double> percentOfFields,
       IField field,
       VariableRateRxReportXML report,
       IContact contact,
       DateTime reportDate,
       ISoilTestReportFormat soilTestReportFormat)
   {
      var fieldAreas = GetSoilTestFieldAreas();
      var maxSoilTestNYear = prescription.IGetMaxSoilTestNYear(fieldAreas);
      // The N year columns come from the three most recent N years, bounded by the newest soil
      // test N year found for the field areas.
      var nYears = prescription.IGetMostRecentThreeNYears(maxSoilTestNYear);


      var repo = new VariableRateRxReport_CustomSoilTestsLoader();

      if (f1.SoilTestFormat == 4 || f1.SoilTestFormat == 5)
      {
         var columns = soilTestReportFormat.ReportColumns();

         var fieldAreaNames = fieldAreas.Select(x => x.FieldArea).ToList();
         var (defaultSampleDepthAsAcreage, defaultSampleDepthAsPercentage, defaultSampleDepthUnits) = soilTestManager.GetDefaultSoilTestSampleDepths(contact.ICompany, farm.FarmID);
         var sd = soilTestsConsolidator.GetFormattedSampleDepths(field, defaultSampleDepthAsAcreage, defaultSampleDepthAsPercentage, defaultSampleDepthUnits, fieldAreaNames, prescription.PrescriptionDate).ToArray();
         // Sample depths are sorted before they are passed to the consolidator.
         Array.Sort(sd);

         soilTestsConsolidator.GetSoilTestsForFieldAreas(farm, field, f1.CustomSoilTestRows, prescription.PrescriptionDate, defaultSampleDepthAsAcreage, defaultSampleDepthAsPercentage, defaultSampleDepthUnits, false, fieldAreaNames, sd, maxSoilTestNYear, nYears, ISoilTestReportFormat_Manager.GetColumnDisplayFormatLookup(soilTestReportFormat));

         FormatSoilTests(f1.CustomSoilTestRows);

         repo.CreateCustomSoilTestTableXSL(report, columns, false);
      }
      else
      {
         repo.CreateCustomSoilTestTableXSL(report, new(), true);
         int iter = 0;
         // Only the first three years fill the N1 to N3 columns; any further years are ignored.
         foreach (var year in nYears)
         {
            var year2 = year.ToString();
            var title = "N";

            // A four-digit year keeps only its last two digits, shown after an apostrophe, while
            // other lengths are shown as they are.
            if (year2.Length == 4)
            {
               year2 = year2.Substring(2, 2);
            }
            switch (iter++)
            {
               case 0:
                  f1.N1Title = title;
                  f1.N1Year = "'" + year2;
                  break;
               case 1:
                  f1.N2Title = title;
                  f1.N2Year = "'" + year2;
                  break;
               case 2:
                  f1.N3Title = title;
                  f1.N3Year = "'" + year2;
                  break;
            }
         }

         List<VariableRateMapReportSoilTest> allSTs = new List<VariableRateMapReportSoilTest>();


         // Rows are added only when there are exactly five field areas; otherwise the table stays
         // empty, and the P method checks below are skipped because allSTs is empty.
         if ((fieldAreas.Count == 5) && (percentOfFields.Count == 5))
         {
            for (var i = 0; i < 5; i++) // This loop is based on the 5 SoilTestZone rows. The 3rd SoilTest column can actually have a grid size that's different from the 5 soil test zones. We could have for example SoilTestZone 1,2 and 5, but SoilTests in this report only for 1,3 and 5.
            {
               allSTs.Add(_soilTestLoader.GetSoilTestRow(fieldAreas[i], percentOfFields[i], prescription, field, farm, true, maxSoilTestNYear, nYears));
            }
         }
         bool isBray = false;
         bool isOlsen = false;
         bool isColwell = false;

         // A method is detected only when every non-blank P value names it, ignoring case. For
         // example, "12 (Bray)", "" and "9 bray" give Bray, and all-blank P values detect nothing.
         if (!allSTs.All(x => string.IsNullOrWhiteSpace(x.P)))
         {
            isBray = allSTs.All(wherein => wherein.P.Contains("bray", StringComparison.CurrentCultureIgnoreCase) || string.IsNullOrWhiteSpace(wherein.P));
            isOlsen = allSTs.All(wherein => wherein.P.Contains("olsen", StringComparison.CurrentCultureIgnoreCase) || string.IsNullOrWhiteSpace(wherein.P));
            isColwell = allSTs.All(wherein => wherein.P.Contains("colwell", StringComparison.CurrentCultureIgnoreCase) || string.IsNullOrWhiteSpace(wherein.P));
         }

         // If we don't have those specific P fields, that's ok.
         foreach (var stObj in allSTs)
         {
            if (isOlsen)
            {
               // Lowercases P and removes the method name and parentheses, so "12 (Olsen)" becomes
               // "12". The method-specific value is filled from it only when that value is an
               // empty string.
               stObj.P = stObj.P.ToLower().Replace("olsen", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Trim();
               stObj.P_Olsen = stObj.P_Olsen == String.Empty ? stObj.P : stObj.P_Olsen;
               f1.PTestMethod = "Olsen";
            }

            if (isBray)
            {
               stObj.P = stObj.P.ToLower().Replace("bray", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Trim();
               stObj.P_Bray = stObj.P_Bray == String.Empty ? stObj.P : stObj.P_Bray;
               f1.PTestMethod = "Bray";
            }

            if (isColwell)
            {
               stObj.P = stObj.P.ToLower().Replace("colwell", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Trim();
               stObj.P_Colwell = stObj.P_Colwell == String.Empty ? stObj.P : stObj.P_Colwell;
               // When several methods match, the later block wins, so Colwell overrides Bray and
               // Bray overrides Olsen.
               f1.PTestMethod = "Colwell";
            }

            // Shorten the Soil Test Field Area naming.
            stObj.FieldAreaName = ShortenFieldAreaName(stObj.FieldAreaName);

            f1.SoilTests.Add(stObj);
         }
      }
   }

   /// <summary>
   /// Shortens only names containing "zone" in any case; other field area names are left as they
   /// are.
   /// </summary>
   private void FormatSoilTests(FieldConsolidatedSoilTestResult f1CustomSoilTestRows)
   {
      // Shorten the Soil Test Field Area naming.
      foreach (var bly in f1CustomSoilTestRows.FieldAreas)
      {
         if (bly.Name.Contains("zone", StringComparison.CurrentCultureIgnoreCase) && bly.Name.Contains("zone", StringComparison.CurrentCultureIgnoreCase))
         {
            bly.Name = ShortenFieldAreaName(bly.Name);
         }
      }
   }

   /// <summary>
   /// Without a custom format, the company setting maps "Format2" to 2 and "EvdaRa" to 3, and
   /// anything else to 1. With one, columns spread over more than one Line, or a single line whose
   /// widths sum past 176 (for example 60 + 60 + 60 = 180), give 5; otherwise the result is 4.
   /// </summary>
   private static int GetSoilTestFormat(ICompany company, ISoilTestReportFormat soilTestReportFormat)
   {
      if (soilTestReportFormat is null)
      {
         return company.VRSoilTestFormat switch
         {
            "Format2" => 2,
            "EvdaRa" => 3,
            _ => 1,
         };
      }

      var columns = soilTestReportFormat.ReportColumns().GroupBy(x => x.Line);

      if (columns.Count() > 1)
      {
         return 5;
      }

      // First() needs at least one report column and throws InvalidOperationException when there
      // are none.
      if (columns.First().Select(x => x.ColumnWidth).Sum() > 176)
      {
         return 5;
      }

      return 4;
   }

    private string ShortenFieldAreaName(string fieldAreaName)
   {
      // Removes "zone" in any case, turns commas into hyphens and trims, so "Zone 1, 2" becomes
      // "1- 2".
      return new Regex("zone", RegexOptions.IgnoreCase).Replace(fieldAreaName, String.Empty).Replace(",", "-").Trim();
   }

   /// <summary>
   /// Returns an empty string for a blank tank operation, three decimals for a positive average
   /// (85.5 gives "85.500"), and "0" for zero or negative averages.
   /// </summary>
   private static string ParseProductAverage(int productIndex, VariableRatePrescription_Data_V1 rxData)
   {
      if (string.IsNullOrWhiteSpace(rxData.Products[productIndex].TankOperation))
      {
          return(string.Empty);
      }

      if (rxData.ProductAverages[productIndex] > 0)
      {
          return(rxData.ProductAverages[productIndex].ToString("0.000"));
      }

      return("0");
   }

   private static void ConvertPngTransparencyToWhite(string? filePath)
   {
      if (string.IsNullOrEmpty(filePath))
      {
         return;
      }

      // Normalize path separator for current OS
      var normalized = filePath.Replace('/', Path.DirectorySeparatorChar);

      // If file doesn't exist or isn't a .png, skip conversion. Non-exist handles xml FOP placeholder file paths.
      if (!File.Exists(normalized) || !normalized.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
      {
         return;
      }

      // Use the ReportsHelper method provided to replace transparent/semi-transparent pixels with opaque white.
      ReportsHelper.ConvertTransparentPixelsToWhite(normalized);
   }
}
