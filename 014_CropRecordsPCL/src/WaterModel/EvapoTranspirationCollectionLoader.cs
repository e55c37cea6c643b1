/*
 * Builds an EvapotranspirationCollection for a field over several selected soil depths. It first
 * gathers EvapotranspirationArgs from the field and planting hydrology, the weather and the zone
 * acres. It then initializes a container-resolved collection with those args and writes them to
 * the diagnostics directory. For each zone, it adds soil water properties for every depth layer,
 * then adds one Evapotranspiration per day that has weather. If any day produces an empty snapshot
 * collection, the whole result is null instead of a partial collection.
 */
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CropRecordsPCL.WaterModel;
[SRDISingleton]
public class EvapoTranspirationCollectionLoader
{
    private readonly ILogger<EvapoTranspirationCollectionLoader> _logger;
    private readonly IServiceProvider _serviceProvider;
    private readonly SwatMapsGridFileAndZoneLocator _swatMapsGridFileAndZoneLocator;

    public EvapoTranspirationCollectionLoader(ILogger<EvapoTranspirationCollectionLoader> logger, SwatMapsGridFileAndZoneLocator swatMapsGridFileAndZoneLocator, IServiceProvider serviceProvider)
    {
		_serviceProvider = serviceProvider;
        _logger = logger;
        _swatMapsGridFileAndZoneLocator = swatMapsGridFileAndZoneLocator;
    }

    public async Task<EvapotranspirationCollection?> LoadEvapoTranspirationCollectionForMultipleDepths(
    List<string> selectedHydrologyDepthsInInches, HydrologyMap_FieldInfo hydrologyMapFieldInfo, List<HydrologyZoneSoilCompositionsAtDepth> zoneDataPointsAtDepths,
    DailyWeatherCollection dailyWeatherBeforeFarmingSeasonEnd, HourlyWeatherCollection hourlyWeatherBeforeFarmingSeasonEnd,
    QualeVexDiagnosticsDirectory qualeVexDiagnosticsDirectory, string zoneMapPath, bool entireBucket)
    {
        // The zone count is fixed at 10, so each entry of zoneDataPointsAtDepths must be indexable
        // by zone numbers 1 to 10.
        int numberOfZones = 10;
        int numberOfDays = dailyWeatherBeforeFarmingSeasonEnd.Count;

        EvapotranspirationArgs evapotranspirationArgs;

        // The args must exist before init, because later steps read them back through
        // evapotranspirationCollection.EvapotranspirationArgs.
        evapotranspirationArgs = await LoadEvapotranspirationArgs(hydrologyMapFieldInfo, dailyWeatherBeforeFarmingSeasonEnd, hourlyWeatherBeforeFarmingSeasonEnd, zoneMapPath);

        var evapotranspirationCollection = _serviceProvider.GetRequiredService<EvapotranspirationCollection>();
        evapotranspirationCollection.init(numberOfZones, evapotranspirationArgs);

        QualeVexDiagnosticsDirectory_EvapoTranspirationArgs_Writer.WriteEvapotranspirationArgs(qualeVexDiagnosticsDirectory, evapotranspirationArgs);

        var foundError = false;

        for (var z = 1; z <= numberOfZones; z++)
        {
            // A zone's soil layers are added before its days, and the depths returned here are
            // reused for every day of that zone.
            var layerDepths = LoadSoilWaterPropertiesForZone(selectedHydrologyDepthsInInches, zoneDataPointsAtDepths, z, evapotranspirationCollection, qualeVexDiagnosticsDirectory, entireBucket);

            // Days run from 1 to Count. A day whose weather lookup returns null is skipped without
            // being counted as an error.
            for (int day = 1; day <= numberOfDays; day++)
            {
                var weatherForDay = dailyWeatherBeforeFarmingSeasonEnd.GetWeatherDetailsForThisInterval(day);
                if (weatherForDay != null)
                    foundError |= LoadDailyEvapotranpirationsForZoneOnDay(selectedHydrologyDepthsInInches, z, evapotranspirationCollection, qualeVexDiagnosticsDirectory, weatherForDay, day, layerDepths);
            }
        }

        return foundError ? null : evapotranspirationCollection;
    }

