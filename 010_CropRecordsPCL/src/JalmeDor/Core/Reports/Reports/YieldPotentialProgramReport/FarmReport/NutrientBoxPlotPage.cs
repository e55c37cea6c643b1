/*
 * Holds nine nutrient and soil-property box plot chart paths for one farm report page and fills
 * them for a crop year. Load resolves each summary image through GetReportImagePath, with
 * defaultImagePath as the fallback, using one of three size pairs. It then shows the page if any
 * of the nine paths differs from the default, so the page is hidden only when all nine equal it.
 */
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;
using CropRecordsPCL.Reports.YieldPotentialProgramReport;
using CropRecordsPCL.Models;

namespace JalmeDor.Core.Reports.Reports.YieldPotentialProgramReport.FarmReport
{
   public class NutrientBoxPlotPage : BaseMapPage
    {
        public string NLbsBoxPlotChartPath { get; set; }
        public string PPpmBoxPlotChartPath { get; set; }
        public string KPpmBoxPlotChartPath { get; set; }
        public string SLbsBoxPlotChartPath { get; set; }
        public string OmPercentBoxPlotChartPath { get; set; }
        public string SalinityEcBoxPlotChartPath { get; set; }
        public string PHBoxPlotChartPath { get; set; }
        public string ZnPpmBoxPlotChartPath { get; set; }
        public string CuPpmBoxPlotChartPath { get; set; }
    }

    public class NutrientBoxPlotPage_Loader
    {
        /// <summary>
        /// These size pairs are passed as width then height: 150 by 250 for N, P, K and S; 200 by
        /// 150 for organic matter, salinity, Zn and Cu; and 200 by 100 for pH alone. Changing one
        /// pair changes every chart that uses it.
        /// </summary>
        const int Page1Width = 150;
        const int Page1Height = 250;
        const int Page2Width = 200;
        const int Page2Height = 150;
        const int PhWidth = 200;
        const int PhHeight = 100;

        public static void Load(IFarm farm, NutrientBoxPlotPage page, string tempDirectoryPath, string defaultImagePath, int cropYear)
        {
            page.NLbsBoxPlotChartPath = YPPFarmSummaryImageToReportPathManager.GetReportImagePath(IFarmSummaryImagesManager.NBoxPlot(farm, cropYear), tempDirectoryPath, defaultImagePath, Page1Width, Page1Height);

            page.PPpmBoxPlotChartPath = YPPFarmSummaryImageToReportPathManager.GetReportImagePath(IFarmSummaryImagesManager.PBoxPlot(farm, cropYear), tempDirectoryPath, defaultImagePath, Page1Width, Page1Height);

            page.KPpmBoxPlotChartPath = YPPFarmSummaryImageToReportPathManager.GetReportImagePath(IFarmSummaryImagesManager.KBoxPlot(farm, cropYear), tempDirectoryPath, defaultImagePath, Page1Width, Page1Height);

            page.SLbsBoxPlotChartPath = YPPFarmSummaryImageToReportPathManager.GetReportImagePath(IFarmSummaryImagesManager.SBoxPlot(farm, cropYear), tempDirectoryPath, defaultImagePath, Page1Width, Page1Height);

            page.OmPercentBoxPlotChartPath = YPPFarmSummaryImageToReportPathManager.GetReportImagePath(IFarmSummaryImagesManager.OmBoxPlot(farm, cropYear), tempDirectoryPath, defaultImagePath, Page2Width, Page2Height);

            page.SalinityEcBoxPlotChartPath = YPPFarmSummaryImageToReportPathManager.GetReportImagePath(IFarmSummaryImagesManager.SalEcBoxPlot(farm, cropYear), tempDirectoryPath, defaultImagePath, Page2Width, Page2Height);

            // Only pH uses PhWidth and PhHeight, so its box plot is resolved at 200 by 100, half
            // the height of the other Page2-sized charts.
            page.PHBoxPlotChartPath = YPPFarmSummaryImageToReportPathManager.GetReportImagePath(IFarmSummaryImagesManager.pHBoxPlot(farm, cropYear), tempDirectoryPath, defaultImagePath, PhWidth, PhHeight);

            page.ZnPpmBoxPlotChartPath = YPPFarmSummaryImageToReportPathManager.GetReportImagePath(IFarmSummaryImagesManager.ZnBoxPlot(farm, cropYear), tempDirectoryPath, defaultImagePath, Page2Width, Page2Height);

            page.CuPpmBoxPlotChartPath = YPPFarmSummaryImageToReportPathManager.GetReportImagePath(IFarmSummaryImagesManager.CuBoxPlot(farm, cropYear), tempDirectoryPath, defaultImagePath, Page2Width, Page2Height);

            // Any single resolved chart is enough to show the page. For example, if only
            // CuPpmBoxPlotChartPath differs from defaultImagePath, ShowPage is still true.
            page.ShowPage = (page.NLbsBoxPlotChartPath != defaultImagePath || page.PPpmBoxPlotChartPath != defaultImagePath ||
                                 page.KPpmBoxPlotChartPath != defaultImagePath || page.SLbsBoxPlotChartPath != defaultImagePath ||
                                 page.OmPercentBoxPlotChartPath != defaultImagePath || page.SalinityEcBoxPlotChartPath != defaultImagePath ||
                                 page.PHBoxPlotChartPath != defaultImagePath || page.ZnPpmBoxPlotChartPath != defaultImagePath ||
                                 page.CuPpmBoxPlotChartPath != defaultImagePath);
        }
    }
}
