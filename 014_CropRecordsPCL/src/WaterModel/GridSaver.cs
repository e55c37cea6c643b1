/*
 * Writes a finished grid to disk, tells the field's file-sync adapter that the write is complete,
 * and, when KMZ output is enabled, builds a KMZ from the saved grid file and finalizes that too.
 * SetData must run before either save method, because it copies the overwrite flag, prompt and
 * warning delegates, KMZ flag, UTM zone, adapter and map text into fields that both methods read.
 * The tracked variant reuses the same save path after passing both file paths through
 * AppendToFilenameBeforeExtension with a ".Tracked" marker.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System.Threading.Tasks;

namespace CropRecordsPCL.WaterModel
{
	[SRDITransient]
	public class GridSaver
	{
		private readonly KMZCreator _kmzCreator;
		private bool _warnMe;
		private bool _saveKmz;
		private int _utmZone;
		private FileSyncTopicAdapter _gkFieldTopicAdapter;
		private string _mapSupplementaryText;
		private SaveGridPromptBeforeOverwritingDelegate _promptBeforeOverwritingDelegate;
		private ShowWarningDelegate _saveGridShowWarningDelegate;

		public GridSaver(KMZCreator kmzCreator)
		{
			_kmzCreator = kmzCreator;
		}

		public void SetData(
			HydrologyMaps_Generator_ProcessGrid_Args args,
			HydrologyMap_FieldInfo hydrologyMapFieldInfo, 
			SaveGridPromptBeforeOverwritingDelegate promptBeforeOverwritingDelegate,
			ShowWarningDelegate saveGridShowWarningDelegate)
		{
			_promptBeforeOverwritingDelegate = promptBeforeOverwritingDelegate;
			_saveGridShowWarningDelegate = saveGridShowWarningDelegate;
			_warnMe = args.WarnMe;
			_saveKmz = args.SaveKMZ;
			_utmZone = hydrologyMapFieldInfo.UtmZone;
			_gkFieldTopicAdapter = hydrologyMapFieldInfo.GKFieldTopicAdapter;
			_mapSupplementaryText = hydrologyMapFieldInfo.CropPlantingHydrology.MapSupplementaryText;

		}


		public async Task SaveTheGridAndKmzIfRequired(Grid gridToSave, FileWritePath gridFileWritePath, FileWritePath kmzFileWritePath)
		{
			// A null grid means nothing is written and the adapter is never called.
			if (gridToSave == null)
			{
				return;
			}

			// Qualified in full because this class has the same name as the surface-grid saver it
			// delegates to.
			CropRecordsPCL.GIS.SurferGrid.GridSaver.SaveGrid(
				gridToSave, 
				filename: gridFileWritePath.FullPath,
				warnOverwrite: _warnMe,
				promptBeforeOverwritingDelegate: _promptBeforeOverwritingDelegate, 
				saveGridShowWarningDelegate: _saveGridShowWarningDelegate);

			await _gkFieldTopicAdapter.FinalizeFileWrite(gridFileWritePath)
				.ConfigureAwait(false);

			if (_saveKmz)
			{
				var gridColorRange = gridToSave.LegendSettings;

				// The KMZ is built from the grid file path just written, so the grid save must
				// come first; the hemisphere is fixed to north and no UTM zone override is
				// applied.
				_kmzCreator.SaveKMZ(gridFileWritePath.FullPath, kmzFileWritePath.FullPath, _utmZone, isNorth: true, isUtmZoneOverride: false, gridColorRange, _mapSupplementaryText, "", "", null);
				await _gkFieldTopicAdapter.FinalizeFileWrite(kmzFileWritePath)
					.ConfigureAwait(false);
			}
		}

		public async Task SaveTheTrackedGrid(Grid trackedGrid, FileWritePath gridFileWritePath, FileWritePath kmzFileWritePath)
		{
			if (trackedGrid == null)
			{
				return;
			}

			var trackedGridFileWritePath = FilenameOperations.AppendToFilenameBeforeExtension(gridFileWritePath, ".Tracked");
			var trackedKmzFileWritePath = FilenameOperations.AppendToFilenameBeforeExtension(kmzFileWritePath, ".Tracked");
			await SaveTheGridAndKmzIfRequired(trackedGrid, trackedGridFileWritePath, trackedKmzFileWritePath);
		}
	}
}
