using CropRecordsClientDB;
using CropRecordsClientDB.Models.FileSync;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsPCL.WaterModel;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using CropRecordsPCL.WaterModel.HydrologyGrids;
using CropRecordsPCL.WaterModel.SoilWaterPropertiesModels;
using Microsoft.Extensions.DependencyInjection;

namespace JalmeDor.Tests.Core;

/// <summary>
/// A water model run as the dynamic grid creator makes it: the field's weather is loaded (gaps
/// filled, radiation worked out, hours summed into days), the soil of each zone is read from the
/// field's soil table, and the daily water balance is run zone by zone. The field is a loam in
/// Saskatchewan seeded to wheat; the weather is a week of dry June days with 40 mm of rain on the
/// fifth. The server's weather answer for the field is handed in at the program's weather provider.
/// </summary>
public class WaterModelTests : IDisposable
{
    /// <summary>
    /// FirstDay plus Days covers June 1 to June 8.
    /// </summary>
    private static readonly DateTime FirstDay = new DateTime(2024, 6, 1);
    private const int Days = 8;
    private const int RainDay = 4; // June 5
    /// <summary>
    /// Each depth label is turned into inches by InchDepthConverter in Compositions.
    /// </summary>
    private static readonly List<string> Depths = new() { "12 Inches Depth", "24 Inches Depth", "36 Inches Depth", "48 Inches Depth" };

    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder, and Dispose
    /// deletes it.
    /// </summary>
    private readonly string _fieldFolder = Directory.CreateTempSubdirectory("watermodel").FullName;

    public void Dispose()
    {
        Directory.Delete(_fieldFolder, true);
    }

    [Fact]
    public async Task SoilWaterFallsWithEvapotranspirationRisesWithRainAndStaysBetweenWiltingPointAndFieldCapacity()
    {
        using var provider = Services(WeekOfWeather());
        // This is 60 mm of starting moisture in each 12-inch layer of every zone.
        var (fieldInfo, args) = Field(startingMoisture__mm: 60);

        var days = await Run(provider, fieldInfo, args);

        Assert.Equal(Days, days.Count);
        foreach (var day in days)
        {
            // These bounds must hold on every day, rain or dry.
            Assert.InRange(day.AW_rootzone__mm, 0, day.TAW_rootzone__mm);
            Assert.InRange(day.VWC_rootzone__mm, day.WPr__mm, day.FCr__mm);
            Assert.Equal(day.FCe__mm - day.De__mm, day.VWC_evaporable_zone__mm, 6);
            Assert.InRange(day.Runoff__mm, 0, day.Weather.Precipitation_mm);
        }
        // Checking starts at d = 1 because each day is compared with the one before. Days 1 to 3,
        // June 2 to 4, come before the rain.
        for (int d = 1; d < RainDay; d++)
        {
            Assert.True(days[d].ETc_adj__mm.Value > 0);
            Assert.True(days[d].AW_rootzone__mm < days[d - 1].AW_rootzone__mm, $"day {d + 1} did not dry");
        }
        // The rain falls as 10 mm an hour at 10:00, 11:00, 12:00 and 13:00, which sums to 40 mm
        // for the day.
        Assert.Equal(40, days[RainDay].Weather.Precipitation_mm, 6);
        Assert.True(days[RainDay].AW_rootzone__mm > days[RainDay - 1].AW_rootzone__mm);
        // 40 mm fills the root zone to field capacity; the rest drains below it.
        Assert.Equal(days[RainDay].TAW_rootzone__mm, days[RainDay].AW_rootzone__mm, 6);
        // On the rain day Pr__mm must be positive.
        Assert.True(days[RainDay].Pr__mm > 0);
        // The day after the rain must dry again.
        Assert.True(days[RainDay + 1].AW_rootzone__mm < days[RainDay].AW_rootzone__mm);
    }

