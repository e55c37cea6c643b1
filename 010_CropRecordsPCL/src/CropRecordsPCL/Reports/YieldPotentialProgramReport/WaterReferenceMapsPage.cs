/*
 * Defines the water reference maps page model and a static loader that fills it for one crop
 * planting. Load turns seven planting images into report paths with GetReportImagePath: a QualeVex
 * legend, three QualeVex reference maps, and an ideal volumetric water content legend, map and
 * chart. Each call passes the temp directory, the default image path and a number pair for that
 * image. Unlike the nitrogen and protein loaders, its visibility test counts every path it sets.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;

namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

/// <summary>
/// Page model for the QualeVex reference maps and the ideal volumetric water content images. Each
/// path stays empty until the loader runs.
/// </summary>
public class WaterReferenceMapsPage : BaseMapPage
{
    public string QualeVexReferenceMapsLegendPath { get; set; } = "";
    public string QualeVexReferenceMapWiltingPointPath { get; set; } = "";
    public string QualeVexReferenceMapFieldCapacityPath { get; set; } = "";
    public string QualeVexReferenceMapSaturationPointPath { get; set; } = "";

    /// <summary>
    /// These three paths get the same 30/80, 80/80 and 80/80 number pairs as the nitrogen use
    /// efficiency legend, map and chart.
    /// </summary>
    public string IdealVolumetricWaterContentLegendPath { get; set; } = "";
    public string IdealVolumetricWaterContentMapPath { get; set; } = "";
    public string IdealVolumetricWaterContentByZoneChartPath { get; set; } = "";
}

public class WaterReferenceMapsPage_Loader
{
    /// <summary>
    /// cropPlanting and page are used without null checks, and every path on page is overwritten on
    /// each call.
    /// </summary>
    public static void Load(ICropPlanting cropPlanting, WaterReferenceMapsPage page, string tempDirectoryPath, string defaultImagePath)
    {
        // The legend uses 31 and 80, the same pair as the in-season imagery legend, while the
        // three reference maps below each use 53 and 80.
        page.QualeVexReferenceMapsLegendPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPQualeVexReferenceMapsLegend(), tempDirectoryPath, defaultImagePath, 31, 80);

        page.QualeVexReferenceMapWiltingPointPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPQualeVexReferenceMapWiltingPoint(), tempDirectoryPath, defaultImagePath, 53, 80);
        page.QualeVexReferenceMapFieldCapacityPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPQualeVexReferenceMapFieldCapacity(), tempDirectoryPath, defaultImagePath, 53, 80);
        page.QualeVexReferenceMapSaturationPointPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPQualeVexReferenceMapSaturationPoint(), tempDirectoryPath, defaultImagePath, 53, 80);

        page.IdealVolumetricWaterContentLegendPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPIdealVolumetricWaterContentLegend(), tempDirectoryPath, defaultImagePath, 30, 80);
        page.IdealVolumetricWaterContentMapPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPIdealVolumetricWaterContentMap(), tempDirectoryPath, defaultImagePath, 80, 80);
        page.IdealVolumetricWaterContentByZoneChartPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPIdealVolumetricWaterContentByZoneChart(), tempDirectoryPath, defaultImagePath, 80, 80);

        // show page if we have at least one non-default image
        page.ShowPage = page.QualeVexReferenceMapsLegendPath != defaultImagePath ||
                        page.QualeVexReferenceMapWiltingPointPath != defaultImagePath ||
                        page.QualeVexReferenceMapFieldCapacityPath != defaultImagePath ||
                        page.QualeVexReferenceMapSaturationPointPath != defaultImagePath ||
                        page.IdealVolumetricWaterContentLegendPath != defaultImagePath ||
                        page.IdealVolumetricWaterContentMapPath != defaultImagePath ||
                        page.IdealVolumetricWaterContentByZoneChartPath != defaultImagePath;
    }
}
