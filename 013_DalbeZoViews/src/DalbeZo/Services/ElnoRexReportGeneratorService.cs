/*
 * Builds a PDF field assessment report from the first map the server returns for a field and date
 * range. GenerateReport fetches the maps, records the requested image quality in _imageDpi,
 * reloads the field, and hands the first map to AssembleAssessmentReport. That method deserializes
 * the map's per-detection-type zone statistics. For each requested type it downloads the matching
 * KMZ coverage image and GDW grid, rescales the grid range, and draws a legend and a bar chart. If
 * the vegetation statistics qualify, it adds representative zone images and summary items, then
 * prints the PDF and returns its path, or an empty string.
 */
using DalbeZo.Helper;
using DalbeZo.Views;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Enums;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Helper.FileSync;
using CropRecordsPCL.Helper.GIS;
using CropRecordsPCL.Helper.Kmz;
using CropRecordsPCL.Helper.ElnoRex;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Reports.ElnoRex;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.Reports;
using CropRecordsPCL.Reports.GraphGeneration.SwatZoneGraphs;
using CropRecordsPCL.Reports.SkiaReportGenerators;
using CropRecordsPCL.ServerConnection.ElnoRex;
using CropRecordsPCL.Services;
using CropRecordsPCL.ElnoRex;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using JalmeDor.Core.Reports.Services;
using System.Globalization;
using RenraTec.Reports;
using System.IO;

namespace DalbeZo.Services;

[CropRecordsPCL.SRDISingletonAsInterfaces]
public class ElnoRexReportGeneratorService : IElnoRexReportGeneratorService
{
    /// <summary>
    /// Captured once from the app's navigation state in the constructor and used to load the
    /// report's Field by id.
    /// </summary>
    private DBInfo _dbInfo;
    private readonly IElnoRexHelperRepository _elnoRexHelperRepository;
    private readonly IElnoRexServerRequestRepository _elnoRexServerRequestRepository;
    private readonly FileSyncUtils _fileSyncUtils;
    private readonly GenericReportPrinter _genericReportPrinter;
    private readonly ReportsHelper _reportsHelper;
    private readonly ElnoRexReportLoaderService _elnoRexReportLoaderService;

    /// <summary>
    /// Key of the per-acre population statistics and the file-name prefix of their grid and KMZ;
    /// the per-square-foot view is derived from it.
    /// </summary>
    private const string PlantsPerAcreDetectionType = "plantspera";
        
    private Field SelectedField { get; set; } = null!;

    private ClientDeviceUser ClientDeviceUser { get; }

    private ServerSync_ElnoRex_Map_V1 ElnoRexMap { get; set; } = null!;

    private List<string> DetectionTypes { get; set; } = [];

    private string CropForSelectedYear { get; set; } = null!;

    /// <summary>
    /// Holds the DPI passed as quality to the latest GenerateReport call; the KMZ coverage and zone
    /// image rendering read it, but the bar chart does not.
    /// </summary>
    private int _imageDpi = 96;
        

    public ElnoRexReportGeneratorService(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IElnoRexHelperRepository elnoRexHelperRepository, IElnoRexServerRequestRepository elnoRexServerRequestRepository, ElnoRexReportLoaderService elnoRexReportLoaderService, FileSyncUtils fileSyncUtils, GenericReportPrinter genericReportPrinter, ReportsHelper reportsHelper)
    {
        _elnoRexHelperRepository = elnoRexHelperRepository;
        _elnoRexServerRequestRepository = elnoRexServerRequestRepository;
        ClientDeviceUser = clientDeviceUser;
        _elnoRexReportLoaderService = elnoRexReportLoaderService;
        _fileSyncUtils = fileSyncUtils;
        _genericReportPrinter = genericReportPrinter;
        _reportsHelper = reportsHelper;
        // The field database info is read here only, so later changes to the navigation state are
        // not picked up by this instance.
        _dbInfo = app.NavigationState.dbinfo;
    }
        