    [Fact]
    public async Task AnHourMissingFromTheServersWeatherIsFilledSoItsDayStillCounts()
    {
        var weather = WeekOfWeather();
        // The 07:00 reading on June 3 is removed and the 08:00 humidity is made NaN, so the loader
        // has to fill one missing hour and one bad value.
        weather.RemoveAll(w => w.ObservationDT == FirstDay.AddDays(2).AddHours(7));
        weather.First(w => w.ObservationDT == FirstDay.AddDays(2).AddHours(8)).Humidity__percentage = float.NaN;
        using var provider = Services(weather);
        var (fieldInfo, args) = Field(startingMoisture__mm: 60);

        await provider.GetRequiredService<HydrologyMaps_Generator_WeatherDetailsLoader>().LoadWeatherDetailsIfTheyArentAlreadyLoaded(args, fieldInfo);

        // After filling there must be 8 x 24 = 192 hours.
        Assert.Equal(Days * 24, args.HourlyWeather.Count);
        var filled = args.HourlyWeather.Single(w => w.IntervalDateTime == FirstDay.AddDays(2).AddHours(7));
        // The morning is warming here: about 12.2 °C at 06:00 and 17.5 °C at 09:00. That keeps the
        // range in order, and the filled 07:00 must fall inside it.
        Assert.InRange(filled.MaxTemp_degC, args.HourlyWeather.Single(w => w.IntervalDateTime == FirstDay.AddDays(2).AddHours(6)).MaxTemp_degC,
            args.HourlyWeather.Single(w => w.IntervalDateTime == FirstDay.AddDays(2).AddHours(9)).MaxTemp_degC);
        Assert.Equal(Days, args.DailyWeather.Count);
        // The NaN humidity must not reach that day's minimum humidity.
        Assert.False(double.IsNaN(args.DailyWeather.GetWeatherByDate(FirstDay.AddDays(2)).MinHumidity_percentage));
    }

    [Fact]
    public void AZoneWithNoStartingMoistureIsRefusedBeforeTheRun()
    {
        using var provider = Services(WeekOfWeather());
        var (fieldInfo, args) = Field(startingMoisture__mm: 60);
        // Zone 3 at 24 inches is left with no starting moisture, and the check runs for Depths[1],
        // the 24-inch depth.
        fieldInfo.FieldSoilPropertiesTable.GetFieldSoilPropertiesForZoneAtDepth(3, 24).StartingMoisture__mm = 0;
        var errors = new List<HydrologyMaps_Error>();

        var ok = provider.GetRequiredService<SingleDynamicNormalGridCreator>().GenerateSingleGrid_CheckForAllRequiredInformation(errors,
            new HydrologyGridType_Dynamic_Volumetric_Water_Content_At_Time__mm(), fieldInfo.FieldHydrology, fieldInfo.CropPlanting,
            fieldInfo.CropPlantingHydrology, args.FarmingSeasonEndToUseInCalculation, args.ZoneMapPath, DateTime.MinValue, 0,
            Compositions(fieldInfo), Depths[1]);

        Assert.False(ok);
        Assert.Single(errors);
        Assert.Contains("Zone 3", errors[0].Message);
    }

    [Fact]
    public void AnOutOfRangeSoilInTheTopLayerIsRefusedBeforeTheRun()
    {
        using var provider = Services(WeekOfWeather());
        var (fieldInfo, args) = Field(startingMoisture__mm: 60);
        // Zone 2's top layer is given 12% organic matter, and the check runs at the 12-inch depth.
        fieldInfo.FieldSoilPropertiesTable.GetFieldSoilPropertiesForZoneAtDepth(2, 12).OrganicMatter_Percentage = 12;
        var errors = new List<HydrologyMaps_Error>();

        var ok = provider.GetRequiredService<SingleDynamicNormalGridCreator>().GenerateSingleGrid_CheckForAllRequiredInformation(errors,
            new HydrologyGridType_Dynamic_Volumetric_Water_Content_At_Time__mm(), fieldInfo.FieldHydrology, fieldInfo.CropPlanting,
            fieldInfo.CropPlantingHydrology, args.FarmingSeasonEndToUseInCalculation, args.ZoneMapPath, DateTime.MinValue, 0,
            Compositions(fieldInfo), Depths[0]);

        Assert.False(ok);
        Assert.Contains(errors, e => e.Message.Contains("Zone 2 values are out of the ranges"));
    }

