/*
 * Combines a list of DepthGrid inputs into one ProcessAndCombineDepthGridsResult, asynchronously,
 * with cancellation and progress reporting through the updater.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.WaterModel
{
	public interface ITotalGridDepthGridsProcessor
	{
		public Task<ProcessAndCombineDepthGridsResult> ProcessAndCombineDepthGrids(CancellationToken cancellationToken,
			IHydrologyMaps_Generator_ProgressUpdater progressUpdater,
			HydrologyMaps_Generator_ProcessGrid_Args args,
			HydrologyMap_FieldInfo hydrologyMapFieldInfo,
			List<DepthGrid> depthGrids);
	}
}
