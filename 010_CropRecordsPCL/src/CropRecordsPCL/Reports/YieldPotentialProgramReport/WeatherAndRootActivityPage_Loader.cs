/*
 * Fills the weather and root activity page with three chart paths from the crop planting's summary
 * images. It then shows the page if any chart is real.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;

namespace CropRecordsPCL.Reports.YieldPotentialProgramReport;

public class WeatherAndRootActivityPage_Loader
{
    public static void Load(ICropPlanting cropPlanting, WeatherAndRootActivityPage page, string tempDirectoryPath,
        string defaultImagePath, int dpi = 96)
    {
        // Widths step down across the three charts, 180, 120 and 60. All are 80 high and use the
        // caller's dpi, which is 96 by default.
        page.WeatherStationSummaryChartPath = ICropPlantingSummaryImagesManager
            .YPPWeatherStationSummaryChart(cropPlanting).GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 180, height: 80, dpi);

        page.RootActivitySummaryChartPath = ICropPlantingSummaryImagesManager.YPPRootActivitySummaryChart(cropPlanting)
            .GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 120, height: 80, dpi);

        page.RootActivitySummaryDateChartPath = ICropPlantingSummaryImagesManager
            .YPPRootActivitySummaryDateChart(cropPlanting).GetReportImagePath(
                tempDirectoryPath, defaultImagePath, width: 60, height: 80, dpi);

        // One real chart is enough to show the page. If all three equal defaultImagePath, the page
        // is hidden.
        page.ShowPage = page.WeatherStationSummaryChartPath != defaultImagePath ||
                        page.RootActivitySummaryChartPath != defaultImagePath ||
                        page.RootActivitySummaryDateChartPath != defaultImagePath;
    }
}
