/*
 * Resolves the in-season imagery page's images for one crop planting into report file paths. Each
 * image fetched from the planting goes to GetReportImagePath with the temp directory, the default
 * image path and two numbers, and the returned path is stored on the page. The three satellite
 * maps also take their heading from the fetched image. The page's visibility is decided last, from
 * the paths already set.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;

namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

public class InSeasonImageryPage_Loader
{
    public static void Load(ICropPlanting cropPlanting, InSeasonImageryPage page, string tempDirectoryPath, string defaultImagePath)
    {
        page.InSeasonSatelliteImageryLegendPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPInSeasonSatelliteImageryLegend(), tempDirectoryPath, defaultImagePath, 31, 80);

        // The single local carries each map from its path lookup to its heading, so both come from
        // the same fetched image.
        var image = cropPlanting.YPPInSeasonSatelliteImageryMap1();
        page.InSeasonSatelliteImageryMap1Path = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(image, tempDirectoryPath, defaultImagePath, 53, 80);
        // The heading is read from the image object itself, not from the path GetReportImagePath
        // returned.
        page.InSeasonSatelliteImageryMap1Heading = image.Description;

        image = cropPlanting.YPPInSeasonSatelliteImageryMap2();
        page.InSeasonSatelliteImageryMap2Path = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(image, tempDirectoryPath, defaultImagePath, 53, 80);
        page.InSeasonSatelliteImageryMap2Heading = image.Description;

        image = cropPlanting.YPPInSeasonSatelliteImageryMap3();
        page.InSeasonSatelliteImageryMap3Path = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(image, tempDirectoryPath, defaultImagePath, 53, 80);
        page.InSeasonSatelliteImageryMap3Heading = image.Description;

        // The yield and SWAT map paths are set but left out of the visibility test below, so on
        // their own they never show the page.
        page.YieldMapPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPYieldMap(), tempDirectoryPath, defaultImagePath, 53, 53);
        page.SwatMapPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPSwatMap(), tempDirectoryPath, defaultImagePath, 53, 53);

        page.FieldBiomassVsYieldByZoneChartPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPFieldBiomassVsYieldByZone(), tempDirectoryPath, defaultImagePath, 160, 53);

        // show page if we have at least one non-default image
        page.ShowPage = page.InSeasonSatelliteImageryLegendPath != defaultImagePath ||
                        page.InSeasonSatelliteImageryMap1Path != defaultImagePath ||
                        page.InSeasonSatelliteImageryMap2Path != defaultImagePath ||
                        page.InSeasonSatelliteImageryMap3Path != defaultImagePath ||
                        page.FieldBiomassVsYieldByZoneChartPath != defaultImagePath;
    }
}
