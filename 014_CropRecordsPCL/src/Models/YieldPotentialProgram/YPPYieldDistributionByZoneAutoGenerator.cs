/*
 * Builds two zone-distribution charts for a farm, one over every planting on each field and one
 * for the selected year only. For each field, it averages the ten per-zone
 * percent-of-field-average values across plantings that have exactly ten zones, and skips values
 * that are not positive. Fields with no usable value are dropped, and rows are sorted by field
 * name in natural order. Each chart is skipped on its own if its image exists and overwrite is
 * off, or if its data fails IsValid. Otherwise it is drawn to a temporary PNG and saved to the
 * farm summary image.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldDistributionByZoneChart;

namespace CropRecordsPCL.Models.YieldPotentialProgram
{
    [SRDISingleton]
    public class YPPYieldDistributionByZoneAutoGenerator
    {
        /// <summary>
        /// The injected generator draws both charts.
        /// </summary>
        private YieldDistributionByZoneChartGenerator _chartGenerator;

        public YPPYieldDistributionByZoneAutoGenerator(YieldDistributionByZoneChartGenerator chartGenerator)
        {
            _chartGenerator = chartGenerator;
        }

        /// <summary>
        /// The all-years chart is built first, then the selected-year chart. Each one is skipped on
        /// its own if it already exists or its data is invalid. A dry run draws and saves nothing.
        /// </summary>
        public AutoGenerateYPPResult Generate(IFarm farm, int selectedYear, AutoGenerateYPPSettings settings)
        {
            if (settings.DryRun)
            {
                return new AutoGenerateYPPResult();
            }

            GenerateAllYearsChart(farm, selectedYear, settings);
            GenerateSelectedYearChart(farm, selectedYear, settings);

            return new AutoGenerateYPPResult();
        }

        private void GenerateAllYearsChart(IFarm farm, int selectedYear, AutoGenerateYPPSettings settings)
        {
            // The all-years image is still looked up by the selected year.
            var summaryImage = IFarmSummaryImagesManager.YieldDistributionByZoneAllYears(farm, selectedYear);
            if (IFarmSummaryImagesManager.Exists(summaryImage) && !settings.OverwriteYPPCharts)
            {
                return;
            }

            // Uses every planting of each field, whatever its year.
            var chartData = GetAllYearsChartData(farm);
            if (!chartData.IsValid())
                return;

            CreateChart(summaryImage,
                AutoGenerateYPPSettingsExtensions.AppendSavingSuffix(settings, "YieldDistByZoneAllYears"), chartData);
        }

        private void GenerateSelectedYearChart(IFarm farm, int selectedYear, AutoGenerateYPPSettings settings)
        {
            var summaryImage = IFarmSummaryImagesManager.YieldDistributionByZoneSelectedYear(farm, selectedYear);
            if (IFarmSummaryImagesManager.Exists(summaryImage) && !settings.OverwriteYPPCharts)
            {
                return;
            }

            var chartData = GetSelectedYearChartData(farm, selectedYear);
            if (!chartData.IsValid())
                return;

            CreateChart(summaryImage,
                AutoGenerateYPPSettingsExtensions.AppendSavingSuffix(settings, "YieldDistByZoneSelectedYear"), chartData);
        }

        /// <summary>
        /// Public and static, so the all-years data can be built without an instance and without
        /// drawing anything.
        /// </summary>
        public static YieldDistributionByZoneChartData GetAllYearsChartData(IFarm farm)
        {
            var rows = new List<YieldDistributionByZoneRow>();

            foreach (var field in farm.IFields())
            {
                var plantings = field.ICropPlantings();
                if (plantings.Count == 0)
                    continue;

                // Slot i gathers the i-th entry of every qualifying planting's ten-zone list.
                double[] sums = new double[10];
                int[] counts = new int[10];

                foreach (var planting in plantings)
                {
                    var zoneYields = planting.ICropPlantingZoneYieldsForTenZones();
                    // A planting whose list does not have exactly ten entries adds nothing, even
                    // to the zones it does have.
                    if (zoneYields.Count != 10)
                        continue;

                    for (int i = 0; i < 10; i++)
                    {
                        var percent = zoneYields[i].PercentOfFieldAverage;
                        // Zero or negative percentages count as missing, so they change neither
                        // the sum nor the count.
                        if (percent > 0)
                        {
                            sums[i] += percent;
                            counts[i]++;
                        }
                    }
                }

                // A field where no planting gave a positive value gets no row.
                if (counts.All(c => c == 0))
                    continue;

                var averaged = new double[10];
                for (int i = 0; i < 10; i++)
                {
                    // Example: zone values of 90 and 110 plus a 0 give (90+110)/2 = 100. A zone
                    // with no values shows 0.
                    averaged[i] = counts[i] > 0 ? sums[i] / counts[i] : 0;
                }

                rows.Add(new YieldDistributionByZoneRow
                {
                    FieldLabel = field.FieldName,
                    ZoneValues = averaged
                });
            }

            // Natural order puts "Field 2" before "Field 10", which a plain string sort would
            // reverse.
            rows.Sort((a, b) => NaturalCompare(a.FieldLabel, b.FieldLabel));

            return new YieldDistributionByZoneChartData
            {
                Title = "Yield Distribution by Zone (%) All Years",
                DescriptionParagraph =
                    "Shows the percent of average yield achieved in each zone. The values of each field are averaged across all years of data. Highlighted colours from orange to green show extreme values on a farm level. This demonstrates which fields have extreme changes in yield from Zones 1 to 10 that persist from year to year.",
                Rows = rows
            };
        }

        /// <summary>
        /// Works the same way as GetAllYearsChartData but uses only the plantings for selectedYear,
        /// and the year goes into the title and text.
        /// </summary>
        private static YieldDistributionByZoneChartData GetSelectedYearChartData(IFarm farm, int selectedYear)
        {
            var rows = new List<YieldDistributionByZoneRow>();

            foreach (var field in farm.IFields())
            {
                var plantings = field.ICropPlantingsForYear(selectedYear);
                if (plantings.Count == 0)
                    continue;

                double[] sums = new double[10];
                int[] counts = new int[10];

                foreach (var planting in plantings)
                {
                    var zoneYields = planting.ICropPlantingZoneYieldsForTenZones();
                    if (zoneYields.Count != 10)
                        continue;

                    for (int i = 0; i < 10; i++)
                    {
                        var percent = zoneYields[i].PercentOfFieldAverage;
                        if (percent > 0)
                        {
                            sums[i] += percent;
                            counts[i]++;
                        }
                    }
                }

                if (counts.All(c => c == 0))
                    continue;

                var averaged = new double[10];
                for (int i = 0; i < 10; i++)
                {
                    averaged[i] = counts[i] > 0 ? sums[i] / counts[i] : 0;
                }

                rows.Add(new YieldDistributionByZoneRow
                {
                    FieldLabel = field.FieldName,
                    ZoneValues = averaged
                });
            }

            rows.Sort((a, b) => NaturalCompare(a.FieldLabel, b.FieldLabel));

            return new YieldDistributionByZoneChartData
            {
                Title = $"Yield Distribution by Zone (%) {selectedYear}",
                DescriptionParagraph =
                    $"Shows the percent of average yield achieved in each zone for {selectedYear}. Highlighted colours from orange to green show extreme values on a farm level. This demonstrates which fields have extreme changes in yield from Zones 1 to 10.",
                Rows = rows
            };
        }

        private void CreateChart(IFarmSummaryImage summaryImage, string title, YieldDistributionByZoneChartData data)
        {
            // Each chart is drawn with freshly made default parameters.
            var parameters = new YieldDistributionByZoneChartParameters();

            using (var disposableTempFilesFolder = new DisposableTempFilesFolder())
            {
                var chartFilePath = Path.Combine(disposableTempFilesFolder.FolderPath, title + ".png");
                // The PNG is written into the temporary folder, and the save below happens inside
                // the using block, before the folder is disposed.
                _chartGenerator.DrawChart(chartFilePath, data, parameters);

                // When the generator writes no file, the summary image is left unchanged.
                if (!File.Exists(chartFilePath))
                    return;

                summaryImage.SetFilePathAndSave(chartFilePath);
            }
        }

        /// <summary>
        /// Compares strings with runs of digits ordered by numeric value and the other text ordered
        /// case-insensitively. The capture group keeps each digit run as its own element in the
        /// split result.
        /// </summary>
        private static int NaturalCompare(string a, string b)
        {
            var partsA = Regex.Split(a, @"(\d+)");
            var partsB = Regex.Split(b, @"(\d+)");

            // Example: "Field10" splits into "Field", "10" and "", and "Field2" into "Field", "2"
            // and "". The text parts are equal, then 10 against 2 puts "Field2" first.
            for (int i = 0; i < Math.Min(partsA.Length, partsB.Length); i++)
            {
                // A digit run too large for int fails TryParse and falls back to the text
                // comparison below.
                var isNumA = int.TryParse(partsA[i], out int numA);
                var isNumB = int.TryParse(partsB[i], out int numB);

                if (isNumA && isNumB)
                {
                    int cmp = numA.CompareTo(numB);
                    if (cmp != 0) return cmp;
                }
                else
                {
                    int cmp = string.Compare(partsA[i], partsB[i], StringComparison.OrdinalIgnoreCase);
                    if (cmp != 0) return cmp;
                }
            }

            // When every shared part is equal, the string with fewer parts sorts first. For
            // example, "A" gives one part and "A1" gives three, so "A" sorts first.
            return partsA.Length.CompareTo(partsB.Length);
        }
    }
}
