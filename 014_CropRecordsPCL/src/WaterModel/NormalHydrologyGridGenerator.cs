using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Models.FileSync;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using Scrutor;

namespace CropRecordsPCL.WaterModel
{
	/// <summary>
	/// Generates a normal hydrology grid (normal in the sense that it's not a custom hydrology map)
	/// </summary>
	[SRDISingleton]
	public class NormalHydrologyGridGenerator : IHydrologyGridGenerator
	{
		private readonly SingleNormalGridCreatorFactory _singleNormalGridCreatorFactory;
		private readonly IServiceProvider _serviceProvider;
		private readonly ILogger<NormalHydrologyGridGenerator> _logger;

		public NormalHydrologyGridGenerator(
			ILogger<NormalHydrologyGridGenerator> logger,
			SingleNormalGridCreatorFactory singleNormalGridCreatorFactory,
			IServiceProvider serviceProvider)
		{
			_singleNormalGridCreatorFactory = singleNormalGridCreatorFactory;
			_serviceProvider = serviceProvider;
			_logger = logger;
		}


		/// <summary>
		/// The returned result always carries the generator result; grids are saved only when that
		/// result reports success.
		/// </summary>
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
			var retval = new ProcessGridResult
			{
				ProcessGridArgs = args,
				GridFileWritePath = gridFileWritePath.ToString(),
				KmzFileWritePath = kmzFileWritePath.ToString(),
			};

			retval.DebugMessages.Add("ProcessNormalGrid");

			(var normalGridResult, var finalGrid, var trackedGrid, var evapotranspirationCollection) = await _singleNormalGridCreatorFactory.
				GetSingleNormalGridCreator(args.SelectedHydrologyGrid)
				.ProcessRunCommandForNormalGrid(progressUpdater, args, hydrologyMapFieldInfo, cancellationToken)
				.ConfigureAwait(false);

			retval.GeneratorResults.Add(normalGridResult);

			if (normalGridResult.Success == false)
			{
				//Shouldn't continue if there was an error. The function that called this sound not save anything
				return retval;
			}

			await SaveTheGrids(args, hydrologyMapFieldInfo, promptBeforeOverwritingDelegate, saveGridShowWarningDelegate, gridFileWritePath, kmzFileWritePath, finalGrid, trackedGrid, evapotranspirationCollection);


			return retval;
		}


		/// <summary>
		/// Saves the grid and the tracked grid 
		/// </summary>
		/// <param name="args"></param>
		/// <param name="hydrologyMapFieldInfo"></param>
		/// <param name="promptBeforeOverwritingDelegate"></param>
		/// <param name="showWarningDelegate"></param>
		/// <param name="gridFileWritePath"></param>
		/// <param name="kmzFileWritePath"></param>
		/// <param name="finalGrid">The finished grid data, ready to save</param>
		/// <param name="trackedGrid">Grid containing the use of the bucket's water over time</param>
		/// <param name="evapotranspirationCollection">The collection containing the data needed to generate the finalGrid, just in case anothe grid might need it, too.</param>
		private async System.Threading.Tasks.Task SaveTheGrids(
			HydrologyMaps_Generator_ProcessGrid_Args args, 
			HydrologyMap_FieldInfo hydrologyMapFieldInfo,
			SaveGridPromptBeforeOverwritingDelegate promptBeforeOverwritingDelegate,
			ShowWarningDelegate saveGridShowWarningDelegate, 
			FileWritePath gridFileWritePath, 
			FileWritePath kmzFileWritePath, 
			Grid finalGrid, 
			Grid trackedGrid, 
			EvapotranspirationCollection evapotranspirationCollection)
		{
			// A new GridSaver is resolved for each save, so the delegates and settings from
			// SetData belong to this call only.
			var gridSaver = _serviceProvider.GetRequiredService<GridSaver>();
			gridSaver.SetData(args, hydrologyMapFieldInfo, promptBeforeOverwritingDelegate, saveGridShowWarningDelegate);



			// Legend bounds are changed before saving because the KMZ takes its colours from the
			// grid's legend settings.
			UpdateLegendBounds(finalGrid, evapotranspirationCollection, args);



			await gridSaver.SaveTheGridAndKmzIfRequired(finalGrid, gridFileWritePath, kmzFileWritePath);

			//Save the tracked grid, too.
			if (hydrologyMapFieldInfo.FieldHydrology.PublishTrackedSoilMoisture)
			{
				await gridSaver.SaveTheTrackedGrid(trackedGrid, gridFileWritePath, kmzFileWritePath);
			}
		}

		/// <summary>
		/// Only the dynamic field capacity grid gets a fixed colour range of 450 to 550; every
		/// other grid type keeps its legend as it is.
		/// </summary>
		private static void UpdateLegendBounds(Grid gridToUpdate, EvapotranspirationCollection evapotranspirationCollection,
			HydrologyMaps_Generator_ProcessGrid_Args args)
		{
			GridColorRange? gridColorRange = null;

			switch (args.SelectedHydrologyGrid)
			{
				case HydrologyGridType_Dynamic_FieldCapacity__mm _:
					gridColorRange = new GridColorRange();
					break;
			}

			if (gridColorRange != null)
			{
				gridToUpdate.LegendSettings.ColorMapRange = new GridColorRange(450, 550);
			}
		}
	}
}
