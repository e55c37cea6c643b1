/*
 * Holds the image paths for the nitrogen use efficiency page and fills them from a crop planting.
 * The loader asks the planting for yield, SWAT and nitrogen use efficiency images. It turns each
 * one into a report path with GetReportImagePath, using the temp directory, the default image path
 * and a number pair for that image, and stores the paths on the page it was given. It then shows
 * the page when any nitrogen use efficiency path differs from the default image path.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;

namespace CropRecordsPCL.Reports.YieldPotentialProgramReport
{
    public class NitrogenUseEfficiencyPage : BaseMapPage
    {
        /// <summary>
        /// Yield and SWAT paths appear on the page but are not consulted when deciding whether the
        /// page is shown.
        /// </summary>
        public string YieldMapLegendPath { get; set; } = "";
        public string YieldMapPath { get; set; } = "";
        public string SwatMapLegendPath { get; set; } = "";
        public string SwatMapPath { get; set; } = "";

        public string YPPNitrogenUseEfficiencyLegendPath { get; set; } = "";
        public string YPPNitrogenUseEfficiencyMapPath { get; set; } = "";
        public string YPPNitrogenUseEfficiencyByZoneChartPath { get; set; } = "";
    }

    public class NitrogenUseEfficiencyPage_Loader
    {
        public static void Load(ICropPlanting cropPlanting, NitrogenUseEfficiencyPage page,
                               string tempDirectoryPath, string defaultImagePath)
        {
            page.YieldMapLegendPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPYieldMapLegend(), tempDirectoryPath, defaultImagePath, 20, 80);
            page.YieldMapPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPYieldMap(), tempDirectoryPath, defaultImagePath, 70, 80);
            page.SwatMapLegendPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPSwatMapLegend(), tempDirectoryPath, defaultImagePath, 30, 80);
            page.SwatMapPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPSwatMap(), tempDirectoryPath, defaultImagePath, 70, 80);
            // The legend gets 30 and 80 while the map and chart get 80 and 80, the same pairs the
            // canola loader uses.
            page.YPPNitrogenUseEfficiencyLegendPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPNitrogenUseEfficiencyLegend(), tempDirectoryPath, defaultImagePath, 30, 80);
            page.YPPNitrogenUseEfficiencyMapPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPNitrogenUseEfficiencyMap(), tempDirectoryPath, defaultImagePath, 80, 80);
            page.YPPNitrogenUseEfficiencyByZoneChartPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPNitrogenUseEfficiencyByZoneChart(), tempDirectoryPath, defaultImagePath, 80, 80);

            // show page if we at least have one non-default image
            page.ShowPage = page.YPPNitrogenUseEfficiencyLegendPath != defaultImagePath ||
                            page.YPPNitrogenUseEfficiencyMapPath != defaultImagePath ||
                            page.YPPNitrogenUseEfficiencyByZoneChartPath != defaultImagePath;
        }
    }
}
