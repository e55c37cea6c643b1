/*
 * Produces a total grid by running the single-grid creator once per depth and combining the depth
 * grids after each run. Each iteration overwrites the shared args' selected depths with just that
 * depth, so after the loop the args hold only the last depth.
 */
using CropRecordsPCL.GIS.SurferGrid;

namespace CropRecordsPCL.WaterModel
{

    [SRDISingleton]
    public class TotalGridDepthGridsUsingMultipleGridsAndCombiningThemProcessor : ITotalGridDepthGridsProcessor
    {
        private readonly SingleNormalGridCreatorFactory _singleNormalGridCreatorFactory;

        public TotalGridDepthGridsUsingMultipleGridsAndCombiningThemProcessor(SingleNormalGridCreatorFactory singleNormalGridCreatorFactory)
        {
            _singleNormalGridCreatorFactory = singleNormalGridCreatorFactory;
        }
        public async Task<ProcessAndCombineDepthGridsResult> ProcessAndCombineDepthGrids(CancellationToken cancellationToken, IHydrologyMaps_Generator_ProgressUpdater progressUpdater, HydrologyMaps_Generator_ProcessGrid_Args args, HydrologyMap_FieldInfo hydrologyMapFieldInfo, List<DepthGrid> depthGrids)
        {
            var retval = new ProcessAndCombineDepthGridsResult();
            
            foreach (var depthGrid in depthGrids)
            {
                args.SelectedHydrologyDepthsInInches = new List<string> { depthGrid.Depth } ;

                var processGridResult = await _singleNormalGridCreatorFactory.GetSingleNormalGridCreator(args.SelectedHydrologyGrid).ProcessRunCommandForNormalGrid(progressUpdater, args, hydrologyMapFieldInfo, cancellationToken).ConfigureAwait(false);
                (HydrologyMaps_Generator_Result oResult, Grid finalGrid, Grid trackedGrid, EvapotranspirationCollection evapotranspirationCollection ) = processGridResult;

                // Overwritten on each pass, so the collection from the last processed depth is the
                // one returned.
                retval.EvapotranspirationCollection = evapotranspirationCollection;
                oResult.DepthGridDepth = depthGrid.Depth;
                retval.GeneratorResults.Add(oResult);

                // The first failing depth stops the loop; later depths are not run and Success is
                // left unset.
                if (!oResult.Success)
                {
                    retval.ErrorsAndWarnings.AddRange(oResult.ErrorsAndWarnings);
                    return retval;
                }

                depthGrid.Grid = finalGrid;
                depthGrid.TrackedGrid = trackedGrid;

                // Combines the whole list on every pass, so the final grids come from the last
                // successful pass. An empty list leaves the grids null and still reports Success.
                var combinedGrids = DepthGrid_Manager.CombineDepthGrids(depthGrids, args.SelectedHydrologyGrid.TotalGridOperation, args.SelectedHydrologyGrid);
                retval.FinalGrid = combinedGrids.Item1;
                retval.TrackedGrid = combinedGrids.Item2;
            }

            retval.Success = true;
            return retval;
        }
    }
}