    [Fact]
    public async Task ATotalMapWhoseRunIsRefusedReturnsTheErrorInsteadOfCrashing()
    {
        using var provider = Services(WeekOfWeather());
        var (fieldInfo, args) = Field(startingMoisture__mm: 60);
        fieldInfo.FieldSoilPropertiesTable.GetFieldSoilPropertiesForZoneAtDepth(3, 24).StartingMoisture__mm = 0;
        // A Total grid over the root zone runs through the generator's ProcessGrid, so the zone 3
        // problem has to come back in the result.
        args.FinalGridType = HydrologyFinalGridType.Total;
        args.SelectedHydrologyGrid = new HydrologyGridType_Dynamic_Volumetric_Water_Content_At_Time__mm();
        args.HydrologyGridDepth = new RootZoneHydrologyGridDepth();

        var result = await provider.GetRequiredService<IHydrologyMaps_Generator>().ProcessGrid(CancellationToken.None, null, args, fieldInfo, null, null);

        Assert.False(result.Success);
        Assert.Contains(result.ErrorsAndWarnings, e => e.Message.Contains("Zone 3"));
    }

    /// <summary>
    /// An inch grid is its mm twin over 25.4, legend included; percent legends are on the cells'
    /// 0-100 scale. Soil: WP 0.1, FC 0.3; roots to 1 m.
    /// </summary>
    [Fact]
    public void InchGridsAreTheirMillimetreTwinsOver25_4AndPercentLegendsArePercent()
    {
        // The root zone is 1 m, with 50 mm of TAW and 77 mm of potential TAW.
        var et = new Evapotranspiration(null) { Zpr__m = RootZoneDepth.From(1.0), TAW_rootzone__mm = 50, TAW_potential_rootzone__mm = 77 };
        var soil = new List<SoilWaterProperties> { new() { SoilWaterCharacteristics = new SoilWaterCharacteristics { WiltingPoint = 0.1, FieldCapacity = 0.3 } } };
        var legend = new GetLegendBoundsFromEvapotranspirationArgs { HydrologyGridDepth = new RootZoneHydrologyGridDepth(), Evapotranspiration = et, SoilWaterPropertiesList = soil };
        foreach (var (inch, mm) in new (HydrologyGridType, HydrologyGridType)[]
        {
            (new HydrologyGridType_Dynamic_Avail_Water_at_date__in(), new HydrologyGridType_Dynamic_Avail_Water_at_date__mm()),
            (new HydrologyGridType_Dynamic_FieldCapacity__in(), new HydrologyGridType_Dynamic_FieldCapacity__mm()),
            (new HydrologyGridType_Dynamic_Volumetric_Water_Content_At_Time__in(), new HydrologyGridType_Dynamic_Volumetric_Water_Content_At_Time__mm())
        })
        {
            var (mmLow, mmHigh) = mm.GetLegendBoundsFromEvapotranspiration(legend);
            var (inchLow, inchHigh) = inch.GetLegendBoundsFromEvapotranspiration(legend);
            // Each inch bound must equal the mm bound divided by 25.4.
            Assert.Equal(mmLow / 25.4, inchLow, 6);
            Assert.Equal(mmHigh / 25.4, inchHigh, 6);
        }
        var totalRootZone = new GetWaterModelValuesFromEvapotranspirationArgs { HydrologyGridDepth = new TotalRootZoneGridDepth(), Evapotranspiration = et };
        // Over the total root zone this is 50 + 77 = 127 mm, which is 5 inches.
        Assert.Equal(127 / 25.4, new HydrologyGridType_Dynamic_Potential_Avail_Water_at_date__in().GetWaterModelValuesFromEvapotranspiration(totalRootZone), 6);
        // Wilting point 0.1 and field capacity 0.3 appear as 10 and 30 percent.
        Assert.Equal((10, 30), new HydrologyGridType_Dynamic_FieldCapacity__percent().GetLegendBoundsFromEvapotranspiration(legend));
        // The deficit's upper bound is (0.3 - 0.1) x 100 = 20 percent.
        Assert.Equal(20, new HydrologyGridType_Dynamic_Moisture_Deficit_at_date__percent().GetLegendBoundsFromEvapotranspiration(legend).Item2, 6);
    }

