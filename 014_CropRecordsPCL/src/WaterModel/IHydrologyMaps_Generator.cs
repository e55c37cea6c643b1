/*
 * Takes the same ProcessGrid inputs as IHydrologyGridGenerator but without the two FileWritePath
 * targets, and adds a helper that derives a KMZ file name from a grid file path.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Models.FileSync;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.WaterModel
{
	public interface IHydrologyMaps_Generator
	{
		public string CalculateHydrologyKMZFileNameFromGridFilePath(string gridFilePath);

		public Task<ProcessGridResult> ProcessGrid(CancellationToken cancellationToken,
			IHydrologyMaps_Generator_ProgressUpdater progressUpdater, HydrologyMaps_Generator_ProcessGrid_Args args,
			HydrologyMap_FieldInfo hydrologyMapFieldInfo, SaveGridPromptBeforeOverwritingDelegate promptBeforeOverwritingDelegate,
			ShowWarningDelegate saveGridShowWarningDelegate);
	}
}
