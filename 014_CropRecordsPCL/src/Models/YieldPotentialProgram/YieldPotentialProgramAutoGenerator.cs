/*
 * Runs the whole per-planting image generation. It resolves the field's file-sync topic, prepares
 * the SWAT map grid once, lines up the multi-year yield grids, then calls nine generators one
 * after another and adds their results together. The SWAT map grid is loaded from disk, given the
 * farm's UTM zone in the northern hemisphere, and converted in place before any generator sees it,
 * so every generator works on that same prepared instance. Each generator call is awaited before
 * the next starts, so an exception in one stops all later ones. If the SWAT map grid file is
 * missing, nothing is generated.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid.SpecificGrids;
using CropRecordsPCL.GIS.SurferGrid.SurferGridToBitmap;
using CropRecordsPCL.GIS.TargetYield;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages;
using CropRecordsPCL.SwatMaps;
using static CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager;
using CropRecordsPCL.Models.YieldPotentialProgram.YPPCharts.PercentOfTargetYieldAchievedByAcresChart;
using Microsoft.Extensions.Logging;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.Models.YieldPotentialProgram;

[SRDISingleton]
public class YieldPotentialProgramAutoGenerator
{
    private readonly YPPNutrientMapsAutoGenerator _yppNutrientMapsAutoGenerator;
    private readonly YPPYieldMapsAutoGenerator _yieldMapsAutoGenerator;
    private readonly ILogger<YieldPotentialProgramAutoGenerator> _logger;
    private readonly YPPYieldPercentageOfAverageByZoneAutoGenerator _yppYieldPercentageOfAverageByZoneAutoGenerator;
    private readonly YPPSwatMapsAutoGeneratorFromSwatMapGrid _yppSwatMapsAutoGeneratorFromSwatMapGrid;
    private readonly YPPTargetYieldAutoGenerator _yppTargetYieldAutoGenerator;
    private readonly YPPTargetYieldAchievedAutoGenerator _yppTargetYieldAchievedAutoGenerator;
    private readonly YPPMultiYearYieldMapAutoGenerator _yppMultiYearYieldMapAutoGenerator;
    private readonly YPPMultiYearStabilityAutoGenerator _yppMultiYearStabilityAutoGenerator;
    private readonly YPPProfitMapsAutoGenerator _yppProfitMapsAutoGenerator;
    /// <summary>
    /// Used only to look up the field's file-sync topic, which five of the generators receive as
    /// gkFieldTopic.
    /// </summary>
    private readonly IFileSyncTopicLocator _fileSyncTopicLocator;

    public YieldPotentialProgramAutoGenerator(
        YPPNutrientMapsAutoGenerator yppNutrientMapsAutoGenerator,
        YPPYieldMapsAutoGenerator yieldMapsAutoGenerator,
        YPPYieldPercentageOfAverageByZoneAutoGenerator yppYieldPercentageOfAverageByZoneAutoGenerator,
        YPPSwatMapsAutoGeneratorFromSwatMapGrid yppSwatMapsAutoGeneratorFromSwatMapGrid,
        YPPTargetYieldAutoGenerator yppTargetYieldAutoGenerator,
        YPPTargetYieldAchievedAutoGenerator yppTargetYieldAchievedAutoGenerator,
        YPPMultiYearYieldMapAutoGenerator yppMultiYearYieldMapAutoGenerator,
        YPPMultiYearStabilityAutoGenerator yppMultiYearStabilityAutoGenerator,
        YPPProfitMapsAutoGenerator yppProfitMapsAutoGenerator,
        IFileSyncTopicLocator fileSyncTopicLocator,
        ILogger<YieldPotentialProgramAutoGenerator> logger
        )
    {
        _yppNutrientMapsAutoGenerator = yppNutrientMapsAutoGenerator;
        _yieldMapsAutoGenerator = yieldMapsAutoGenerator;
        _yppYieldPercentageOfAverageByZoneAutoGenerator = yppYieldPercentageOfAverageByZoneAutoGenerator;
        _yppSwatMapsAutoGeneratorFromSwatMapGrid = yppSwatMapsAutoGeneratorFromSwatMapGrid;
        _yppTargetYieldAutoGenerator = yppTargetYieldAutoGenerator;
        _yppTargetYieldAchievedAutoGenerator = yppTargetYieldAchievedAutoGenerator;
        _yppMultiYearYieldMapAutoGenerator = yppMultiYearYieldMapAutoGenerator;
        _yppMultiYearStabilityAutoGenerator = yppMultiYearStabilityAutoGenerator;
        _yppProfitMapsAutoGenerator = yppProfitMapsAutoGenerator;
        _fileSyncTopicLocator = fileSyncTopicLocator;
        _logger = logger;
    }

    public async Task<AutoGenerateYPPResult> AutoGenerateYpp(
        AutoGenerateYPPSettings autoGenerateYppSettings,
        ICropPlanting cropPlanting,
        IClientDeviceUser clientDeviceUser,
        string swatMapGridPath,
        string yieldMapGridPath,
        List<CropYearAndYieldGrid> cropYearAndYieldGrids)
    {
        // The topic is fetched before the SWAT map file check, so the lookup happens even when the
        // method then returns early; a null topic is passed on as-is.
        var gkFieldTopic = await GetGKFieldTopic(cropPlanting, clientDeviceUser).ConfigureAwait(false);
        // A missing farm and a farm reporting zone 0 both end up as zone 13: for a null farm, the
        // ?? gives 0 and the check below replaces it with 13.
        var utmZone = cropPlanting.IFarm?.UtmZoneInt() ?? 0;
        if (utmZone == 0)
        {
            utmZone = 13;
        }

        // Returns before any generator runs, including those that use only yield grids or the crop
        // planting.
        if (!File.Exists(swatMapGridPath))
        {
            return new AutoGenerateYPPResult();
        }
        var swatMapGrid = GridLoader.LoadGridFromFile<SwatMapGrid>(swatMapGridPath);
        GridUTMUpdater.UpdateUTMZoneAndBounds(swatMapGrid, utmZone, "N");

        // This in-place conversion must stay ahead of every generator call, since all of them
        // receive this same converted instance.
        SwatMapGridTo0to254StyleConverter.ConvertTo0to254StyleSwatMapGrid(swatMapGrid);

        // Fills YieldGridReprojected on the list entries in place; the multi-year yield and
        // stability generators later receive this same list.
        ProjectYieldGridOntoFirstYieldMapGrid(cropYearAndYieldGrids);

        // Results are combined with the type's + operator, in the same order as the calls below.
        var result = new AutoGenerateYPPResult();

        result += await _yppSwatMapsAutoGeneratorFromSwatMapGrid.AutoGenerateYPPSWATMaps(
            autoGenerateYppSettings,
            cropPlanting,
            clientDeviceUser,
            swatMapGrid).ConfigureAwait(false);

        result += await _yieldMapsAutoGenerator.AutoGenerateYieldMaps(
            autoGenerateYppSettings,
            cropPlanting,
            yieldMapGridPath,
            gkFieldTopic).ConfigureAwait(false);

        result += await _yppYieldPercentageOfAverageByZoneAutoGenerator.AutoGenerate(
            autoGenerateYppSettings,
            cropPlanting).ConfigureAwait(false);

        result += await _yppTargetYieldAutoGenerator.AutoGenerateTargetYield(
            autoGenerateYppSettings,
            cropPlanting,
            clientDeviceUser,
            swatMapGrid,
            gkFieldTopic).ConfigureAwait(false);

        result += await _yppTargetYieldAchievedAutoGenerator.AutoGenerateTargetYieldAchieved(
            autoGenerateYppSettings,
            cropPlanting,
            clientDeviceUser,
            swatMapGrid,
            yieldMapGridPath).ConfigureAwait(false);

        result += await _yppNutrientMapsAutoGenerator.AutoGenerateNutrientMaps(
            autoGenerateYppSettings,
            cropPlanting,
            clientDeviceUser,
            swatMapGrid,
            gkFieldTopic).ConfigureAwait(false);

        result += await _yppMultiYearYieldMapAutoGenerator.GenerateMultiYearYieldMapAndLegend(
            autoGenerateYppSettings,
            cropPlanting,
            cropYearAndYieldGrids,
            gkFieldTopic).ConfigureAwait(false);

        result += await _yppMultiYearStabilityAutoGenerator.GenerateMultiYearStabilityMapAndLegend(
            autoGenerateYppSettings,
            cropPlanting,
            cropYearAndYieldGrids,
            gkFieldTopic).ConfigureAwait(false);

        result += await _yppProfitMapsAutoGenerator.AutoGenerateProfitMaps(
            autoGenerateYppSettings,
            cropPlanting,
            yieldMapGridPath,
            swatMapGrid).ConfigureAwait(false);

        return result;
    }



    /// <summary>
    /// The company comes from the user's contact, and the farm and field come from the planting;
    /// the locator's result may be null.
    /// </summary>
    private async Task<IFileSyncTopicBase?> GetGKFieldTopic(
        ICropPlanting cropPlanting,
        IClientDeviceUser clientDeviceUser)
    {
        var company = clientDeviceUser.IContact().ICompany;
        var farm = cropPlanting.IFarm;
        var field = cropPlanting.IField;
        return await _fileSyncTopicLocator.GetGKFieldTopic(company, farm, field, false).ConfigureAwait(false);
    }

    /// <summary>
    /// Uses the first entry's grid as the reference: that grid is its own reprojection, and each
    /// later grid is cloned and transformed to the reference's bounds. A null grid ends the loop at
    /// once, so earlier entries keep their reprojection and later ones are left untouched. For [A,
    /// B, null, D], A maps to itself, B is transformed onto A, and D is not touched. An empty list
    /// does nothing.
    /// </summary>
    private void ProjectYieldGridOntoFirstYieldMapGrid(List<CropYearAndYieldGrid> cropYearAndYieldGrids)
    {
        YieldMapGrid? firstYieldMapGrid = null;
        foreach (var cropYearAndYieldGrid in cropYearAndYieldGrids)
        {
            if (cropYearAndYieldGrid.YieldGrid == null)
            {
                // If any grid failed to load, quit
                return;
            }

            if (firstYieldMapGrid == null)
            {
                // The reference entry gets the same grid object, not a copy, so changes to one
                // show in the other.
                cropYearAndYieldGrid.YieldGridReprojected = cropYearAndYieldGrid.YieldGrid;
                firstYieldMapGrid = cropYearAndYieldGrid.YieldGrid;
            }
            else
            {
                cropYearAndYieldGrid.YieldGridReprojected = GridOverlayerWhereGridBoundsDontMatch
                    .CloneAndTransformToDestinationGridBounds(cropYearAndYieldGrid.YieldGrid, firstYieldMapGrid);
            }
        }
    }
}
