/*
 * Runs the command for a normal grid and returns a tuple of the command result, a probe moisture
 * Grid, a difference Grid and an EvapotranspirationCollection.
 */
using CropRecordsPCL.GIS.SurferGrid;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.WaterModel
{
	public interface ISingleNormalGridCreator
	{
		public Task<(HydrologyMaps_Generator_Result resultsOfCommand, Grid probeMoistureGrid,
				Grid differenceGreenShootGrid, EvapotranspirationCollection evapotranspirationCollection)>
			ProcessRunCommandForNormalGrid(IHydrologyMaps_Generator_ProgressUpdater progressUpdater,
				HydrologyMaps_Generator_ProcessGrid_Args args, HydrologyMap_FieldInfo hydrologyMapFieldInfo,
				CancellationToken cancellationToken);
	}
}