    /// <summary>
    /// Returns the PDF path, or an empty string when the date range has no maps or assembly fails;
    /// with several maps, only the first one is reported.
    /// </summary>
    public async Task<string> GenerateReport(IField field, DateTime activityDateStart, DateTime activityDateEnd, string farmName, List<string> detectionTypes,
        string notes, int quality = 96)
    {
        var serverElnoRexMaps = await _elnoRexServerRequestRepository.GetElnoRexMaps(activityDateStart, activityDateEnd, field.FieldID);
        _imageDpi = quality;
        // The report uses a Field freshly loaded from the database by FieldID rather than the
        // IField argument itself.
        var fieldForReport = new Field(_dbInfo, field.FieldID);
        var detectionTypesList = detectionTypes;
        var reportPath = string.Empty;
        if (serverElnoRexMaps.Maps.Count != 0)
        {
            reportPath = await AssembleAssessmentReport(serverElnoRexMaps.Maps.First(), farmName, fieldForReport, detectionTypesList, notes);
        }
        return reportPath;
    }
        

    /// <summary>
    /// Draws a 10-bar zone chart from the averages; GetRange(1, 10) skips entry 0 (the overall
    /// value elsewhere in this class) and throws unless there are at least 11 entries.
    /// </summary>
    private string GetElnoRexReportChart(ElnoRexReportChartAndImageModel reportObject)
    {
        var zoneValues = reportObject.ZoneStatistics.Select(x => x.Average).ToList().GetRange(1, 10);

        var zoneGraphConfigs = new SwatZoneGraphConfig
        {
            HeaderText = reportObject.ChartLabels.ChartTitle,
            VerticalAxisLabel = reportObject.ChartLabels.VerticalAxisLabel,
            HorizontalAxisLabel = reportObject.ChartLabels.HorizontalAxisLabel,
            ZoneValues = zoneValues,
            ZoneValuesUnit = string.Empty
        };

        switch (reportObject.DetectionType)
        {
            // Per-acre averages are shown in thousands, so 32,000 plants/acre becomes a bar of 32,
            // matching the legend scaling done in AssembleAssessmentReport.
            case PlantsPerAcreDetectionType:
                zoneGraphConfigs.ZoneValues = zoneGraphConfigs.ZoneValues.Select(x => x / 1000).ToList();
                zoneGraphConfigs.ZoneValuesUnit = string.Empty;
                break;
            case "plantsperf":
                zoneGraphConfigs.ZoneValuesUnit = string.Empty;
                break;
        }
        
        var elnoRexGraph = new ElnoRexGraph(zoneGraphConfigs);

        // A GUID in the temp file name keeps charts from successive report objects or calls from
        // overwriting each other; the file is left in place for the PDF to use.
        var barGraphPath = Path.Combine(Path.GetTempPath(), $"graph{Guid.NewGuid()}.png");

        // Chart size and DPI are fixed at 120x90 mm and 96 dpi regardless of the quality argument.
        elnoRexGraph.Save(barGraphPath, targetWidthMm: 120, targetHeightMm: 90, dpi: 96.0f);

        return barGraphPath;
    }

