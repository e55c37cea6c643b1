/*
 * Builds the soil test summary images for a crop planting: a Low-to-High colour legend and one
 * coloured map for each of nine nutrients (N, P, K, S, OM, pH, Salinity, Zn, Cu). Zone nutrient
 * values are loaded for the field at a date from the date calculator. Each nutrient's zone values
 * are turned into a grid over the SWAT map grid, coloured by ranges from the Beldavio
 * interpretation model, written to a temp image and stored on that nutrient's summary image. An
 * image that already exists is kept unless the settings ask for overwriting. A dry run generates
 * nothing, and the result object is returned as created.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.GIS.SurferGrid.SurferGridToBitmap;
using CropRecordsPCL.GIS.SurferGrid.ThematicRanges;
using CropRecordsPCL.GIS.TargetYield;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsPCL.Nutrients;
using CropRecordsPCL.SoilTestInterpretation;
using CropRecordsPCL.SwatMaps;
using SkiaSharp;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsPCL.TalreVans;

namespace CropRecordsPCL.Models.YieldPotentialProgram
{
    [SRDISingleton]
    public class YPPNutrientMapsAutoGenerator
    {
        /// <summary>
        /// Supplies the per-zone values of every nutrient for a field at a given date.
        /// </summary>
        private readonly NutrientMapsZoneRatesLoader _NutrientMapsZoneRatesLoader;
        private readonly SoilTestInterpretationModelEldafen _soilTestInterpretationModelEldafen;
        private readonly SoilTestInterpretationModelBeldavio _soilTestInterpretationModelBeldavio;
        private readonly IYPPNutrientMapsDateCalculator _yppNutrientMapsDateCalculator;
        private readonly NutrientMapGridSaver _nutrientMapGridSaver;
        /// <summary>
        /// Turns zone values into a grid shaped like the SWAT map grid.
        /// </summary>
        private readonly INutrientGridCalculator _nutrientGridCalculator;

        public YPPNutrientMapsAutoGenerator(
            NutrientMapsZoneRatesLoader nutrientMapsZoneRatesLoader,
            SoilTestInterpretationModelEldafen soilTestInterpretationModelEldafen,
            SoilTestInterpretationModelBeldavio soilTestInterpretationModelBeldavio,
            IYPPNutrientMapsDateCalculator yppNutrientMapsDateCalculator,
            NutrientMapGridSaver nutrientMapGridSaver,
            INutrientGridCalculator nutrientGridCalculator)
        {
            _NutrientMapsZoneRatesLoader = nutrientMapsZoneRatesLoader;
            _soilTestInterpretationModelEldafen = soilTestInterpretationModelEldafen;
            _soilTestInterpretationModelBeldavio = soilTestInterpretationModelBeldavio;
            _yppNutrientMapsDateCalculator = yppNutrientMapsDateCalculator;
            _nutrientMapGridSaver = nutrientMapGridSaver;
            _nutrientGridCalculator = nutrientGridCalculator;
        }

        public async Task<AutoGenerateYPPResult> AutoGenerateNutrientMaps(
            AutoGenerateYPPSettings autoGenerateYppSettings,
            ICropPlanting cropPlanting,
            IClientDeviceUser clientDeviceUser,
            SwatMapGrid swatMapGrid,
            IFileSyncTopicBase gkFieldTopic)
        {
            var autoGenerateYppResult = new AutoGenerateYPPResult();

            // A dry run returns before any file is written or any summary image is changed.
            if (autoGenerateYppSettings.DryRun)
            {
                return autoGenerateYppResult;
            }

            // The legend and all the maps are produced one after another; nothing is awaited.
            AutoGenerateNutrientMapLegend(autoGenerateYppSettings, cropPlanting);
            AutoGenerateAllNutrientMaps(autoGenerateYppSettings, swatMapGrid, cropPlanting, gkFieldTopic);

            return autoGenerateYppResult;
        }

        private void AutoGenerateNutrientMapLegend(AutoGenerateYPPSettings autoGenerateYppSettings, ICropPlanting cropPlanting)
        {
            // The legend image is per planting and is shared by all the nutrient maps.
            var summaryImage = ICropPlantingSummaryImagesManager.YPPSoilTestSummaryLegend(cropPlanting);
            // The legend is regenerated only when it is missing or overwriting is turned on.
            if (ICropPlantingSummaryImagesManager.MapExists(summaryImage) && !autoGenerateYppSettings.OverwriteYPPCharts)
            {
                //exists already, don't overwrite
                return;
            }

            // The temp folder lives until the end of this method, so the PNG must be saved onto
            // the summary image before it returns.
            using var tempFilesFolder = new DisposableTempFilesFolder();
            var pngFilePath = Path.Combine(tempFilesFolder.FolderPath, "soilstestsummarylegend.png");
            var mapLegendWithLabelsGenerator = new MultiZoneColoredMapLegendWithLabelsGenerator();
            // Five entries each, with words only at the two ends, so the legend reads Low at one
            // end and High at the other.
            var zoneLabels = new List<string> { "", "", "", "", "" };
            var leftVarNames = new[] { "Low", "", "", "", "High" };
            SKColor[] legendColors = SoilTestsLowToHighLegendColors.SKColorList_V2_5Colors().ToArray();
            mapLegendWithLabelsGenerator.GenerateMultiZoneLegend(
                zoneLabels,
                leftVarNames.ToList(),
                legendColors, "", pngFilePath, "", 80, false);
            
            // The image is stored only if the generator actually wrote the file; otherwise the
            // existing image stays as it is.
            if (File.Exists(pngFilePath))
                summaryImage.SetFilePathAndSave(pngFilePath);
        }

        private void AutoGenerateAllNutrientMaps(AutoGenerateYPPSettings autoGenerateYppSettings, SwatMapGrid swatMapGrid, ICropPlanting cropPlanting, IFileSyncTopicBase gkFieldTopic)
        {
            // Called once here, before any nutrient grid is calculated from swatMapGrid, so every
            // map sees the same zone bounds.
            GridZoneBoundsUpdater.DetermineZoneBounds(swatMapGrid);

            var field = cropPlanting.IField;
            // The calculator in this document returns noon on June 15 of the planting's crop year
            // and does not use the field.
            var dateToBaseTheNutrientsOn = _yppNutrientMapsDateCalculator.FigureOutTheDateToBaseTheNutrientsOn(field, cropPlanting);
            // One load serves all nine nutrients; each call below takes its own member of this
            // result.
            var nutrientMapsZoneRates = _NutrientMapsZoneRatesLoader.GetZoneRates(field, dateToBaseTheNutrientsOn);
            // When the planting has no first crop, an empty name is passed to the colour range
            // lookup.
            var cropName  = ICropPlanting_Manager.GetFirstCrop(cropPlanting)?.CropName ?? "";

            // Each call pairs the generic nutrient type with a matching instance, a summary image
            // slot and zone values; the calls are independent, so a skipped map does not affect
            // the rest.
            AutoGenerateNutrientMap<Nutrient_N>(
                autoGenerateYppSettings,
                swatMapGrid,
                new Nutrient_N(),
                ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapN(cropPlanting),
                nutrientMapsZoneRates.NutrientValuesByZoneN, cropName,
                cropPlanting, gkFieldTopic);

            AutoGenerateNutrientMap<Nutrient_P>(
                autoGenerateYppSettings,
                swatMapGrid,
                new Nutrient_P(),
                ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapP(cropPlanting),
                nutrientMapsZoneRates.NutrientValuesByZoneP, cropName,
                cropPlanting, gkFieldTopic);

            AutoGenerateNutrientMap<Nutrient_K>(
                autoGenerateYppSettings,
                swatMapGrid,
                new Nutrient_K(),
                ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapK(cropPlanting),
                nutrientMapsZoneRates.NutrientValuesByZoneK, cropName,
                cropPlanting, gkFieldTopic);

            AutoGenerateNutrientMap<Nutrient_S>(
                autoGenerateYppSettings,
                swatMapGrid,
                new Nutrient_S(),
                ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapS(cropPlanting),
                nutrientMapsZoneRates.NutrientValuesByZoneS, cropName,
                cropPlanting, gkFieldTopic);

            AutoGenerateNutrientMap<Nutrient_OM>(
                autoGenerateYppSettings,
                swatMapGrid,
                new Nutrient_OM(),
                ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapOM(cropPlanting),
                nutrientMapsZoneRates.NutrientValuesByZoneOM, cropName,
                cropPlanting, gkFieldTopic);

            AutoGenerateNutrientMap<Nutrient_pH>(
                autoGenerateYppSettings,
                swatMapGrid,
                new Nutrient_pH(),
                ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapPH(cropPlanting),
                nutrientMapsZoneRates.NutrientValuesByZonePH, cropName,
                cropPlanting, gkFieldTopic);

            AutoGenerateNutrientMap<Nutrient_Salinity>(
                autoGenerateYppSettings,
                swatMapGrid,
                new Nutrient_Salinity(),
                ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapSalinity(cropPlanting),
                nutrientMapsZoneRates.NutrientValuesByZoneSalinity, cropName,
                cropPlanting, gkFieldTopic);

            AutoGenerateNutrientMap<Nutrient_Zn>(
                autoGenerateYppSettings,
                swatMapGrid,
                new Nutrient_Zn(),
                ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapZn(cropPlanting),
                nutrientMapsZoneRates.NutrientValuesByZoneZn, cropName,
                cropPlanting, gkFieldTopic);

            AutoGenerateNutrientMap<Nutrient_Cu>(
                autoGenerateYppSettings,
                swatMapGrid,
                new Nutrient_Cu(),
                ICropPlantingSummaryImagesManager.YPPSoilTestSummaryNutrientMapCu(cropPlanting),
                nutrientMapsZoneRates.NutrientValuesByZoneCu, cropName,
                cropPlanting, gkFieldTopic);
        }

        /// <summary>
        /// Draws one nutrient map. TNutrient picks the grid calculation, and the nutrient instance
        /// supplies the abbreviation and the colour range lookup, so callers pass an instance of
        /// the same type.
        /// </summary>
        private void AutoGenerateNutrientMap<TNutrient>(
            AutoGenerateYPPSettings autoGenerateYppSettings,
            SwatMapGrid swatMapGrid,
            Nutrient nutrient,
            ICropPlantingSummaryImage nutrientMapSummaryImage,
            NutrientValuesByZone nutrientValuesByZone,
            string cropName,
            ICropPlanting cropPlanting,
            IFileSyncTopicBase gkFieldTopic)
            where TNutrient : Nutrient, new()
        {
            // The abbreviation keeps each temp file name distinct, as in nutrientMap_pH.png.
            string nutrientShortName = nutrient.Abbrev;

            // Same skip rule as the legend: an existing map is kept unless overwriting is on.
            if (ICropPlantingSummaryImagesManager.MapExists(nutrientMapSummaryImage) && !autoGenerateYppSettings.OverwriteYPPCharts)
            {
                //exists already, don't overwrite
                return;
            }

            // Disposed at the end of this method, after the image has been stored.
            using var tempFilesFolder = new DisposableTempFilesFolder();
            var pngFilePath = Path.Combine(tempFilesFolder.FolderPath, "nutrientMap_" + nutrientShortName + ".png");
            var soilTestNutrientGrid = _nutrientGridCalculator.CalculateNutrientGrid<TNutrient>(swatMapGrid, nutrientValuesByZone);
            // Colour ranges come from the Beldavio interpretation model and depend on the crop
            // name as well as the nutrient.
            GridThematicRange gridThematicRange = _soilTestInterpretationModelBeldavio.GetSoilTestInterpretationGridThematicRange<Nutrient>(nutrient, cropName);
            // Each grid value gets the colour of the thematic range it falls in.
            var gridColorizer = new GridColorMapper_ThematicRange(gridThematicRange);
            SurferGridToBitmapConverter.SaveAsJpg(soilTestNutrientGrid, gridColorizer, pngFilePath);

            // The raw grid is saved as well only when asked, using the same thematic range as the
            // picture and the caller's suffix.
            if (autoGenerateYppSettings.SaveNutrientGrids)
            {
                _nutrientMapGridSaver.SaveGrid(soilTestNutrientGrid, nutrient, gridThematicRange, cropPlanting, gkFieldTopic, autoGenerateYppSettings.GridSavingSuffix);
            }

            // If no image file was produced, the summary image is left unchanged.
            if (File.Exists(pngFilePath))
                nutrientMapSummaryImage.SetFilePathAndSave(pngFilePath);
        }
    }
}
