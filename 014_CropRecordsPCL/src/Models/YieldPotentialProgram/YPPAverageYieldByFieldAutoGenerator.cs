/*
 * Produces the average-yield-by-field chart image for a farm and crop year. Generate stops at once
 * on a dry run. Otherwise GetAverageYieldByFieldChart finds the summary image slot and skips the
 * work when that image exists and overwriting is off. If it goes on, it builds acre-weighted
 * yields per field grouped by crop, and CreateChart draws a PNG into a temporary folder and saves
 * it to the slot.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.YieldPotentialProgram.FarmSummaryImage;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.AverageYieldByFieldChart;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CropRecordsPCL.Models.YieldPotentialProgram
{
    /// <summary>
    /// Generates charts for the yield potential program summary images
    /// </summary>
    [SRDISingleton]
    public class YPPAverageYieldByFieldAutoGenerator
    {
        private readonly AverageYieldByFieldChartGenerator AverageYieldByFieldChartGenerator;

        public YPPAverageYieldByFieldAutoGenerator(AverageYieldByFieldChartGenerator chartGenerator)
        {
            this.AverageYieldByFieldChartGenerator = chartGenerator;
        }

        /// <summary>
        /// Entry point for the auto-generation run; a dry run returns before any data is read or
        /// any chart is drawn.
        /// </summary>
        public AutoGenerateYPPResult Generate(IFarm farm, int selectedYear, AutoGenerateYPPSettings settings)
        {
            AutoGenerateYPPResult result = new AutoGenerateYPPResult();
            if (settings.DryRun)
            {
                return result;
            }

            GetAverageYieldByFieldChart(farm, selectedYear, settings);

            return result;
        }

        /// <summary>
        /// Gets the average yield by field chart image
        /// </summary>
        /// <param name="farm">The farm.</param>
        public AutoGenerateYPPResult GetAverageYieldByFieldChart(IFarm farm, int selectedYear, AutoGenerateYPPSettings settings)
        {
            AutoGenerateYPPResult result = new AutoGenerateYPPResult();
            IFarmSummaryImage image = IFarmSummaryImagesManager.AverageYieldByField(farm, selectedYear);
            // An existing image is kept unless the settings ask to overwrite YPP charts, and in
            // that case nothing is computed.
            if (IFarmSummaryImagesManager.Exists(image) && !settings.OverwriteYPPCharts)
            {
                return result;
            }

            AverageYieldByFieldChartData data = GetAverageYieldByFieldChartData(farm, selectedYear);
            // The settings append their saving suffix to the base name, and the result becomes the
            // temporary PNG file name in CreateChart.
            CreateChart(image, this.AverageYieldByFieldChartGenerator, settings.AppendSavingSuffix("averageyieldbyfieldchart"), data);

            return result;
        }

        /// <summary>
        /// Groups each planting of the year under its crop string, with one acre-weighted average
        /// per field. Plantings with no zone yields are left out, so a crop appears only if at
        /// least one of its fields has zone yields.
        /// </summary>
        private AverageYieldByFieldChartData GetAverageYieldByFieldChartData(IFarm farm, int year)
        {
            List<ICropPlanting> fieldCropPlantings = farm.CropPlantingsForCropYear(year);
            Dictionary<string, List<AverageYieldByFieldItem>> yieldsByCropName = new Dictionary<string, List<AverageYieldByFieldItem>>();
            foreach (ICropPlanting fieldCropPlanting in fieldCropPlantings)
            {
                string cropName = ICropPlanting_Manager.CropsPlantedString(fieldCropPlanting);
                string fieldName = fieldCropPlanting.IField.FieldName;

                List<ICropPlantingZoneYield> cropPlantingZoneYields = fieldCropPlanting.ICropPlantingZoneYields();
                if (cropPlantingZoneYields.Count > 0)
                {
                    if (yieldsByCropName.TryGetValue(cropName, out List<AverageYieldByFieldItem> list) == false)
                    {
                        list = new List<AverageYieldByFieldItem>();
                        yieldsByCropName.Add(cropName, list);
                    }

                    // Weighted by zone acres: zones of 10 ac at 50 bu/ac and 30 ac at 70 bu/ac
                    // give 2600 / 40 = 65. A total of zero acres gives 0 rather than a division by
                    // zero.
                    double totalAcres = cropPlantingZoneYields.Sum(x => x.ZoneAcres);
                    double totalBysYield = cropPlantingZoneYields.Sum(x => x.YieldAverage * x.ZoneAcres);
                    double averageByAcres = totalAcres == 0 ? 0 : totalBysYield / totalAcres;

                    list.Add(new AverageYieldByFieldItem(fieldName, averageByAcres));
                }
            }
            AverageYieldByFieldChartData data = new AverageYieldByFieldChartData(yieldsByCropName, "Average Yields By Field", "Crop / Field", "Yield bu/ac", string.Empty);

            return data;
        }

        /// <summary>
        /// Draws to a temporary PNG and saves it to the summary image only if the generator
        /// actually left a file there; otherwise the image is not touched. The folder is disposed
        /// when the block exits, after the save call has returned.
        /// </summary>
        private static void CreateChart(IFarmSummaryImage summaryImage, AverageYieldByFieldChartGenerator generator, string title, AverageYieldByFieldChartData data)
        {
            using (DisposableTempFilesFolder folder = new DisposableTempFilesFolder())
            {
                string temporaryOutputPath = Path.Combine(folder.FolderPath, title + ".png");
                generator.DrawChart(temporaryOutputPath, data);
                if (File.Exists(temporaryOutputPath))
                {
                    summaryImage.SetFilePathAndSave(temporaryOutputPath);
                }
            }
        }
    }
}