    /// <summary>
    /// Builds the summary block from the full statistics dictionary, treating entry 0 of each list
    /// as the field-wide value; the crop list must be non-empty because ImageCount and cover are
    /// read from its first entry.
    /// </summary>
    private ElnoRexReportItemsModel AssembleReportItems(Dictionary<string, List<ZoneStatistics>> zoneStatistics, Field selectedField, string cropForSelectedYear,
                                                                    ServerSync_ElnoRex_Map_V1 map, string notes, string farmName, bool hasAcres)
    {
        // Crop and weed keys are resolved through GetDetectionType instead of fixed strings, so
        // whichever matching key the map holds is used.
        var cropDetectionType = ZoneStatistics_Manager.GetDetectionType("Crop", zoneStatistics);
        var weedDetectionType = ZoneStatistics_Manager.GetDetectionType("Weeds", zoneStatistics);

        var cropZoneStatistic = ZoneStatisticsHelper.GetZoneStatisticsForDetectionType(zoneStatistics, cropDetectionType);
        var weedZoneStatistic = ZoneStatisticsHelper.GetZoneStatisticsForDetectionType(zoneStatistics, weedDetectionType);

        var plantsPerAcreList = ZoneStatisticsHelper.GetZoneStatisticsForDetectionType(zoneStatistics, PlantsPerAcreDetectionType);
        var plantsPerFootList = ZoneStatisticsHelper.GetZoneStatisticsForDetectionType(zoneStatistics, "plantspace");
        // Variability is computed over the crop list and turned into a rating label by
        // ElnoRexReportCvRating.
        var cropVariability = ZoneStatisticsHelper.CalculateOverallVariability(cropZoneStatistic);

        var avgPlantSpacing = string.Empty;
        var avgPlantsPerAcre = string.Empty;

        var hasPerAcre = plantsPerAcreList.Count > 0;
        var hasPerFoot = plantsPerFootList.Count > 0;

        if (hasPerAcre)
        {
            var plantsPerAcre = new UnitsPerArea(plantsPerAcreList[0].Average, new AreaUOMAcre());

            // hasAcres is true only when a per-acre grid was loaded. For example, 34,848 prints as
            // "34,848 plants/acre"; otherwise the value is converted to per square foot and
            // rounded to one decimal, which for a 43,560 sq ft acre gives "0.8 plants/sqft".
            if (hasAcres)
            {
                avgPlantsPerAcre = $"{Math.Round(plantsPerAcre.Value):N0} plants/acre";
            }
            else
            {
                var plantsPerFt = plantsPerAcre.ConvertToUOM(new AreaUOMft2());
                avgPlantsPerAcre = $"{Math.Round(plantsPerFt.Value, 1)} plants/sqft";
            }
        }
        
        if (hasPerFoot)
        {
            // Spacing comes from the "plantspace" list and is printed in inches to one decimal,
            // e.g. 6.47 becomes "6.5 in".
            avgPlantSpacing = $"{Math.Round(plantsPerFootList[0].Average, 1)} in";
        }

        // Weed cover is left blank when the map has no weed statistics, while spacing and
        // population stay blank unless their lists exist.
        var reportItems = new ElnoRexReportItemsModel
        {
            FieldName = selectedField!.ToString()!,
            FieldCrop = cropForSelectedYear,
            OperationDate = map.ActivityDateEnd.ToString("MMMM dd, yyyy"),
            FieldAcres = $"{selectedField.AcresGPS:N0}",
            TotalImages = cropZoneStatistic[0].ImageCount.ToString(),
            CropVariability = ElnoRexReportCvRating.GetRating(cropVariability),
            AverageCropCover = $"{cropZoneStatistic[0].Average:N1} %",
            AverageWeedCover = weedZoneStatistic.Count > 0 ? $"{weedZoneStatistic[0].Average:N1} %" : string.Empty,
            AveragePlantSpacing = avgPlantSpacing,
            AveragePlantPopulation = avgPlantsPerAcre,
            SelectedSwatMap = map,
            Notes = notes,
            FarmName = farmName
        };

        return reportItems;
    }

    /// <summary>
    /// Vegetation-only variant: cover fields are fixed to "N/A", and spacing and population stay
    /// empty because such maps carry no plant counts.
    /// </summary>
    private ElnoRexReportItemsModel AssembleReportItemsOnlyVegetation(List<ZoneStatistics> zoneStatisticsVegetation, Field selectedField, string cropForSelectedYear,
                                                                    ServerSync_ElnoRex_Map_V1 map, string notes, string farmName)
    {
        var cropVariability = ZoneStatisticsHelper.CalculateOverallVariability(zoneStatisticsVegetation);
        var avgPlantSpacing = string.Empty;
        var avgPlantsPerAcre = string.Empty;


        var reportItems = new ElnoRexReportItemsModel
        {
            FieldName = selectedField!.ToString()!,
            FieldCrop = cropForSelectedYear,
            OperationDate = map.ActivityDateEnd.ToString("MMMM dd, yyyy"),
            FieldAcres = $"{selectedField.AcresGPS:N0}",
            TotalImages = zoneStatisticsVegetation[0].ImageCount.ToString(),
            CropVariability = ElnoRexReportCvRating.GetRating(cropVariability),
            AverageCropCover = "N/A",
            AverageWeedCover = "N/A",
            AveragePlantSpacing = avgPlantSpacing,
            AveragePlantPopulation = avgPlantsPerAcre,
            SelectedSwatMap = map,
            Notes = notes,
            FarmName = farmName
        };

        return reportItems;
    }

