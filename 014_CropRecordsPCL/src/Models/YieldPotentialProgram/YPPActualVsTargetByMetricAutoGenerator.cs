/*
 * Draws three actual-versus-target bar-style charts for one farm and crop year, in this order:
 * average yield against yield goal, average profit by crop, and average profit by zone. Each one
 * is stored as a farm summary image. A dry run skips all of them. Each chart is also skipped when
 * its image already exists and overwriting is off. Each chart is rendered to a PNG in a temporary
 * folder and then handed to the summary image. The private generators return new, empty results
 * that Generate does not use, and Generate itself returns an empty result.
 */
using System.Collections.Generic;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.ActualVsTargetByMetricChart;

namespace CropRecordsPCL.Models.YieldPotentialProgram
{
   [SRDISingleton]
   public class YPPActualVsTargetByMetricAutoGenerator
   {
      /// <summary>
      /// Set once by the constructor; all three charts are drawn with this same generator.
      /// </summary>
      private ActualVsTargetByMetricChartGenerator _chartGenerator;

      public YPPActualVsTargetByMetricAutoGenerator(ActualVsTargetByMetricChartGenerator chartGenerator)
      {
         _chartGenerator = chartGenerator;
      }

      public AutoGenerateYPPResult Generate(IFarm farm, int selectedYear, AutoGenerateYPPSettings settings)
      {
         if (settings.DryRun)
         {
            return new AutoGenerateYPPResult();
         }

         GenerateAverageYieldVsYieldGoal(farm, selectedYear, settings);
         GenerateAverageProfitByCrop(farm, selectedYear, settings);
         GenerateAverageProfitByZone(farm, selectedYear, settings);

         return new AutoGenerateYPPResult();
      }

      /// <summary>
      /// Returns an empty result whether the chart was skipped or drawn.
      /// </summary>
      private AutoGenerateYPPResult GenerateAverageProfitByZone(IFarm farm, int selectedYear, AutoGenerateYPPSettings settings)
      {
         var image = IFarmSummaryImagesManager.AverageProfitByZone(farm, selectedYear);
         if(IFarmSummaryImagesManager.Exists(image) && settings.OverwriteYPPCharts == false)
         {
            return new AutoGenerateYPPResult();
         }

         var data = GetAverageProfitByZoneChartData(farm, selectedYear);
         CreateChart(image, _chartGenerator, settings.AppendSavingSuffix("averageprofitbyzonechart"), data);
         return new AutoGenerateYPPResult();
      }

      private ActualVsTargetByMetricChartData GetAverageProfitByZoneChartData(IFarm farm, int selectedYear)
      {
         return new ActualVsTargetByMetricChartData(new List<ActualVsTargetByMetricItem>(), "Average Profit by Zone", "Zone", "Actual", "Forcasted", "Value", string.Empty);
      }

      private AutoGenerateYPPResult GenerateAverageProfitByCrop(IFarm farm, int selectedYear, AutoGenerateYPPSettings settings)
      {
         var image = IFarmSummaryImagesManager.AverageProfitByCrop(farm, selectedYear);
         if(IFarmSummaryImagesManager.Exists(image) && settings.OverwriteYPPCharts == false)
         {
            return new AutoGenerateYPPResult();
         }

         var data = GetAverageProfitByCropChartData(farm, selectedYear);
         CreateChart(image, _chartGenerator, settings.AppendSavingSuffix("averageprofitbycropchart"), data);
         return new AutoGenerateYPPResult();
      }

      private ActualVsTargetByMetricChartData GetAverageProfitByCropChartData(IFarm farm, int selectedYear)
      {
         return new ActualVsTargetByMetricChartData(new List<ActualVsTargetByMetricItem>(), "Average Profit by Crop", "Crop", "Actual", "Forcasted", "Value", string.Empty);
      }

