/*
 * Holds the image paths for the yield versus protein page and fills them from a crop planting. The
 * static loader resolves seven planting images through GetReportImagePath, passing the temp
 * directory, the default image path and a number pair for each image, and writes each result onto
 * the page. The page is shown when any protein or yield-versus-protein path differs from the
 * default image path.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;

namespace CropRecordsPCL.Reports.YieldPotentialProgramReport
{
    public class YieldVsProteinPage : BaseMapPage
    {
        /// <summary>
        /// The yield map and its legend are filled by the loader but left out of the ShowPage test.
        /// </summary>
        public string YieldMapLegendPath { get; set; } = "";
        public string YieldMapPath { get; set; } = "";

        public string YPPProteinMapLegendPath { get; set; } = "";
        public string YPPProteinMapPath { get; set; } = "";

        public string YPPYieldvsProteinMapLegendPath { get; set; } = "";
        public string YPPYieldvsProteinMapPath { get; set; } = "";
        public string YPPYieldvsProteinByZoneChartPath { get; set; } = "";
    }

    public class YieldVsProteinPage_Loader
    {
        /// <summary>
        /// Overwrites every path on page in place and returns nothing; a null argument throws.
        /// </summary>
        public static void Load(ICropPlanting cropPlanting, YieldVsProteinPage page, string tempDirectoryPath, string defaultImagePath)
        {
            page.YieldMapLegendPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPYieldMapLegend(), tempDirectoryPath, defaultImagePath, 20, 80);
            page.YieldMapPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPYieldMap(), tempDirectoryPath, defaultImagePath, 70, 80);
            page.YPPProteinMapLegendPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPProteinMapLegend(), tempDirectoryPath, defaultImagePath, 30, 80);
            page.YPPProteinMapPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPProteinMap(), tempDirectoryPath, defaultImagePath, 70, 80);
            // These three images use pairs that differ from the legend and map pairs above: 60/40
            // for the legend, 60/60 for the map and 90/90 for the chart.
            page.YPPYieldvsProteinMapLegendPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPYieldvsProteinMapLegend(), tempDirectoryPath, defaultImagePath, 60, 40);
            page.YPPYieldvsProteinMapPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPYieldvsProteinMap(), tempDirectoryPath, defaultImagePath, 60, 60);
            page.YPPYieldvsProteinByZoneChartPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPYieldvsProteinByZoneChart(), tempDirectoryPath, defaultImagePath, 90, 90);

            // show page if we at least have one non-default image
            page.ShowPage = page.YPPProteinMapLegendPath != defaultImagePath ||
                            page.YPPProteinMapPath != defaultImagePath ||
                            page.YPPYieldvsProteinMapLegendPath != defaultImagePath ||
                            page.YPPYieldvsProteinMapPath != defaultImagePath ||
                            page.YPPYieldvsProteinByZoneChartPath != defaultImagePath;
        }
    }
}
