using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.QualeVex.HydrologyGrids.HydrologyGridDepths;
using CropRecordsPCL.WaterModel;
using CropRecordsPCL.WaterModel.HydrologyGrids;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.WaterModel;

[SRDISingletonAsInterfaces]
public class Field_WaterModel_Manager : IField_WaterModel_Manager
{
    private readonly ILogger<Field_WaterModel_Manager> _logger;
    /// <summary>
    /// May be null; GenerateWaterMaps then keeps an empty zone map path and stops before any grid
    /// is built.
    /// </summary>
    private readonly IFieldSwatMapLocator _fieldSwatMapLocator;
    private readonly ICompanyRepository _companyRepository;
    /// <summary>
    /// Builds the relative .grd path, and the KMZ path is then derived from that path.
    /// </summary>
    private readonly HydrologyGridFileNameCalculator _hydrologyGridFileNameCalculator;
    /// <summary>
    /// Used twice per grid type: first to derive the KMZ path from the grid path, then to run
    /// ProcessGrid.
    /// </summary>
    private readonly IHydrologyMaps_Generator _hydrologyMapsGenerator;
    private readonly IFieldRepository _fieldRepository;


    public Field_WaterModel_Manager(
                ILogger<Field_WaterModel_Manager> logger,
                IFieldSwatMapLocator fieldSwatMapLocator,
                ICompanyRepository companyRepository,
                HydrologyGridFileNameCalculator hydrologyGridFileNameCalculator,
                IHydrologyMaps_Generator hydrologyMapsGenerator,
                IFieldRepository fieldRepository)
    {
        _logger = logger;
        _fieldSwatMapLocator = fieldSwatMapLocator;
        _companyRepository = companyRepository;
        _hydrologyGridFileNameCalculator = hydrologyGridFileNameCalculator;
        _hydrologyMapsGenerator = hydrologyMapsGenerator;
        _fieldRepository = fieldRepository;
    }



    /// <summary>
    /// Returns early, with Success left false and one debug message, when no zone map path is
    /// found. Otherwise Success is set true once every grid type has been tried, even if some
    /// failed, so per-type outcomes must be read from each entry of
    /// GenerateSingleTypeOfWaterMapResults.
    /// </summary>
    public async Task<GenerateWaterMapsResult> GenerateWaterMaps(HydrologyMap_FieldInfo hydrologyMap_FieldInfo, DateTime timeOfMapToBeGenerated, CancellationToken cancellationToken)
    {
        var returnValue = new GenerateWaterMapsResult();

        // The company comes from the field hydrology's AutoGenerateWaterMapsCompanyID, not from
        // the field, and is handed to the locator together with the farm and field.
        var company = _companyRepository.GetByID(hydrologyMap_FieldInfo.FieldHydrology.AutoGenerateWaterMapsCompanyID);

        var zoneMapPathFromFieldSwatMapLocator = "";
        if (_fieldSwatMapLocator != null)
        {
            IFileSyncTopicHistoryBase zoneMapOfSwatMap = await _fieldSwatMapLocator.FindSwatMapGridFileSyncTopicHistoryAnyWayPossible(company, hydrologyMap_FieldInfo.Farm, hydrologyMap_FieldInfo.Field, false).ConfigureAwait(false);
            if (zoneMapOfSwatMap != null)
            {
                zoneMapPathFromFieldSwatMapLocator = zoneMapOfSwatMap.FilePath;
            }
        }

        // An empty string covers both cases: a missing locator and a locator that returned no
        // history entry.
        if (zoneMapPathFromFieldSwatMapLocator == "")
        {
            string alertMsg = $"Field_WaterModel_Manager-->GenerateWaterMaps Could not find zone map for field {hydrologyMap_FieldInfo.Field.FieldName}";
            _logger.LogError(alertMsg);
            returnValue.DebugMessages.Add(alertMsg);
            return returnValue;
        }

        returnValue.ZoneMapPath = zoneMapPathFromFieldSwatMapLocator;

        // Must run before the loop, so the soil properties table is already on the shared field
        // info when it is passed to each ProcessGrid call.
        IFieldSoilProperties fieldSoilProperties = _fieldRepository.FieldSoilProperties(hydrologyMap_FieldInfo.Field);
        hydrologyMap_FieldInfo.FieldSoilPropertiesTable = fieldSoilProperties.FieldSoilPropertiesTable;



        // One depth object is shared by all grid types in this run, so every map in it uses the
        // total profile depth.
        var hydrologyGridDepth = new TotalProfileHydrologyGridDepth();
        var hydrologyGridTypes = HydrologyGridType_Manager.HydrologyGridTypesToAutoGenerate();
        // Types are processed one after another; each awaits its ProcessGrid before the next
        // starts, and a failure in one does not stop the rest.
        foreach (var hydrologyGridType in hydrologyGridTypes)
        {
            var singleTypeResult = await GenerateSingleTypeOfWaterMap(hydrologyMap_FieldInfo, cancellationToken, timeOfMapToBeGenerated, hydrologyGridType, hydrologyGridDepth, zoneMapPathFromFieldSwatMapLocator).ConfigureAwait(false);

            returnValue.GenerateSingleTypeOfWaterMapResults.Add(singleTypeResult);
        }

        returnValue.Success = true;
        return returnValue;
    }


