/*
 * Builds a QualeVex processing request for one field and crop planting. GenerateRequest validates
 * the arguments, finds the field's elevation, UTM zone and SWAT map zone, then loads weather into
 * a process-grid argument object for the depths supplied by DepthGrid_Manager. Those depths, the
 * loaded weather and the per-depth soil compositions feed an evapotranspiration collection. That
 * collection is the single source for per-zone soil properties, initial water content layers and
 * zone acreage polygrids. Weather must be loaded before the collection is built and before the
 * start-date weather lookup, so the awaited steps run in this order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.QualeVex;
using CropRecordsPCL.ServerConnection.QualeVex;
using CropRecordsPCL.WaterModel.HydrologyGrids;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;
using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;
using CropRecordsPCL.WaterModel.ProbeVMC;

namespace CropRecordsPCL.WaterModel.QualeVex2
{
    [SRDITransient]
    public partial class QualeVexRequestGenerator
    {
        /// <summary>
        /// Collaborators supplied by the container; serviceProvider is only used to resolve an
        /// Evapotranspiration object inside GenerateRequest.
        /// </summary>
        private readonly HydrologyMaps_Generator_WeatherDetailsLoader weatherDetailsLoader;
        private readonly ElevationGridAltitudeFinder elevationGridAltitudeFinder;
        private readonly SwatMapsGridFileAndZoneLocator swatMapsGridFileAndZoneLocator;
        private readonly EvapoTranspirationCollectionLoader evapoTranspirationCollectionLoader;
        private readonly IServiceProvider serviceProvider; // .NET IoC container

        public QualeVexRequestGenerator(
            HydrologyMaps_Generator_WeatherDetailsLoader weatherDetailsLoader,
            ElevationGridAltitudeFinder elevationGridAltitudeFinder,
            SwatMapsGridFileAndZoneLocator swatMapsGridFileAndZoneLocator,
            EvapoTranspirationCollectionLoader evapoTranspirationCollectionLoader,
            IServiceProvider serviceProvider)
        {
            this.weatherDetailsLoader = weatherDetailsLoader;
            this.elevationGridAltitudeFinder = elevationGridAltitudeFinder;
            this.swatMapsGridFileAndZoneLocator = swatMapsGridFileAndZoneLocator;
            this.evapoTranspirationCollectionLoader = evapoTranspirationCollectionLoader;
            this.serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Argument validation runs first, so a missing field or planting throws before any grid,
        /// weather or evapotranspiration loading starts.
        /// </summary>
        public async Task<QualeVexProcessingRequestRequestDTO> GenerateRequest(QualeVexRequestArgs args)
        {
            ValidateRequestArgs(args);

            double latitude = args.FieldHydrology.Lat;
            double longitude = args.FieldHydrology.Lon;

            // The elevation in meters read from the elevation grid is used twice: in the field
            // info and when formatting the weather data.
            double elevation = await elevationGridAltitudeFinder.GetAltitudeInMeters(args.GKFieldTopicAdapter, args.ElevationGridPath);

            // CoordinateSharp gives the UTM longitude zone from latitude and longitude; for
            // example, longitude -96 gives floor((-96 + 180) / 6) + 1 = 15.
            var utmCoordinate = new CoordinateSharp.Coordinate(latitude, longitude);
            int utmZone = utmCoordinate.UTM.LongZone;

            var hydrologyMapFieldInfo = await InitializeFieldInfo(args, elevation, utmZone);

            // These depth grids drive both the weather-loading depth list and, through
            // GetInchDepths, the soil layers used below.
            var depthGrids = DepthGrid_Manager.Standard_12_24_36_48_inch_Depths();

            var processGridArgs = await PrepareProcessGridArgs(args, hydrologyMapFieldInfo, depthGrids);
            // Sets the depth list again after weather loading, so the evapotranspiration load and
            // GetInchDepths see exactly the depth-grid depths.
            processGridArgs.SelectedHydrologyDepthsInInches = depthGrids.Select(grid => grid.Depth).ToList();

            var inchDepths = GetInchDepths(processGridArgs);
            // Soil compositions line up one to one with inchDepths, which is the order the
            // layer-based evapotranspiration load expects.
            var soilCompositionsAtDepths = GetSoilCompositionsAtDepths(args.FieldSoilPropertiesTable, inchDepths);

            var etCollection = await evapoTranspirationCollectionLoader
                .LoadEvapoTranspirationCollectionForMultipleDepths(
                    processGridArgs.SelectedHydrologyDepthsInInches,
                    hydrologyMapFieldInfo,
                    soilCompositionsAtDepths,
                    processGridArgs.DailyWeather,
                    processGridArgs.HourlyWeather,
                    processGridArgs.QualeVexDiagnosticsDirectory,
                    processGridArgs.ZoneMapPath,
                    true);

            // Resolves an Evapotranspiration from the container and initializes it with the daily
            // weather on the model start date and layers at the same inch depths as the
            // collection.
            var instance = serviceProvider.GetRequiredService<Evapotranspiration>();
            instance.Init(null, processGridArgs.DailyWeather.GetWeatherByDate(args.ModelStartDate), 4, 1);
            instance.InitializeLayerCollection(inchDepths.Select(i => (double)i).ToList());
            // The loop runs eleven times, zones 0 through 10 inclusive, and passes the same object
            // for every zone.
            for (int zone = 0; zone <= 10; zone++)
            {
                etCollection.Add(instance, zone); // Hard coded solution to zone issues in SWAT.
            }

            // Soil properties and initial water content are both keyed by the SWAT zone number as
            // a string.
            var (soilProperties, initialWaterContent) = ParseSoilPropertiesAndInitialWaterContent(etCollection);

            // One polygrid per zone in the collection's acreage statistics.
            var fieldPolygrids = CreatePolygrids(etCollection.EvapotranspirationArgs.SwatZoneAcres);

            // StartDate takes the model start and ModelDate the model end; the weather is
            // formatted for that same window. Crop = { Name = ... } is a nested initializer, so it
            // sets Name on the Crop object the request already holds instead of assigning a new
            // one. Each call gets a new RequestBatchID.
            var qualeVexRequest = new QualeVexRequestV1
            {
                RequestType = args.RequestType,
                StartDate = args.ModelStartDate,
                ModelDate = args.ModelEndDate,
                WeatherData = weatherDetailsLoader.FormatWeatherDataForQualeVexRequest(processGridArgs.HourlyWeather, latitude, longitude, elevation, args.ModelStartDate, args.ModelEndDate),
                Crop = { Name = args.CropPlantingHydrology.CropSeedType },
                PlantingDate = args.SeedingDate,
                SoilProperties = soilProperties,
                InitialWaterContent = initialWaterContent,
                FieldPolygrids = fieldPolygrids,
                CropPlantingID = args.CropPlanting.CropPlantingID,
                RequestBatchID = Guid.NewGuid(),
            };

            return new QualeVexProcessingRequestRequestDTO
            {
                CropPlantingID = args.CropPlanting.CropPlantingID,
                RequestType = args.RequestType,
                FieldID = args.FieldID,
                RequestJson = qualeVexRequest
            };
        }

        /// <summary>
        /// Throws InvalidOperationException for a missing field, an empty field ID or missing
        /// planting hydrology. A start date equal to the seeding date passes; only a start after
        /// seeding is rejected.
        /// </summary>
        private void ValidateRequestArgs(QualeVexRequestArgs args)
        {
            if (args.Field == null || args.FieldID == Guid.Empty)
                throw new InvalidOperationException("Field is not set.");

            if (args.CropPlantingHydrology == null)
                throw new InvalidOperationException("CropPlantingHydrology is not set.");

            if (args.ModelStartDate > args.SeedingDate)
                throw new InvalidOperationException("Model Start Date must be on or before the Seeding Date.");
        }

        /// <summary>
        /// The SWAT map zone is looked up from the zone grid at the field's latitude and longitude
        /// and stored as WeatherStationSwatZone; the UTM zone is passed in by the caller.
        /// </summary>
        private async Task<HydrologyMap_FieldInfo> InitializeFieldInfo(QualeVexRequestArgs args, double elevation, int utmZone)
        {
            int zone = await swatMapsGridFileAndZoneLocator.GetSwatMapsZone(args.GKFieldTopicAdapter, args.ZoneGridPath, args.FieldHydrology.Lat, args.FieldHydrology.Lon);

            return new HydrologyMap_FieldInfo
            {
                Field = args.Field,
                FieldHydrology = args.FieldHydrology,
                CropPlanting = args.CropPlanting,
                CropPlantingHydrology = args.CropPlantingHydrology,
                UtmZone = utmZone,
                GKFieldTopicAdapter = args.GKFieldTopicAdapter,
                FieldSoilPropertiesTable = args.FieldSoilPropertiesTable,
                AltitudeInMeters = elevation,
                WeatherStationSwatZone = zone
            };
        }

        /// <summary>
        /// The calculation end is stretched to the end of the model end day and the model start is
        /// moved to the start of its day, while FarmingSeasonEnd keeps the raw end date. The
        /// weather loader fills this same object, which is then returned; ConfigureAwait(false)
        /// lets the continuation run off the caller's context.
        /// </summary>
        private async Task<HydrologyMaps_Generator_ProcessGrid_Args> PrepareProcessGridArgs(QualeVexRequestArgs args, HydrologyMap_FieldInfo hydrologyMapFieldInfo, List<DepthGrid> depthGrids)
        {
            var processGridArgs = new HydrologyMaps_Generator_ProcessGrid_Args
            {
                FarmingSeasonEndToUseInCalculation = args.ModelEndDate.EndOfDay(),
                ZoneMapPath = args.ZoneGridPath,
                ElevationGridPath = args.ElevationGridPath,
                FarmingSeasonStart = args.SeedingDate,
                ModelStartDate = args.ModelStartDate.StartOfDay(),
                FarmingSeasonEnd = args.ModelEndDate,
                FinalGridType = HydrologyFinalGridType.Total,
                SelectedHydrologyDepthsInInches = depthGrids.Select(d => d.Depth).ToList()
            };

            await weatherDetailsLoader.LoadWeatherDetailsIfTheyArentAlreadyLoaded(processGridArgs, hydrologyMapFieldInfo).ConfigureAwait(false);

            return processGridArgs;
        }

        /// <summary>
        /// Copies each zone and its acres in the order AcresByZone yields them; an empty statistic
        /// gives an empty list.
        /// </summary>
        private List<FieldPolygridV1> CreatePolygrids(CropRecordsPCL.GIS.SurferGrid.SpecificGrids.SwatMapGridAcresStats zoneStats)
        {
            var inIt = new List<FieldPolygridV1> { };
            inIt.AddRange(zoneStats.AcresByZone.Select(zone => new FieldPolygridV1 { Zone = zone.Zone, Acres = zone.Acres }));
            return inIt;
        }

        /// <summary>
        /// Reads zones 1 through NumberOfZones; zone 0 is not read here. When the collection
        /// reports zero zones, both dictionaries come back empty.
        /// </summary>
        private (Dictionary<string, SoilPropertyV1> soilProperties, Dictionary<string, List<InitialWaterContentLayerV1>> initialWaterContent) ParseSoilPropertiesAndInitialWaterContent(EvapotranspirationCollection etCollection)
        {
            var soilProperties = new Dictionary<string, SoilPropertyV1>();
            var initialWaterContent = new Dictionary<string, List<InitialWaterContentLayerV1>>();  // For this one, Key is the SWAT zone.

            if (etCollection?.NumberOfZones == 0)
                return (soilProperties, initialWaterContent);

            for (int swatZone = 1; swatZone <= etCollection.NumberOfZones; swatZone++)
            {
                var soilWaterProperties = etCollection.GetSoilWaterPropertiesForZone(swatZone);

                var soilCurve = soilWaterProperties[0].SoilTexture.SoilType;

                // The curve number and evaporable water for the zone are both taken from the first
                // layer only.
                double curveNumber = soilWaterProperties[0].CurveNumber;

                // Layer index 3 is 108.5 cm thick and every other index 30.5 cm, so a fifth or
                // later layer would also get 30.5 cm. Ksat in mm/h is multiplied by 24 to give a
                // daily rate, e.g. 2.5 mm/h gives 60. Penetrability is fixed at 100 for every
                // layer.
                var soilProperty = new SoilPropertyV1
                {
                    CurveNumber = curveNumber,                    
                    ReadilyEvaporableWater = soilWaterProperties[0].TEW_TotalEvaporableWater__mm.Value,  /* Evaporable water is determined for a predefined depth (maximum 10 cm) */
                    SoilType = "custom",
                    SoilLayers = soilWaterProperties.Select((z, index) => new SoilLayerV1
                    {
                        Thickness_cm = index == 3 ? 108.5 : 30.5,  // .sol: Soil layer thickness
                        WiltingPoint = z.SoilWaterCharacteristics.WiltingPoint,
                        FieldCapacity = z.SoilWaterCharacteristics.FieldCapacity,  // .sol: water content of soil at -0.033 MPa (fraction)
                        Saturation = z.SoilWaterCharacteristics.Saturation,
                        Ksat = z.SoilTexture.HydraulicConductivityFromSaxton__mm_per_h * 24,  // .sol: saturated hydraulic conductivity
                        Penetrability = 100
                    }).ToList()
                };

                soilProperties[swatZone.ToString()] = soilProperty;

                // the actual S factor approach
                var sfac = SFactorHelper.CalculateSoilMoistureFactors(
                    etCollection.EvapotranspirationArgs,
                    etCollection.GetDailyEvapotranspirationsForSingleZone(swatZone)[0],
                    soilWaterProperties);

                // Each zone is visited once, so this creates a new list on every pass of the loop.
                if (!initialWaterContent.ContainsKey(swatZone.ToString()))
                {
                    initialWaterContent[swatZone.ToString()] = new List<InitialWaterContentLayerV1>();
                }

                foreach (var (z, idx) in soilWaterProperties.Select((z, idx) => (z, idx)))
                {
                    // If no S-factor table came back, the null-conditional yields null and
                    // Depletion falls back to initial soil moisture.
                    var sFactor = sfac?[swatZone, idx + 1];
                    double depletion = Depletion(z, sFactor);

                    var thicknessConversionToMilimeters = idx == 3 ? 1085 : 305;  // Same hard-coded layer thicknesses as above.
                    // Example: TAW 0.15 and depletion 0.05 on a 305 mm layer give (0.15 - 0.05) *
                    // 305 = 30.5 mm.
                    double acedAvailableWater__mm = (z.TAW_or_PAW_Total_Available_Water_At_Field_Capacity__mm - depletion) * (thicknessConversionToMilimeters);  // This is AVA in SWAT.sol file.  

                    // TAW is scaled by the same thickness. The percent divides the thickness back
                    // out, so it reduces to (TAW - depletion) * 100, e.g. 10 for the values above.
                    var initialWaterContentLayer = new InitialWaterContentLayerV1
                    {                        
                        TAW = (z.TAW_or_PAW_Total_Available_Water_At_Field_Capacity__mm * thicknessConversionToMilimeters),
                        Depletion = depletion,
                        WiltingPoint = z.SoilWaterCharacteristics.WiltingPoint,
                        FieldCapacity = z.SoilWaterCharacteristics.FieldCapacity,
                        AvailableWater__mm = acedAvailableWater__mm,
                        AvailableWater__percent = ((acedAvailableWater__mm) / (thicknessConversionToMilimeters)) * 100,
                    };

                    initialWaterContent[swatZone.ToString()].Add(initialWaterContentLayer);
                }
            }

            return (soilProperties, initialWaterContent);
        }

        /// <summary>
        /// With no usable S factor, depletion is field capacity minus initial soil moisture, which
        /// goes negative when initial moisture is above field capacity. Otherwise S is capped at 1
        /// and depletion is (1 - S) * (FC - WP). Example: FC 0.30, WP 0.12, S 0.75 gives 0.25 *
        /// 0.18 = 0.045. An S of 1 or more gives zero. A negative S is not capped, so it gives more
        /// than the full FC - WP range.
        /// </summary>
        double Depletion(SoilWaterProperties soilWaterProperties, double? sFactor)
        {
            if (sFactor == null || double.IsNaN((double)sFactor))
            {
                return soilWaterProperties.SoilWaterCharacteristics.FieldCapacity - soilWaterProperties.InitialSoilMoisture;
            }

            sFactor = sFactor > 1 ? 1 : sFactor;
            return (1 - (double)sFactor) * (soilWaterProperties.SoilWaterCharacteristics.FieldCapacity - soilWaterProperties.SoilWaterCharacteristics.WiltingPoint);
        }

        /// <summary>
        /// Converts each selected depth through InchDepthConverter, keeping the order of the
        /// selected depths.
        /// </summary>
        private static List<int> GetInchDepths(HydrologyMaps_Generator_ProcessGrid_Args args)
        {
            var inchDepths = new List<int>();
            foreach (var inchDepth in args.SelectedHydrologyDepthsInInches)
            {
                inchDepths.Add(InchDepthConverter.SelectedInchDepth(inchDepth));
            }
            return inchDepths;
        }

        /// <summary>
        /// One entry per inch depth, in the same order as inchDepths.
        /// </summary>
        private static List<HydrologyZoneSoilCompositionsAtDepth> GetSoilCompositionsAtDepths(CropRecordsPCL.Models.FieldSoilPropertiesTable fieldSoilPropertiesTable, List<int> inchDepths)
        {
            // Each depth is looked up in the soil table on its own; an empty depth list yields an
            // empty list.
            return inchDepths.Select(inchDepth => HydrologyZoneSoilCompositionsAtDepthBuilder.GetHydrologyZoneSoilCompositionsAtDepth(fieldSoilPropertiesTable, inchDepth)).ToList();
        }
    }
}
