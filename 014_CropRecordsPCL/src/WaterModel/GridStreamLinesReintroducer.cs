/*
 * Restores stream pixels into a newly generated hydrology grid. It loads a stored
 * flow-accumulation grid, resamples it to the new grid's size, buffers it by a per-field pixel
 * count, homogenizes the buffered streams and overlays them onto the new grid. The lookup helper
 * chooses which flow-accumulation file to load and throws when neither candidate exists.
 * Intermediate and final grids are also written beside the flood grid file as debugging output.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL.Helper;
using Microsoft.Extensions.Logging;
using Scrutor;
using System;
using System.IO;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.WaterModel
{
	[SRDISingleton]
	public class GridStreamLinesReintroducer
	{
		private readonly ILogger<GridStreamLinesReintroducer> _logger;
		private GridOverlayer _gridOverlayer;


		public GridStreamLinesReintroducer(ILogger<GridStreamLinesReintroducer> logger, GridOverlayer gridOverlayer) 
		{
			_logger = logger;
			_gridOverlayer = gridOverlayer;
		}

		public Grid ReintroduceStreamLines(HydrologyMaps_Generator_ProcessGrid_Args args, HydrologyMap_FieldInfo hydrologyMapFieldInfo, string fambpGridFullFilePath, Grid newlyGeneratedGrid)
		{
			string flowAccumulationBetterPaddedFilePathToUse = FindFilePathOfFlowAccumulationBetterPaddedUse(args, fambpGridFullFilePath);
			// Only the first selected depth is read, and it is used only to name the debug files.
			var viewDepthString = args.SelectedHydrologyDepthsInInches[0];

			if (!File.Exists(flowAccumulationBetterPaddedFilePathToUse))
			{
				throw new Exception("Error T42K6W3IMh9a6IaS4Z24: Couldn't load BRANELOR-FlowAccumulationMainBetterPadded.grd, but it should exist. ");
			}

			//use the flow accumulation better padded to rebuild the newly Generated Grid, which at this point will have lost
			//the stream values that existed
			Grid fambGridFromS3 = GridLoader.LoadGridFromFile(flowAccumulationBetterPaddedFilePathToUse);

			// Resampled to the new grid's column and row counts whenever either differs, so the
			// raster and mask steps below work on matching dimensions.
			if (fambGridFromS3.XCols != newlyGeneratedGrid.XCols || fambGridFromS3.YRows != newlyGeneratedGrid.YRows)
			{
				fambGridFromS3 = GridMakers.MakeGridWithThisManyRowsAndColumnsFromThisOtherOneParallel(newlyGeneratedGrid, fambGridFromS3);
			}

			GridRaster fambRaster = GridToGridRasterConverter.MakeGridRaster(fambGridFromS3);
			// The buffer width, in pixels, comes from the field hydrology settings rather than
			// from args.
			GridRaster fambRasterWithBufferAdded = GridRasterBuffer.Buffer2DArrayByThisManyPixels(fambRaster, hydrologyMapFieldInfo.FieldHydrology.ReintroduceStreamLinesPixelBuffer);

			Grid streamPixelsGrid = GridValueReplacer.CloneAndReplaceGridValuesWithThis2DArray(fambGridFromS3, fambRasterWithBufferAdded);

			// The value returned here, found in the new grid within the buffered stream grid, is
			// the value handed to the homogenizer on the next line.
			var bufferedMask_LargestValue = GridMaskedValueFinders.FindLargestValueWithinMask(newlyGeneratedGrid, streamPixelsGrid, 0);

			Grid streamsOnlyGrid = GridHomogenizer.homogenizeGridValues(streamPixelsGrid, bufferedMask_LargestValue);



			//save the homogenized streams grid and the newly generated grid for debugging purposes
			var targetFolder = Path.GetDirectoryName(args.MMToFloodGridFilename);
			// Debug output goes to the folder holding the flood grid file, named by depth and
			// field name; warnOverwrite is true, but no prompt or warning delegate is supplied.
			var filenameToSave = $"{targetFolder}\\fambpRebuiltHomogenized-{viewDepthString}-{hydrologyMapFieldInfo.Field.FieldName}.grd";
			TemporaryFilesFolders.MakeSubFoldersIfTheyDontExistOfThisFile(filenameToSave);
			CropRecordsPCL.GIS.SurferGrid.GridSaver.SaveGrid(streamsOnlyGrid, filenameToSave, warnOverwrite: true, null, null);

			filenameToSave = $"{targetFolder}\\newlyGeneratedGrid-{viewDepthString}-{hydrologyMapFieldInfo.Field.FieldName}.grd";
			TemporaryFilesFolders.MakeSubFoldersIfTheyDontExistOfThisFile(filenameToSave);
			CropRecordsPCL.GIS.SurferGrid.GridSaver.SaveGrid(newlyGeneratedGrid, filenameToSave, warnOverwrite: true, null, null);
			// overlay the homogenized streams onto the newly generated grid




			newlyGeneratedGrid = _gridOverlayer.OverlayOrMergeGridOntoAnother(
				originalGrid: newlyGeneratedGrid,
				gridMaskIn: streamsOnlyGrid,
				enabled: true,
				overlayNullValuesInOriginal: false,
				overlayOrMergeOperation: "overlay",
				originalWeight: 0,
				maskWeight: 0,
				twoLayerMerge: false);

			// Saves the overlaid result under a third debug name; the grid returned to the caller
			// is whatever the overlayer returned.
			var filenameToSave2 = targetFolder + @"\" + "Overlaid" + "-" + viewDepthString + "-" + hydrologyMapFieldInfo.Field.FieldName + ".grd";
			TemporaryFilesFolders.MakeSubFoldersIfTheyDontExistOfThisFile(filenameToSave2);
			CropRecordsPCL.GIS.SurferGrid.GridSaver.SaveGrid(newlyGeneratedGrid, filenameToSave2, warnOverwrite: true, null, null);




			return newlyGeneratedGrid;


		}

		/// <exception cref="System.Exception"></exception>
		private string FindFilePathOfFlowAccumulationBetterPaddedUse(HydrologyMaps_Generator_ProcessGrid_Args args, string fambpGridFullFilePath)
		{
			// Prefers the flow-accumulation file beside the flood grid file, found by swapping the
			// flood grid file name for the flow-accumulation file name, then falls back to the
			// supplied path, and otherwise logs and throws.
			string retval = string.Empty;
			string filePathOfFlowAccumulationBetterPaddedUnderMMToFloodGrid = string.Empty;

			// With no flood grid file name, the candidate stays empty and the lookup goes straight
			// to the fallback path.
			if (args.MMToFloodGridFilename != null)
			{
				filePathOfFlowAccumulationBetterPaddedUnderMMToFloodGrid = args.MMToFloodGridFilename.Replace("BRANELOR-mm_of_Rain_To_flood.grd", "BRANELOR-FlowAccumulationMainBetterPadded.grd");
			}

			if (File.Exists(filePathOfFlowAccumulationBetterPaddedUnderMMToFloodGrid))
			{
				retval = filePathOfFlowAccumulationBetterPaddedUnderMMToFloodGrid;
			}
			else if (File.Exists(fambpGridFullFilePath))
			{
				retval = fambpGridFullFilePath;
			}
			else
			{
				var errMsg = "Error 369se4u8gRPByxgssB: The BRANELOR-FlowAccumulationMainBetterPadded.grd doesn't exist locally nor in S3. The way to fix this error is to run the WaterMaps generator once on this field and then synchronize, which will create the BRANELOR grids in the right place and then upload them to the database.";
				_logger?.LogError(errMsg);
				throw new Exception(errMsg);
			}

			return retval;
		}
	}
}