    /// <summary>
    /// If the attempt throws, the result is the fresh one created here, so any paths, season dates
    /// and messages gathered inside the attempt are lost. Only the grid title, Success false and
    /// the full exception text remain.
    /// </summary>
    private async Task<GenerateSingleTypeOfWaterMapResult> GenerateSingleTypeOfWaterMap(HydrologyMap_FieldInfo hydrologyMap_FieldInfo, CancellationToken cancellationToken, DateTime timeOfMapToBeGenerated, HydrologyGridType hydrologyGrid, IHydrologyGridDepth hydrologyGridDepth, string zoneMapPath)
    {
        var returnValue = new GenerateSingleTypeOfWaterMapResult();

        try
        {
            returnValue = await TryGeneratingASingleTypeOfWaterMap(hydrologyMap_FieldInfo, cancellationToken, timeOfMapToBeGenerated, hydrologyGrid, hydrologyGridDepth, zoneMapPath).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            returnValue.HydrologyGridType = hydrologyGrid.Title;
            returnValue.Success = false;
            returnValue.DebugMessages.Add($"GenerateSingleTypeOfWaterMap Exception {ex.ToString()}");
        }

        return returnValue;
    }



    /// <summary>
    /// Returns Success false with debug messages if an output path can't be made or ProcessGrid
    /// reports failure; ProcessGridResult stays null in the first case.
    /// </summary>
    private async Task<GenerateSingleTypeOfWaterMapResult> TryGeneratingASingleTypeOfWaterMap(HydrologyMap_FieldInfo hydrologyMap_FieldInfo, CancellationToken cancellationToken, DateTime timeOfMapToBeGenerated, HydrologyGridType hydrologyGridType, IHydrologyGridDepth hydrologyGridDepth, string zoneMapPath)
    {
        var returnValue = new GenerateSingleTypeOfWaterMapResult();

        returnValue.HydrologyGridType = hydrologyGridType.Title;

        // The season starts at the crop's seed date and ends at midnight of the day before the map
        // time, and the hour is kept apart to be put back later. Example: a map time of 14:30
        // gives farmingSeasonEnd as the previous day at 00:00 and farmingSeasonEndHour 14; minutes
        // are dropped.
        DateTime farmingSeasonStart = hydrologyMap_FieldInfo.CropPlantingHydrology.CropSeedDate;
        int farmingSeasonEndHour = timeOfMapToBeGenerated.Hour;
        var baseDate = new DateTime(timeOfMapToBeGenerated.Year, timeOfMapToBeGenerated.Month, timeOfMapToBeGenerated.Day);
        DateTime farmingSeasonEnd = baseDate.AddDays(-1);

        returnValue.FarmingSeasonStart = farmingSeasonStart;
        returnValue.FarmingSeasonEnd = farmingSeasonEnd;

        // Label passed on as the only entry of SelectedHydrologyDepthsInInches.
        var selectedHydrologyDepthInInches = "12 Inches Depth";
        // Total makes the file name carry -TG and is also passed on to ProcessGrid as the final
        // grid type.
        var finalGridType = HydrologyFinalGridType.Total;


        // .grd file name
        string supressingExceptionHydrologyGridSavePath = "";
        // .kmz file name
        string hydrologyKMZSavePath = "";
        // A throw from either call, such as one for a grid type with an empty FileName, leaves
        // both paths empty. The grid path is cleared in the catch and the KMZ path was never
        // assigned, so both errors below are logged.
        try
        {
            // The depth argument 12 matches the "12 Inches Depth" label above. It only appears in
            // the file name when the grid type is Normal.
            supressingExceptionHydrologyGridSavePath = _hydrologyGridFileNameCalculator.CalculateHydrologyGridFileName(hydrologyGridType, finalGridType, farmingSeasonEnd, farmingSeasonEndHour, 12);
            hydrologyKMZSavePath = _hydrologyMapsGenerator.CalculateHydrologyKMZFileNameFromGridFilePath(supressingExceptionHydrologyGridSavePath);
        }
        catch (Exception ex)
        {
            supressingExceptionHydrologyGridSavePath = string.Empty;
        }

        var errorsExistSoPreventMapFromGenerating = false;

        if (supressingExceptionHydrologyGridSavePath == string.Empty)
        {
            string ex = "Error OEvZh55ERjXtu3sMJ8: GenerateWaterMaps: hydrologyGridSavePath not defined - don't know where to save for the grid named " + hydrologyGridType.Title + ".";
            _logger.LogError(ex);
            returnValue.DebugMessages.Add(ex);
            errorsExistSoPreventMapFromGenerating = true;
        }
        if (hydrologyKMZSavePath == string.Empty)
        {
            string ex = "Error mTLn5YC97jP22q2dqd: GenerateWaterMaps: hydrologyKMZSavePath not defined - don't know where to save for the grid named " + hydrologyGridType.Title + ".";
            _logger.LogError(ex);
            returnValue.DebugMessages.Add(ex);
            errorsExistSoPreventMapFromGenerating = true;
        }

        // Paths are stored even when empty, so a failed result shows which one was missing.
        returnValue.HydrologyGridSavePath = supressingExceptionHydrologyGridSavePath;
        returnValue.HydrologyKMZSavePath = hydrologyKMZSavePath;

        if (errorsExistSoPreventMapFromGenerating)
        {
            returnValue.DebugMessages.Add("TryGeneratingASingleTypeOfWaterMap Critical Errors Exist");
            returnValue.Success = false;
            return returnValue;
        }




        // Fixed value handed through to SoilMoisture__percentage on the ProcessGrid arguments.
        var soilMoisture__percentage = 0.414;


        string selectedGridSmoothing = "Smooth 9x9 grid";

        // Both dates start at DateTime.MinValue and the LKG amount at 0; none of them is read from
        // the field info.
        DateTime percentAvailablewaterDateTime =  DateTime.MinValue;
        var mmAvailableWaterLKGDT = percentAvailablewaterDateTime;
        var mmAvailableWaterLKG = 0.0;


        // Arguments are positional: timeOfMapToBeGenerated fills the percentAvailablewaterDateTime
        // parameter and default(DateTime) fills modelStartDate. The local named
        // percentAvailablewaterDateTime only seeds mmAvailableWaterLKGDT.
        var processResult = await ProcessRunCommand2(
            cancellationToken,
            hydrologyMap_FieldInfo,
            hydrologyGridType,
            hydrologyGridDepth,
            finalGridType,
            supressingExceptionHydrologyGridSavePath,
            hydrologyKMZSavePath,
            selectedHydrologyDepthInInches,
            selectedGridSmoothing,
            timeOfMapToBeGenerated,
            mmAvailableWaterLKGDT,
            mmAvailableWaterLKG,
            default(DateTime),
            farmingSeasonStart,
            farmingSeasonEnd,
            farmingSeasonEndHour,
            zoneMapPath,
            soilMoisture__percentage
            ).ConfigureAwait(false);

        returnValue.ProcessGridResult = processResult;

        if (!processResult.Success)
        {
            string alertMsg = $"Error y8BU5M5tGY8y8QB9gf2L: Something went wrong processing the grid named {hydrologyGridType.Title} at time {timeOfMapToBeGenerated.ToString()}.";

            // Each entry from ProcessGrid is appended after a blank line, numbered from 1, so the
            // logged message carries the whole list.
            if (processResult != null && processResult.ErrorsAndWarnings != null)
            {
                for (int i = 0; i < processResult.ErrorsAndWarnings.Count; i++)
                {
                    alertMsg += $"\n\nError {i + 1}:\n";
                    alertMsg += processResult.ErrorsAndWarnings[i].Message;
                }
            }

            _logger.LogError(alertMsg);
            returnValue.DebugMessages.Add(alertMsg);
            return returnValue;
        }

        returnValue.Success = true;

        return returnValue;
    }


