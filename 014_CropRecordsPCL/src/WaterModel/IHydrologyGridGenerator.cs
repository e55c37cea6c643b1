/*
 * Processes one hydrology grid asynchronously with cancellation. It takes a progress updater, an
 * overwrite prompt delegate and a warning delegate, plus separate FileWritePath targets for the
 * grid and KMZ files.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Models.FileSync;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.WaterModel
{
	public interface IHydrologyGridGenerator
	{
		public Task<ProcessGridResult> ProcessGrid(CancellationToken cancellationToken,
			IHydrologyMaps_Generator_ProgressUpdater progressUpdater, HydrologyMaps_Generator_ProcessGrid_Args args,
			HydrologyMap_FieldInfo hydrologyMapFieldInfo, SaveGridPromptBeforeOverwritingDelegate promptBeforeOverwritingDelegate,
			ShowWarningDelegate saveGridShowWarningDelegate, FileWritePath gridFileWritePath, FileWritePath kmzFileWritePath);
	}
}
