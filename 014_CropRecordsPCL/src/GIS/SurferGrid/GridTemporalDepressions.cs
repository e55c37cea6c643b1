/*
 * Builds a grid of how many days temporary ponds take to drain after rain. Cells are filtered
 * against Rainfall__mm in the flood-depth grid, filled out to a full grid and set to 1. Connected
 * regions are then labelled with Hoshen-Kopelman into blob numbers. Each blob gets an area, a
 * maximum elevation and a volume from the elevation grid. Drain time per cell comes from
 * TimeToDrain__days; zero times become null, and times under IgnoreDepressions__days are removed.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Images;

namespace CropRecordsPCL.GIS.SurferGrid
{
	public class GridTemporalDepressions
	{
		public static Grid GenerateTemporalDepressionsGrid(Grid MmToFlood, Grid Elevation, double Rainfall__mm, double IgnoreDepressions__days, double InfiltrationRate__mm_per_h, double ET7DayAverage__mm_per_day)
		{
			var tempSparseGrid = GridRemoveGreaterThan.CloneAndRemoveGreaterThan(GridCloner.Clone(MmToFlood), true, Rainfall__mm, true);
			var fullGrid = GridSparseToFullConverter.CloneAndConvertSparseGridToFull(tempSparseGrid);
			// Every value is set to 1.0, so the blob labelling sees one uniform class.
			var op = GridHomogenizer.homogenizeGridValues(fullGrid, 1.0);

			var caclulator = new GridHoshenKopelman();
			(var listBlobs, var _, var array2D) = caclulator.CalculateBlobsForAGivenZoneUsingHoshenKopelmanAlgorithmWithCoordinatesOfIslandsLessThanXPixelsWithArray(op, 1, 10, 1);

			// Each cell's value becomes the blob region number from array2D.
			var clonedGridWithEachValueReplacedWithCorrespondingBlobRegionNumber = GridValueReplacer.CloneAndReplaceGridValuesWithThis2DCRRasterPixelArray(GridCloner.Clone(fullGrid), array2D);

			var listAnnotatedBlobs = AnnotateBlobs(
				clonedGridWithEachValueReplacedWithCorrespondingBlobRegionNumber,
				listBlobs, array2D,
				GridToGridRasterConverter.MakeGridRaster(Elevation)
			);

			var Depth_mm = GridTemporalDepressionsTimeToDrainCalculator.TimeToDrain__days(Elevation, listAnnotatedBlobs, array2D, InfiltrationRate__mm_per_h, ET7DayAverage__mm_per_day);
			// Regular land gets a time of 0. Turning it into null keeps it out of the output.
			Depth_mm = GridValueReplacer.CloneAndReplaceValueWithAnother(Depth_mm, 0.0, Depth_mm.NullValueFloat);
			Depth_mm = GridRemoveLessThan.CloneAndRemoveLessThan(Depth_mm, IgnoreDepressions__days);

			Depth_mm.Units = "days";

			return Depth_mm;
		}



		/// <summary>
		/// array2D, elevationArray and the grid's raster are indexed with the same j and k, so they
		/// must share dimensions. Blob number 0 marks cells outside any depression.
		/// </summary>
		private static List<BlobDetail> AnnotateBlobs(Grid grid, List<CRBlob> blobs, CR_RasterPixel[,] array2D, GridRaster elevationArray)
		{
			List<BlobDetail> listToReturn = new List<BlobDetail>();

			foreach (var blob in blobs)
			{
				BlobDetail dataBlob = new BlobDetail();
				dataBlob.BlobNumber = blob.BlobNumber;
				// Cell area is |XResolution*YResolution|, so a negative Y resolution still gives a
				// positive area.
				dataBlob.BlobArea__m2 = Math.Abs(blob.BlobSize * (grid.XResolution * grid.YResolution));
				// The maximum starts at -1.0 and rises to the highest elevation found in the
				// blob's cells.
				dataBlob.BlobMaxElevation__m = -1.0d;
				listToReturn.Add(dataBlob);
			}

			var gridRaster = GridToGridRasterConverter.MakeGridRaster(grid);
			int jLimit = gridRaster.XCols;
			int kLimit = gridRaster.YRows;

			for (var j = 0; j < jLimit; j++)
			{
				for (var k = 0; k < kLimit; k++)
				{
					if (array2D[j, k].blobNumber != 0)
					{
						UpdateMaxElevationValuesForThisBlob(listToReturn, array2D[j, k].blobNumber, elevationArray[j, k]);
					}
				}  // end for k
			}


			// The second pass must follow the first, because each cell's volume uses the blob's
			// final maximum elevation.
			for (var j = 0; j < jLimit; j++)
			{
				for (var k = 0; k < kLimit; k++)
				{
					if (array2D[j, k].blobNumber != 0)
					{
						UpdateBlobVolumeForThisBlob(grid, listToReturn, array2D[j, k].blobNumber, elevationArray[j, k]);
					}
				}  // end for k
			}


			return listToReturn;
		}


		/// <summary>
		/// The search stops at the first blob with a matching number. A number with no match
		/// changes nothing.
		/// </summary>
		private static void UpdateMaxElevationValuesForThisBlob(List<BlobDetail> bd, double blobNumber, double value)
		{
			foreach (var blob in bd)
			{
				if (blob.BlobNumber == blobNumber)
				{
					if (blob.BlobMaxElevation__m < value)
					{
						blob.BlobMaxElevation__m = value;
					}

					return;
				}

			}
		}


		private static void UpdateBlobVolumeForThisBlob(Grid grid, List<BlobDetail> bd, double blobNumber, double value)
		{

			foreach (var blob in bd)
			{
				if (blob.BlobNumber == blobNumber)
				{
					// Each cell adds (max elevation - cell elevation) * cell area. With 2 m cells
					// (4 m²), max 10.5 and a cell at 10.0, it adds 2 m³.
					blob.BlobVolume__m3 = blob.BlobVolume__m3 + ((blob.BlobMaxElevation__m - value) * Math.Abs((grid.XResolution * grid.YResolution)));
					return;
				}
			}
		}
	}
}
