/*
 * Produces a total grid from one water model run across all depths, copying that run's grids,
 * evapotranspiration and outcome into the combined result.
 */
using CropRecordsPCL.GIS.SurferGrid;

namespace CropRecordsPCL.WaterModel
{
    [SRDISingleton]
    public class TotalGridDepthGridsUsingSingleWaterModelProcessor : ITotalGridDepthGridsProcessor
    {
        private readonly SingleNormalGridCreatorFactory _singleNormalGridCreatorFactory;

        public TotalGridDepthGridsUsingSingleWaterModelProcessor(SingleNormalGridCreatorFactory singleNormalGridCreatorFactory)
        {
            _singleNormalGridCreatorFactory = singleNormalGridCreatorFactory;
        }

        /// <summary>
        /// Passes every depth in one call. The creator's result is kept, and its Success and, on
        /// failure, its errors are passed on.
        /// </summary>
        public async Task<ProcessAndCombineDepthGridsResult> ProcessAndCombineDepthGrids(CancellationToken cancellationToken, IHydrologyMaps_Generator_ProgressUpdater progressUpdater, HydrologyMaps_Generator_ProcessGrid_Args args, HydrologyMap_FieldInfo hydrologyMapFieldInfo, List<DepthGrid> depthGrids)
        {
            // Make a list of the selected depths.

            var retval = new ProcessAndCombineDepthGridsResult();
            // Overwrites the caller's args with every depth in list order, so the change is still
            // visible after this call returns.
            args.SelectedHydrologyDepthsInInches = depthGrids.Select(grid => grid.Depth).ToList();

            // The factory chooses the creator from the selected grid type.
            var singleNormalGridCreator = _singleNormalGridCreatorFactory.GetSingleNormalGridCreator(args.SelectedHydrologyGrid);
            (HydrologyMaps_Generator_Result oResult, Grid finalGrid, Grid trackedGrid, EvapotranspirationCollection  evapotranspirationCollection) = await singleNormalGridCreator.ProcessRunCommandForNormalGrid(progressUpdater, args, hydrologyMapFieldInfo, cancellationToken).ConfigureAwait(false);

            // Grids and evapotranspiration are copied as returned, including null values from a
            // failed run, so callers must check Success before using them.
            retval.FinalGrid = finalGrid;
            retval.TrackedGrid = trackedGrid;
            retval.EvapotranspirationCollection = evapotranspirationCollection;
            
            // The generator result is added whether or not the run succeeded.
            retval.GeneratorResults.Add(oResult);
            retval.Success = oResult.Success;
            if (!oResult.Success)
                retval.ErrorsAndWarnings.AddRange(oResult.ErrorsAndWarnings);

            return retval;
        }

       

    }
}