    /// <summary>
    /// Fills one HydrologyMaps_Generator_ProcessGrid_Args, runs ProcessGrid, calls ClearGrids on
    /// the result and stores the elapsed time on it.
    /// </summary>
    private async Task<ProcessGridResult> ProcessRunCommand2(
            CancellationToken cancellationToken,
            HydrologyMap_FieldInfo hydrologyMapFieldInfo,
            HydrologyGridType selectedHydrologyGrid,
            IHydrologyGridDepth hydrologyGridDepth,
            HydrologyFinalGridType finalGridType,
            string hydrologyGridSavePath,
            string hydrologyKMZSavePath,
            string selectedHydrologyDepthInInches,
            string selectedGridSmoothing,
            DateTime percentAvailablewaterDateTime,
            DateTime mmAvailableWaterLKGDT,
            double mmAvailableWaterLKG,
            DateTime modelStartDate,
            DateTime farmingSeasonStart,
            DateTime farmingSeasonEnd,
            int farmingSeasonEndHour,
            string zoneMapPath,
            double soilMoisture__percentage
            )
    {
        TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + "Starting.");

        // Puts the hour back onto the season end day; for example, the previous day at 00:00 with
        // hour 14 becomes 14:00. That value goes to FarmingSeasonEndToUseInCalculation, while
        // FarmingSeasonEnd keeps the midnight value.
        DateTime finalFarmingSeasonEnd = new DateTime(farmingSeasonEnd.Year, farmingSeasonEnd.Month, farmingSeasonEnd.Day, farmingSeasonEndHour, 0, 0);

