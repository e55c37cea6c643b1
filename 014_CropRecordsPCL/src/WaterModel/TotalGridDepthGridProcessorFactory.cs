/*
 * Chooses which depth-grids processor a total grid run uses, returning one of two injected
 * singleton instances rather than creating new ones.
 */
namespace CropRecordsPCL.WaterModel
{
    [SRDISingleton]
    public class TotalGridDepthGridProcessorFactory
    {
        private readonly TotalGridDepthGridsUsingMultipleGridsAndCombiningThemProcessor _totalGridDepthGridsUsingMultipleGridsAndCombiningThemProcessor;
        private readonly TotalGridDepthGridsUsingSingleWaterModelProcessor _totalGridDepthGridsUsingSingleWaterModelProcessor;

        public TotalGridDepthGridProcessorFactory(TotalGridDepthGridsUsingMultipleGridsAndCombiningThemProcessor totalGridDepthGridsUsingMultipleGridsAndCombiningThemProcessor, TotalGridDepthGridsUsingSingleWaterModelProcessor totalGridDepthGridsUsingSingleWaterModelProcessor)
        {
            _totalGridDepthGridsUsingMultipleGridsAndCombiningThemProcessor = totalGridDepthGridsUsingMultipleGridsAndCombiningThemProcessor;
            _totalGridDepthGridsUsingSingleWaterModelProcessor = totalGridDepthGridsUsingSingleWaterModelProcessor;
        }
 

        /// <summary>
        /// True selects the processor that runs each depth separately and combines the results;
        /// false selects the one that passes all depths to the water model in a single call.
        /// </summary>
        public ITotalGridDepthGridsProcessor GetTotalGridDepthGridsProcessor(bool useCombinedGrids)
        {
            if (useCombinedGrids)
                return _totalGridDepthGridsUsingMultipleGridsAndCombiningThemProcessor;

            return _totalGridDepthGridsUsingSingleWaterModelProcessor;
        }
    }
}
