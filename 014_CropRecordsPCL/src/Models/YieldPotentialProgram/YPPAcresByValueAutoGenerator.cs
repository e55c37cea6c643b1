/*
 * Draws two packed bubble charts for one farm and crop year, acres by crop and then acres by zone,
 * and stores each as a farm summary image. A dry run skips all drawing. A chart is also skipped
 * when its image already exists and overwriting is off. Each chart's data is built by summing
 * acres into a dictionary keyed by crop or by zone. The chart is drawn as a PNG in a temporary
 * folder and handed to the summary image to save. Generate returns a new, empty result in both
 * cases.
 */
using System.Collections.Generic;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.BubbleChart;

namespace CropRecordsPCL.Models.YieldPotentialProgram
{
   [SRDISingleton]
   public class YPPAcresByValueAutoGenerator
   {
      /// <summary>
      /// Set once by the constructor; both charts are drawn with this same generator.
      /// </summary>
      private PackedBubbleChartGenerator _chartGenerator;

      public YPPAcresByValueAutoGenerator(PackedBubbleChartGenerator chartGenerator)
      {
         _chartGenerator = chartGenerator;
      }

      public AutoGenerateYPPResult Generate(IFarm farm, int selectedYear, AutoGenerateYPPSettings settings)
      {
         if (settings.DryRun)
         {
            return new AutoGenerateYPPResult();
         }

         // Runs the crop chart first and the zone chart second; the two do not depend on each
         // other.
         GenerateAcresByCropChart(farm, selectedYear, settings);
         GenerateAcresByZoneChart(farm, selectedYear, settings);

         return new AutoGenerateYPPResult();
      }

      private void GenerateAcresByZoneChart(IFarm farm, int selectedYear, AutoGenerateYPPSettings settings)
      {
         var image = IFarmSummaryImagesManager.AcresByZone(farm, selectedYear);
         if(IFarmSummaryImagesManager.Exists(image) && settings.OverwriteYPPCharts == false)
         {
            return;
         }

         var data = GetAcresByZoneChartData(farm, selectedYear);
         // The only drawing difference between the two charts is this third argument: true here,
         // false for the crop chart.
         var param = new PackedBubbleChartParameters(1000, 1000, true);
         CreateChart(image, _chartGenerator, settings.AppendSavingSuffix("acresbyzonechart"), data, param);
      }

      /// <summary>
      /// Adds up ZoneAcres for each zone name across all plantings of the year. For example, zone
      /// "A" with 10 acres in one planting and 15.5 in another gives A = 25.5.
      /// </summary>
      private PackedBubbleChartData GetAcresByZoneChartData(IFarm farm, int year)
      {
         var cropPlantings = farm.CropPlantingsForCropYear(year);
         var zoneAcreMap = new Dictionary<string, double>();
         foreach(var cropPlanting in cropPlantings)
         {
            var zoneYields = cropPlanting.ICropPlantingZoneYields();
            foreach(var zoneYield in zoneYields)
            {
               if(zoneAcreMap.TryGetValue(zoneYield.Zone, out double zoneAcres))
               {
                  zoneAcreMap[zoneYield.Zone] = zoneAcres + zoneYield.ZoneAcres;
               }
               else
               {
                  zoneAcreMap.Add(zoneYield.Zone, zoneYield.ZoneAcres);
               }
            }
         }

         var items = new List<BubbleItem>();
         foreach(var kvp in zoneAcreMap)
         {
            // The cast to int drops the fraction, so 25.5 acres becomes 25. The crop chart passes
            // its totals unchanged.
            items.Add(new BubbleItem(kvp.Key, (int)kvp.Value));
         }

         return new PackedBubbleChartData(items, "Acres by Zone");
      }

      private void GenerateAcresByCropChart(IFarm farm, int selectedYear, AutoGenerateYPPSettings settings)
      {
         var image = IFarmSummaryImagesManager.AcresByCrop(farm, selectedYear);
         if(IFarmSummaryImagesManager.Exists(image) && settings.OverwriteYPPCharts == false)
         {
            return;
         }

         var data = GetAcresByCropChartData(farm, selectedYear);
         var param = new PackedBubbleChartParameters(1000, 1000, false);
         CreateChart(image, _chartGenerator, settings.AppendSavingSuffix("acresbycropchart"), data, param);
      }

      private PackedBubbleChartData GetAcresByCropChartData(IFarm farm, int year)
      {
         var cropPlantings = farm.CropPlantingsForCropYear(year);
         var cropAcreMap = new Dictionary<string, double>();
         foreach(var cropPlanting in cropPlantings)
         {
            // Plantings with the same crops-planted string are merged, and their Acres add up
            // under one bubble.
            string cropAbr = ICropPlanting_Manager.CropsPlantedString(cropPlanting);
            if(cropAcreMap.TryGetValue(cropAbr, out double cropAcres))
            {
               cropAcreMap[cropAbr] = cropAcres + cropPlanting.Acres;
            }
            else
            {
               cropAcreMap.Add(cropAbr, cropPlanting.Acres);
            }
         }

         var items = new List<BubbleItem>();
         foreach(var kvp in cropAcreMap)
         {
            items.Add(new BubbleItem(kvp.Key, kvp.Value));
         }

         return new PackedBubbleChartData(items, "Acres by Crop");
      }

      /// <summary>
      /// The file name comes from the suffixed title plus ".png". The save runs inside the using
      /// block, while the temporary file still exists, before the folder is disposed.
      /// </summary>
      private static void CreateChart(IFarmSummaryImage summaryImage, PackedBubbleChartGenerator generator, string title, PackedBubbleChartData data, PackedBubbleChartParameters parameters)
      {
         using(var tempFolder = new DisposableTempFilesFolder())
         {
            var imagePath = System.IO.Path.Combine(tempFolder.FolderPath, $"{title}.png");
            generator.DrawChart(imagePath, data, parameters);
            // If drawing produced no file, the summary image is left as it was.
            if(System.IO.File.Exists(imagePath))
            {
               summaryImage.SetFilePathAndSave(imagePath);
            }
         }
      }
   }
}
