/*
 * Defines the canola nitrogen use efficiency page model and a static loader that fills it from a
 * crop planting. Load resolves seven images through GetReportImagePath, each with the temp
 * directory, the default image path and its own pair of numbers, and writes the returned paths
 * onto the page in place. Visibility is then derived only from the three canola nitrogen images,
 * so the yield and SWAT images alone cannot show the page. The loader matches
 * NitrogenUseEfficiencyPage_Loader call for call, apart from the canola image accessors.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;

namespace CropRecordsPCL.Reports.YieldPotentialProgramReport
{
    public class NitrogenUseEfficiencyCanolaPage : BaseMapPage
    {
        public string YieldMapLegendPath { get; set; } = "";
        public string YieldMapPath { get; set; } = "";
        public string SwatMapLegendPath { get; set; } = "";
        public string SwatMapPath { get; set; } = "";

        /// <summary>
        /// Only these three paths take part in the loader's ShowPage test.
        /// </summary>
        public string YPPNitrogenUseEfficiencyCanolaLegendPath { get; set; } = "";
        public string YPPNitrogenUseEfficiencyCanolaMapPath { get; set; } = "";
        public string YPPNitrogenUseEfficiencyCanolaByZoneChartPath { get; set; } = "";
    }

    public class NitrogenUseEfficiencyCanolaPage_Loader
    {
        /// <summary>
        /// Both cropPlanting and page are dereferenced without null checks, so a null for either
        /// throws a NullReferenceException.
        /// </summary>
        public static void Load(ICropPlanting cropPlanting,
                               NitrogenUseEfficiencyCanolaPage page,
                               string tempDirectoryPath, string defaultImagePath)
        {
            // Legends pass 20 or 30 as the first number and maps pass 70 or 80, each with 80 as
            // the second; GetReportImagePath receives them unchanged.
            page.YieldMapLegendPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPYieldMapLegend(), tempDirectoryPath, defaultImagePath, 20, 80);
            page.YieldMapPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPYieldMap(), tempDirectoryPath, defaultImagePath, 70, 80);
            page.SwatMapLegendPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPSwatMapLegend(), tempDirectoryPath, defaultImagePath, 30, 80);
            page.SwatMapPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPSwatMap(), tempDirectoryPath, defaultImagePath, 70, 80);
            page.YPPNitrogenUseEfficiencyCanolaLegendPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPNitrogenUseEfficiencyCanolaLegend(), tempDirectoryPath, defaultImagePath, 30, 80);
            page.YPPNitrogenUseEfficiencyCanolaMapPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPNitrogenUseEfficiencyCanolaMap(), tempDirectoryPath, defaultImagePath, 80, 80);
            page.YPPNitrogenUseEfficiencyCanolaByZoneChartPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(cropPlanting.YPPNitrogenUseEfficiencyCanolaByZoneChart(), tempDirectoryPath, defaultImagePath, 80, 80);

            // show page if we at least have one non-default image
            page.ShowPage = page.YPPNitrogenUseEfficiencyCanolaLegendPath != defaultImagePath ||
                            page.YPPNitrogenUseEfficiencyCanolaMapPath != defaultImagePath ||
                            page.YPPNitrogenUseEfficiencyCanolaByZoneChartPath != defaultImagePath;
        }
    }
}
