/*
 * Holds the acres-by-zone and acres-by-crop bubble chart paths for one farm report page.
 * AcresByCropPage_Loader.Load resolves both summary images for the crop year through
 * GetReportImagePath at 200 by 200, with defaultImagePath as the fallback. It shows the page when
 * at least one path differs from that default, so the page is hidden only when both paths equal
 * it.
 */
using CropRecordsPCL.Reports.YieldPotentialProgramReport;
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;
using CropRecordsPCL.Models;

namespace JalmeDor.Core.Reports.Reports.YieldPotentialProgramReport.FarmReport
{
    public class AcresByValuePage : BaseMapPage
    {
        public string AcresByCropBubbleChartPath { get; set; }
        public string AcresByZoneBubbleChartPath { get; set; }

    }

    public class AcresByCropPage_Loader
    {
        public static void Load(IFarm farm, AcresByValuePage page, string tempDirectoryPath, string defaultImagePath, int cropYear)
        {
            page.AcresByZoneBubbleChartPath = YPPFarmSummaryImageToReportPathManager.GetReportImagePath(IFarmSummaryImagesManager.AcresByZone(farm, cropYear), tempDirectoryPath, defaultImagePath, 200, 200);

            page.AcresByCropBubbleChartPath = YPPFarmSummaryImageToReportPathManager.GetReportImagePath(IFarmSummaryImagesManager.AcresByCrop(farm, cropYear), tempDirectoryPath, defaultImagePath, 200, 200);

            page.ShowPage = (page.AcresByZoneBubbleChartPath != defaultImagePath || page.AcresByCropBubbleChartPath != defaultImagePath);
        }
    }
}
