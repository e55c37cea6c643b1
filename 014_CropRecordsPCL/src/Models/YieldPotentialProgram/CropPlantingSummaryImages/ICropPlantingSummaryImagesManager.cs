/*
 * Extension methods that turn crop plantings into their stored summary images and inspect those
 * images' file references. Two helpers work on one ICropPlantingSummaryImage: MapExists checks, in
 * order, that the image record is stored, its file reference is present and stored, and the
 * reference ID is not Guid.Empty; GetImagePathFromCropPlantingSummaryImage returns the reference's
 * disk path or an empty string. Every other method is a fixed lookup on an ICropPlanting that
 * hands GetICropPlantingSummaryImage a literal group key and image key. A typical caller fetches
 * an image through an accessor, tests MapExists, then asks for the path.
 */
using System;

namespace CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages
{
    public static class ICropPlantingSummaryImagesManager
    {
        /// <summary>
        /// Only the file reference's own ExistsInDatabase flag is checked here; the image record's
        /// flag and a Guid.Empty reference ID are not, so calling MapExists first is how a caller
        /// rules those out before using the path.
        /// </summary>
        public static string GetImagePathFromCropPlantingSummaryImage(this ICropPlantingSummaryImage cropPlantingSummaryImage)
        {
            var mapFile = cropPlantingSummaryImage.SummaryImageFileReference;
            // An unsaved reference gives back an empty string instead of a path, so callers should
            // test for empty before touching the disk.
            if (!mapFile.ExistsInDatabase) { return ""; }
            return mapFile.GetPathOnDisk();
        }
        /// <summary>
        /// Returns true only when all four gates pass; the null test comes before
        /// map.ExistsInDatabase is read, so a missing reference returns false instead of throwing.
        /// Example: a stored image whose stored reference has ID Guid.Empty gets past three gates
        /// and returns false at the last one.
        /// </summary>
        public static bool MapExists(this ICropPlantingSummaryImage cropPlantingSummaryImage)
        {
            if (!cropPlantingSummaryImage.ExistsInDatabase)
            {
                return false;
            }
            var map = cropPlantingSummaryImage.SummaryImageFileReference;
            if (map == null) { return false; }
            if (!map.ExistsInDatabase) { return false; }
            return map.FileReferenceID != Guid.Empty;
        }
        /// <summary>
        /// The first argument of each lookup below picks the image set and the second picks the
        /// image in it. YPPYieldMaps covers the yield map and legend, two by-zone charts, the
        /// target yield map and legend and the actual-versus-target chart here, plus three
        /// target-yield-achieved entries further down.
        /// </summary>
        public static ICropPlantingSummaryImage YPPYieldMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPYieldMaps", "YieldMap");
        }
        public static ICropPlantingSummaryImage YPPYieldMapLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPYieldMaps", "YieldMapLegend");
        }
        public static ICropPlantingSummaryImage YPPYieldByZoneChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPYieldMaps", "YieldByZoneChart");
        }
        public static ICropPlantingSummaryImage YPPYieldVsFarmAverageByZoneChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPYieldMaps", "YieldVsFarmAverageByZoneChart");
        }
        public static ICropPlantingSummaryImage YPPTargetYieldMapLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPYieldMaps", "TargetYieldMapLegend");
        }
        public static ICropPlantingSummaryImage YPPTargetYieldMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPYieldMaps", "TargetYieldMap");
        }
        /// <summary>
        /// Unlike the YieldMap keys above, this image key repeats the method name with its YPP
        /// prefix, so the keys inside one group follow no single naming pattern.
        /// </summary>
        public static ICropPlantingSummaryImage YPPActualVsTargetYieldChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPYieldMaps", "YPPActualVsTargetYieldChart");
        }
        /// <summary>
        /// The YPPSwatMap set holds a legend, the map and a field variability chart; the first two
        /// image keys drop the YPP prefix that the third keeps.
        /// </summary>
        public static ICropPlantingSummaryImage YPPSwatMapLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPSwatMap", "SwatMapLegend");
        }
        public static ICropPlantingSummaryImage YPPSwatMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPSwatMap", "SwatMap");
        }
        public static ICropPlantingSummaryImage YPPFieldVariabilityByZoneChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPSwatMap", "YPPFieldVariabilityByZoneChart");
        }
        /// <summary>
        /// These three accessors go back to the YPPYieldMaps group even though they sit after the
        /// swat entries, so a change to that group key has to cover both runs.
        /// </summary>
        public static ICropPlantingSummaryImage YPPTargetYieldAchievedMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPYieldMaps", "TargetYieldAchievedMap");
        }
        public static ICropPlantingSummaryImage YPPTargetYieldAchievedMapLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPYieldMaps", "TargetYieldAchievedMapLegend");
        }
        /// <summary>
        /// This image key carries the YPP prefix, while the two target-yield-achieved keys just
        /// above do not.
        /// </summary>
        public static ICropPlantingSummaryImage YPPTargetYieldAchievedByAcresChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPYieldMaps", "YPPTargetYieldAchievedByAcresChart");
        }
        /// <summary>
        /// The in-season satellite set holds one legend, three numbered maps and a
        /// biomass-versus-yield-by-zone entry, and each image key here equals its method name.
        /// </summary>
        public static ICropPlantingSummaryImage YPPInSeasonSatelliteImageryLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPInSeasonSatelliteImagery", "YPPInSeasonSatelliteImageryLegend");
        }
        /// <summary>
        /// Map1, Map2 and Map3 differ only in the trailing digit of the image key, so reordering
        /// them means swapping those strings.
        /// </summary>
        public static ICropPlantingSummaryImage YPPInSeasonSatelliteImageryMap1(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPInSeasonSatelliteImagery", "YPPInSeasonSatelliteImageryMap1");
        }
        public static ICropPlantingSummaryImage YPPInSeasonSatelliteImageryMap2(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPInSeasonSatelliteImagery", "YPPInSeasonSatelliteImageryMap2");
        }
        public static ICropPlantingSummaryImage YPPInSeasonSatelliteImageryMap3(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPInSeasonSatelliteImagery", "YPPInSeasonSatelliteImageryMap3");
        }
        public static ICropPlantingSummaryImage YPPFieldBiomassVsYieldByZone(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPInSeasonSatelliteImagery", "YPPFieldBiomassVsYieldByZone");
        }
        /// <summary>
        /// In the YPPQualeVexSummary set the image keys are bare names such as Legend and
        /// SpringMap, so the group key alone sets them apart; the set has a legend and spring,
        /// harvest and end-of-season maps.
        /// </summary>
        public static ICropPlantingSummaryImage YPPQualeVexSummaryLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPQualeVexSummary", "Legend");
        }
        public static ICropPlantingSummaryImage YPPQualeVexSummarySpringMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPQualeVexSummary", "SpringMap");
        }
        public static ICropPlantingSummaryImage YPPQualeVexSummaryHarvestMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPQualeVexSummary", "HarvestMap");
        }
        public static ICropPlantingSummaryImage YPPQualeVexSummaryEndOfSeasonMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPQualeVexSummary", "EndOfSeasonMap");
        }
        /// <summary>
        /// The storage deficit set's legend and map keys carry a Water prefix that the method names
        /// lack, while its third key, for the moisture-needed entry, repeats the method name in
        /// full.
        /// </summary>
        public static ICropPlantingSummaryImage YPPQualeVexStorageDeficitMapLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPQualeVexStorageDeficit", "WaterStorageDeficitMapLegend");
        }
        public static ICropPlantingSummaryImage YPPQualeVexStorageDeficitMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPQualeVexStorageDeficit", "WaterStorageDeficitMap");
        }
        public static ICropPlantingSummaryImage YPPQualeVexMoistureNeededToReachFieldCapacity(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPQualeVexStorageDeficit", "YPPQualeVexMoistureNeededToReachFieldCapacity");
        }
        /// <summary>
        /// The reference maps set has a legend plus wilting point, field capacity and saturation
        /// point maps, each image key equal to its method name.
        /// </summary>
        public static ICropPlantingSummaryImage YPPQualeVexReferenceMapsLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPQualeVexReferenceMaps", "YPPQualeVexReferenceMapsLegend");
        }
        public static ICropPlantingSummaryImage YPPQualeVexReferenceMapWiltingPoint(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPQualeVexReferenceMaps", "YPPQualeVexReferenceMapWiltingPoint");
        }
        public static ICropPlantingSummaryImage YPPQualeVexReferenceMapFieldCapacity(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPQualeVexReferenceMaps", "YPPQualeVexReferenceMapFieldCapacity");
        }
        public static ICropPlantingSummaryImage YPPQualeVexReferenceMapSaturationPoint(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPQualeVexReferenceMaps", "YPPQualeVexReferenceMapSaturationPoint");
        }
        /// <summary>
        /// The ideal volumetric water content set pairs a legend and a map with a by-zone chart,
        /// and its keys equal the method names.
        /// </summary>
        public static ICropPlantingSummaryImage YPPIdealVolumetricWaterContentLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPIdealVolumetricWaterContent", "YPPIdealVolumetricWaterContentLegend");
        }
        public static ICropPlantingSummaryImage YPPIdealVolumetricWaterContentMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPIdealVolumetricWaterContent", "YPPIdealVolumetricWaterContentMap");
        }
        public static ICropPlantingSummaryImage YPPIdealVolumetricWaterContentByZoneChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPIdealVolumetricWaterContent", "YPPIdealVolumetricWaterContentByZoneChart");
        }

        /// <summary>
        /// Multi-year yield: a legend, a map and two charts, one averaged by zone and one split by
        /// zone and crop.
        /// </summary>
        public static ICropPlantingSummaryImage YPPMultiYearYieldMapLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPMultiYearYield", "YPPMultiYearYieldMapLegend");
        }
        public static ICropPlantingSummaryImage YPPMultiYearYieldMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPMultiYearYield", "YPPMultiYearYieldMap");
        }
        public static ICropPlantingSummaryImage YPPMultiYearYieldByZoneAvgChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPMultiYearYield", "YPPMultiYearYieldByZoneAvgChart");
        }
        public static ICropPlantingSummaryImage YPPMultiYearYieldByZoneByCropChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPMultiYearYield", "YPPMultiYearYieldByZoneByCropChart");
        }
        /// <summary>
        /// Multi-year stability: a legend, a map, a stability-versus-yield chart and a
        /// field-versus-farm chart, all under one group key.
        /// </summary>
        public static ICropPlantingSummaryImage YPPMultiYearStabilityMapLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPMultiYearStability", "YPPMultiYearStabilityMapLegend");
        }
        public static ICropPlantingSummaryImage YPPMultiYearStabilityMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPMultiYearStability", "YPPMultiYearStabilityMap");
        }
        public static ICropPlantingSummaryImage YPPMultiYearStabilityVsYieldByZoneChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPMultiYearStability", "YPPMultiYearStabilityVsYieldByZoneChart");
        }
        public static ICropPlantingSummaryImage YPPFieldVsFarmStabilityByZoneChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPMultiYearStability", "YPPFieldVsFarmStabilityByZoneChart");
        }
        /// <summary>
        /// Annual yield keeps a legend and a map for each of three slots (two years ago, one year
        /// ago, this year), giving six entries whose image keys differ only in the slot words.
        /// </summary>
        public static ICropPlantingSummaryImage YPPAnnualYieldMapTwoYearsAgoLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPAnnualYield", "YPPAnnualYieldMapTwoYearsAgoLegend");
        }
        public static ICropPlantingSummaryImage YPPAnnualYieldMapTwoYearsAgoMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPAnnualYield", "YPPAnnualYieldMapTwoYearsAgoMap");
        }
        public static ICropPlantingSummaryImage YPPAnnualYieldMapOneYearAgoLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPAnnualYield", "YPPAnnualYieldMapOneYearAgoLegend");
        }
        public static ICropPlantingSummaryImage YPPAnnualYieldMapOneYearAgoMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPAnnualYield", "YPPAnnualYieldMapOneYearAgoMap");
        }
        public static ICropPlantingSummaryImage YPPAnnualYieldMapThisYearLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPAnnualYield", "YPPAnnualYieldMapThisYearLegend");
        }
        public static ICropPlantingSummaryImage YPPAnnualYieldMapThisYearMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YPPAnnualYield", "YPPAnnualYieldMapThisYearMap");
        }
        /// <summary>
        /// This group key has no YPP prefix though its image keys do; the canola variant further
        /// down uses its own group key, so its three entries sit under different pairs from these.
        /// </summary>
        public static ICropPlantingSummaryImage YPPNitrogenUseEfficiencyLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("NitrogenUseEfficiency", "YPPNitrogenUseEfficiencyLegend");
        }
        public static ICropPlantingSummaryImage YPPNitrogenUseEfficiencyMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("NitrogenUseEfficiency", "YPPNitrogenUseEfficiencyMap");
        }
        public static ICropPlantingSummaryImage YPPNitrogenUseEfficiencyByZoneChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("NitrogenUseEfficiency", "YPPNitrogenUseEfficiencyByZoneChart");
        }
        /// <summary>
        /// The YieldvsProtein group, with its lowercase v kept exactly as written, holds a protein
        /// map and legend, a yield-versus-protein map and legend, and a by-zone chart.
        /// </summary>
        public static ICropPlantingSummaryImage YPPProteinMapLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YieldvsProtein", "YPPProteinMapLegend");
        }
        public static ICropPlantingSummaryImage YPPProteinMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YieldvsProtein", "YPPProteinMap");
        }
        public static ICropPlantingSummaryImage YPPYieldvsProteinMapLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YieldvsProtein", "YPPYieldvsProteinMapLegend");
        }
        public static ICropPlantingSummaryImage YPPYieldvsProteinMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YieldvsProtein", "YPPYieldvsProteinMap");
        }
        public static ICropPlantingSummaryImage YPPYieldvsProteinByZoneChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("YieldvsProtein", "YPPYieldvsProteinByZoneChart");
        }
        /// <summary>
        /// Canola nitrogen use efficiency mirrors the set above with a legend, a map and a by-zone
        /// chart, and Canola appears in both its group key and its image keys.
        /// </summary>
        public static ICropPlantingSummaryImage YPPNitrogenUseEfficiencyCanolaLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("NitrogenUseEfficiencyCanola", "YPPNitrogenUseEfficiencyCanolaLegend");
        }
        public static ICropPlantingSummaryImage YPPNitrogenUseEfficiencyCanolaMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("NitrogenUseEfficiencyCanola", "YPPNitrogenUseEfficiencyCanolaMap");
        }
        public static ICropPlantingSummaryImage YPPNitrogenUseEfficiencyCanolaByZoneChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("NitrogenUseEfficiencyCanola", "YPPNitrogenUseEfficiencyCanolaByZoneChart");
        }
        /// <summary>
        /// SoilTestSummary is the largest set, with twelve accessors: one legend, nine nutrient
        /// maps told apart by the suffix N, P, K, S, OM, PH, Cu, Zn or Salinity, and a
        /// correlation-to-yield chart with its own legend.
        /// </summary>
        public static ICropPlantingSummaryImage YPPSoilTestSummaryLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("SoilTestSummary", "YPPSoilTestSummaryLegend");
        }
        /// <summary>
        /// Each nutrient map below differs only in its suffix, so adding a nutrient means a new
        /// accessor with a new suffixed key in this group.
        /// </summary>
        public static ICropPlantingSummaryImage YPPSoilTestSummaryNutrientMapN(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("SoilTestSummary", "YPPSoilTestSummaryNutrientMapN");
        }
        public static ICropPlantingSummaryImage YPPSoilTestSummaryNutrientMapP(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("SoilTestSummary", "YPPSoilTestSummaryNutrientMapP");
        }
        public static ICropPlantingSummaryImage YPPSoilTestSummaryNutrientMapK(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("SoilTestSummary", "YPPSoilTestSummaryNutrientMapK");
        }
        public static ICropPlantingSummaryImage YPPSoilTestSummaryNutrientMapS(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("SoilTestSummary", "YPPSoilTestSummaryNutrientMapS");
        }
        public static ICropPlantingSummaryImage YPPSoilTestSummaryNutrientMapOM(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("SoilTestSummary", "YPPSoilTestSummaryNutrientMapOM");
        }
        public static ICropPlantingSummaryImage YPPSoilTestSummaryNutrientMapPH(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("SoilTestSummary", "YPPSoilTestSummaryNutrientMapPH");
        }
        public static ICropPlantingSummaryImage YPPSoilTestSummaryNutrientMapCu(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("SoilTestSummary", "YPPSoilTestSummaryNutrientMapCu");
        }
        public static ICropPlantingSummaryImage YPPSoilTestSummaryNutrientMapZn(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("SoilTestSummary", "YPPSoilTestSummaryNutrientMapZn");
        }
        public static ICropPlantingSummaryImage YPPSoilTestSummaryNutrientMapSalinity(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("SoilTestSummary", "YPPSoilTestSummaryNutrientMapSalinity");
        }
        /// <summary>
        /// The legend for this chart, fetched by the next accessor, has a different key from the
        /// group legend at the top of this set.
        /// </summary>
        public static ICropPlantingSummaryImage YPPSoilTestSummaryCorrelationToYieldChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("SoilTestSummary", "YPPSoilTestSummaryCorrelationToYieldChart");
        }
        public static ICropPlantingSummaryImage YPPSoilTestSummaryCorrelationToYieldChartLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("SoilTestSummary", "YPPSoilTestSummaryCorrelationToYieldChartLegend");
        }
        /// <summary>
        /// ElnoRexSummary holds a legend, three numbered maps, a map-versus-yield entry and a
        /// correlation report, and each key equals its method name.
        /// </summary>
        public static ICropPlantingSummaryImage YPPElnoRexSummaryLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("ElnoRexSummary", "YPPElnoRexSummaryLegend");
        }
        public static ICropPlantingSummaryImage YPPElnoRexSummaryMap1(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("ElnoRexSummary", "YPPElnoRexSummaryMap1");
        }
        public static ICropPlantingSummaryImage YPPElnoRexSummaryMap2(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("ElnoRexSummary", "YPPElnoRexSummaryMap2");
        }
        public static ICropPlantingSummaryImage YPPElnoRexSummaryMap3(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("ElnoRexSummary", "YPPElnoRexSummaryMap3");
        }
        public static ICropPlantingSummaryImage YPPElnoRexSummaryElnoRexMapVsYield(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("ElnoRexSummary", "YPPElnoRexSummaryElnoRexMapVsYield");
        }
        public static ICropPlantingSummaryImage YPPElnoRexSummaryCorrelationReport(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("ElnoRexSummary", "YPPElnoRexSummaryCorrelationReport");
        }
        /// <summary>
        /// ProfitMap holds a legend, the profit map and two charts, one comparing actual with
        /// expected profit and one comparing expenses with income.
        /// </summary>
        public static ICropPlantingSummaryImage YPPProfitMapLegend(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("ProfitMap", "YPPProfitMapLegend");
        }
        /// <summary>
        /// The method is spelled Ypp but the image key stays YPPProfitMap; only the key string
        /// reaches the lookup, not the method name.
        /// </summary>
        public static ICropPlantingSummaryImage YppProfitMap(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("ProfitMap", "YPPProfitMap");
        }
        public static ICropPlantingSummaryImage YppActualVsExpectedProfitChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("ProfitMap", "YPPActualVsExpectedProfitChart");
        }
        public static ICropPlantingSummaryImage YppExpensesVsIncomeChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("ProfitMap", "YPPExpensesVsIncomeChart");
        }
        /// <summary>
        /// WeatherStation is a one-entry group that holds only this summary chart.
        /// </summary>
        public static ICropPlantingSummaryImage YPPWeatherStationSummaryChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("WeatherStation", "YPPWeatherStationSummaryChart");
        }
        /// <summary>
        /// RootActivity holds two charts: this summary chart and the dated one below it.
        /// </summary>
        public static ICropPlantingSummaryImage YPPRootActivitySummaryChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("RootActivity", "YPPRootActivitySummaryChart");
        }
        public static ICropPlantingSummaryImage YPPRootActivitySummaryDateChart(this ICropPlanting cropPlanting)
        {
            return cropPlanting.GetICropPlantingSummaryImage("RootActivity", "YPPRootActivitySummaryDateChart");
        }
    }
}
