/*
 * Builds the soil test summary page for a crop planting. It fetches a legend and nine nutrient map
 * images, passes each through GetReportImagePath, and stores the returned paths on the page. The
 * legend is 20 by 80, every nutrient map is 40 by 40, and all use the caller's dpi. ShowPage is
 * computed from the stored paths at the end, so any new map must be assigned before that step.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;

namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

public class SoilTestSummaryPage_Loader
{
    /// <summary>
    /// The page is changed in place. Any path from GetReportImagePath that equals defaultImagePath
    /// is read as no image.
    /// </summary>
    public static void Load(ICropPlanting cropPlanting, SoilTestSummaryPage page, string tempDirectoryPath,
        string defaultImagePath, int dpi = 96)
    {
        // The legend is the only image here that is taller than it is wide.
        page.YPPSoilTestSummaryLegendPath = ICropPlantingSummaryImagesManager.YPPSoilTestSummaryLegend(cropPlanting)
            .GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 20, height: 80, dpi);

        // Every nutrient map uses the same 40 by 40 size and the same dpi, so changing one size
        // alone makes it differ from its neighbours.
        page.YPPSoilTestSummaryNutrientMapNPath = ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapN(cropPlanting)
            .GetReportImagePath(tempDirectoryPath, defaultImagePath, width: 40, height: 40, dpi);

        page.YPPSoilTestSummaryNutrientMapPPath = ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapP(cropPlanting)
            .GetReportImagePath(tempDirectoryPath, defaultImagePath, width: 40, height: 40, dpi);

        page.YPPSoilTestSummaryNutrientMapKPath = ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapK(cropPlanting)
            .GetReportImagePath(tempDirectoryPath, defaultImagePath, width: 40, height: 40, dpi);

        page.YPPSoilTestSummaryNutrientMapSPath = ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapS(cropPlanting)
            .GetReportImagePath(tempDirectoryPath, defaultImagePath, width: 40, height: 40, dpi);

        page.YPPSoilTestSummaryNutrientMapOMPath = ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapOM(cropPlanting)
            .GetReportImagePath(tempDirectoryPath, defaultImagePath, width: 40, height: 40, dpi);

        page.YPPSoilTestSummaryNutrientMapPHPath = ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapPH(cropPlanting)
            .GetReportImagePath(tempDirectoryPath, defaultImagePath, width: 40, height: 40, dpi);

        page.YPPSoilTestSummaryNutrientMapSalinityPath = ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapSalinity(cropPlanting)
            .GetReportImagePath(tempDirectoryPath, defaultImagePath, width: 40, height: 40, dpi);

        page.YPPSoilTestSummaryNutrientMapCuPath = ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapCu(cropPlanting)
            .GetReportImagePath(tempDirectoryPath, defaultImagePath, width: 40, height: 40, dpi);

        page.YPPSoilTestSummaryNutrientMapZnPath = ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapZn(cropPlanting)
            .GetReportImagePath(tempDirectoryPath, defaultImagePath, width: 40, height: 40, dpi);


        // This is an ordinal string comparison, so a path that names the default image in a
        // different form still counts as a real image.
        page.ShowPage = page.YPPSoilTestSummaryLegendPath != defaultImagePath ||
                        page.YPPSoilTestSummaryNutrientMapNPath != defaultImagePath ||
                        page.YPPSoilTestSummaryNutrientMapPPath != defaultImagePath ||
                        page.YPPSoilTestSummaryNutrientMapKPath != defaultImagePath ||
                        page.YPPSoilTestSummaryNutrientMapSPath != defaultImagePath ||
                        page.YPPSoilTestSummaryNutrientMapOMPath != defaultImagePath ||
                        page.YPPSoilTestSummaryNutrientMapPHPath != defaultImagePath ||
                        page.YPPSoilTestSummaryNutrientMapSalinityPath != defaultImagePath;
    }
}
