/*
 * Runs a total hydrology grid over the standard depth list and saves it. ProcessGrid picks a
 * depth-grids processor from the grid type, copies its errors and generator results into the
 * outcome, and returns early on failure. It then converts cm/cm values to mm for one grid type
 * before saving. Saving sets the legend range from evapotranspiration data for the evaluated zone,
 * and writes the tracked grid only when the field publishes tracked soil moisture.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.FileSync;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace CropRecordsPCL.WaterModel
{
    [SRDISingleton]
    public class TotalGridGenerator : IHydrologyGridGenerator
    {
        private readonly TotalGridDepthGridProcessorFactory _totalGridDepthGridProcessorFactory;
        private readonly IServiceProvider _serviceProvider;

        public TotalGridGenerator(ILogger<HydrologyMaps_Generator> logger, TotalGridDepthGridProcessorFactory totalGridDepthGridProcessorFactory, IServiceProvider serviceProvider)
        {
            _totalGridDepthGridProcessorFactory = totalGridDepthGridProcessorFactory;
            _serviceProvider = serviceProvider;
        }
        public async Task<ProcessGridResult> ProcessGrid(CancellationToken cancellationToken, IHydrologyMaps_Generator_ProgressUpdater progressUpdater, HydrologyMaps_Generator_ProcessGrid_Args args, HydrologyMap_FieldInfo hydrologyMapFieldInfo, SaveGridPromptBeforeOverwritingDelegate promptBeforeOverwritingDelegate, ShowWarningDelegate saveGridShowWarningDelegate, FileWritePath gridFileWritePath, FileWritePath kmzFileWritePath)
        {
            // The write paths are stored as strings on the result before any processing, so they
            // are present even on failure.
            var retval = new ProcessGridResult { ProcessGridArgs = args, GridFileWritePath = gridFileWritePath.ToString(), KmzFileWritePath = kmzFileWritePath.ToString() };
            retval.DebugMessages.Add("ProcessTotalGrid");

            var standardDepths = DepthGrid_Manager.Standard_12_24_36_48_inch_Depths();

            // A grid type that does not use the multi-layer water model is processed depth by
            // depth and combined; one that does is processed in a single call over all depths.
            var isNOTStaticGrid = !args.SelectedHydrologyGrid.UseMultiLayerWaterModel;
            // This is hairy because we have to account for if we're processing multi depths or not
            var totalGridDepthGridsProcessor = _totalGridDepthGridProcessorFactory.GetTotalGridDepthGridsProcessor(isNOTStaticGrid);
            ProcessAndCombineDepthGridsResult processAndCombineDepthGridsResult = await totalGridDepthGridsProcessor.ProcessAndCombineDepthGrids(cancellationToken, progressUpdater, args, hydrologyMapFieldInfo, standardDepths);

            // Errors and generator results are copied before the success check, so a failed run
            // still reports them; Success stays unset on that path.
            retval.ErrorsAndWarnings.AddRange(processAndCombineDepthGridsResult.ErrorsAndWarnings);
            retval.GeneratorResults.AddRange(processAndCombineDepthGridsResult.GeneratorResults);
            if (!processAndCombineDepthGridsResult.Success)
            {
                return retval;
            }
            
            var finalGrid = processAndCombineDepthGridsResult.FinalGrid;
            var trackedGrid = processAndCombineDepthGridsResult.TrackedGrid;
            var evapotranspirationCollection = processAndCombineDepthGridsResult.EvapotranspirationCollection;

            // This implies the hydrology model's raw units are cm/cm. Only happens in this one special case.
            if (args.SelectedHydrologyGrid is HydrologyGridType_Static_AvailableWater_cm_per_cm)
            {
                // The mm/120cm label is set only so the conversion factor from the original units
                // can be computed. Values are multiplied by that factor, then the label becomes
                // mm. If ConvertUnits returns f for one original unit, each cell value v becomes v
                // times f.
                var originalUnitsFinalGrid = finalGrid.Units;
                finalGrid.Units = "mm/120cm";
                CropRecordsPCL.GIS.SurferGrid.GridValueMultiplier.MultiplyValuesOfThisGridBy(finalGrid, UnitConversion.ConvertUnits(1, originalUnitsFinalGrid, finalGrid.Units));
                finalGrid.Units = "mm";

                if (hydrologyMapFieldInfo.FieldHydrology.PublishTrackedSoilMoisture)
                {
                    // The tracked grid's factor is computed from the final grid's original units,
                    // not from the tracked grid's own.
                    trackedGrid.Units = "mm/120cm";
                    CropRecordsPCL.GIS.SurferGrid.GridValueMultiplier.MultiplyValuesOfThisGridBy(trackedGrid, UnitConversion.ConvertUnits(1, originalUnitsFinalGrid, trackedGrid.Units));
                    trackedGrid.Units = "mm";
                }
            }

            // Saving happens only after a successful run and any unit conversion, and the Grid on
            // the result is the converted final grid.
            await SaveTheGrids(args, hydrologyMapFieldInfo, promptBeforeOverwritingDelegate, saveGridShowWarningDelegate, gridFileWritePath, kmzFileWritePath, finalGrid, trackedGrid, evapotranspirationCollection);

            retval.Success = true;
            retval.Grid = finalGrid;
            return retval;
        }

        private async Task SaveTheGrids(HydrologyMaps_Generator_ProcessGrid_Args args, HydrologyMap_FieldInfo hydrologyMapFieldInfo, SaveGridPromptBeforeOverwritingDelegate promptBeforeOverwritingDelegate, ShowWarningDelegate saveGridShowWarningDelegate, FileWritePath gridFileWritePath, FileWritePath kmzFileWritePath, Grid finalGrid, Grid trackedGrid, EvapotranspirationCollection evapotranspirationCollection)
        {
            // A GridSaver is resolved from the service provider on each save and given the args
            // and prompt delegates before it writes anything; GetRequiredService throws if none is
            // registered.
            var gridSaver = _serviceProvider.GetRequiredService<GridSaver>();
            gridSaver.SetData(args, hydrologyMapFieldInfo, promptBeforeOverwritingDelegate, saveGridShowWarningDelegate);

            var gridRange = finalGrid.LegendSettings.ColorMapRange;
            // Legend limits come from the selected grid type. It uses the depth from the args and
            // the last evapotranspiration and soil water properties for the zone being evaluated.
            var legendBounds = args.SelectedHydrologyGrid.GetLegendBoundsFromEvapotranspiration(new GetLegendBoundsFromEvapotranspirationArgs { HydrologyGridDepth = args.HydrologyGridDepth, Evapotranspiration = evapotranspirationCollection.GetLastEvapotranspirationForZone(GridHydrology_Manager.ZoneToEvaluate), SoilWaterPropertiesList = evapotranspirationCollection.GetSoilWaterPropertiesForZone(GridHydrology_Manager.ZoneToEvaluate) });
            var min = legendBounds.min;
            var max = legendBounds.max;
            // Change the color map and the values shown
            finalGrid.LegendSettings.ColorMapRange = new GridColorRange(min, max);
            finalGrid.LegendSettings.ColorMapMode = GridColorMapMode.UseCustomLimits;
            finalGrid.LegendSettings.ColorMap = GridColorMapTypes.QualeVex;

            await gridSaver.SaveTheGridAndKmzIfRequired(finalGrid, gridFileWritePath, kmzFileWritePath);

            if (hydrologyMapFieldInfo.FieldHydrology.PublishTrackedSoilMoisture)
            {
                // The tracked grid is saved with the same grid and kmz paths as the final grid.
                await gridSaver.SaveTheTrackedGrid(trackedGrid, gridFileWritePath, kmzFileWritePath);
            }
        }
    }
}