    /// <summary>
    /// Each clay texture has its own Green-Ampt wetting-front suction, in mm (Rawls et al. 1983).
    /// </summary>
    [Fact]
    public void EachClayTextureGetsItsOwnGreenAmptSuctionHead()
    {
        var suction__mm = new[] { "Sandy Clay Loam", "Clay Loam", "Silty Clay Loam", "Sandy Clay" }
            .Select(t => SoilTexturesLoader.GetSoilTextureFromSoilTypeName(t).GetGreenAmphParameter().SuctionHead__mm);
        // The expected suction heads in mm are listed in the same order as the textures.
        Assert.Equal(new[] { 218.5, 208.8, 273, 239 }, suction__mm);
    }

    private async Task<List<Evapotranspiration>> Run(ServiceProvider provider, HydrologyMap_FieldInfo fieldInfo, HydrologyMaps_Generator_ProcessGrid_Args args)
    {
        // The collection loader reads args.DailyWeather and args.HourlyWeather, so the weather
        // must be loaded first.
        await provider.GetRequiredService<HydrologyMaps_Generator_WeatherDetailsLoader>().LoadWeatherDetailsIfTheyArentAlreadyLoaded(args, fieldInfo);

        var collection = await provider.GetRequiredService<EvapoTranspirationCollectionLoader>().LoadEvapoTranspirationCollectionForMultipleDepths(
            args.SelectedHydrologyDepthsInInches, fieldInfo, Compositions(fieldInfo), args.DailyWeather, args.HourlyWeather,
            args.QualeVexDiagnosticsDirectory, args.ZoneMapPath, false);
        // Calculate fills in the daily values, and only zone 1's days are returned.
        provider.GetRequiredService<IEvapotranspirationCollectionCalculator>().Calculate(collection);

        return collection.GetDailyEvapotranspirationsForSingleZone(1);
    }

    private static List<HydrologyZoneSoilCompositionsAtDepth> Compositions(HydrologyMap_FieldInfo fieldInfo)
    {
        // Each depth label is converted to inches, and that depth's zone compositions are built
        // from the soil table.
        return Depths.Select(d => HydrologyZoneSoilCompositionsAtDepthBuilder.GetHydrologyZoneSoilCompositionsAtDepth(fieldInfo.FieldSoilPropertiesTable,
            DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.InchDepthConverter.SelectedInchDepth(d))).ToList();
    }

    private static ServiceProvider Services(List<ServerSync_WeatherDetail_V2> serverWeather)
    {
        var services = new ServiceCollection();
        services.AddNLogLogger();
        services.RegisterDIForCropRecordsCore();
        // This is added after the core registration. With Microsoft.Extensions.DependencyInjection
        // the last registration is the one resolved, so the run uses this weather instead of the
        // server's.
        services.AddSingleton<IHourlyWeather_Provider>(new FieldWeatherOnTheServer(serverWeather));
        return services.BuildServiceProvider();
    }

