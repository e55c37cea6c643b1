/*
 * Runs one hydrology map request end to end. ProcessGrid writes the request arguments to the
 * diagnostics directory, delegates to ProcessGrid2, and then writes whatever result comes back.
 * ProcessGrid2 resolves the grid and KMZ output paths, then checks the dates, save options and
 * crop seed type in turn, stopping at the first failure with an error in the result. It then loads
 * weather details and hands off to one of three injected grid generators, chosen by the final grid
 * type. A separate helper derives a KMZ path from a grid path.
 */
using System;
using System.Threading.Tasks;

using CropRecordsPCL.Helper;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using System.Threading;
using Microsoft.Extensions.Logging;
using System.Reflection;
using CropRecordsPCL.WaterModel.HydrologyGrids;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Services;

namespace CropRecordsPCL.WaterModel
{
    /// <summary>
    /// All dependencies arrive through the constructor and are held read-only, so an instance keeps
    /// no per-request state between calls.
    /// </summary>
    [SRDISingletonAsInterfaces]
    public class HydrologyMaps_Generator : IHydrologyMaps_Generator
    {
        /// <summary>
        /// Only the generator selector uses the logger; the null-conditional call lets it be
        /// absent.
        /// </summary>
        private readonly ILogger<HydrologyMaps_Generator> _logger;
        private readonly QualeVexDiagnosticsDirectory_ProcessGridResultsWriter _qualeVexDiagnosticsDirectoryProcessGridResultsWriter;
        private readonly NormalHydrologyGridGenerator _normalHydrologyGridGenerator;
        private readonly RootingDepthGridGenerator _rootingDepthGridGenerator;
        private readonly TotalGridGenerator _totalGridGenerator;
        private readonly HydrologyMaps_Generator_WeatherDetailsLoader _hydrologyMapsGeneratorWeatherDetailsLoader;

        public HydrologyMaps_Generator(ILogger<HydrologyMaps_Generator> logger, QualeVexDiagnosticsDirectory_ProcessGridResultsWriter qualeVexDiagnosticsDirectoryProcessGridResultsWriter,
            NormalHydrologyGridGenerator normalHydrologyGridGenerator, RootingDepthGridGenerator rootingDepthGridGenerator, TotalGridGenerator totalGridGenerator,
            HydrologyMaps_Generator_WeatherDetailsLoader hydrologyMapsGeneratorWeatherDetailsLoader)
        {
            _logger = logger;
            _qualeVexDiagnosticsDirectoryProcessGridResultsWriter = qualeVexDiagnosticsDirectoryProcessGridResultsWriter;
            _normalHydrologyGridGenerator = normalHydrologyGridGenerator;
            _rootingDepthGridGenerator = rootingDepthGridGenerator;
            _totalGridGenerator = totalGridGenerator;
            _hydrologyMapsGeneratorWeatherDetailsLoader = hydrologyMapsGeneratorWeatherDetailsLoader;
        }


        /// <summary>
        /// The arguments are written before any validation, so the diagnostics directory holds them
        /// even when processing later stops early or throws.
        /// </summary>
        public async Task<ProcessGridResult> ProcessGrid(CancellationToken cancellationToken, IHydrologyMaps_Generator_ProgressUpdater progressUpdater, HydrologyMaps_Generator_ProcessGrid_Args args, HydrologyMap_FieldInfo hydrologyMapFieldInfo,
            SaveGridPromptBeforeOverwritingDelegate promptBeforeOverwritingDelegate, ShowWarningDelegate saveGridShowWarningDelegate)
        {
            QualeVexDiagnosticsDirectory_ProcessGridArgsWriter.WriteProcessGridArgs(args.QualeVexDiagnosticsDirectory, args);
            var result = await ProcessGrid2(cancellationToken, progressUpdater, args, hydrologyMapFieldInfo, promptBeforeOverwritingDelegate, saveGridShowWarningDelegate).ConfigureAwait(false);
            // This write happens for accepted and rejected requests alike. An exception from
            // ProcessGrid2 skips it.
            _qualeVexDiagnosticsDirectoryProcessGridResultsWriter.WriteProcessGridResultToFile(args.QualeVexDiagnosticsDirectory, result);

            return result;
        }
        private async Task<ProcessGridResult> ProcessGrid2(CancellationToken cancellationToken, IHydrologyMaps_Generator_ProgressUpdater progressUpdater, HydrologyMaps_Generator_ProcessGrid_Args args, HydrologyMap_FieldInfo hydrologyMapFieldInfo,
            SaveGridPromptBeforeOverwritingDelegate promptBeforeOverwritingDelegate, ShowWarningDelegate saveGridShowWarningDelegate)
        {
            // The result carries the arguments so that the written result file shows which request
            // produced it.
            var result = new ProcessGridResult
            {
                ProcessGridArgs = args
            };

            // Both output paths are resolved through the field's topic adapter and stored in the
            // result before validation, so a rejected request still reports where its files would
            // have gone.
            var gridFileWritePath = hydrologyMapFieldInfo.GKFieldTopicAdapter.GetFileWritePath(args.SaveHydrologyGridPath);
            var kmzFileWritePath = hydrologyMapFieldInfo.GKFieldTopicAdapter.GetFileWritePath(args.HydrologyKMZSavePath);

            result.GridFileWritePath = gridFileWritePath.ToString();
            result.KmzFileWritePath = kmzFileWritePath.ToString();

            // The check uses <=, so a map date equal to the seeding date is rejected. The
            // comparison covers the full DateTime, time of day included.
            if (args.FarmingSeasonEndToUseInCalculation <= args.FarmingSeasonStart)
            {
                result.ErrorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error, $"The map date ({args.FarmingSeasonEndToUseInCalculation.ToString()}) must be at least one day after the seeding date ({args.FarmingSeasonStart.ToString()})."));
                return result;
            }

