/*
 * Builds a rooting-depth hydrology grid by running the selected single-grid creator once for each
 * depth band. It then blends the per-band grids by how canola roots are spread across those bands.
 * ProcessGrid counts the days from the seed date to the season end, gets the root share in four
 * bands and rescales the shares to sum to one. It collects one grid per band through
 * SingleNormalGridCreatorFactory and hands the weighted bands to DepthGrid_Manager to combine. The
 * combined grid, and the tracked grid when the field publishes tracked soil moisture, are written
 * through a GridSaver taken from the service provider.
 */
#nullable disable
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using static CropRecordsPCL.Helper.Crop;
using CropRecordsPCL.Models.FileSync;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Scrutor;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.WaterModel;

[SRDISingleton]
public class RootingDepthGridGenerator : IHydrologyGridGenerator
{
    private SingleNormalGridCreatorFactory _singleNormalGridCreatorFactory;
    private IServiceProvider _serviceProvider;
    private readonly ILogger<RootingDepthGridGenerator> _logger;

    public RootingDepthGridGenerator(ILogger<RootingDepthGridGenerator> logger,
        SingleNormalGridCreatorFactory singleNormalGridCreatorFactory, IServiceProvider serviceProvider)
    {
        _singleNormalGridCreatorFactory = singleNormalGridCreatorFactory;
        _serviceProvider = serviceProvider;
        _logger = logger;
    }

