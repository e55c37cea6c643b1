/*
 * Turns a crop planting's yield grid, zone (SWAT) grid and per-acre income and expense rates into
 * a colored profit map image, its legend and two per-zone charts, and saves each into the
 * planting's summary image slots. AutoGenerateProfitMaps reads the crop price, a flat per-acre
 * expense and ten per-zone variable-rate expenses once, then passes the same values to every
 * generator so the map, legend and charts agree. With a readable yield grid, each pixel's profit
 * is yield times price less both expenses; without one, the zone grid alone gives a profit that is
 * only the negated expense. Each generator skips an image that already exists unless overwriting
 * is on, renders into a disposable temp folder, and reports the images it saved in an
 * AutoGenerateYPPResult that the entry method accumulates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Logging;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;

namespace CropRecordsPCL.Models.YieldPotentialProgram
{
    /// <summary>
    /// Holds no per-run state beyond its three readonly injected dependencies; every input flows
    /// through method parameters, so one instance can serve successive plantings.
    /// </summary>
    [SRDISingleton]
    public class YPPProfitMapsAutoGenerator
    {
        /// <summary>
        /// Source of the farm's income and expense rates for a crop year, from which the crop price
        /// and flat expense are derived.
        /// </summary>
        private readonly IYppIncomeExpenseRatesLoader _yppIncomeExpenseRatesLoader;
        /// <summary>
        /// Source of the variable-rate expense per acre for each zone, expected as ten values where
        /// zone 1 is index 0.
        /// </summary>
        private readonly IVrZoneExpenseProvider _vrZoneExpenseProvider;
        private readonly Microsoft.Extensions.Logging.ILogger _logger;

        public YPPProfitMapsAutoGenerator(IYppIncomeExpenseRatesLoader yppIncomeExpenseRatesLoader,
            IVrZoneExpenseProvider vrZoneExpenseProvider,
            Microsoft.Extensions.Logging.ILogger<YPPProfitMapsAutoGenerator> logger)
        {
            _yppIncomeExpenseRatesLoader = yppIncomeExpenseRatesLoader;
            _vrZoneExpenseProvider = vrZoneExpenseProvider;
            _logger = logger;
        }

        /// <summary>
        /// Generates the profit map and its companion legend (and YPP charts) for a crop planting.
        /// Profit is computed per-pixel (not per-zone) because the flat portion of expense applies
        /// to the whole field and the VR portion varies per-pixel by zone.
        /// </summary>
        public async System.Threading.Tasks.Task<AutoGenerateYPPResult> AutoGenerateProfitMaps(AutoGenerateYPPSettings autoGenerateYppSettings,
            ICropPlanting cropPlanting,
            string yieldMapGridPath,
            GIS.SurferGrid.SpecificGrids.SwatMapGrid swatMapGrid)
        {
            // Starts empty; each generator returns its own result, which is merged in with the
            // type's + operator.
            AutoGenerateYPPResult result = new AutoGenerateYPPResult();

            // A dry run returns before any rate loading or file access, so nothing is read, drawn
            // or saved.
            if (autoGenerateYppSettings.DryRun)
            {
                return result;
            }

            try
            {
                IFarm farm = cropPlanting.IFarm;
                YppIncomeExpenseRatesData incomeExpenseRates = _yppIncomeExpenseRatesLoader.LoadForFarmAndCropYear(farm, cropPlanting.CropYear);
                // A missing rate record is replaced with a default instance so the price and
                // expense lookups below still run instead of failing on null.
                if (incomeExpenseRates == null)
                {
                    incomeExpenseRates = new YppIncomeExpenseRatesData();
                }

                double cropPrice = YppZoneProfitCalculator.GetCropPrice(incomeExpenseRates, cropPlanting);
                double flatExpensePerAcre = YppZoneProfitCalculator.GetFlatExpensePerAcre(incomeExpenseRates, cropPlanting);
                // These three values are computed once here and passed unchanged to the map,
                // legend and both charts, so all outputs use the same economics.
                double[] vrExpensesByZone = _vrZoneExpenseProvider.GetVrExpensePerAcreByZone(cropPlanting, cropPlanting.CropYear);
                // Anything other than exactly ten values, null included, is replaced with ten
                // zeros, because later code indexes this array by zone 1–10 and chart position
                // 0–9; profit then reflects only the flat expense.
                if (vrExpensesByZone == null || vrExpensesByZone.Length != 10)
                {
                    vrExpensesByZone = new double[10];
                }

                // The yield-based path runs only when a path is given and the file is present; an
                // empty path or missing file falls to the zone-only branch instead of failing.
                if (!string.IsNullOrEmpty(yieldMapGridPath) && System.IO.File.Exists(yieldMapGridPath))
                {
                    // Loaded once and shared by the map and legend, which each rebuild the same
                    // profit grid from it.
                    GIS.SurferGrid.SpecificGrids.YieldMapGrid yieldMapGrid = GIS.SurferGrid.GridLoader.LoadGridFromFile<GIS.SurferGrid.SpecificGrids.YieldMapGrid>(yieldMapGridPath);
                    // The map and legend each compute their own profit grid, so their order is not
                    // tied together, but both must get identical inputs for the legend's breaks to
                    // match the map's colors.
                    result += await GenerateProfitMap(autoGenerateYppSettings, cropPlanting, yieldMapGrid, swatMapGrid, cropPrice, flatExpensePerAcre, vrExpensesByZone);
                    result += await GenerateProfitMapLegend(autoGenerateYppSettings, cropPlanting, yieldMapGrid, swatMapGrid, cropPrice, flatExpensePerAcre, vrExpensesByZone);
                }
                else
                {
                    // No yield map available: derive profit from expense layer alone
                    result += await GenerateProfitMapFromSwatMap(autoGenerateYppSettings, cropPlanting, swatMapGrid, cropPrice, flatExpensePerAcre, vrExpensesByZone);
                    // Built from the same zone-only grid as the map above, so its labels line up
                    // with that map's colors.
                    result += await GenerateProfitMapLegendFromSwatMap(autoGenerateYppSettings, cropPlanting, swatMapGrid, cropPrice, flatExpensePerAcre, vrExpensesByZone);
                }

                // Zone yields are read only after the map step, so an exception while drawing the
                // map skips both charts.
                List<ICropPlantingZoneYield> cropPlantingZoneYields = cropPlanting.ICropPlantingZoneYieldsForTenZones();

                // The charts work from per-zone averages and acres rather than pixels, so they can
                // differ from what the profit map shows.
                result += await GenerateActualVsExpectedProfitChart(autoGenerateYppSettings, cropPlanting, cropPlantingZoneYields, cropPrice, flatExpensePerAcre, vrExpensesByZone);
                result += await GenerateExpensesVsIncomeChart(autoGenerateYppSettings, cropPlanting, cropPlantingZoneYields, cropPrice, flatExpensePerAcre, vrExpensesByZone);
            }
            catch (System.IO.FileLoadException fileEx)
            {
                // A file load failure is logged as a warning only and adds nothing to Errors; the
                // caller gets whatever results were merged before it.
                _logger.LogWarning(fileEx, "File load error during profit map generation");
            }
            catch (Exception ex)
            {
                // Any other exception is logged and recorded in Errors; images saved by earlier
                // generators stay saved and stay listed in FilesChanged.
                _logger.LogError(ex, "Profit map generation error");
                result.Errors.Add("Profit map generation error: " + ex.Message);
            }

            return result;
        }

        #region Profit Map Generation

        /// <summary>
        /// Generates the profit map by creating a profit value for each pixel: yieldValue * cropPrice - flatExpense - vrExpense.
        /// </summary>
        private async System.Threading.Tasks.Task<AutoGenerateYPPResult> GenerateProfitMap(AutoGenerateYPPSettings autoGenerateYppSettings,
            ICropPlanting cropPlanting,
            GIS.SurferGrid.SpecificGrids.YieldMapGrid yieldMapGrid,
            GIS.SurferGrid.SpecificGrids.SwatMapGrid swatMapGrid,
            double cropPrice,
            double flatExpensePerAcre,
            double[] vrExpensesByZone)
        {
            AutoGenerateYPPResult result = new AutoGenerateYPPResult();

            // Resolves this planting's stored profit map slot; when it already holds an image and
            // overwriting is off, the method returns an empty result without computing the grid.
            var imageFile = ICropPlantingSummaryImagesManager.YppProfitMap(cropPlanting);
            if (ICropPlantingSummaryImagesManager.MapExists(imageFile) && !autoGenerateYppSettings.OverwriteYPPCharts)
            {
                return result;
            }

            // The JPEG is rendered into the temp folder and copied into the image slot before the
            // folder is disposed at the end of the using block.
            using (var tempFolder = new Helper.DisposableTempFilesFolder())
            {
                var mapImagePath = Path.Combine(tempFolder.FolderPath, "profitmap.jpg");

                // Create the profit grid and color it by the profit thematic range
                GIS.SurferGrid.Grid profitGrid = CalculateProfitGrid(yieldMapGrid, swatMapGrid, cropPrice, flatExpensePerAcre, vrExpensesByZone);
                // The color breaks come from this grid's own low and high values, so the scale
                // adapts to each field's profit spread.
                GIS.SurferGrid.SurferGridToBitmap.GridColorMapper_ThematicRange colorMapper = new GIS.SurferGrid.SurferGridToBitmap.GridColorMapper_ThematicRange(CreateProfitMapThematicRange(profitGrid));
                GIS.SurferGrid.SurferGridToBitmap.SurferGridToBitmapConverter.SaveAsJpg(profitGrid, colorMapper, mapImagePath);

                // FilesChanged is only updated when the converter actually produced a file, so a
                // render that writes nothing leaves the stored image untouched and unreported.
                if (File.Exists(mapImagePath))
                {
                    imageFile.SetFilePathAndSave(mapImagePath);
                    result.FilesChanged.Add("ProfitMap");
                }
            }

            return result;
        }

        /// <summary>
        /// Generates the profit map legend image
        /// </summary>
        private async System.Threading.Tasks.Task<AutoGenerateYPPResult> GenerateProfitMapLegend(AutoGenerateYPPSettings autoGenerateYppSettings,
            ICropPlanting cropPlanting,
            GIS.SurferGrid.SpecificGrids.YieldMapGrid yieldMapGrid,
            GIS.SurferGrid.SpecificGrids.SwatMapGrid swatMapGrid,
            double cropPrice,
            double flatExpensePerAcre,
            double[] vrExpensesByZone)
        {
            AutoGenerateYPPResult result = new AutoGenerateYPPResult();

            // Uses the legend slot, which has its own existence check independent of the map's.
            var imageFile = ICropPlantingSummaryImagesManager.YPPProfitMapLegend(cropPlanting);
            if (ICropPlantingSummaryImagesManager.MapExists(imageFile) && !autoGenerateYppSettings.OverwriteYPPCharts)
            {
                return result;
            }

            using (var tempFolder = new Helper.DisposableTempFilesFolder())
            {
                var legendPath = Path.Combine(tempFolder.FolderPath, "profitmaplegend.png");

                // Reuse the same profit grid logic to get range breaks
                GIS.SurferGrid.Grid profitGrid = CalculateProfitGrid(yieldMapGrid, swatMapGrid, cropPrice, flatExpensePerAcre, vrExpensesByZone);
                // Rebuilding the grid from the same inputs gives the same ValueLow and ValueHigh,
                // so these ten ranges match those the map was colored with.
                GIS.SurferGrid.ThematicRanges.GridThematicRange thematicRange = CreateProfitMapThematicRange(profitGrid);

                TalreVans.MultiZoneColoredMapLegendWithLabelsGenerator legendGenerator = new TalreVans.MultiZoneColoredMapLegendWithLabelsGenerator();
                List<string> values = new List<string>();
                List<string> zoneLabels = new List<string>();
                List<SkiaSharp.SKColor> colors = new List<SkiaSharp.SKColor>();

                // One legend entry per range in range order: a dollar label, an empty zone label
                // and the range's color converted from its stored decimal string.
                foreach (var range in thematicRange.Ranges)
                {
                    double displayValue = GetLegendDisplayValue(range);
                    // The "0" format rounds to whole dollars and the minus sign follows the dollar
                    // sign, e.g. a display value of -125.4 prints as $-125.
                    values.Add($"${displayValue:0}");
                    zoneLabels.Add("");
                    colors.Add(Helper.SkiaSharpColors_Helper.FromWebSnapColor(range.ThemeColor));
                }

                // Writes a PNG to legendPath with the caption $/acre; the existence check below
                // decides whether it is saved.
                legendGenerator.GenerateMultiZoneLegend(zoneLabels, values, colors.ToArray(), "", legendPath, "$/acre", 80, false);

                if (File.Exists(legendPath))
                {
                    imageFile.SetFilePathAndSave(legendPath);
                    result.FilesChanged.Add("ProfitMapLegend");
                }
            }

            return result;
        }

        #endregion

        #region Charts Generation

        /// <summary>
        /// Generates the Actual vs Expected Profit Chart for YPP
        /// </summary>
        private async System.Threading.Tasks.Task<AutoGenerateYPPResult> GenerateActualVsExpectedProfitChart(AutoGenerateYPPSettings autoGenerateYppSettings,
            ICropPlanting cropPlanting,
            List<ICropPlantingZoneYield> cropPlantingZoneYields,
            double cropPrice,
            double flatExpensePerAcre,
            double[] vrExpensesByZone)
        {
            AutoGenerateYPPResult result = new AutoGenerateYPPResult();

            // Same skip rule as the map: an existing chart is kept unless overwriting is on.
            var outputFile = ICropPlantingSummaryImagesManager.YppActualVsExpectedProfitChart(cropPlanting);
            var alreadyExists = ICropPlantingSummaryImagesManager.MapExists(outputFile);
            // The log line records both inputs of the skip decision, so a skipped chart can be
            // told apart from a failed one.
            _logger.LogInformation("ActualVsExpectedProfitChart: AlreadyExists={Exists}, OverwriteYPPCharts={Overwrite}", alreadyExists, autoGenerateYppSettings.OverwriteYPPCharts);
            if (alreadyExists && !autoGenerateYppSettings.OverwriteYPPCharts)
            {
                return result;
            }

            using (var tempFolder = new Helper.DisposableTempFilesFolder())
            {
                var tempChartPath = Path.Combine(tempFolder.FolderPath, "actualvsexpectedprofitchart.png");

                List<double> actualProfits = new List<double>();
                List<double> expectedProfits = new List<double>();

                // The i-th zone yield is charged vrExpensesByZone[i], the same expense the pixel
                // path uses for zone i+1.
                if (cropPlantingZoneYields != null && cropPlantingZoneYields.Any())
                {
                    for (int i = 0; i < cropPlantingZoneYields.Count; i++)
                    {
                        var zoneYield = cropPlantingZoneYields[i];
                        // Actual profit is built from the zone's average yield and expected profit
                        // from its yield goal; both use the same price and expenses, so only the
                        // yield input differs between the two bars.
                        YppZoneProfitResult zoneResult = YppZoneProfitCalculator.CalculateForZone(
                            zoneYield.YieldAverage,
                            zoneYield.YieldGoal,
                            cropPrice,
                            flatExpensePerAcre,
                            vrExpensesByZone[i]);

                        actualProfits.Add(zoneResult.Profit);
                        expectedProfits.Add(zoneResult.ExpectedProfit);
                    }
                }
                else
                {
                    // Fallback: all 10 zones got no yield data
                    for (int zone = 0; zone < 10; zone++)
                    {
                        // With no zone data there is no income, so actual and expected profit are
                        // both minus the zone's total expense; e.g. flat 150 plus a VR of 30 gives
                        // -180 for both.
                        double expense = flatExpensePerAcre + vrExpensesByZone[zone];
                        actualProfits.Add(-expense);
                        expectedProfits.Add(-expense);
                    }
                }

                // Calculate weighted averages (weighted by zone acres)
                double avgActualProfit = 0.0;
                double avgExpectedProfit = 0.0;

                // Averages are only computed from real zone data; in the fallback case they stay
                // at 0 even though every bar is negative.
                if (cropPlantingZoneYields != null && cropPlantingZoneYields.Any())
                {
                    double totalAcres = 0.0;
                    for (int i = 0; i < cropPlantingZoneYields.Count; i++)
                    {
                        totalAcres += cropPlantingZoneYields[i].ZoneAcres;
                    }

                    // Zero total acres leaves both averages at 0 instead of dividing by zero.
                    // Example: zones of 10 and 30 acres with profits 100 and 20 average (1000 +
                    // 600) / 40 = 40.
                    if (totalAcres > 0)
                    {
                        for (int i = 0; i < cropPlantingZoneYields.Count; i++)
                        {
                            double zoneAcres = cropPlantingZoneYields[i].ZoneAcres;
                            avgActualProfit += actualProfits[i] * zoneAcres;
                            avgExpectedProfit += expectedProfits[i] * zoneAcres;
                        }

                        avgActualProfit /= totalAcres;
                        avgExpectedProfit /= totalAcres;
                    }
                }

                var chartGenerator = new YPPCharts.ActualVsExpectedProfitChart.ActualVsExpectedProfitChartGenerator();
                // Argument order matters: the expected list comes before the actual list, but the
                // actual average comes before the expected average.
                var chartResult = chartGenerator.DrawChart(expectedProfits, actualProfits, "$/acre", tempChartPath, avgActualProfit, avgExpectedProfit);
                // Logs the generator's return value next to the file check, since only the file's
                // presence decides whether the chart is saved.
                _logger.LogInformation("ActualVsExpectedProfitChart: DrawChart returned {Result}, file exists: {Exists}", chartResult, File.Exists(tempChartPath));

                // Only a chart file that was actually written replaces the stored chart and is
                // reported.
                if (File.Exists(tempChartPath))
                {
                    outputFile.SetFilePathAndSave(tempChartPath);
                    result.FilesChanged.Add("ActualVsExpectedProfitChart");
                }
            }

            return result;
        }

        /// <summary>
        /// Generates the Expenses vs Income Chart for YPP
        /// </summary>
        private async System.Threading.Tasks.Task<AutoGenerateYPPResult> GenerateExpensesVsIncomeChart(AutoGenerateYPPSettings autoGenerateYppSettings,
            ICropPlanting cropPlanting,
            List<ICropPlantingZoneYield> cropPlantingZoneYields,
            double cropPrice,
            double flatExpensePerAcre,
            double[] vrExpensesByZone)
        {
            AutoGenerateYPPResult result = new AutoGenerateYPPResult();

            // Same slot-check and overwrite rule as the other generators, for the expenses versus
            // income chart.
            var outputFile = ICropPlantingSummaryImagesManager.YppExpensesVsIncomeChart(cropPlanting);
            var alreadyExists = ICropPlantingSummaryImagesManager.MapExists(outputFile);
            _logger.LogInformation("ExpensesVsIncomeChart: AlreadyExists={Exists}, OverwriteYPPCharts={Overwrite}", alreadyExists, autoGenerateYppSettings.OverwriteYPPCharts);
            if (alreadyExists && !autoGenerateYppSettings.OverwriteYPPCharts)
            {
                return result;
            }

            using (var tempFolder = new Helper.DisposableTempFilesFolder())
            {
                var tempChartPath = Path.Combine(tempFolder.FolderPath, "expensesvsincomechart.png");

                List<double> incomes = new List<double>();
                List<double> expenses = new List<double>();

                // Uses the same zone-to-expense pairing as the profit chart, zone list index i to
                // vrExpensesByZone[i].
                if (cropPlantingZoneYields != null && cropPlantingZoneYields.Any())
                {
                    for (int i = 0; i < cropPlantingZoneYields.Count; i++)
                    {
                        var zoneYield = cropPlantingZoneYields[i];
                        YppZoneProfitResult zoneResult = YppZoneProfitCalculator.CalculateForZone(
                            zoneYield.YieldAverage,
                            zoneYield.YieldGoal,
                            cropPrice,
                            flatExpensePerAcre,
                            vrExpensesByZone[i]);

                        // Income and expense come from the same per-zone calculation the profit
                        // chart uses, so the two charts stay consistent.
                        incomes.Add(zoneResult.Income);
                        expenses.Add(zoneResult.Expense);
                    }
                }
                else
                {
                    // Fallback: all 10 zones got no yield data
                    for (int zone = 0; zone < 10; zone++)
                    {
                        // Fallback income is zero and expense is flat plus the zone's VR amount,
                        // matching the negative profits drawn by the profit chart's fallback.
                        incomes.Add(0.0);
                        expenses.Add(flatExpensePerAcre + vrExpensesByZone[zone]);
                    }
                }

                // Calculate weighted averages (weighted by zone acres)
                double avgIncome = 0.0;
                double avgExpense = 0.0;

                if (cropPlantingZoneYields != null && cropPlantingZoneYields.Any())
                {
                    double totalAcres = 0.0;
                    for (int i = 0; i < cropPlantingZoneYields.Count; i++)
                    {
                        totalAcres += cropPlantingZoneYields[i].ZoneAcres;
                    }

                    // Acre-weighted like the profit chart. Example: incomes 600 and 400 on 20 and
                    // 60 acres average (12000 + 24000) / 80 = 450; zero total acres leaves both
                    // averages at 0.
                    if (totalAcres > 0)
                    {
                        for (int i = 0; i < cropPlantingZoneYields.Count; i++)
                        {
                            double zoneAcres = cropPlantingZoneYields[i].ZoneAcres;
                            avgIncome += incomes[i] * zoneAcres;
                            avgExpense += expenses[i] * zoneAcres;
                        }

                        avgIncome /= totalAcres;
                        avgExpense /= totalAcres;
                    }
                }

                var chartGenerator = new YPPCharts.ExpensesVsIncomeChart.ExpensesVsIncomeChartGenerator();
                // Here the expense list comes before the income list, while the averages are
                // passed income first, then expense.
                var chartResult = chartGenerator.DrawChart(expenses, incomes, "$/acre", tempChartPath, avgIncome, avgExpense);
                _logger.LogInformation("ExpensesVsIncomeChart: DrawChart returned {Result}, file exists: {Exists}", chartResult, File.Exists(tempChartPath));

                if (File.Exists(tempChartPath))
                {
                    outputFile.SetFilePathAndSave(tempChartPath);
                    result.FilesChanged.Add("ExpensesVsIncomeChart");
                }
            }

            return result;
        }

        #endregion

        #region Profit Grid Calculation Helpers

        /// <summary>
        /// Computes the profit grid as a Surfer Grid object.
        /// For each pixel: profit = yieldValue * cropPrice - flatExpenseAcre - vrExpenseForPixel(based on zone).
        /// If yieldValue is null, outputs the grid null value.
        /// </summary>
        private GIS.SurferGrid.Grid CalculateProfitGrid(GIS.SurferGrid.SpecificGrids.YieldMapGrid yieldMapGrid,
            GIS.SurferGrid.SpecificGrids.SwatMapGrid swatMapGrid,
            double cropPrice,
            double flatExpensePerAcre,
            double[] vrExpensesByZone)
        {
            // Copies the yield grid's id, size and extents so the profit grid overlays the yield
            // map pixel for pixel; only values and units change.
            GIS.SurferGrid.Grid profitGrid = new GIS.SurferGrid.Grid
            {
                Id = yieldMapGrid.Id,
                XCols = yieldMapGrid.XCols,
                YRows = yieldMapGrid.YRows,
                Xlo = yieldMapGrid.Xlo,
                Xhi = yieldMapGrid.Xhi,
                Ylo = yieldMapGrid.Ylo,
                Yhi = yieldMapGrid.Yhi,
                Units = "$/acre",
                Points = new List<GIS.SurferGrid.GridPoint>()
            };

            // Load the SWAT map as a raster for fast zone lookups
            GIS.SurferGrid.GridRaster swatRaster = GIS.SurferGrid.GridToGridRasterConverter.MakeGridRaster(swatMapGrid);

            // Starting at opposite extremes lets the first non-null profit set both bounds; null
            // pixels never touch them.
            double valueLow = double.MaxValue;
            double valueHigh = double.MinValue;

            foreach (var point in yieldMapGrid.Points)
            {
                double profit;

                // Null yield pixels keep their place in the output but carry this fixed large
                // constant instead of a profit, and are left out of the low and high.
                if (RenraTec.GIS.SurferGrid.GridNullValues.IsNullValueForThisGrid(yieldMapGrid, point.Value))
                {
                    profit = 1.701410009187828e+38;
                }
                else
                {
                    double grossIncome = point.Value * cropPrice;
                    // The zone is looked up by the pixel's coordinates in the SWAT grid, which may
                    // have a different resolution or extent than the yield grid.
                    double vrExpenseForPixel = this.GetVrExpenseForPixel(point.X, point.Y, swatMapGrid, swatRaster, vrExpensesByZone);
                    // Example: yield 180 at a price of 4.50 gives 810 income; less a flat 300 and
                    // a zone VR of 45, profit is 465.
                    profit = grossIncome - flatExpensePerAcre - vrExpenseForPixel;

                    if (profit < valueLow)
                    {
                        valueLow = profit;
                    }
                    if (profit > valueHigh)
                    {
                        valueHigh = profit;
                    }
                }

                // One output point per input point, keeping position and radius values, so point
                // count and order match the yield grid.
                profitGrid.Points.Add(new GIS.SurferGrid.GridPoint(point.X, point.Y, profit, profit, point.XPos, point.YPos, point.XRadius, point.YRadius));
            }

            // With no non-null pixels both bounds stay at their starting extremes and are reset to
            // 0, which the range builder then widens to -1 and 1.
            profitGrid.ValueLow = valueLow == double.MaxValue ? 0 : valueLow;
            profitGrid.ValueHigh = valueHigh == double.MinValue ? 0 : valueHigh;

            return profitGrid;
        }

        /// <summary>
        /// Gets the VR expense per acre for a given pixel based on its SWAT zone.
        /// Returns 0 if the pixel is outside the zone map or has no zone assigned.
        /// </summary>
        private double GetVrExpenseForPixel(double x, double y, GIS.SurferGrid.SpecificGrids.SwatMapGrid swatMapGrid, GIS.SurferGrid.GridRaster swatRaster, double[] vrExpensesByZone)
        {
            try
            {
                // Converts map coordinates to raster column and row using the SWAT grid's own
                // extent and size.
                int rasterX = GetSwatRasterXPosition(swatMapGrid, x);
                int rasterY = GetSwatRasterYPosition(swatMapGrid, y);

                // Coordinates outside the SWAT extent come back as -1; this check also rejects any
                // index past the last column or row.
                if (rasterX < 0 || rasterY < 0 || rasterX >= swatMapGrid.XCols || rasterY >= swatMapGrid.YRows)
                {
                    return 0.0;
                }

                double swatValue = swatRaster[rasterX, rasterY];

                // The raster value is cast to float for the null test against the SWAT grid's null
                // value.
                if (RenraTec.GIS.SurferGrid.GridNullValues.IsNullValueForThisGrid(swatMapGrid, (float)swatValue))
                {
                    return 0.0;
                }

                // The zone number is derived from the raster value using the SWAT grid's own value
                // range.
                int zone = GIS.SurferGrid.GridColorToSwatZone.GetZoneOfThisValueWithinTheGridAsIfItWereAZoneMap(swatMapGrid, swatValue);
                // Only zones 1 through 10 map into the array, zone 1 at index 0; any other zone
                // value adds no VR expense.
                if (zone >= 1 && zone <= 10)
                {
                    return vrExpensesByZone[zone - 1];
                }
            }
            catch
            {
                // Pixel may be outside map area for soil map or other edge cases
            }

            // Every failed lookup, including an exception from the raster or the zone conversion,
            // ends here with no VR expense, so the pixel is charged only the flat expense.
            return 0.0;
        }

        /// <summary>
        /// Gets the SWAT raster X position for a given x coordinate
        /// </summary>
        private static int GetSwatRasterXPosition(GIS.SurferGrid.Grid sourceGrid, double x)
        {
            // Values exactly on Xlo or Xhi are accepted and map to the first and last column.
            if (x < sourceGrid.Xlo) return -1;
            if (x > sourceGrid.Xhi) return -1;

            // Scales the extent linearly onto columns 0 to XCols - 1 and rounds to the nearest.
            // Example: XCols 101 over 0 to 1000 with x 507 gives 100 * 507 / 1000 = 50.7, column
            // 51.
            var value = (int)Math.Round(((sourceGrid.XCols - 1) * (x - sourceGrid.Xlo)) / (sourceGrid.Xhi - sourceGrid.Xlo));
            return value;
        }

        /// <summary>
        /// Gets the SWAT raster Y position for a given y coordinate
        /// </summary>
        private static int GetSwatRasterYPosition(GIS.SurferGrid.Grid sourceGrid, double y)
        {
            if (y < sourceGrid.Ylo) return -1;
            if (y > sourceGrid.Yhi) return -1;

            // Rows count down from the top, so y equal to Yhi is row 0 and Ylo is the last row.
            // Example: YRows 51 over 0 to 500 with y 100 gives 50 * 400 / 500 = 40.
            var value = (int)Math.Round(((sourceGrid.YRows - 1) * (sourceGrid.Yhi - y)) / (sourceGrid.Yhi - sourceGrid.Ylo));
            return value;
        }

        #endregion

        #region Profit Map From SWAT Map (when no yield map grid)

        /// <summary>
        /// Generates profit map from SWAT map when no yield map grid is available.
        /// Profit is derived from the expense layer alone: profit = -flatExpenseAcre - vrExpenseForPixel.
        /// </summary>
        private async System.Threading.Tasks.Task<AutoGenerateYPPResult> GenerateProfitMapFromSwatMap(AutoGenerateYPPSettings autoGenerateYppSettings,
            ICropPlanting cropPlanting,
            GIS.SurferGrid.SpecificGrids.SwatMapGrid swatMapGrid,
            double cropPrice,
            double flatExpensePerAcre,
            double[] vrExpensesByZone)
        {
            AutoGenerateYPPResult result = new AutoGenerateYPPResult();

            // Writes into the same slot as the yield-based map, so whichever branch runs supplies
            // the single stored profit map.
            var imageFile = ICropPlantingSummaryImagesManager.YppProfitMap(cropPlanting);
            if (ICropPlantingSummaryImagesManager.MapExists(imageFile) && !autoGenerateYppSettings.OverwriteYPPCharts)
            {
                return result;
            }

            using (var tempFolder = new Helper.DisposableTempFilesFolder())
            {
                var mapImagePath = Path.Combine(tempFolder.FolderPath, "profitmap.jpg");

                // Create profit grid from SWAT map expense layer alone (no yield grid)
                GIS.SurferGrid.Grid profitGrid = CalculateProfitGridFromSwatMap(swatMapGrid, flatExpensePerAcre, vrExpensesByZone);
                // Colors come from the same range builder as the yield-based map, so the two
                // branches use the same color scheme.
                GIS.SurferGrid.SurferGridToBitmap.GridColorMapper_ThematicRange colorMapper = new GIS.SurferGrid.SurferGridToBitmap.GridColorMapper_ThematicRange(CreateProfitMapThematicRange(profitGrid));
                GIS.SurferGrid.SurferGridToBitmap.SurferGridToBitmapConverter.SaveAsJpg(profitGrid, colorMapper, mapImagePath);

                if (File.Exists(mapImagePath))
                {
                    imageFile.SetFilePathAndSave(mapImagePath);
                    result.FilesChanged.Add("ProfitMap");
                }
            }

            return result;
        }

        /// <summary>
        /// Generates profit map legend from SWAT map when no yield map grid is available.
        /// </summary>
        private async System.Threading.Tasks.Task<AutoGenerateYPPResult> GenerateProfitMapLegendFromSwatMap(AutoGenerateYPPSettings autoGenerateYppSettings,
            ICropPlanting cropPlanting,
            GIS.SurferGrid.SpecificGrids.SwatMapGrid swatMapGrid,
            double cropPrice,
            double flatExpensePerAcre,
            double[] vrExpensesByZone)
        {
            AutoGenerateYPPResult result = new AutoGenerateYPPResult();

            // Same legend slot as the yield-based legend, with the same skip rule.
            var imageFile = ICropPlantingSummaryImagesManager.YPPProfitMapLegend(cropPlanting);
            if (ICropPlantingSummaryImagesManager.MapExists(imageFile) && !autoGenerateYppSettings.OverwriteYPPCharts)
            {
                return result;
            }

            using (var tempFolder = new Helper.DisposableTempFilesFolder())
            {
                var legendPath = Path.Combine(tempFolder.FolderPath, "profitmaplegend.png");

                // Reuse the same SWAT-only profit grid logic
                GIS.SurferGrid.Grid profitGrid = CalculateProfitGridFromSwatMap(swatMapGrid, flatExpensePerAcre, vrExpensesByZone);
                // The ranges are derived from the zone-only grid, so labels match the zone-only
                // map rather than any yield-based one.
                GIS.SurferGrid.ThematicRanges.GridThematicRange thematicRange = CreateProfitMapThematicRange(profitGrid);

                TalreVans.MultiZoneColoredMapLegendWithLabelsGenerator legendGenerator = new TalreVans.MultiZoneColoredMapLegendWithLabelsGenerator();
                List<string> values = new List<string>();
                List<string> zoneLabels = new List<string>();
                List<SkiaSharp.SKColor> colors = new List<SkiaSharp.SKColor>();

                foreach (var range in thematicRange.Ranges)
                {
                    double displayValue = GetLegendDisplayValue(range);
                    values.Add($"${displayValue:0}");
                    zoneLabels.Add("");
                    colors.Add(Helper.SkiaSharpColors_Helper.FromWebSnapColor(range.ThemeColor));
                }

                legendGenerator.GenerateMultiZoneLegend(zoneLabels, values, colors.ToArray(), "", legendPath, "$/acre", 80, false);

                if (File.Exists(legendPath))
                {
                    imageFile.SetFilePathAndSave(legendPath);
                    result.FilesChanged.Add("ProfitMapLegend");
                }
            }

            return result;
        }

        /// <summary>
        /// Computes the profit grid from SWAT map's expense layer alone (no yield data).
        /// For each pixel: profit = -flatExpenseAcre - vrExpenseForPixel(based on zone from SWAT map).
        /// Used when no yield map grid is available to derive profit.
        /// </summary>
        private GIS.SurferGrid.Grid CalculateProfitGridFromSwatMap(GIS.SurferGrid.SpecificGrids.SwatMapGrid swatMapGrid,
            double flatExpensePerAcre,
            double[] vrExpensesByZone)
        {
            // Takes its geometry from the SWAT grid, since no yield grid exists to align with.
            GIS.SurferGrid.Grid profitGrid = new GIS.SurferGrid.Grid
            {
                Id = swatMapGrid.Id,
                XCols = swatMapGrid.XCols,
                YRows = swatMapGrid.YRows,
                Xlo = swatMapGrid.Xlo,
                Xhi = swatMapGrid.Xhi,
                Ylo = swatMapGrid.Ylo,
                Yhi = swatMapGrid.Yhi,
                Units = "$/acre",
                Points = new List<GIS.SurferGrid.GridPoint>()
            };

            // Same min and max tracking as the yield path; null pixels are excluded.
            double valueLow = double.MaxValue;
            double valueHigh = double.MinValue;

            foreach (var swatPoint in swatMapGrid.Points)
            {
                double profit;

                // Null SWAT pixels get the same fixed large constant as null yield pixels.
                if (RenraTec.GIS.SurferGrid.GridNullValues.IsNullValueForThisGrid(swatMapGrid, swatPoint.Value))
                {
                    profit = 1.701410009187828e+38;
                }
                else
                {
                    // Get zone from SWAT map and apply only expense values (no yield → pure expense)
                    double vrExpenseForPixel = 0.0;
                    try
                    {
                        // Unlike the yield path, the zone comes straight from this point's own
                        // value, with no coordinate lookup.
                        int zone = GIS.SurferGrid.GridColorToSwatZone.GetZoneOfThisValueWithinTheGridAsIfItWereAZoneMap(swatMapGrid, swatPoint.Value);
                        if (zone >= 1 && zone <= 10)
                        {
                            vrExpenseForPixel = vrExpensesByZone[zone - 1];
                        }
                    }
                    catch
                    {
                        // Pixel may be outside map area
                    }

                    // profit = -flatExpense - vrExpense (no income, pure expense layer)
                    profit = 0.0 - flatExpensePerAcre - vrExpenseForPixel;

                    // Example: a flat 150 and a zone VR of 30 give -180; with non-negative
                    // expenses every non-null pixel is at or below zero, so the range builder's
                    // forced high of 1 applies.
                    if (profit < valueLow)
                    {
                        valueLow = profit;
                    }
                    if (profit > valueHigh)
                    {
                        valueHigh = profit;
                    }
                }

                profitGrid.Points.Add(new GIS.SurferGrid.GridPoint(swatPoint.X, swatPoint.Y, profit, profit, swatPoint.XPos, swatPoint.YPos, swatPoint.XRadius, swatPoint.YRadius));
            }

            // An all-null SWAT grid leaves both bounds at 0, which the range builder widens to -1
            // and 1.
            profitGrid.ValueLow = valueLow == double.MaxValue ? 0 : valueLow;
            profitGrid.ValueHigh = valueHigh == double.MinValue ? 0 : valueHigh;

            return profitGrid;
        }

        #endregion

        #region Range Helpers

        /// <summary>
        /// Creates a thematic range for profit maps.
        /// </summary>
        private GIS.SurferGrid.ThematicRanges.GridThematicRange CreateProfitMapThematicRange(GIS.SurferGrid.Grid profitGrid)
        {
            // Builds exactly ten contiguous ranges from the grid's low and high, shared by the map
            // coloring and the legend.
            GIS.SurferGrid.ThematicRanges.GridThematicRange thematicRange = new GIS.SurferGrid.ThematicRanges.GridThematicRange();

            // Ten colors, one per range from the lowest profit band to the highest; each is stored
            // as its decimal string in ThemeColor.
            var colors = new int[]
            {
                    190,
                    3947730,
                    7895265,
                    11513838,
                    14145525,
                    13158600,
                    10197915,
                    7237230,
                    3947580,
                    986895,
            };

            // Only ValueLow and ValueHigh of the grid are read; the pixel values themselves play
            // no part in the breaks.
            double valueLow = profitGrid.ValueLow;
            double valueHigh = profitGrid.ValueHigh;

            // Ensure a negative low value so the negative side of the range has a span
            if (valueLow >= 0)
            {
                // Example: if every pixel profits, a low of 40 becomes -1, so the three lower
                // steps fall at -0.75, -0.5 and -0.25.
                valueLow = -1.0;
            }

            // Ensure a positive high value so the positive side of the range has a span
            if (valueHigh <= 0)
            {
                // Example: if every pixel loses money, a high of -20 becomes 1, so the upper steps
                // are fifths of 1.
                valueHigh = 1.0;
            }

            // positiveValueSpan is a quarter of the distance from valueLow to zero and steps the
            // lower bands; negativeValueSpan is a fifth of valueHigh and steps the band around
            // zero and the upper bands.
            var positiveValueSpan = Math.Abs(valueLow) / 4;
            var negativeValueSpan = valueHigh / 5;

            // Nine break points for ten ranges: three steps up from valueLow, a band around zero
            // of a tenth of negativeValueSpan either side, then four steps up. Example: low -200
            // and high 500 give spans 50 and 100 and breaks -150, -100, -50, -10, 10, 100, 200,
            // 300, 400.
            var positiveValueLimits = new double[]
            {
                valueLow + positiveValueSpan,
                valueLow + positiveValueSpan * 2,
                valueLow + positiveValueSpan * 3,

                -negativeValueSpan * 0.1,
                +negativeValueSpan * 0.1,
                +negativeValueSpan * 1.0,
                +negativeValueSpan * 2.0,
                +negativeValueSpan * 3.0,
                +negativeValueSpan * 4.0,
            };

            // Range i runs from break i-1 to break i; the first range is open below at
            // double.MinValue and the last open above at double.MaxValue, so every finite profit
            // falls inside some range.
            for (var i = 0; i < colors.Length; i++)
            {
                var themeRange = new GIS.SurferGrid.ThematicRanges.ThemeRange
                {
                    ThemeColor = colors[i].ToString(),
                    RangeStats = new GIS.SurferGrid.ThematicRanges.ThemeRangeStats
                    {
                        MinimumValue = i == 0 ? double.MinValue : positiveValueLimits[i - 1],
                        MaximumValue = i == colors.Length - 1 ? double.MaxValue : positiveValueLimits[i],
                        IgnoreZeros = false,
                    }
                };

                // Ranges are added in color order, which is the order the legend lists them in.
                thematicRange.Ranges.Add(themeRange);
            }

            return thematicRange;
        }

        #endregion

        #region Legend Helpers

        /// <summary>
        /// Gets a display value for the legend. Converts infinity/wide-range values to finite display values.
        /// </summary>
        private double GetLegendDisplayValue(GIS.SurferGrid.ThematicRanges.ThemeRange range)
        {
            // Open-ended ranges have no midpoint, so the legend shows their finite edge: the top
            // range shows its minimum, the bottom range its maximum, and a range open at both ends
            // shows 0. Example: with the breaks above, the ends show $-150 and $400.
            if (range.RangeStats.MaximumValue == double.MaxValue)
            {
                if (range.RangeStats.MinimumValue == double.MinValue)
                {
                    return 0.0;
                }
                return range.RangeStats.MinimumValue;
            }
            if (range.RangeStats.MinimumValue == double.MinValue)
            {
                if (range.RangeStats.MaximumValue == double.MaxValue)
                {
                    return 0.0;
                }
                return range.RangeStats.MaximumValue;
            }
            // Closed ranges are labeled by their midpoint, e.g. 100 to 200 shows 150 and the band
            // from -10 to 10 shows 0.
            return (range.RangeStats.MaximumValue + range.RangeStats.MinimumValue) / 2.0;
        }

        #endregion
    }
}