    /// <summary>
    /// A loam (40% sand, 20% clay, 2.5% organic matter) at every depth of all ten zones, holding
    /// the given starting moisture per 12-inch layer.
    /// </summary>
    private (HydrologyMap_FieldInfo, HydrologyMaps_Generator_ProcessGrid_Args) Field(double startingMoisture__mm)
    {
        var table = new FieldSoilPropertiesTable();
        foreach (var depth in new[] { 12, 24, 36, 48 })
            table.AddZonesAtDepth(depth);
        foreach (var zone in table.Zones)
        {
            zone.Sand_Percentage = 40;
            zone.Clay_Percentage = 20;
            // Sand, clay and silt add up to 100%.
            zone.Silt_Percentage = 40;
            zone.OrganicMatter_Percentage = 2.5;
            zone.DensityFactor_Unitless = 1;
            zone.SoilClassification_String = "Loam";
            zone.StartingMoisture__mm = startingMoisture__mm;
        }

        var field = new Field(null) { FieldID = Guid.NewGuid(), FieldName = "North quarter" };
        var fieldInfo = new HydrologyMap_FieldInfo
        {
            Field = field,
            FieldHydrology = new FieldHydrology_Desktop(null) { FieldID = field.FieldID, Lat = 52.13, Lon = -106.67, IrrigationMethod = "Rainfed" },
            CropPlanting = new CropPlanting(null),
            CropPlantingHydrology = new CropPlantingHydrology_Desktop(null)
            {
                CropSeedType = "Wheat",
                CropSeedDate = new DateTime(2024, 5, 25),
                RootZoneDepthOnFirstDay_m = 0.3,
                CroppingSystem = "Small grain",
                SurfaceManagement = "Straight row + Crop residue",
                HydrologicCondition = "Good"
            },
            GKFieldTopicAdapter = new FileSyncTopicAdapter_Desktop(new FileSyncTopicDesktop(null) { FolderPath = new FilePathApp(_fieldFolder) }),
            AltitudeInMeters = 500,
            FieldSoilPropertiesTable = table
        };
        // The season ends at 23:00 on the eighth day, June 8, the last hour the weather covers.
        var args = new HydrologyMaps_Generator_ProcessGrid_Args
        {
            ModelStartDate = FirstDay,
            FarmingSeasonStart = fieldInfo.CropPlantingHydrology.CropSeedDate,
            FarmingSeasonEndToUseInCalculation = FirstDay.AddDays(Days - 1).AddHours(23),
            FinalGridType = HydrologyFinalGridType.Normal,
            SelectedHydrologyDepthsInInches = Depths,
            ZoneMapPath = "MapsData/SwatMap.grd"
        };
        return (fieldInfo, args);
    }

    /// <summary>
    /// Hourly readings for the week: a 10-25 °C day, humidity falling as it warms, a steady
    /// breeze, no solar readings (the program works them out), and 10 mm an hour from 10:00 to
    /// 13:00 on the rain day.
    /// </summary>
    private static List<ServerSync_WeatherDetail_V2> WeekOfWeather()
    {
        var hours = new List<ServerSync_WeatherDetail_V2>();
        for (int h = 0; h < Days * 24; h++)
        {
            var time = FirstDay.AddHours(h);
            // The temperature peaks at 25 °C at 15:00, bottoms out at 10 °C at 03:00, and is 17.5
            // °C at 09:00 and 21:00.
            var temp = (float)(17.5 + 7.5 * Math.Sin(2 * Math.PI * (time.Hour - 9) / 24));
            hours.Add(new ServerSync_WeatherDetail_V2
            {
                ObservationDT = time,
                Temp__degC = temp,
                HighTemp__degC = temp + 0.5f,
                LowTemp__degC = temp - 0.5f,
                Humidity__percentage = 80 - 2 * (temp - 10),
                Wind__km_per_h = 12,
                Precipitation__mm = h / 24 == RainDay && time.Hour >= 10 && time.Hour < 14 ? 10 : 0
            });
        }
        return hours;
    }

    /// <summary>
    /// The server's answer to the field's weather request.
    /// </summary>
    private class FieldWeatherOnTheServer(List<ServerSync_WeatherDetail_V2> weatherDetails) : IHourlyWeather_Provider
    {
        /// <summary>
        /// Only start and end are used. Readings are returned inclusively between them, and the
        /// other arguments are ignored.
        /// </summary>
        public Task<GetWeatherDetailsForFieldV2ResultDTO> GetWeatherDetailsForField_V2(Guid fieldID, DateTime start, DateTime end, double latitude, double longitude, string primaryWeatherSource)
        {
            return Task.FromResult(new GetWeatherDetailsForFieldV2ResultDTO
            {
                Result = new ServerSync_GetWeatherDetailsForField_Result_V2 { Success = true, WeatherDetails = weatherDetails.Where(w => w.ObservationDT >= start && w.ObservationDT <= end).ToList() }
            });
        }
    }
}
