/*
 * Produces one dynamic hydrology grid for a field. It checks the inputs and finds the zone,
 * elevation or lidar, flood and flow-accumulation grid files. It loads the zone map, builds the
 * evapotranspiration collection from weather and soil data, then generates, scales, georeferences
 * and smooths a grid from them. ProcessRunCommandForNormalGrid wraps this private pipeline so that
 * any exception becomes a failed result with null grids instead of escaping. Every exit path stops
 * the result's timer. Each failure path reports through ErrorsAndWarnings or DebugMessages and
 * returns null grids.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using Microsoft.Extensions.Logging;
using Scrutor;

namespace CropRecordsPCL.WaterModel;

[SRDISingleton]
public class SingleDynamicNormalGridCreator : ISingleNormalGridCreator
{
    private readonly ILogger<SingleDynamicNormalGridCreator> _logger;
    private IDynamicHydrologyGridGenerator _dynamicHydrologyGridGenerator;
    private EvapoTranspirationCollectionLoader _evapoTranspirationCollectionLoader;
    private GridStreamLinesReintroducer _gridStreamLinesReintroducer;
    private TemporalDepressionsIncorporator _temporalDepressionsIncorporator;
    private IEvapotranspirationCollectionCalculator _evapotranspirationCollectionCalculator;

    public SingleDynamicNormalGridCreator(
        ILogger<SingleDynamicNormalGridCreator> logger,
        IDynamicHydrologyGridGenerator dynamicHydrologyGridGenerator,
        EvapoTranspirationCollectionLoader evapoTranspirationCollectionLoader,
        GridStreamLinesReintroducer gridStreamLinesReintroducer,
        TemporalDepressionsIncorporator temporalDepressionsIncorporator,
        IEvapotranspirationCollectionCalculator evapotranspirationCollectionCalculator)
    {
        this._logger = logger;
        _dynamicHydrologyGridGenerator = dynamicHydrologyGridGenerator;
        _evapoTranspirationCollectionLoader = evapoTranspirationCollectionLoader;
        _gridStreamLinesReintroducer = gridStreamLinesReintroducer;
        _temporalDepressionsIncorporator = temporalDepressionsIncorporator;
        _evapotranspirationCollectionCalculator = evapotranspirationCollectionCalculator;
    }

    public async Task<(HydrologyMaps_Generator_Result, Grid, Grid, EvapotranspirationCollection)>
        ProcessRunCommandForNormalGrid(
            IHydrologyMaps_Generator_ProgressUpdater progressUpdater,
            HydrologyMaps_Generator_ProcessGrid_Args args,
            HydrologyMap_FieldInfo hydrologyMapFieldInfo,
            CancellationToken cancellationToken)
    {
        // Timing starts before the try, so the catch can stop the same timer on failure.
        var retval = new HydrologyMaps_Generator_Result();
        retval.StartTiming();
        try
        {
            return await TryProcessRunCommandForNormalGrid(progressUpdater, args, hydrologyMapFieldInfo,
                cancellationToken, retval).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            // Any exception from the pipeline, including the deliberate throws for a non-dynamic
            // grid or a missing map file, is logged and added as an Error entry. The result has
            // Success false and all three payload values null.
            _logger?.LogError($"Error-6Q6D6mw3CGkkY8r6vx: {e.Message} {e.StackTrace}");
            retval.ErrorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error,
                $"Error-6Q6D6mw3CGkkY8r6vx {e.Message} {e.StackTrace}"));
            retval.Success = false;
            retval.StopTiming();
            return (retval, null, null, null);
        }
    }

    private async Task<(HydrologyMaps_Generator_Result, Grid, Grid, EvapotranspirationCollection)>
        TryProcessRunCommandForNormalGrid(IHydrologyMaps_Generator_ProgressUpdater progressUpdater,
            HydrologyMaps_Generator_ProcessGrid_Args args, HydrologyMap_FieldInfo hydrologyMapFieldInfo,
            CancellationToken cancellationToken, HydrologyMaps_Generator_Result retval)
    {
        // This check runs first, so a non-dynamic grid type throws before any soil or file work.
        // The caller's catch turns that throw into a failed result.
        CheckThatItsADynamicGridAndThrowAnErrorIfItIsnt(args);

        // inchDepths, zoneSoilCompositionsAtDepths and args.SelectedHydrologyDepthsInInches share
        // positions: entry i of each describes the same selected depth.
        var inchDepths = GetInchDepths(args);
        var zoneSoilCompositionsAtDepths = GetSoilCompositionsAtDepths(hydrologyMapFieldInfo, inchDepths);

        ResetProgressBarAndStatusMessage(progressUpdater);
        // The first selected depth is passed only to label error messages. Failed validation
        // returns a result rather than throwing.
        if (!GenerateSingleGrid_CheckForAllRequiredInformation(retval.ErrorsAndWarnings,
                args.SelectedHydrologyGrid,
                hydrologyMapFieldInfo.FieldHydrology,
                hydrologyMapFieldInfo.CropPlanting,
                hydrologyMapFieldInfo.CropPlantingHydrology,
                args.FarmingSeasonEndToUseInCalculation,
                args.ZoneMapPath,
                args.MMAvailableWaterLKGDT,
                args.MMAvailableWaterLKG,
                zoneSoilCompositionsAtDepths,
                args.SelectedHydrologyDepthsInInches[0]))
        {
            retval.StopTiming();
            retval.DebugMessages.Add("!allRequiredInformationExists");
            return (retval, null, null, null);
        }

        progressUpdater?.UpdateStatusMessage("Running Water Model Generation...");

        // Field maps already attached to the field info are reused. Otherwise a new set is loaded
        // from the field's topic adapter and the zone map path.
        var hydrologyMapsGeneratorFieldMaps = hydrologyMapFieldInfo.HydrologyMapsGeneratorFieldMaps;
        if (hydrologyMapsGeneratorFieldMaps == null)
        {
            hydrologyMapsGeneratorFieldMaps = new HydrologyMaps_Generator_FieldMaps();

            await hydrologyMapsGeneratorFieldMaps
                .Load(hydrologyMapFieldInfo.GKFieldTopicAdapter, args.ZoneMapPath)
                .ConfigureAwait(false);
        }

        // Each required map file is checked in turn, and a missing one throws, which the outer
        // catch reports as a failed result.
        if (hydrologyMapsGeneratorFieldMaps.ZoneMapFileReadPath == null)
            throw new Exception(
                $"Error ACQSzHJn54TA7R8eWmG2: Cannot locate the grid file for the zone map path({args.ZoneMapPath}).");

        var zoneMapPath = hydrologyMapsGeneratorFieldMaps.ZoneMapFileReadPath.FullPath;

        // Either an elevation or a lidar grid file must be present. Elevation is checked first,
        // and only the absence of both throws.
        if (hydrologyMapsGeneratorFieldMaps.ElevationGridFileReadPath != null)
            _ = hydrologyMapsGeneratorFieldMaps.ElevationGridFileReadPath.FullPath;
        else if (hydrologyMapsGeneratorFieldMaps.LidarGridFileReadPath != null)
            _ = hydrologyMapsGeneratorFieldMaps.LidarGridFileReadPath.FullPath;
        else
            throw new Exception(
                "Error 649E8cNGazHD5893EHCH: A workable MapsData\\Elevation.grd nor MapsData\\Lidar.grd has never been uploaded. This file is essential to run this program.");

        if (hydrologyMapsGeneratorFieldMaps.MMToFloodGridFileReadPath == null)
            throw new Exception(
                "Error w4V6C33H283f3n93Xb: A workable MapsData\\BRANELORWatershed\\BRANELOR-mm_of_Rain_To_Flood.grd has never been uploaded. This file must be synced because TopographyModeller is a windows-only program, and this is running on linux.");

        var mmToFloodGridFullFilePath = hydrologyMapsGeneratorFieldMaps.MMToFloodGridFileReadPath.FullPath;

        if (hydrologyMapsGeneratorFieldMaps.FambpGridFileReadPath == null)
            throw new Exception(
                "Error eT7325bQWBodiUQ27bIM: A workable MapsData\\BRANELORWatershed\\BRANELOR-FlowAccumulationMainBetterPadded.grd has never been uploaded. This file must be synced because TopographyModeller is a windows-only program, and this is running on linux.");

        var fambpGridFullFilePath = hydrologyMapsGeneratorFieldMaps.FambpGridFileReadPath.FullPath;

        // The loaded zone map grid is what the dynamic generator later starts from, and it is
        // given a rainbow color map.
        var zoneMapGrid = GridLoader.LoadGridFromFile(zoneMapPath);
        zoneMapGrid.LegendSettings.ColorMap = GridColorMapTypes.Rainbow;

        progressUpdater?.UpdateProgress(1);

        // Cancellation is polled only here, after the zone map loads; a request that comes later
        // does not stop the run. A cancelled run returns an Info entry rather than an Error, and
        // Success is not set to true.
        if (cancellationToken.IsCancellationRequested)
        {
            retval.ErrorsAndWarnings.Add(
                new HydrologyMaps_Error(HydrologyMaps_Error_Type.Info, "Cancelled"));
            retval.StopTiming();
            return (retval, null, null, null);
        }

        progressUpdater?.UpdateProgress(1);

        var stopwatchLoadCollection = Stopwatch.StartNew();
        var evapoTranspirationCollection =
            await LoadEvapotranspirationCollection(args, hydrologyMapFieldInfo, zoneSoilCompositionsAtDepths);
        stopwatchLoadCollection.Stop();

        // A null collection comes either from a field with no crop planting or from the loader
        // returning null. In both cases the run stops with the weather guidance error.
        if (evapoTranspirationCollection == null)
        {
            retval.ErrorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error,
                "Please check the weather details - there isn't one valid reading from which to run the model. 1. Check the lat / lon for this field. The program tries to pick the closest weather station in the database based on this lat/long. It may be that the program has chosen as the closest station a station that's not reporting this year or the date range is out of the range of which this working station has reported e.g. The request is weather for May 1 -> May 31 2021 but the weather station only started reporting weather on June 10 2021, so there actually isn't any weather to report."));
            retval.StopTiming();
            return (retval, null, null, null);
        }


        // The evapotranspiration collection used to build the grid is returned alongside both
        // grids.
        var (hydrologyGrid, trackedHydrologyGrid) = GenerateTheGridAndTrackedGrid(progressUpdater, args,
            hydrologyMapFieldInfo, retval, zoneMapGrid, evapoTranspirationCollection, inchDepths,
            mmToFloodGridFullFilePath,
            fambpGridFullFilePath);

        progressUpdater?.UpdateProgress(2);

        progressUpdater?.UpdateStatusMessage("Finished Water Model Generation");

        retval.Success = true;

        retval.StopTiming();

        return (retval, hydrologyGrid, trackedHydrologyGrid, evapoTranspirationCollection);
    }

    /// <summary>
    /// Builds one zone-composition set per inch depth from the field's soil properties table,
    /// keeping the inch-depth order.
    /// </summary>
    private static List<HydrologyZoneSoilCompositionsAtDepth> GetSoilCompositionsAtDepths(
        HydrologyMap_FieldInfo hydrologyMapFieldInfo, List<int> inchDepths)
    {
        var zoneSoilCompositionsAtDepths = new List<HydrologyZoneSoilCompositionsAtDepth>();
        foreach (var inchDepth in inchDepths)
        {
            zoneSoilCompositionsAtDepths.Add(HydrologyZoneSoilCompositionsAtDepthBuilder
                .GetHydrologyZoneSoilCompositionsAtDepth(hydrologyMapFieldInfo.FieldSoilPropertiesTable, inchDepth));
        }

        return zoneSoilCompositionsAtDepths;
    }

    /// <summary>
    /// Converts each selected depth string to an integer inch depth through InchDepthConverter,
    /// keeping the selection order.
    /// </summary>
    private static List<int> GetInchDepths(HydrologyMaps_Generator_ProcessGrid_Args args)
    {
        var inchDepths = new List<int>();
        foreach (var selectedHydrologyDepthInInches in args.SelectedHydrologyDepthsInInches)
        {
            inchDepths.Add(DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.InchDepthConverter.SelectedInchDepth(
                selectedHydrologyDepthInInches));
        }

        return inchDepths;
    }

    /// <summary>
    /// The grid goes through these steps in order. It is generated from the zone map and collection
    /// for the grid type and args.HydrologyGridDepth, then scaled by the crop planting's factor and
    /// given the grid type's legend. Next its UTM is set from the field's latitude and longitude,
    /// and finally it is smoothed. The smoother's return value replaces the grid, so that value is
    /// the one returned.
    /// </summary>
    private (Grid, Grid) GenerateTheGridAndTrackedGrid(IHydrologyMaps_Generator_ProgressUpdater progressUpdater,
        HydrologyMaps_Generator_ProcessGrid_Args args, HydrologyMap_FieldInfo hydrologyMapFieldInfo,
        HydrologyMaps_Generator_Result retval, Grid zoneMapGrid,
        EvapotranspirationCollection evapoTranspirationCollection, List<int> inchDepths,
        string mmToFloodGridFullFilePath, string fambpGridFullFilePath)
    {
        var newlyGeneratedGrid = _dynamicHydrologyGridGenerator.CloneAndGenerateDynamicHydrologyGrid(zoneMapGrid,
            evapoTranspirationCollection, args.SelectedHydrologyGrid, args.HydrologyGridDepth);

        ApplyGridScalingFactor(hydrologyMapFieldInfo, newlyGeneratedGrid);

        // This replaces the generated grid's legend with the grid type's legend, after scaling has
        // been applied.
        newlyGeneratedGrid.LegendSettings = args.SelectedHydrologyGrid.LegendSettings;

        progressUpdater?.UpdateProgress(1);

        GridUTMFromLatLon.SetUTM(newlyGeneratedGrid, hydrologyMapFieldInfo.FieldHydrology.Lat,
            hydrologyMapFieldInfo.FieldHydrology.Lon);

        Grid optionalTrackedGrid = null;

        newlyGeneratedGrid = NormalGridSmoother.SmoothTheGrid(newlyGeneratedGrid, args.SelectedGridSmoothing, retval);

        if (optionalTrackedGrid != null)
            optionalTrackedGrid = NormalGridSmoother.SmoothTheGrid(optionalTrackedGrid, args.SelectedGridSmoothing,
                retval);

        return (newlyGeneratedGrid, optionalTrackedGrid);
    }

    private static void ApplyGridScalingFactor(HydrologyMap_FieldInfo hydrologyMapFieldInfo, Grid newlyGeneratedGrid)
    {
        var cph = hydrologyMapFieldInfo.CropPlantingHydrology;

        // Only factors above zero and different from one are applied. Zero, negative values and
        // NaN fail the first test and leave the grid as generated, and a factor of exactly 1 is
        // skipped.
        if (cph.GridScalingFactor__unitless > 0 && cph.GridScalingFactor__unitless != 1)
        {
            var gridValueMultiplier = cph.GridScalingFactor__unitless;
            GridValueMultiplier.MultiplyValuesOfThisGridBy(newlyGeneratedGrid, gridValueMultiplier);
        }
    }

    /// <summary>
    /// The loader runs only when the field has a crop planting; otherwise null is returned, which
    /// the caller reports as a weather error. A loaded collection is calculated before the
    /// diagnostics writer sees it. The writer is called even when the collection is null.
    /// </summary>
    private async Task<EvapotranspirationCollection> LoadEvapotranspirationCollection(
        HydrologyMaps_Generator_ProcessGrid_Args args, HydrologyMap_FieldInfo hydrologyMapFieldInfo,
        List<HydrologyZoneSoilCompositionsAtDepth> zoneSoilCompositionsAtDepths)
    {
        EvapotranspirationCollection evapoTranspirationCollection = null;
        
        if (hydrologyMapFieldInfo.CropPlanting != null)
        {
            evapoTranspirationCollection = await
                _evapoTranspirationCollectionLoader.
                LoadEvapoTranspirationCollectionForMultipleDepths(
                    args.SelectedHydrologyDepthsInInches, 
                    hydrologyMapFieldInfo,
                    zoneSoilCompositionsAtDepths, 
                    args.DailyWeather,
                    args.HourlyWeather, 
                    args.QualeVexDiagnosticsDirectory, 
                    args.ZoneMapPath, 
                    false);

            _evapotranspirationCollectionCalculator.Calculate(evapoTranspirationCollection);
        }
        
        QualeVexDiagnosticsDirectory_EvapotranspirationDailySnapshotCollectionWriter.WriteEvapotranspirationCollection(
            args.QualeVexDiagnosticsDirectory, evapoTranspirationCollection);
        
        return evapoTranspirationCollection;
    }

    private static void ResetProgressBarAndStatusMessage(IHydrologyMaps_Generator_ProgressUpdater progressUpdater)
    {
        progressUpdater?.ResetProgressBar();
        progressUpdater?.UpdateStatusMessage(string.Empty);
    }

    private static void CheckThatItsADynamicGridAndThrowAnErrorIfItIsnt(
        HydrologyMaps_Generator_ProcessGrid_Args args)
    {
        if (!args.SelectedHydrologyGrid.DynamicGrid)
            throw new Exception(
                $"Error 55YxB6MDgsjn6i3be5: The grid chosen ({args.SelectedHydrologyGrid.Title}) is not a dynamic grid.");
    }

    /// <summary>
    /// Checks every input the dynamic run needs and records one error per problem instead of
    /// stopping at the first. It returns true only when no check failed. The single exception is an
    /// invalid De,i, which returns at once.
    /// </summary>
    public bool GenerateSingleGrid_CheckForAllRequiredInformation(
        List<HydrologyMaps_Error> errorsAndWarnings,
        HydrologyGridType selectedHydrologyGrid,
        IFieldHydrology fieldHydrology,
        ICropPlanting cropPlanting,
        ICropPlantingHydrology cph,
        DateTime farmingSeasonEndToUseInCalculation,
        string zoneMapPath,
        DateTime mmAvailableWaterLKGDT,
        double mmAvailableWaterLKG,
        List<HydrologyZoneSoilCompositionsAtDepth> zoneSoilCompositionsAtDepths,
        string selectedHydrologyDepthInInches)
    {
        var retval = true;

        // Zones are numbered 1 to 10, and each zone is looked up by number in every depth's
        // composition set. A zero starting moisture at any zone and depth adds its own error, so
        // one zone at zero on four depths yields four errors.
        for (int zoneNumber = 1; zoneNumber <= 10; zoneNumber++)
        {
            for (var zoneCompositionAtDepthIndex = 1;
                 zoneCompositionAtDepthIndex <= zoneSoilCompositionsAtDepths.Count;
                 zoneCompositionAtDepthIndex++)
            {
                var startingMoistureFractionIsZero =
                    zoneSoilCompositionsAtDepths[zoneCompositionAtDepthIndex - 1][zoneNumber]
                        .StartingMoistureFractionDouble == 0;
                if (startingMoistureFractionIsZero)
                {
                    var error =
                        $"Error KH3nuzfBFYQf8xEw2Y: Zone {zoneNumber.ToString()} on {selectedHydrologyDepthInInches} layer has a zero starting moisture fraction. It should be typical that this starting moisture fraction is about 60% of the 'Total Available Water' of the static grid, or if you have last year's data, then you could use that, but it can't be zero and proably shouldn't be a low number. All 4 layers (12,24,36,48) need to have non-zero starting moistures. Remember to 'Save field values' before changing fields!";
                    _logger?.LogError(error);
                    retval = false;
                    errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error, error));
                }
            }
        }

        // Only the exact pair 0,0 is rejected; a field with just one coordinate at zero passes.
        if (fieldHydrology.Lat == 0 && fieldHydrology.Lon == 0)
        {
            retval = false;
            errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error,
                "A Latitude and Longitude need to be defined for this field in the field properties. It is currently 0,0."));
        }

        if (cropPlanting != null)
        {
            if (cph.CropSeedType == null)
            {
                retval = false;
                errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error,
                    "A crop seed type must be defined for this field in the field properties."));
            }

            // The seed date must fall in the calendar year of the season end. The window runs from
            // midnight on the first day of that year to midnight on its last day, so a seed time
            // later on the last day is also rejected.
            var jan1 = new DateTime(farmingSeasonEndToUseInCalculation.Year, 1, 1);
            var dec31 = new DateTime(farmingSeasonEndToUseInCalculation.Year, 12, 31);

            if (cph.CropSeedDate < jan1 || cph.CropSeedDate > dec31)
            {
                retval = false;
                errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error,
                    $"A crop seed date in the selected farming year ({farmingSeasonEndToUseInCalculation.Year.ToString()}) must be defined for this field in the field properties."));
            }

            // NaN or a negative value fails, and zero passes. This is the only check that returns
            // immediately. The remaining crop checks, the range checks, the percentage-water check
            // and the zone map check then add no errors.
            if (double.IsNaN(cph.Dei) || cph.Dei < 0)
            {
                errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error,
                    "An initial 'De,i' (cumulative depth of evaporation) must be defined for this field in the field properties."));
                retval = false;
                return retval;
            }

            // The remaining crop-hydrology checks follow the same rule as De,i: NaN or a negative
            // value fails. Each of them only records its error and lets validation continue.
            if (double.IsNaN(cph.EtcPM) || cph.EtcPM < 0)
            {
                errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error,
                    "An initial 'EtcPM' (evapotranspiration rate) must be defined for this field in the field properties."));
                retval = false;
            }

            if (double.IsNaN(cph.DS) || cph.DS < 0)
            {
                errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error,
                    "An initial 'DS' (change in soil storage) must be defined for this field in the field properties."));
                retval = false;
            }

            if (double.IsNaN(cph.CurrentSoilMoistureContent_Guess_fraction) ||
                cph.CurrentSoilMoistureContent_Guess_fraction < 0)
            {
                errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error,
                    "An initial 'Current Soil Moisture Guess fraction' must be defined for this field in the field properties."));
                retval = false;
            }

            if (double.IsNaN(cph.ECe_Assumed_EC_of_soil_water_dS_per_m) || cph.ECe_Assumed_EC_of_soil_water_dS_per_m < 0)
            {
                errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error,
                    "An initial 'ECe (Assumed EC of soil water) in dS per m must be defined for this field in the field properties."));
                retval = false;
            }

            if (double.IsNaN(cph.ECe_Threshold_dS_per_m) || cph.ECe_Threshold_dS_per_m < 0)
            {
                errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error,
                    "An initial 'ECe (Threshold) in dS per m must be defined for this field in the field properties."));
                retval = false;
            }

            if (double.IsNaN(cph.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre) ||
                cph.Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre < 0)
            {
                errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error,
                    "An initial 'Max theoretical yield' in bushels per acre must be defined for this field in the field properties."));
                retval = false;
            }
        }
        else
        {
            // Without a crop planting, none of the crop-hydrology values are checked, because cph
            // is read only inside the branch above.
            errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error,
                "No Crop Planting Found"));
            retval = false;
        }


        // Every depth's compositions are range-checked here, starting at the first depth.
        // Null depth entries are skipped.
        for (var zoneSoilCompositionsAtDepthIndex = 0;
             zoneSoilCompositionsAtDepthIndex < zoneSoilCompositionsAtDepths.Count;
             zoneSoilCompositionsAtDepthIndex++)

        {
            var zoneSoilCompositionsAtDepth = zoneSoilCompositionsAtDepths[zoneSoilCompositionsAtDepthIndex];
            if (zoneSoilCompositionsAtDepth == null)
                continue;


            foreach (HydrologyZoneSoilComposition zoneComposition in zoneSoilCompositionsAtDepth)
            {
                if (!HydrologyZoneSoilCompositionValidator.ParametersForThisZoneAreWithinLimits(zoneComposition))
                {
                    errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error,
                        $"Zone {zoneComposition.Zone} values are out of the ranges specified. Please re-check the values."));
                    retval = false;
                }
            }
        }

        // Only the static percentage-available-water grid type needs a water date and amount. An
        // unset date (DateTime.MinValue) or an amount of exactly 0 fails.
        if (selectedHydrologyGrid is HydrologyGridType_Static_PercentageAvailableWaterAtDay_Percentage)
        {
            if (mmAvailableWaterLKGDT == DateTime.MinValue || mmAvailableWaterLKG == 0)
            {
                errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error,
                    "The date selected for the Percentage Available Water doesn't have a value to work with, so the grid cannot be made. Please choose another date."));
                retval = false;
            }
        }

        // Null, empty and whitespace-only paths all fail.
        if (string.IsNullOrWhiteSpace(zoneMapPath))
        {
            errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error,
                "You need to load a Zone Map Grid first before you can run this process."));
            retval = false;
        }

        return retval;
    }
}