    private async Task<EvapotranspirationArgs> LoadEvapotranspirationArgs(HydrologyMap_FieldInfo hydrologyMapFieldInfo, DailyWeatherCollection dailyWeatherBeforeFarmingSeasonEnd, HourlyWeatherCollection hourlyWeatherBeforeFarmingSeasonEnd, string zoneMapPath)
    {
        var cropSeedType = hydrologyMapFieldInfo.CropPlantingHydrology.CropSeedType;
        var topicAdapterRelatedRecord = hydrologyMapFieldInfo.GKFieldTopicAdapter;
        // Zone acres are read from the zone map at zoneMapPath through the locator. ChooseCropType
        // below throws if the crop cannot be resolved.
        var swatZoneAcres = await _swatMapsGridFileAndZoneLocator.GetSwatZoneAcres(topicAdapterRelatedRecord, zoneMapPath);
        var cropType = ChooseCropType(cropSeedType);
        var irrigationMethodName = hydrologyMapFieldInfo.FieldHydrology.IrrigationMethod;
        var fieldHydrology = hydrologyMapFieldInfo.FieldHydrology;
        var plantingHydrology = hydrologyMapFieldInfo.CropPlantingHydrology;

        var elevation__m = hydrologyMapFieldInfo.AltitudeInMeters;

        // A first-day root depth of 0 is treated as unset and replaced with 0.3 m. The
        // hundredth-day depth is taken from the crop type's maximum rooting depth.
        var evapotranspirationArgs = new EvapotranspirationArgs()
        {
            IrrigationMethodName = irrigationMethodName,
            CurrentIrrigationMethod = IrrigationMethodLoader.GetIrrigationMethodByName(irrigationMethodName),
            CropSeedType = cropSeedType,
            Latitude = fieldHydrology.Lat,
            Longitude = fieldHydrology.Lon,
            ReintroduceStreamLines = fieldHydrology.ReintroduceStreamLines,
            ReintroduceStreamLinesPixelBuffer = fieldHydrology.ReintroduceStreamLinesPixelBuffer,
            SeedDate = plantingHydrology.CropSeedDate,
            UseKeithSaxtonsModel = fieldHydrology.CalculateTexturesUsingSaxton,
            DailyWeather = dailyWeatherBeforeFarmingSeasonEnd,
            HourlyWeather = hourlyWeatherBeforeFarmingSeasonEnd,
            RootZoneDepthOnFirstDay = plantingHydrology.RootZoneDepthOnFirstDay_m == 0 ? 0.3 : plantingHydrology.RootZoneDepthOnFirstDay_m,
            RootZoneDepthOnHundredthDay = cropType.RootingDepthMaxOfMax,
            CurrentCropType = cropType,
            ECe_Assumed_EC_of_soil_water__dS_per_m = plantingHydrology.ECe_Assumed_EC_of_soil_water_dS_per_m,
            ECe_Threshold__dS_per_m = plantingHydrology.ECe_Threshold_dS_per_m,
            Maximum_theoretical_yield_corresponding_to_Etc__bushels_per_acre = plantingHydrology.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre,
            CalculateAvailableWaterUsingTopLayerOnly = plantingHydrology.TopLayerAvailableWaterOnly,
            CalculateETUsingTopLayerOnly = plantingHydrology.TopLayerETOnly,
            CroppingSystem = plantingHydrology.CroppingSystem,
            SurfaceManagement = plantingHydrology.SurfaceManagement,
            HydrologicCondition = plantingHydrology.HydrologicCondition,
            SwatZoneAcres = swatZoneAcres,
            Elevation__m = elevation__m,
            WeatherStationSwatZone = hydrologyMapFieldInfo.WeatherStationSwatZone,
            ZoneFactor = plantingHydrology.ZoneFactor
        };
        return evapotranspirationArgs;
    }

    private bool LoadDailyEvapotranpirationsForZoneOnDay(List<string> hydrologyDepthsInInches, int zone, EvapotranspirationCollection evapotranspirationCollection, QualeVexDiagnosticsDirectory qualeVexDiagnosticsDirectory, DailyWeather weatherForDay, int day, List<double> layerDepths)
    {
        // The layer count comes from the depth selections, so it must match the length of
        // layerDepths, which the layer collection reads per layer.
        var numLayers = hydrologyDepthsInInches.Count;

        var evapotranspirationArgs = evapotranspirationCollection.EvapotranspirationArgs;
        // Each zone and day gets a new instance from the container. Init has to run before
        // InitializeLayerCollection.
        var evapotranspiration = _serviceProvider.GetRequiredService<Evapotranspiration>();
        evapotranspiration.Init(qualeVexDiagnosticsDirectory, weatherForDay, numLayers, day);
        evapotranspiration.InitializeLayerCollection(layerDepths);

        // Only the zone is passed here, because the day is already set inside the instance by
        // Init.
        evapotranspirationCollection.Add(evapotranspiration, zone);

        // An error means DailySnapshotCollection ended up with no entries.
        var foundError = evapotranspiration.DailySnapshotCollection.Count < 1;
        return foundError;
    }

