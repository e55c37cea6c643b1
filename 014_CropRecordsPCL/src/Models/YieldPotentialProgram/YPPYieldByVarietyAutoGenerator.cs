/*
 * Builds one yield-by-variety chart image for each selected crop in a crop year. Generate groups
 * that year's plantings by crop name and keeps only the selected crops. For each group, it keeps
 * an existing image unless overwriting is on. Otherwise it averages zone yields into one series
 * per variety, draws a PNG in a temporary folder and saves it to the farm's summary image. The
 * result object carries no data on any path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.YieldByVarietyZoneChart;

namespace CropRecordsPCL.Models.YieldPotentialProgram
{
    [SRDISingleton]
    public class YPPYieldByVarietyAutoGenerator
    {
        /// <summary>
        /// The injected chart generator is shared by every chart this instance draws.
        /// </summary>
        private YieldByVarietyZoneChartGenerator _chartGenerator;

        public YPPYieldByVarietyAutoGenerator(YieldByVarietyZoneChartGenerator chartGenerator)
        {
            _chartGenerator = chartGenerator;
        }

        public AutoGenerateYPPResult Generate(IFarm farm, int selectedYear, List<string> selectedCrops,
            AutoGenerateYPPSettings settings)
        {
            // A dry run returns before the farm is read, so no chart is checked or written.
            if (settings.DryRun)
            {
                return new AutoGenerateYPPResult();
            }

            var plantings = farm.CropPlantingsForCropYear(selectedYear);
            var plantingsByCropName = new Dictionary<string, List<ICropPlanting>>();

            foreach (var planting in plantings)
            {
                var cropName = ICropPlanting_Manager.CropName(planting);
                // When ContainsCanola succeeds, the crop name is replaced by the name it returns,
                // which groups canola plantings under one key.
                if (YPPFarmReportExtensions.ContainsCanola(cropName, out var canolaName))
                    cropName = canolaName;

                // The filter runs after the renaming, so selectedCrops must hold the replaced name
                // for those crops.
                if (!selectedCrops.Contains(cropName))
                    continue;

                if (plantingsByCropName.TryGetValue(cropName, out var existingPlantings))
                {
                    existingPlantings.Add(planting);
                }
                else
                {
                    plantingsByCropName.Add(cropName, new List<ICropPlanting>(1) { planting });
                }
            }

            foreach (var kvp in plantingsByCropName)
            {
                // Each crop's chart is built on its own, and nothing from it is collected into the
                // result.
                GetYieldByVarietyChart(farm, kvp.Value, kvp.Key, selectedYear, settings);
            }

            return new AutoGenerateYPPResult();
        }

        private void GetYieldByVarietyChart(IFarm farm, List<ICropPlanting> cropPlantingData, string cropPlantingName,
            int selectedYear, AutoGenerateYPPSettings settings)
        {
            var summaryImage = IFarmSummaryImagesManager.CropYieldByVariety(farm, cropPlantingName, selectedYear);
            // An existing image is kept unless OverwriteYPPCharts is set.
            if (IFarmSummaryImagesManager.Exists(summaryImage) && !settings.OverwriteYPPCharts)
            {
                return;
            }

            // For example, a crop named "Oats" gets the chart title "Oats Yield By Variety".
            var chartData = GetYieldByVarietyChartData(cropPlantingData, cropPlantingName + " Yield By Variety");

            // The PNG file name is the crop name plus "YieldByVarietyChart", passed through
            // AppendSavingSuffix.
            CreateChart(summaryImage, _chartGenerator,
                AutoGenerateYPPSettingsExtensions.AppendSavingSuffix(settings, cropPlantingName + "YieldByVarietyChart"),
                chartData);
        }

        /// <summary>
        /// Builds one series per variety name, each holding one item per zone. When several
        /// plantings give the same variety and zone, their yields are merged into a single average.
        /// </summary>
        private YieldByVarietyZoneChartData GetYieldByVarietyChartData(List<ICropPlanting> cropPlantingData, string title)
        {
            var dataBySeriesName =
                new Dictionary<string, List<YieldByVarietyItem>>();
            // Counts how many yields have been averaged into each (series name, zone) item, so the
            // running mean below weights each sample equally.
            var sampleCounts = new Dictionary<Tuple<string, int>, int>();
            foreach (var cropPlanting in cropPlantingData)
            {
                var varieties = cropPlanting.IVarieties();
                var allZoneYields = cropPlanting.ICropPlantingZoneYields();
                foreach (var variety in varieties)
                {
                    // Only the zone yields whose CropPlantingID matches the variety's are used. A
                    // variety without any such yields gets no series.
                    var zoneYields = allZoneYields.Where(y => y.CropPlantingID == variety.CropPlantingID).ToArray();
                    if (zoneYields.Length == 0)
                        continue;

                    //Add it to a list
                    string itemName = variety.ICropVariety.Description;
                    // When the description is empty, the code falls back to the variety name.
                    // Varieties that end up with the same name share one series.
                    if (itemName == "")
                        itemName = variety.CropVarietyName;

                    if (!dataBySeriesName.TryGetValue(itemName, out var item))
                    {
                        item = new List<YieldByVarietyItem>();
                        dataBySeriesName.Add(itemName, item);
                    }

                    foreach (var zoneYield in zoneYields)
                    {
                        // int.Parse throws if a Zone string is not integer text.
                        var zone = int.Parse(zoneYield.Zone);
                        var yieldAverage = zoneYield.YieldAverage;
                        
                        //Average the zone with the a pre-existing zone, do to multiple years
                        var existingItem = item.FirstOrDefault(x => x.Zone == zone);
                        if (existingItem != null)
                        {
                            // Running mean weighted by the number of samples already averaged
                            // into this zone. Example: an existing 40 from one sample and a new
                            // 50 gives (40*1+50)/2 = 45.
                            var countKey = Tuple.Create(itemName, zone);
                            var count = sampleCounts[countKey];
                            // Continuing the example, a mean of 45 from two samples plus a new 60
                            // gives (45*2+60)/3 = 50.
                            existingItem.YieldAverage = (existingItem.YieldAverage * count + yieldAverage) / (count + 1);
                            sampleCounts[countKey] = count + 1;
                        }
                        else
                        {
                            item.Add(new YieldByVarietyItem(zone, yieldAverage));
                            // The first sample for a zone starts its count at 1.
                            sampleCounts[Tuple.Create(itemName, zone)] = 1;
                        }
                    }
                }
            }

            return new YieldByVarietyZoneChartData(title, "Variety / Zone", string.Empty, "Yield bu/ac", dataBySeriesName);
        }

        private static void CreateChart(IFarmSummaryImage summaryImage, YieldByVarietyZoneChartGenerator generator,
            string title, YieldByVarietyZoneChartData data)
        {
            // The save happens inside the using block, before the temporary folder is disposed.
            using (var disposableTempFilesFolder = new DisposableTempFilesFolder())
            {
                var chartFilePath = Path.Combine(disposableTempFilesFolder.FolderPath, title + ".png");
                generator.DrawChart(chartFilePath, data);

                // When the generator writes no file, nothing is saved and any existing image is
                // left as it was.
                if (!File.Exists(chartFilePath))
                    return;

                summaryImage.SetFilePathAndSave(chartFilePath);
            }
        }
    }
}