            // Applies the same rule against the model start date. This check runs only after the
            // seeding-date check has passed.
            if (args.FarmingSeasonEndToUseInCalculation <= args.ModelStartDate)
            {
                result.ErrorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error, $"The model start date ({args.ModelStartDate.ToString()}) must be at least one day before the map date ({args.FarmingSeasonEndToUseInCalculation.ToString()})."));
                return result;
            }

            // A KMZ is produced only together with a saved grid; asking for the KMZ alone is
            // rejected.
            if (args.SaveKMZ && !args.SaveHydrologyGrid)
            {
                result.ErrorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error, "To generate a KMZ file, you must also save a grid. Please check the 'save' grid option before proceeding with this process."));
                return result;
            }

            // A blank or whitespace-only seed type is caught here, with its own message, before
            // the validity lookup.
            if (string.IsNullOrWhiteSpace(hydrologyMapFieldInfo.CropPlantingHydrology.CropSeedType))
            {
                result.ErrorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error, "A crop seed type must be set in the Field Properties tab."));
                return result;
            }

            // A non-blank seed type must also be one that CropTypesLoader accepts.
            if (!CropTypesLoader.ValidCropType(hydrologyMapFieldInfo.CropPlantingHydrology.CropSeedType))
            {
                result.ErrorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error, "A Crop Seed Type must be selected in the Field Properties tab"));
                return result;
            }


            // Weather loading runs only after every check passes, so rejected requests never load
            // weather.
            await _hydrologyMapsGeneratorWeatherDetailsLoader.LoadWeatherDetailsIfTheyArentAlreadyLoaded(args, hydrologyMapFieldInfo).ConfigureAwait(false);


            // The chosen generator receives the paths resolved above and produces the final
            // result. An unknown grid type throws from the selector instead of returning an error
            // in the result.
            return await GetAppropriateHydrologyGridGeneratorForFinalGridType(args).ProcessGrid(cancellationToken, progressUpdater, args, hydrologyMapFieldInfo, promptBeforeOverwritingDelegate, saveGridShowWarningDelegate, gridFileWritePath, kmzFileWritePath).ConfigureAwait(false);
        }

        /// <summary>
        /// Maps each of the three final grid types to its injected generator. Any other value logs
        /// an error and throws.
        /// </summary>
        private IHydrologyGridGenerator GetAppropriateHydrologyGridGeneratorForFinalGridType(HydrologyMaps_Generator_ProcessGrid_Args args)
        {
            switch (args.FinalGridType)
            {
                case HydrologyFinalGridType.Normal:
                    return _normalHydrologyGridGenerator;
                case HydrologyFinalGridType.Total:
                    return _totalGridGenerator;
                case HydrologyFinalGridType.RootingDepth:
                    return _rootingDepthGridGenerator;
            }

            // The log line names this class and method with a fixed code. The exception then
            // propagates through ProcessGrid2 and ProcessGrid, skipping the result write.
            _logger?.LogError(TimeStamped.StringMessage(MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + ": 0330"));
            throw new Exception("Not sure of the grid type in ProcessRunCommand().");
        }

        /// <summary>
        /// Derives the KMZ path by swapping the grid extension and inserting a MobileApp folder
        /// before WaterMaps. For WaterMaps\a.grd the result is MobileApp\WaterMaps\a.kmz.
        /// </summary>
        public string CalculateHydrologyKMZFileNameFromGridFilePath(string gridFilePath)
        {
            // string.Replace is ordinal and case-sensitive and replaces every occurrence, so an
            // upper-case .GRD is left unchanged.
            var returnPath = gridFilePath.Replace(".grd", ".kmz");

            // Only a backslash-separated WaterMaps\ segment matches, so paths written with forward
            // slashes pass through unchanged.
            returnPath = returnPath.Replace(@"WaterMaps\", @"MobileApp\WaterMaps\");

            return returnPath;
        }
    }
}
