/*
 * Holds the average-yield-versus-yield-goal and average-yield-by-field chart paths for a farm
 * report page. The loader resolves both images for the crop year through GetReportImagePath at 200
 * by 150, with defaultImagePath as the fallback. It sets ShowPage when either path differs from
 * that default, and the check is plain string equality, so a path whose text matches the default
 * counts as missing.
 */
using CropRecordsPCL.Reports.YieldPotentialProgramReport;
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;
using CropRecordsPCL.Models;

namespace JalmeDor.Core.Reports.Reports.YieldPotentialProgramReport.FarmReport
{
   public class AverageYieldVsActualYieldPage : BaseMapPage
    {
        public string AverageYieldVsYieldGoalChartPath { get; set; }
        public string AverageYieldByFieldChartPath { get; set; }

    }

    public class AverageYieldVsActualYieldPage_Loader
    {
        public static void Load(IFarm farm, AverageYieldVsActualYieldPage page, string tempDirectoryPath, string defaultImagePath, int cropYear)
        {
            page.AverageYieldVsYieldGoalChartPath = YPPFarmSummaryImageToReportPathManager.GetReportImagePath(IFarmSummaryImagesManager.AverageYieldVsYieldGoal(farm, cropYear), tempDirectoryPath, defaultImagePath, 200, 150);

            page.AverageYieldByFieldChartPath = YPPFarmSummaryImageToReportPathManager.GetReportImagePath(IFarmSummaryImagesManager.AverageYieldByField(farm, cropYear), tempDirectoryPath, defaultImagePath, 200, 150);

            page.ShowPage = (page.AverageYieldVsYieldGoalChartPath != defaultImagePath || page.AverageYieldByFieldChartPath != defaultImagePath);
        }
    }



}