        var hydrologyMaps_Generator_ProcessGrid_Args = new HydrologyMaps_Generator_ProcessGrid_Args();
        // Both outputs are saved to the relative paths worked out by
        // TryGeneratingASingleTypeOfWaterMap.
        hydrologyMaps_Generator_ProcessGrid_Args.SaveHydrologyGrid = true;
        hydrologyMaps_Generator_ProcessGrid_Args.SaveHydrologyGridPath = hydrologyGridSavePath;
        hydrologyMaps_Generator_ProcessGrid_Args.SaveKMZ = true;
        hydrologyMaps_Generator_ProcessGrid_Args.HydrologyKMZSavePath = hydrologyKMZSavePath;
        hydrologyMaps_Generator_ProcessGrid_Args.WarnMe = false;

        hydrologyMaps_Generator_ProcessGrid_Args.FarmingSeasonEndToUseInCalculation = finalFarmingSeasonEnd;

        hydrologyMaps_Generator_ProcessGrid_Args.ZoneMapPath = zoneMapPath;

        hydrologyMaps_Generator_ProcessGrid_Args.MMAvailableWaterLKGDT = mmAvailableWaterLKGDT;
        hydrologyMaps_Generator_ProcessGrid_Args.MMAvailableWaterLKG = mmAvailableWaterLKG;
        hydrologyMaps_Generator_ProcessGrid_Args.PercentAvailablewaterDateTime = percentAvailablewaterDateTime;
        hydrologyMaps_Generator_ProcessGrid_Args.PercentWaterUsedPerDay = double.NaN;
        hydrologyMaps_Generator_ProcessGrid_Args.PercentAvailableWaterZone = int.MinValue;
        hydrologyMaps_Generator_ProcessGrid_Args.HydrologyGridDepth = hydrologyGridDepth;

        hydrologyMaps_Generator_ProcessGrid_Args.SelectedHydrologyGrid = selectedHydrologyGrid;
        hydrologyMaps_Generator_ProcessGrid_Args.SelectedGridSmoothing = selectedGridSmoothing;

        hydrologyMaps_Generator_ProcessGrid_Args.ModelStartDate = modelStartDate;
        hydrologyMaps_Generator_ProcessGrid_Args.FarmingSeasonStart = farmingSeasonStart;
        hydrologyMaps_Generator_ProcessGrid_Args.FarmingSeasonEnd = farmingSeasonEnd;
        hydrologyMaps_Generator_ProcessGrid_Args.FinalGridType = finalGridType;

        // A one-item list holding the depth label from the caller.
        hydrologyMaps_Generator_ProcessGrid_Args.SelectedHydrologyDepthsInInches = new System.Collections.Generic.List<string> { selectedHydrologyDepthInInches };

        hydrologyMaps_Generator_ProcessGrid_Args.MMToFloodGridFilename = null;

        hydrologyMaps_Generator_ProcessGrid_Args.SoilMoisture__percentage = soilMoisture__percentage;


        // The measured time covers both ProcessGrid and ClearGrids.
        System.Diagnostics.Stopwatch stopwatch1 = System.Diagnostics.Stopwatch.StartNew();
        var returnValue = await _hydrologyMapsGenerator.ProcessGrid(cancellationToken, progressUpdater: null, hydrologyMaps_Generator_ProcessGrid_Args, hydrologyMapFieldInfo, promptBeforeOverwritingDelegate: null, saveGridShowWarningDelegate: null).ConfigureAwait(false);
        returnValue.ClearGrids();
        stopwatch1.Stop();
        returnValue.ElapsedMilliseconds = stopwatch1.ElapsedMilliseconds;

        return returnValue;
    }

}