      private AutoGenerateYPPResult GenerateAverageYieldVsYieldGoal(IFarm farm, int selectedYear, AutoGenerateYPPSettings settings)
      {
         var image = IFarmSummaryImagesManager.AverageYieldVsYieldGoal(farm, selectedYear);
         if(IFarmSummaryImagesManager.Exists(image) && settings.OverwriteYPPCharts == false)
         {
            return new AutoGenerateYPPResult();
         }

         var data = GetAverageYieldVsYieldGoalChartData(farm, selectedYear);
         CreateChart(image, _chartGenerator, settings.AppendSavingSuffix("averageyieldvsyieldgoalchart"), data);
         return new AutoGenerateYPPResult();
      }

      /// <summary>
      /// Averages in two stages. First, each planting's zone YieldAverage and YieldGoal values are
      /// averaged with equal weight per zone, not per acre. Then the planting averages that share a
      /// crop string are averaged together. For example, planting one with zones of 40 and 60 gives
      /// 50, and planting two with one zone of 80 gives 80. The crop's value is then 65, not the
      /// zone-level average of 60.
      /// </summary>
      private ActualVsTargetByMetricChartData GetAverageYieldVsYieldGoalChartData(IFarm farm, int year)
      {
         var cropPlantings = farm.CropPlantingsForCropYear(year);
         var cropActualVsTargetMap = new Dictionary<string, List<ActualVsTargetByMetricItem>>();
         foreach(var cropPlanting in cropPlantings)
         {
            var zoneYields = cropPlanting.ICropPlantingZoneYields();
            var numberOfZones = zoneYields.Count;
            // Plantings with no zones are left out entirely, which also keeps the division below
            // from dividing by zero.
            if(numberOfZones > 0)
            {
               string cropAbr = ICropPlanting_Manager.CropsPlantedString(cropPlanting);
               var cropActualVsTarget = new ActualVsTargetByMetricItem(cropAbr, 0, 0);
               foreach(var zoneYield in zoneYields)
               {
                  cropActualVsTarget.Actual += zoneYield.YieldAverage;
                  cropActualVsTarget.Target += zoneYield.YieldGoal;
               }
               cropActualVsTarget.Actual /= numberOfZones;
               cropActualVsTarget.Target /= numberOfZones;

               if(cropActualVsTargetMap.TryGetValue(cropAbr, out var actualVsTargets))
               {
                  actualVsTargets.Add(cropActualVsTarget);
               }
               else
               {
                  // The collection expression starts a new list that holds this first planting's
                  // averages.
                  cropActualVsTargetMap.Add(cropAbr, [cropActualVsTarget]);
               }
            }
         }

         var items = new List<ActualVsTargetByMetricItem>();
         foreach(var cropKvp in cropActualVsTargetMap)
         {
            var average = new ActualVsTargetByMetricItem(cropKvp.Key, 0, 0);
            var numberOfVarieties = cropKvp.Value.Count;
            // Each list is created holding one item, so this count is at least 1 here.
            if(numberOfVarieties > 0)
            {
               foreach(var actualVsTarget in cropKvp.Value)
               {
                  average.Actual += actualVsTarget.Actual;
                  average.Target += actualVsTarget.Target;
               }
               average.Actual /= numberOfVarieties;
               average.Target /= numberOfVarieties;
            }

            items.Add(average);
         }

         // Items keep the dictionary's enumeration order, which sets the order of crops in the
         // chart.
         return new ActualVsTargetByMetricChartData(items, "Average Yield vs Yield Goal", "Crop", "Yield", "Yield Goal", "Yield bu/ac", string.Empty);
      }

      /// <summary>
      /// Same flow as the bubble charts: draw into a temporary folder, and save only if the PNG
      /// exists, inside the using block before the folder is removed.
      /// </summary>
      private static void CreateChart(IFarmSummaryImage summaryImage, ActualVsTargetByMetricChartGenerator generator, string title, ActualVsTargetByMetricChartData data)
      {
         using(var tempFolder = new DisposableTempFilesFolder())
         {
            var imagePath = System.IO.Path.Combine(tempFolder.FolderPath, $"{title}.png");
            generator.DrawChart(imagePath, data);
            if(System.IO.File.Exists(imagePath))
            {
               summaryImage.SetFilePathAndSave(imagePath);
            }
         }
      }
   }
}
