/*
 * Builds one water model grid for a standard hydrology grid type at a single soil depth. The
 * public entry starts timing and delegates to the worker. Any exception thrown is turned into a
 * logged, failed result with null grids, so the worker's many throws for missing soil data or map
 * files all end there. The worker validates inputs, resolves the field's map files and loads the
 * zone map. It then converts the zone map to a hydrology grid for that depth's soil compositions,
 * georeferences it and smooths it. Only the first selected depth is used, and the tracked grid and
 * evapotranspiration slots of the returned tuple are always null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using NLog;
using CropRecordsPCL.Models;
using CropRecordsPCL;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;

using DalbeZo.Views.SWATMaps.SWATMapsWorkFlow;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.WaterModel
{
    [SRDISingleton]
    public class SingleStandardNormalGridCreator : ISingleNormalGridCreator
    {
        private readonly ILogger<SingleStandardNormalGridCreator> _logger;
        private readonly GridStreamLinesReintroducer _gridStreamLinesReintroducer;

        public SingleStandardNormalGridCreator(ILogger<SingleStandardNormalGridCreator> logger, GridStreamLinesReintroducer gridStreamLinesReintroducer)
        {
            _logger = logger;
            _gridStreamLinesReintroducer = gridStreamLinesReintroducer;
        }

        /// <summary>
        /// The success path returns whatever the worker produces, and failure paths never pass an
        /// exception to the caller. The same result object goes into the worker, so the timing
        /// started here and any warnings already added survive into the error result.
        /// </summary>
        public async Task<(HydrologyMaps_Generator_Result resultsOfCommand, Grid probeMoistureGrid, Grid differenceGreenShootGrid, EvapotranspirationCollection evapotranspirationCollection)> ProcessRunCommandForNormalGrid(IHydrologyMaps_Generator_ProgressUpdater progressUpdater, HydrologyMaps_Generator_ProcessGrid_Args args, HydrologyMap_FieldInfo hydrologyMapFieldInfo, CancellationToken cancellationToken)
        {
            var retval = new HydrologyMaps_Generator_Result();

            retval.StartTiming();

            try
            {
                return await TryProcessRunCommandForNormalGrid(progressUpdater, args, hydrologyMapFieldInfo, cancellationToken, retval).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                if (_logger != null)
                {
                    // The log line and the result's error entry carry the same code, message and
                    // stack trace; logging is skipped when no logger was injected.
                    _logger.LogError("Error-6Q6D6mw3CGkkY8r6vx: " + e.Message + " " + e.StackTrace);
                }
                retval.ErrorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error, "Error-6Q6D6mw3CGkkY8r6vx " + e.Message + " " + e.StackTrace));
                retval.Success = false;
                retval.StopTiming();
                return (retval, null, null, null);
            }


        }
        private async Task<(HydrologyMaps_Generator_Result result, Grid newlyGeneratedGrid, Grid trackedGrid, EvapotranspirationCollection evapotranspirationCollection)> TryProcessRunCommandForNormalGrid(IHydrologyMaps_Generator_ProgressUpdater progressUpdater, HydrologyMaps_Generator_ProcessGrid_Args args, HydrologyMap_FieldInfo hydrologyMapFieldInfo, CancellationToken cancellationToken, HydrologyMaps_Generator_Result retval)
        {
            // If this is a static grid it choose the inch depth
            if (!args.SelectedHydrologyGrid.StandardGrid)
            {
                // A non-standard grid throws here, and the catch in the public method turns that
                // into a failed result.
                ThrowAnExceptionsSayingItsNotAStandardGrid(args);
            }
            // Only the first entry of the selected depths is read; indexing an empty list throws,
            // which also ends up as a failed result.
            int inchDepth = InchDepthConverter.SelectedInchDepth(args.SelectedHydrologyDepthsInInches[0]);

            // Soil compositions must exist for this depth before any map file is touched; if they
            // are absent, this throws.
            HydrologyZoneSoilCompositionsAtDepth zoneSoilCompositionsAtDepth = LoadHydrologyZoneSoilCompositionsAtDepthOrThrowAnException(hydrologyMapFieldInfo, inchDepth);


            // Begin work here

            ResetProgressBarAndStatusMessage(progressUpdater);

            // A failed validation returns early without setting Success, with the reasons already
            // added to the result's errors by the check.
            var allRequiredInformationExists = GenerateSingleGrid_CheckForAllRequiredInformation(retval.ErrorsAndWarnings, args.SelectedHydrologyGrid, args.ZoneMapPath, args.MMAvailableWaterLKGDT, args.MMAvailableWaterLKG, zoneSoilCompositionsAtDepth);
            if (!allRequiredInformationExists)
            {
                retval.StopTiming();
                retval.DebugMessages.Add("!allRequiredInformationExists");
                return (retval, null, null, null);
            }

            progressUpdater?.UpdateStatusMessage("Running Water Model Generation...");

            HydrologyMaps_Generator_FieldMaps hydrologyMapsGeneratorFieldMaps;
            // Field maps supplied with the field info are reused; otherwise they are loaded from
            // the field topic adapter using the zone map path.
            if (hydrologyMapFieldInfo.HydrologyMapsGeneratorFieldMaps != null)
            {
                hydrologyMapsGeneratorFieldMaps = hydrologyMapFieldInfo.HydrologyMapsGeneratorFieldMaps;
            }
            else
            {
                hydrologyMapsGeneratorFieldMaps = new HydrologyMaps_Generator_FieldMaps();
                await hydrologyMapsGeneratorFieldMaps.Load(hydrologyMapFieldInfo.GKFieldTopicAdapter, args.ZoneMapPath).ConfigureAwait(false);
            }


            // Need the zone map
            if (hydrologyMapsGeneratorFieldMaps.ZoneMapFileReadPath == null)
            {
                throw new Exception($"Error ACQSzHJn54TA7R8eWmG2: Cannot locate the grid file for the zone map path({args.ZoneMapPath}).");
            }
            // The zone map file is the source grid that the hydrology grid is built from below.
            var oldZoneMapFullFilePath = hydrologyMapsGeneratorFieldMaps.ZoneMapFileReadPath.FullPath;

            // Need the elevation (or lidar grid but not both)
            if (hydrologyMapsGeneratorFieldMaps.ElevationGridFileReadPath != null)
            {
                // Either an elevation grid or a lidar grid satisfies this check, with elevation
                // checked first; only their presence matters here.
                var elevationGridFullFilePath = hydrologyMapsGeneratorFieldMaps.ElevationGridFileReadPath.FullPath;
            }
            else if (hydrologyMapsGeneratorFieldMaps.LidarGridFileReadPath != null)
            {
                var elevationGridFullFilePath = hydrologyMapsGeneratorFieldMaps.LidarGridFileReadPath.FullPath;
            }
            else
            {
                throw new Exception("Error 649E8cNGazHD5893EHCH: A workable MapsData\\Elevation.grd nor MapsData\\Lidar.grd has never been uploaded. This file is essential to run this program.");
            }

            // The mm-of-rain-to-flood and flow accumulation grids must both be present for the run
            // to continue, though this method does not load them.
            if (hydrologyMapsGeneratorFieldMaps.MMToFloodGridFileReadPath == null)
            {
                throw new Exception("Error w4V6C33H283f3n93Xb: A workable MapsData\\BRANELORWatershed\\BRANELOR-mm_of_Rain_To_Flood.grd has never been uploaded. This file must be synced because TopographyModeller is a windows-only program, and this is running on linux.");
            }

            // Need the FAMBP file 
            if (hydrologyMapsGeneratorFieldMaps.FambpGridFileReadPath == null)
            {
                throw new Exception("Error eT7325bQWBodiUQ27bIM: A workable MapsData\\BRANELORWatershed\\BRANELOR-FlowAccumulationMainBetterPadded.grd has never been uploaded. This file must be synced because TopographyModeller is a windows-only program, and this is running on linux.");
            }
            var oldFambpFullFilePath = hydrologyMapsGeneratorFieldMaps.FambpGridFileReadPath.FullPath;



            // Rainbow is applied to the zone map's legend as loaded; the derived grid gets its own
            // legend from the selected grid type below.
            Grid zoneMapGrid = GridLoader.LoadGridFromFile(oldZoneMapFullFilePath);
            zoneMapGrid.LegendSettings.ColorMap = GridColorMapTypes.Rainbow;


            progressUpdater?.UpdateProgress(1);



            // Cancellation is checked once, after the zone map is loaded and before the
            // conversion. A cancelled run returns an Info entry rather than an error and leaves
            // Success unset.
            if (cancellationToken.IsCancellationRequested)
            {
                retval.ErrorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Info, "Cancelled"));
                retval.StopTiming();
                return (retval, null, null, null);
            }

            progressUpdater?.UpdateProgress(1);

            Grid newlyGeneratedGrid = null;

            // Converts a clone of the zone map into hydrology values per zone. It uses the soil
            // compositions, the selected grid type, and the available-water and daily-use values.
            // Only the grid from the returned tuple is kept.
            newlyGeneratedGrid = GridHydrology_Manager.CloneAndConvertToHydrologyGrid(zoneMapGrid, zoneSoilCompositionsAtDepth, args.SelectedHydrologyGrid, args.PercentAvailableWaterZone, args.MMAvailableWaterLKG, args.PercentWaterUsedPerDay).Item1;
            // The selected grid type's legend settings object is assigned to the new grid.
            newlyGeneratedGrid.LegendSettings = args.SelectedHydrologyGrid.LegendSettings;
            progressUpdater?.UpdateProgress(1);

            // UTM is set from the field's latitude and longitude before smoothing, and the
            // smoother's return value replaces the grid.
            GridUTMFromLatLon.SetUTM(newlyGeneratedGrid, hydrologyMapFieldInfo.FieldHydrology.Lat, hydrologyMapFieldInfo.FieldHydrology.Lon);
            newlyGeneratedGrid = NormalGridSmoother.SmoothTheGrid(newlyGeneratedGrid, args.SelectedGridSmoothing, retval);

            progressUpdater?.UpdateProgress(2);

            progressUpdater?.UpdateStatusMessage("Finished Water Model Generation");


            // Only this path reports Success as true.
            retval.Success = true;
            retval.StopTiming();
            return (retval, newlyGeneratedGrid , null, null);
        }

        /// <summary>
        /// Clears progress and status before validation, so a run that fails validation shows an
        /// empty status.
        /// </summary>
        private static void ResetProgressBarAndStatusMessage(IHydrologyMaps_Generator_ProgressUpdater progressUpdater)
        {
            progressUpdater?.ResetProgressBar();
            progressUpdater?.UpdateStatusMessage(string.Empty);
        }

        /// <summary>
        /// Builds the per-zone soil compositions for the given depth from the field's soil
        /// properties table. It throws when the builder returns null, naming the depth in the
        /// message.
        /// </summary>
        private static HydrologyZoneSoilCompositionsAtDepth LoadHydrologyZoneSoilCompositionsAtDepthOrThrowAnException(HydrologyMap_FieldInfo hydrologyMapFieldInfo, int inchDepth)
        {
            HydrologyZoneSoilCompositionsAtDepth retval = HydrologyZoneSoilCompositionsAtDepthBuilder.GetHydrologyZoneSoilCompositionsAtDepth(hydrologyMapFieldInfo.FieldSoilPropertiesTable, inchDepth);

            if (retval == null)
            {
                throw new Exception($"Error 522FCLUDUbDhKqP786: There are no field soil texture properties for layer depth of {inchDepth}");
            }

            return retval;
        }

        /// <summary>
        /// Writes the message with a timestamp and the declaring type and method name, then throws;
        /// the caller's catch records it as a failed result.
        /// </summary>
        private static void ThrowAnExceptionsSayingItsNotAStandardGrid(HydrologyMaps_Generator_ProcessGrid_Args args)
        {
            string msg = $"Error 55YxB6MDgsjn6i3be5: The grid chosen ({args.SelectedHydrologyGrid.Title}) is not a static grid.";

            TimeStamped.WriteLine($"{System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName}.{System.Reflection.MethodBase.GetCurrentMethod().Name}: {msg}");
            throw new Exception(msg);
        }

        /// <summary>
        /// Checks every zone rather than stopping at the first failure, so all out-of-range zones
        /// are reported together. Example: with zones 1 to 3 where zones 1 and 3 fail the limits,
        /// two errors are added and false is returned.
        /// </summary>
        public bool GenerateSingleGrid_CheckForAllRequiredInformation(List<HydrologyMaps_Error> errorsAndWarnings, HydrologyGridType selectedHydrologyGrid, string zoneMapPath,  DateTime mmAvailableWaterLKGDT, double mmAvailableWaterLKG, HydrologyZoneSoilCompositionsAtDepth zoneSoilCompositionsAtDepth)
        {
            bool allRequiredInformationExists = true;

            foreach (var zoneInformation in zoneSoilCompositionsAtDepth)
            {
                if (!HydrologyZoneSoilCompositionValidator.ParametersForThisZoneAreWithinLimits(zoneInformation))
                {
                    errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error, $"Zone {zoneInformation.Zone} values are out of the ranges specified. Please re-check the values."));
                    allRequiredInformationExists = false;
                }
            }

            // Percent Zone Map requires a date selection
            if (selectedHydrologyGrid is HydrologyGridType_Static_PercentageAvailableWaterAtDay_Percentage)
            {
                // For the percentage-of-available-water-at-day grid, an unset date
                // (DateTime.MinValue) or a zero available-water value both count as missing.
                if (((mmAvailableWaterLKGDT == DateTime.MinValue) || (mmAvailableWaterLKG == 0)))
                {
                    errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error, "The date selected for the Percentage Available Water doesn't have a value to work with, so the grid cannot be made. Please choose another date."));
                    allRequiredInformationExists = false;
                }
            }

            // A whitespace-only path counts as missing, the same as null or empty.
            if (string.IsNullOrWhiteSpace(zoneMapPath))
            {
                errorsAndWarnings.Add(new HydrologyMaps_Error(HydrologyMaps_Error_Type.Error, "You need to load a Zone Map Grid first before you can run this process."));
                allRequiredInformationExists = false;
            }

            // True only when no check added an error.
            return allRequiredInformationExists;
        }


    }

}