    private List<double> LoadSoilWaterPropertiesForZone(List<string> hydrologyDepthsInInches, List<HydrologyZoneSoilCompositionsAtDepth> layerDataPoints,
    int zone, EvapotranspirationCollection evapotranspirationCollection, QualeVexDiagnosticsDirectory? qualeVexDiagnosticsDirectory, bool entireBucket)
    {
        List<double> layerDepths = new();

        int numRecords = hydrologyDepthsInInches.Count;

        // Depth selections are matched to layerDataPoints by position, so both lists must be in
        // the same order and layerDataPoints must be at least as long.
        for (int i = 0; i < numRecords; i++)
        {
            HydrologyZoneSoilComposition layer = layerDataPoints[i][zone];

            string val = layer.SoilClassification;
            SoilTexture soilTexture = ChooseSoilTexture(val);

            // The stored starting moisture is divided by 300. For example, 150 becomes 0.5.
            var soilWaterStartingMoistureFraction = layer.StartingMoistureFractionDouble / 300.0;

            SoilTextureValues soilTextureValues = new()
            {
                ClayPercentage = layer.Clay__percentage,
                DensityFactor = layer.DensityFactor__unitless,
                GravelPercentage = layer.Gravels__percentage,
                OrganicMatterPercentage = layer.OrganicMatter__percentage,
                SalinityDsPerM = layer.Salinity__DsPerM,
                SandPercentage = layer.Sand__percentage
            };

            var hydrologyDepth = hydrologyDepthsInInches[i];

            double layerDepth__inches = 0;

            // Only these four exact labels are accepted. For example, "24 Inches Depth" gives 24.
            // Any other text, including a change in case or spacing, throws and ends the whole
            // load.
            if (hydrologyDepth == "12 Inches Depth")
            {
                layerDepth__inches = 12;
            }
            else if (hydrologyDepth == "24 Inches Depth")
            {
                layerDepth__inches = 24;
            }
            else if (hydrologyDepth == "36 Inches Depth")
            {
                layerDepth__inches = 36;
            }
            else if (hydrologyDepth == "48 Inches Depth")
            {
                layerDepth__inches = 48;
            }
            else
            {
                layerDepth__inches = 0;

                var hostname = Hostname.Is();
                throw new Exception($"{hostname}: vzdpc[{zone}] layerDepth__inches: {layerDepth__inches} I.E. NOT DEFINED!");
            }

            layerDepths.Add(layerDepth__inches);

            // Layers are added to the zone in the order of the depth selections, together with
            // that layer's starting moisture fraction.
            evapotranspirationCollection.AddSoilWaterPropertiesForZone(evapotranspirationCollection.EvapotranspirationArgs, soilTexture, soilTextureValues, layerDepth__inches, soilWaterStartingMoistureFraction, qualeVexDiagnosticsDirectory, zone, entireBucket);
        }

        return layerDepths;
    }

    private CropType ChooseCropType(string? cropType)
    {
        // A null name is still looked up first. If no crop type matches, a null name gets its own
        // message and any other name is quoted in the exception.
        var hasCropType = CropTypesLoader.GetCropTypeByCropTypeName(cropType);
        if (hasCropType != null)
            return hasCropType;

        if (cropType == null)
            throw new Exception("Evapotranspiration: A crop type for the season has not been set. Set the crop type by going to the field properties tab, choosing the relevant season and then setting the 'crop type' to e.g. 'wheat'.");

        throw new Exception("Could not determine Crop Type. Supplied with '" + cropType + "'. Set the crop type by going to the field properties tab, and then setting the 'crop type'.");
    }

    private SoilTexture ChooseSoilTexture(string soilTypeName)
    {
        // An unrecognized soil classification throws, which stops the loading of soil properties
        // for every zone.
        var hasSoil = SoilTexturesLoader.GetSoilTextureFromSoilTypeName(soilTypeName);

        if (hasSoil == null)
            throw new Exception("Evapotranspiration: Could not determine Soil Texture. Supplied with '" + soilTypeName + "'.");

        return hasSoil;
    }
}