    /// <summary>
    /// Swallows every exception and returns an empty path, so a failed download, parse or print
    /// cannot be told apart from a map that did not qualify.
    /// </summary>
    private async Task<string> AssembleAssessmentReport(ServerSync_ElnoRex_Map_V1 map, string farmName, Field selectedField,
        List<string> detectionTypes, string notes)
    {
        var pdfPath = string.Empty;
        try
        {
            var localElnoRexMap = map;
            var isOnlyVegetation = false;
            var activityDateEndYear = map.ActivityDateEnd.Year;
            var localCropForSelectedYear = FieldManager.CropAndVarietyDescriptionsForYear(selectedField, activityDateEndYear);
            var tempDirectory = Path.GetTempPath();

            var elnoRexReportObjects = new List<ElnoRexReportChartAndImageModel>();

            // Keys are detection type names; each value is a list of zone statistics whose entry 0
            // is used as the field-wide figure.
            var zoneStatisticsListDictionary =
                JsonConvert.DeserializeObject<Dictionary<string, List<ZoneStatistics>>>(map.Statistics);

            var hasPerAcre = false;

            // A map with fewer than three statistic types is reported as vegetation only, and the
            // caller's detection types are replaced by that single type.
            if (zoneStatisticsListDictionary!.Count < 3)
            {
                isOnlyVegetation = true;
                detectionTypes = ["vegetation"];
            }

            foreach (var type in detectionTypes)
            {
                var reportObject = new ElnoRexReportChartAndImageModel();
                // Maps the requested type name to the key actually present in this map's
                // statistics.
                var detectionTypeCheck = ZoneStatistics_Manager.GetDetectionType(type, zoneStatisticsListDictionary);
                GridGDWData gridData;

                if (detectionTypeCheck == "plantsperf")
                {
                    // Without per-acre statistics there is nothing to derive a per-square-foot
                    // view from, so that type is skipped.
                    if (!zoneStatisticsListDictionary.TryGetValue(PlantsPerAcreDetectionType, out var zoneStatisticsPerAcre))
                    {
                        continue;
                    }

                    reportObject.ZoneStatistics = detectionTypeCheck == "plantsperf" ? ZoneStatisticsHelper.ConvertPlantsPerAcreToPlantsPerSquareFoot(zoneStatisticsListDictionary) : zoneStatisticsPerAcre;
                }

                // Only types that have an entry in the dictionary produce a chart and coverage
                // image.
                if (zoneStatisticsListDictionary.TryGetValue(detectionTypeCheck, out var zoneStatistics))
                {
                    reportObject.ZoneStatistics = zoneStatistics;
                    reportObject.DetectionType = detectionTypeCheck;
                    
                    string kmzCoverageImageFileName;
                    if (detectionTypeCheck == "plantsperf")
                    {
                        // The per-square-foot view reuses the per-acre files for the map's end
                        // date. The grid range is divided by 43,560 square feet per acre, so a
                        // maximum of 87,120 plants/acre gives a legend maximum of 2.
                        kmzCoverageImageFileName = await _fileSyncUtils.DownloadFromFileSyncByFileNameAndFieldId($"plantspera_{map.ActivityDateEnd:yyyyMMdd}.kmz", selectedField.FieldID);
                        gridData = GridUtils.LoadGdw(await _fileSyncUtils.DownloadFromFileSyncByFileNameAndFieldId($"plantspera_{map.ActivityDateEnd:yyyyMMdd}.gdw", selectedField.FieldID));
                        gridData.MinDataValue = (float.Parse(gridData.MinDataValue, CultureInfo.InvariantCulture) / 43560).ToString(CultureInfo.InvariantCulture);
                        gridData.MaxDataValue = (float.Parse(gridData.MaxDataValue, CultureInfo.InvariantCulture) / 43560).ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        // Files are looked up by "<type>_<yyyyMMdd>" with the map's
                        // ActivityDateEnd and the field id.
                        kmzCoverageImageFileName = await _fileSyncUtils.DownloadFromFileSyncByFileNameAndFieldId($"{detectionTypeCheck}_{map.ActivityDateEnd:yyyyMMdd}.kmz", selectedField.FieldID);
                        gridData = GridUtils.LoadGdw(await _fileSyncUtils.DownloadFromFileSyncByFileNameAndFieldId($"{detectionTypeCheck}_{map.ActivityDateEnd:yyyyMMdd}.gdw", selectedField.FieldID));
                        // The per-acre legend is scaled by 1000 to match the chart bars. Setting
                        // hasPerAcre here later selects the plants/acre wording in
                        // AssembleReportItems; note the check is on the requested type, not the
                        // resolved key.
                        if (type == PlantsPerAcreDetectionType)
                        {
                            hasPerAcre = true;
                            gridData.MinDataValue = (float.Parse(gridData.MinDataValue, CultureInfo.InvariantCulture) / 1000).ToString(CultureInfo.InvariantCulture);
                            gridData.MaxDataValue = (float.Parse(gridData.MaxDataValue, CultureInfo.InvariantCulture) / 1000).ToString(CultureInfo.InvariantCulture);
                        }
                    }

                    var legendBarImagePath = Files.GetTempFileName("png");


                    // An empty name from the download means no coverage image exists, so this type
                    // is dropped before any chart is drawn.
                    if (kmzCoverageImageFileName == string.Empty) continue;

                    // The coverage image is rendered at the DPI chosen in GenerateReport.
                    reportObject.KmzImagePath = KmzUtils.GetCoverageImagePath(kmzCoverageImageFileName, _imageDpi, 450);
                    reportObject.KmzLegendPath = legendBarImagePath;

                    // A chart and legend are labelled only for types listed in
                    // ElnoRexReportLabels. Without an entry, ChartLabels stays unset before the
                    // chart is drawn.
                    if (ReportConsts.ElnoRexReportLabels.TryGetValue(type, out var chartMetaData))
                    {
                        reportObject.ChartLabels = chartMetaData;
                        // The legend always starts at 0 and ends at the grid's maximum after the
                        // rescaling above.
                        SkiaReportGenerators.CreateLegend(legendBarImagePath, 0, float.Parse(gridData.MaxDataValue, CultureInfo.InvariantCulture), chartMetaData.CoverageImageTitle);
                    }

                    reportObject.ChartImagePath = GetElnoRexReportChart(reportObject);

                    elnoRexReportObjects.Add(reportObject);
                }
            }

            // The vegetation statistics decide whether a report is printed and supply the
            // representative zone images.
            var cropZoneStatistics = _elnoRexHelperRepository.GetZoneStatistics(zoneStatisticsListDictionary, "vegetation");

            // The 11-entry minimum matches the overall entry plus ten zones used by the charts.
            // Without a representative image on entry 0, no PDF is produced and the path stays
            // empty.
            if (cropZoneStatistics.Count >= 11 && cropZoneStatistics[0].RepresentativeImageImagePath != null)
            {
                var (representativeImages, zoneBuckets) = ZoneStatisticsHelper.GetRepresentativeImagesAndBucketsForReport(cropZoneStatistics);
                var imagePaths = await _fileSyncUtils.GetZoneImagePaths(representativeImages, zoneBuckets, tempDirectory, _imageDpi, 450);

                // Vegetation-only maps skip the crop, weed and population lookups that the full
                // assembler performs.
                var reportItems = isOnlyVegetation ? AssembleReportItemsOnlyVegetation(cropZoneStatistics, selectedField, localCropForSelectedYear, localElnoRexMap, notes, farmName)
                                : AssembleReportItems(zoneStatisticsListDictionary, selectedField, localCropForSelectedYear, localElnoRexMap, notes, farmName, hasPerAcre);

                reportItems.HeaderImagePath = _reportsHelper.GetHeaderImagePath("elnorex_report_header2.png");
                reportItems.Charts = elnoRexReportObjects;

                var elnoRexReport = new ElnoRexReportXml { FarmName = farmName };

                // The loader fills the report document from the map, summary items, zone image
                // paths and vegetation statistics before printing.
                _elnoRexReportLoaderService.LoadElnoRexReport(elnoRexReport, map, reportItems, imagePaths, cropZoneStatistics);

                pdfPath = _genericReportPrinter.PrintPDF(elnoRexReport);
            }
        }
        catch (Exception)
        {
        }

        // Empty unless PrintPDF completed above.
        return pdfPath;
    }


}
