/*
 * Collects the crop yield by variety charts for one farm report page, one path per chart. Load
 * walks the year's variety images, ordered by the descending plant group derived from each image's
 * name. It skips images that IFarmSummaryImagesManager.Exists rejects and adds each resolved 200
 * by 150 path. ShowPage is true only when some path differs from defaultImagePath, so an empty
 * list hides the page.
 */
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;
using CropRecordsPCL.Reports.YieldPotentialProgramReport;
using CropRecordsPCL.Models;

namespace JalmeDor.Core.Reports.Reports.YieldPotentialProgramReport.FarmReport
{
   public class CropByVarietyPage : BaseMapPage
    {
        public List<string> CropYieldByVarietyChartPaths { get; set; } = new List<string>();
    }

    public class CropByVarietyPage_Loader
    {
        public static void Load(IFarm farm, CropByVarietyPage page, string tempDirectoryPath, string defaultImagePath, int cropYear)
        {
            foreach (var farmSummaryImage in IFarmSummaryImagesManager.CropYieldByVarietyImages(farm, cropYear).OrderByDescending(x => ICropPlanting_Manager.GetPlantGroupFromCropName(x.SummaryImageName)))
            {
                if (IFarmSummaryImagesManager.Exists(farmSummaryImage))
                {
                    var chartPath = YPPFarmSummaryImageToReportPathManager.GetReportImagePath(farmSummaryImage, tempDirectoryPath, defaultImagePath, 200, 150);
                    // Paths are appended to the existing list, so Load expects a page whose list
                    // is still empty.
                    page.CropYieldByVarietyChartPaths.Add(chartPath);
                }
            }

            page.ShowPage = page.CropYieldByVarietyChartPaths.Any(x => x != defaultImagePath);

        }

    }
}
