/*
 * Defines the image-path pages of the yield potential program report and the static loaders that
 * fill them from a crop planting. Each loader asks ICropPlantingSummaryImagesManager for one
 * summary image per slot, then turns it into a temp file path or the shared placeholder through
 * GetReportImagePath. It then sets ShowPage from those results. An absent image yields exactly
 * defaultImagePath, so comparing a path against it tells whether that image was produced. The
 * width and height given for each slot are passed to ReportsHelper.getFOPImageSize together with
 * dpi.
 */
using JalmeDor.Core.Reports.Reports.YieldPotentialProgramReport.FarmReport;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Reports.YieldPotentialProgramReport
{
    /// <summary>
    /// A page of four image paths; each starts as an empty string until the loader sets it.
    /// </summary>
    public class MultiYearStabilityPage : BaseMapPage
    {
        public string MultiYearStabilityMapLegendPath { get; set; } = "";
        public string MultiYearStabilityMapPath { get; set; } = "";
        public string MultiYearStabilityVsYieldByZoneChartPath { get; set; } = "";
        public string FieldVsFarmStabilityByZoneChartPath { get; set; } = "";
    }

    public class MultiYearStabilityPage_Loader
    {
        /// <summary>
        /// cropPlanting is passed unchanged to each manager call, and GetReportImagePath returns
        /// defaultImagePath for any null image it gets back. dpi reaches GetReportImagePath, where
        /// it picks both the image size and the resize mode.
        /// </summary>
        public static void Load(ICropPlanting? cropPlanting, MultiYearStabilityPage page, string tempDirectoryPath, string defaultImagePath, int dpi = 96)
        {
            page.MultiYearStabilityMapLegendPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(
                Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPMultiYearStabilityMapLegend(cropPlanting), tempDirectoryPath, defaultImagePath, 30, 80, dpi);
            page.MultiYearStabilityMapPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(
                Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPMultiYearStabilityMap(cropPlanting), tempDirectoryPath, defaultImagePath, 70, 80, dpi);
            page.MultiYearStabilityVsYieldByZoneChartPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(
                Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPMultiYearStabilityVsYieldByZoneChart(cropPlanting), tempDirectoryPath, defaultImagePath, 80, 80, dpi);
            page.FieldVsFarmStabilityByZoneChartPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(
                Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPFieldVsFarmStabilityByZoneChart(cropPlanting), tempDirectoryPath, defaultImagePath, 120, 80, dpi);

            // True when any of the four images was produced; if all four fell back to the
            // placeholder, the page is hidden. For example, if only the stability map exists,
            // MultiYearStabilityMapPath differs from defaultImagePath and ShowPage is true.
            page.ShowPage =
                page.MultiYearStabilityMapLegendPath != defaultImagePath ||
                page.MultiYearStabilityMapPath != defaultImagePath ||
                page.MultiYearStabilityVsYieldByZoneChartPath != defaultImagePath ||
                page.FieldVsFarmStabilityByZoneChartPath != defaultImagePath;
        }
    }

    /// <summary>
    /// A page holding the multi-year yield paths together with the swat legend, the swat map and
    /// the by-zone-by-crop chart path.
    /// </summary>
    public class MultiYearYieldMapPage : BaseMapPage
    {
        public string MultiYearYieldMapLegendPath { get; set; } = "";
        public string MultiYearYieldMapPath { get; set; } = "";
        public string MultiYearYieldByZoneAvgChartPath { get; set; } = "";

        public string SwatMapLegendPath { get; set; } = "";
        public string SwatMapPath { get; set; } = "";
        public string MultiYearYieldByZoneByCropChartPath { get; set; } = "";
    }

    public class MultiYearYieldMapPage_Loader
    {
        /// <summary>
        /// Legends are requested at width 25, maps at 70 and charts at 80, all with height 80.
        /// </summary>
        public static void Load(ICropPlanting? cropPlanting, MultiYearYieldMapPage page, string tempDirectoryPath, string defaultImagePath, int dpi = 96)
        {
            page.MultiYearYieldMapLegendPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(
                Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPMultiYearYieldMapLegend(cropPlanting), tempDirectoryPath, defaultImagePath, 25, 80, dpi);
            page.MultiYearYieldMapPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(
                Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPMultiYearYieldMap(cropPlanting), tempDirectoryPath, defaultImagePath, 70, 80, dpi);
            page.MultiYearYieldByZoneAvgChartPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(
                Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPMultiYearYieldByZoneAvgChart(cropPlanting), tempDirectoryPath, defaultImagePath, 80, 80, dpi);

            page.SwatMapLegendPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(
                Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPSwatMapLegend(cropPlanting), tempDirectoryPath, defaultImagePath, 25, 80, dpi);
            page.SwatMapPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(
                Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPSwatMap(cropPlanting), tempDirectoryPath, defaultImagePath, 70, 80, dpi);
            page.MultiYearYieldByZoneByCropChartPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(
                Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPMultiYearYieldByZoneByCropChart(cropPlanting), tempDirectoryPath, defaultImagePath, 80, 80, dpi);

            // The page shows when at least one path in this test differs from the placeholder, and
            // is hidden only when every tested path equals it.
            page.ShowPage =
                page.MultiYearYieldMapLegendPath != defaultImagePath ||
                page.MultiYearYieldMapPath != defaultImagePath ||
                page.MultiYearYieldByZoneAvgChartPath != defaultImagePath ||
                page.MultiYearYieldByZoneByCropChartPath != defaultImagePath;
        }
    }

    /// <summary>
    /// A profit page with a legend path, a map path and two chart paths.
    /// </summary>
    public class ProfitMapPage : BaseMapPage
    {
        public string ProfitMapLegendPath { get; set; } = "";
        public string ProfitMapPath { get; set; } = "";
        public string ActualVsExpectedProfitChartPath { get; set; } = "";
        public string ExpensesVsIncomeChartPath { get; set; } = "";
    }

    public class ProfitMapPage_Loader
    {
        public static void Load(ICropPlanting? cropPlanting, ProfitMapPage page, string tempDirectoryPath, string defaultImagePath, int dpi = 96)
        {
            page.ProfitMapLegendPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(
                Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPProfitMapLegend(cropPlanting), tempDirectoryPath, defaultImagePath, 29, 80, dpi);

            var profitMapImage = Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YppProfitMap(cropPlanting);
            // The profit map and the actual-versus-expected chart are requested at 74 by 74,
            // unlike the slots elsewhere that use height 80.
            page.ProfitMapPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(
                profitMapImage, tempDirectoryPath, defaultImagePath, 74, 74, dpi);

            page.ActualVsExpectedProfitChartPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(
                Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YppActualVsExpectedProfitChart(cropPlanting), tempDirectoryPath, defaultImagePath, 74, 74, dpi);

            page.ExpensesVsIncomeChartPath = YPPCropPlantingSummaryImageToReportPathManager.GetReportImagePath(
                Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YppExpensesVsIncomeChart(cropPlanting), tempDirectoryPath, defaultImagePath, 69, 80, dpi);

            // The page is hidden only when all four paths equal the placeholder.
            page.ShowPage =
                page.ProfitMapLegendPath != defaultImagePath ||
                page.ProfitMapPath != defaultImagePath ||
                page.ActualVsExpectedProfitChartPath != defaultImagePath ||
                page.ExpensesVsIncomeChartPath != defaultImagePath;
        }
    }

    /// <summary>
    /// Holds a legend path and nine nutrient map paths, one for each suffix N, P, K, S, OM, PH,
    /// Salinity, Cu and Zn. Each path starts empty, and ShowPage starts true from BaseMapPage.
    /// </summary>
    public class SoilTestSummaryPage : BaseMapPage
    {
        public string YPPSoilTestSummaryLegendPath { get; set; } = "";

        public string YPPSoilTestSummaryNutrientMapNPath { get; set; } = "";
        public string YPPSoilTestSummaryNutrientMapPPath { get; set; } = "";
        public string YPPSoilTestSummaryNutrientMapKPath { get; set; } = "";
        public string YPPSoilTestSummaryNutrientMapSPath { get; set; } = "";

        public string YPPSoilTestSummaryNutrientMapOMPath { get; set; } = "";
        public string YPPSoilTestSummaryNutrientMapPHPath { get; set; } = "";
        public string YPPSoilTestSummaryNutrientMapSalinityPath { get; set; } = "";
        public string YPPSoilTestSummaryNutrientMapCuPath { get; set; } = "";
        public string YPPSoilTestSummaryNutrientMapZnPath { get; set; } = "";
    }

}