    public async Task<ProcessGridResult> ProcessGrid(
        CancellationToken cancellationToken,
        IHydrologyMaps_Generator_ProgressUpdater progressUpdater,
        HydrologyMaps_Generator_ProcessGrid_Args args,
        HydrologyMap_FieldInfo hydrologyMapFieldInfo,
        SaveGridPromptBeforeOverwritingDelegate promptBeforeOverwritingDelegate,
        ShowWarningDelegate saveGridShowWarningDelegate,
        FileWritePath gridFileWritePath,
        FileWritePath kmzFileWritePath)
    {
        var retval = new ProcessGridResult { ProcessGridArgs = args, GridFileWritePath = gridFileWritePath.ToString(), KmzFileWritePath = kmzFileWritePath.ToString() };
        retval.DebugMessages.Add("ProcessRootingDepthGrid");
        var farmingSeasonEndToUseInCalculation = args.FarmingSeasonEndToUseInCalculation;
        // TotalDays keeps the fractional part, so a seed date 120 days and 12 hours before the
        // season end gives 120.5, not 120.
        var actualNumberOfDaysSinceCropPlantingDate =
            (farmingSeasonEndToUseInCalculation - hydrologyMapFieldInfo.CropPlantingHydrology.CropSeedDate)
            .TotalDays;

        // The four calls split the profile into consecutive bands of 0–30, 30–60, 60–90 and
        // 90–120, all for canola whatever the field's crop. Each result is that band's raw share
        // of roots at this age.
        var totalFractionOfRootsForCanola12Inches =
            RootTotalDepth.getFractionOfRootsBetweenXandYcmForCropTypeAndDays(0, 30,
                actualNumberOfDaysSinceCropPlantingDate, CropTypes.Canola);
        var totalFractionOfRootsForCanola24Inches =
            RootTotalDepth.getFractionOfRootsBetweenXandYcmForCropTypeAndDays(30, 60,
                actualNumberOfDaysSinceCropPlantingDate, CropTypes.Canola);
        var totalFractionOfRootsForCanola36Inches =
            RootTotalDepth.getFractionOfRootsBetweenXandYcmForCropTypeAndDays(60, 90,
                actualNumberOfDaysSinceCropPlantingDate, CropTypes.Canola);
        var totalFractionOfRootsForCanola48Inches =
            RootTotalDepth.getFractionOfRootsBetweenXandYcmForCropTypeAndDays(90, 120,
                actualNumberOfDaysSinceCropPlantingDate, CropTypes.Canola);

        var totalFraction = totalFractionOfRootsForCanola12Inches + totalFractionOfRootsForCanola24Inches +
                            totalFractionOfRootsForCanola36Inches + totalFractionOfRootsForCanola48Inches;

        // With no roots in any band there is nothing to weight, so the run ends unsuccessfully.
        if (totalFraction == 0)
        {
            retval.DebugMessages.Add("No roots in any depth band");
            return retval;
        }

        // The total is non-zero here, so this division gives a finite multiplier.
        var multiplyValue = 1 / totalFraction;

        // Scaling by 1/total makes the four weights sum to one. Raw shares 0.2, 0.1, 0.05 and 0.05
        // give a total of 0.4, a multiplier of 2.5 and weights of 0.5, 0.25, 0.125 and 0.125.
        totalFractionOfRootsForCanola12Inches = totalFractionOfRootsForCanola12Inches * multiplyValue;
        totalFractionOfRootsForCanola24Inches = totalFractionOfRootsForCanola24Inches * multiplyValue;
        totalFractionOfRootsForCanola36Inches = totalFractionOfRootsForCanola36Inches * multiplyValue;
        totalFractionOfRootsForCanola48Inches = totalFractionOfRootsForCanola48Inches * multiplyValue;

        // The list runs shallow to deep, and that is the order the combiner receives. Each entry
        // carries its label and weight, and later its grids.
        var depthGrids = new List<DepthGrid>();
        depthGrids.Add(new DepthGrid("12 Inches Depth", totalFractionOfRootsForCanola12Inches));
        depthGrids.Add(new DepthGrid("24 Inches Depth", totalFractionOfRootsForCanola24Inches));
        depthGrids.Add(new DepthGrid("36 Inches Depth", totalFractionOfRootsForCanola36Inches));
        depthGrids.Add(new DepthGrid("48 Inches Depth", totalFractionOfRootsForCanola48Inches));

        Grid hydrologyGrid = null;
        Grid trackedGrid = null;
        HydrologyMaps_Generator_Result resultOfGridCreation = null;

        foreach (var depthGrid in depthGrids)
        {
            trackedGrid = null;

            // Every band goes through the creator the factory picks for the selected grid type,
            // with the same args and field info. The band's weight is not passed here; it reaches
            // only the combiner.
            var (localResultOfGridCreation, localHydrologyGrid, localTrackedGrid, _) =
                await _singleNormalGridCreatorFactory
                    .GetSingleNormalGridCreator(args.SelectedHydrologyGrid).ProcessRunCommandForNormalGrid(
                        progressUpdater, args, hydrologyMapFieldInfo, cancellationToken).ConfigureAwait(false);

            resultOfGridCreation = localResultOfGridCreation;

            hydrologyGrid = localHydrologyGrid;

            trackedGrid = localTrackedGrid;
            // Each per-band entry in GeneratorResults is tagged with its band label.
            resultOfGridCreation.DepthGridDepth = depthGrid.Depth;
            retval.GeneratorResults.Add(resultOfGridCreation);

            // The first failing band ends the run. Its result is already recorded, no combining or
            // saving happens and Success is not set to true.
            if (!resultOfGridCreation.Success)
                return retval;

            depthGrid.Grid = hydrologyGrid;
            // Tracked grids are attached only when the field publishes tracked soil moisture.
            // SaveTheGrids checks the same flag again before saving one.
            if (hydrologyMapFieldInfo.FieldHydrology.PublishTrackedSoilMoisture)
                depthGrid.TrackedGrid = trackedGrid;
        }


        // The combiner gets the weighted bands and the grid type's TotalGridOperation, and it
        // returns both the combined grid and the combined tracked grid.
        var (finalGrid, finalTrackedGrid) = DepthGrid_Manager.CombineDepthGrids(depthGrids,
            args.SelectedHydrologyGrid.TotalGridOperation, args.SelectedHydrologyGrid);

        await SaveTheGrids(args, hydrologyMapFieldInfo, promptBeforeOverwritingDelegate, saveGridShowWarningDelegate,
            gridFileWritePath, kmzFileWritePath, finalGrid, finalTrackedGrid);

        // Success is set only after the saves have been awaited, so an exception thrown while
        // saving propagates out of ProcessGrid and no result is returned.
        retval.Success = true;
        retval.Grid = finalGrid;
        return retval;
    }

    private async Task SaveTheGrids(HydrologyMaps_Generator_ProcessGrid_Args args, HydrologyMap_FieldInfo hydrologyMapFieldInfo,
        SaveGridPromptBeforeOverwritingDelegate promptBeforeOverwritingDelegate,
        ShowWarningDelegate saveGridShowWarningDelegate, FileWritePath gridFileWritePath,
        FileWritePath kmzFileWritePath, Grid finalGrid, Grid finalTrackedGrid)
    {
        // A GridSaver is resolved on each call, and GetRequiredService throws if none is
        // registered. SetData gives it the args, field info and overwrite and warning delegates
        // before either save call.
        GridSaver gridSaver = _serviceProvider.GetRequiredService<GridSaver>();
        gridSaver.SetData(args, hydrologyMapFieldInfo, promptBeforeOverwritingDelegate, saveGridShowWarningDelegate);

        await gridSaver.SaveTheGridAndKmzIfRequired(finalGrid, gridFileWritePath, kmzFileWritePath);

        if (hydrologyMapFieldInfo.FieldHydrology.PublishTrackedSoilMoisture)
            await gridSaver.SaveTheTrackedGrid(finalTrackedGrid, gridFileWritePath, kmzFileWritePath);
    }


}
