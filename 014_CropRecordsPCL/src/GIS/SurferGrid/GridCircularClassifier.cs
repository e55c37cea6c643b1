/*
 * Splits a zone map into numbered sample areas and picks one sample point for each area, looking
 * only at zones 1 to 10. Each zone's blobs come from GridBlobsCalculation, and
 * DetermineCenterMassOfBlob picks the pixel lying deepest inside each blob. These are bundled per
 * zone as CircularDetail objects in a list whose index is zone minus one. CircularlyClassifyGrid
 * first takes blobs zone by zone in rounds up to minSamplesOfZone, then calls
 * processNextLargestBlob to take the largest unprocessed blob anywhere until maxSamples is
 * reached. Each taken blob is written to the answer raster as zone plus a growing subZone
 * fraction, and its deepest pixel is written to the sample raster. Every same-zone blob reaching
 * within radius of that point gets the same value and is flagged processed, so
 * processNextLargestBlob does not take it again.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Images;
using RenraTec.GIS.SurferGrid;

namespace CropRecordsPCL.GIS.SurferGrid
{
	/// <summary>
	/// Finds circular patterns in grids.
	/// </summary>
	public class GridCircularClassifier
	{
		public static (Grid zoneGrid, Grid sampleLocationGrid) CircularlyClassifyGrid(Grid sourceGrid, int maxSamples,
			int minSamplesOfZone, int maxSamplesOfZone, double radius)
		{
			// Three separate clones: answerGrid becomes the zone output, sampleLocations stays an
			// unedited copy used for radius lookups and zone values, and sampleLocationsArray
			// becomes the sample-point output.
			var answerGrid = GridCloner.Clone(sourceGrid);
			var sampleLocations = GridCloner.Clone(sourceGrid);
			var sampleLocationsArray = GridCloner.Clone(sourceGrid);
			// Every data pixel in the answer starts at 0, which
			// MarkUpDestinationArrayValuesWhenValueMatchesOnSourceArray treats as not yet assigned
			// when deciding whether to log an overwrite.
			answerGrid = GridValueSetter.CloneAndSetAllNonNullPixelsToValue(answerGrid, 0);
			// Setting every data pixel to the null value leaves the sample output empty, so after
			// the loops only the chosen sample pixels carry a value.
			sampleLocationsArray =
				GridValueSetter.CloneAndSetAllNonNullPixelsToValue(sampleLocationsArray,
					sampleLocationsArray.NullValueFloat);
			// Both outputs are edited as rasters and copied back into grids only at the end.
			var answerArray = GridToGridRasterConverter.MakeGridRaster(answerGrid);
			var sampleLocationsArray2D = GridToGridRasterConverter.MakeGridRaster(sampleLocationsArray);

			const int minBlobSize = 10;
			// Each zone is labelled separately, so a blob never spans two zones; each call returns
			// the zone's blob list, blob coordinates and a per-pixel array whose blobNumber 0 this
			// code reads as background.
			var (zone1blobs, zone1blobCoords, pixelArrayZone1) =
				GridBlobsCalculation.CalculateBlobsForAGivenZoneUsingHoshenKopelmanAlgorithmWithCoordinatesOfIslandsLessThanXPixelsWithArray(
					sourceGrid, 1, minBlobSize);

			var (zone2blobs, zone2blobCoords, pixelArrayZone2) =
				GridBlobsCalculation.CalculateBlobsForAGivenZoneUsingHoshenKopelmanAlgorithmWithCoordinatesOfIslandsLessThanXPixelsWithArray(
					sourceGrid, 2, minBlobSize);

			var (zone3blobs, zone3blobCoords, pixelArrayZone3) =
				GridBlobsCalculation.CalculateBlobsForAGivenZoneUsingHoshenKopelmanAlgorithmWithCoordinatesOfIslandsLessThanXPixelsWithArray(
					sourceGrid, 3, minBlobSize);

			var (zone4blobs, zone4blobCoords, pixelArrayZone4) =
				GridBlobsCalculation.CalculateBlobsForAGivenZoneUsingHoshenKopelmanAlgorithmWithCoordinatesOfIslandsLessThanXPixelsWithArray(
					sourceGrid, 4, minBlobSize);

			var (zone5blobs, zone5blobCoords, pixelArrayZone5) =
				GridBlobsCalculation.CalculateBlobsForAGivenZoneUsingHoshenKopelmanAlgorithmWithCoordinatesOfIslandsLessThanXPixelsWithArray(
					sourceGrid, 5, minBlobSize);

			var (zone6blobs, zone6blobCoords, pixelArrayZone6) =
				GridBlobsCalculation.CalculateBlobsForAGivenZoneUsingHoshenKopelmanAlgorithmWithCoordinatesOfIslandsLessThanXPixelsWithArray(
					sourceGrid, 6, minBlobSize);

			var (zone7blobs, zone7blobCoords, pixelArrayZone7) =
				GridBlobsCalculation.CalculateBlobsForAGivenZoneUsingHoshenKopelmanAlgorithmWithCoordinatesOfIslandsLessThanXPixelsWithArray(
					sourceGrid, 7, minBlobSize);

			var (zone8blobs, zone8blobCoords, pixelArrayZone8) =
				GridBlobsCalculation.CalculateBlobsForAGivenZoneUsingHoshenKopelmanAlgorithmWithCoordinatesOfIslandsLessThanXPixelsWithArray(
					sourceGrid, 8, minBlobSize);

			var (zone9blobs, zone9blobCoords, pixelArrayZone9) =
				GridBlobsCalculation.CalculateBlobsForAGivenZoneUsingHoshenKopelmanAlgorithmWithCoordinatesOfIslandsLessThanXPixelsWithArray(
					sourceGrid, 9, minBlobSize);

			var (zone10blobs, zone10blobCoords, pixelArrayZone10) =
				GridBlobsCalculation.CalculateBlobsForAGivenZoneUsingHoshenKopelmanAlgorithmWithCoordinatesOfIslandsLessThanXPixelsWithArray(
					sourceGrid, 10, minBlobSize);

			// Gives each zone a list with one BlobDetail per blob, holding the deepest pixel of
			// that blob.
			var zone1centerMass = DetermineCenterMassOfBlob(pixelArrayZone1);
			var zone2centerMass = DetermineCenterMassOfBlob(pixelArrayZone2);
			var zone3centerMass = DetermineCenterMassOfBlob(pixelArrayZone3);
			var zone4centerMass = DetermineCenterMassOfBlob(pixelArrayZone4);
			var zone5centerMass = DetermineCenterMassOfBlob(pixelArrayZone5);
			var zone6centerMass = DetermineCenterMassOfBlob(pixelArrayZone6);
			var zone7centerMass = DetermineCenterMassOfBlob(pixelArrayZone7);
			var zone8centerMass = DetermineCenterMassOfBlob(pixelArrayZone8);
			var zone9centerMass = DetermineCenterMassOfBlob(pixelArrayZone9);
			var zone10centerMass = DetermineCenterMassOfBlob(pixelArrayZone10);

			var zone1 = new CircularDetail(zone1blobs, zone1blobCoords, pixelArrayZone1, zone1centerMass, 1);
			var zone2 = new CircularDetail(zone2blobs, zone2blobCoords, pixelArrayZone2, zone2centerMass, 2);
			var zone3 = new CircularDetail(zone3blobs, zone3blobCoords, pixelArrayZone3, zone3centerMass, 3);
			var zone4 = new CircularDetail(zone4blobs, zone4blobCoords, pixelArrayZone4, zone4centerMass, 4);
			var zone5 = new CircularDetail(zone5blobs, zone5blobCoords, pixelArrayZone5, zone5centerMass, 5);
			var zone6 = new CircularDetail(zone6blobs, zone6blobCoords, pixelArrayZone6, zone6centerMass, 6);
			var zone7 = new CircularDetail(zone7blobs, zone7blobCoords, pixelArrayZone7, zone7centerMass, 7);
			var zone8 = new CircularDetail(zone8blobs, zone8blobCoords, pixelArrayZone8, zone8centerMass, 8);
			var zone9 = new CircularDetail(zone9blobs, zone9blobCoords, pixelArrayZone9, zone9centerMass, 9);
			var zone10 = new CircularDetail(zone10blobs, zone10blobCoords, pixelArrayZone10, zone10centerMass, 10);

			// Added in zone order so that the list index is zone minus one;
			// FindBlobCenterMassCoordinates relies on that when it looks up lcd[zone - 1].
			var listOfCircularData = new List<CircularDetail>();
			listOfCircularData.Add(zone1);
			listOfCircularData.Add(zone2);
			listOfCircularData.Add(zone3);
			listOfCircularData.Add(zone4);
			listOfCircularData.Add(zone5);
			listOfCircularData.Add(zone6);
			listOfCircularData.Add(zone7);
			listOfCircularData.Add(zone8);
			listOfCircularData.Add(zone9);
			listOfCircularData.Add(zone10);

		// Counts the blobs taken in the round-robin pass so that the largest-blob pass only
		// supplies the rest of maxSamples.
		var processedCircles = 0;
			// Round-robin pass: in round s each zone with more than s blobs gives up its blob at
			// index s, so with minSamplesOfZone 2 a zone holding one blob is sampled once and a
			// zone holding five is sampled twice.
			for (var s = 0; s < minSamplesOfZone; s++)
			{
				foreach (var cd in listOfCircularData)
				{
					if (cd.blobs.Count > s)
					{
						// Raising subZone before marking gives each sample in a zone its own
						// value: if subZone started at 0 and the resolution were 0.1, the first
						// and second samples of zone 3 would be written as 3.1 and 3.2.
						cd.subZone = cd.subZone + cd.subZoneResolution;

						answerArray = MarkUpDestinationArrayValuesWhenValueMatchesOnSourceArray(sourceGrid,
							answerArray, cd.pixelArray,
							cd.blobs[s].BlobNumber, cd.zone, cd.subZone);

						// Looks the zone up by list index, so this works only while
						// listOfCircularData holds zones 1 to 10 in order.
						var (row1, col1) = FindBlobCenterMassCoordinates(listOfCircularData, cd.zone,
							cd.blobs[s].BlobNumber, cd.blobs[s].BlobSize);

						// The sample point gets the same value as the area it stands for, so the
						// two outputs can be matched.
						sampleLocationsArray2D[row1, col1] = cd.zone + cd.subZone;
						TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName +
							"." +
							System.Reflection.MethodBase.GetCurrentMethod().Name +
							": Center mass for " + (cd.zone + cd.subZone).ToString() + " is located (" +
							row1.ToString() + "," + col1.ToString() + ").");

						// The circle is centred on the blob's deepest pixel; the returned points
						// carry zone numbers in Value rather than raw grid values.
						var listOfPointsWithinACircledRadius =
							GetListOfPointsWithinARadiusOfAPoint(sampleLocations, row1, col1, radius);

						foreach (var p in listOfPointsWithinACircledRadius)
						{
							// Only same-zone pixels are taken in; blob number 0 there is
							// background in this zone's pixel array and is skipped.
							if (p.Value == cd.zone)
							{
								var p1 = cd.pixelArray[p.XPos, p.YPos].blobNumber;
								if (p1 != 0)
								{
									TimeStamped.WriteLine( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": This blob (" + p1.ToString() + ") is within zone " +
										cd.zone.ToString() +
										" and is within the radius, update the answer to include this.");
									MarkUpThatThisBlobHasBeenProcessed(cd.blobs, p1);
									answerArray = MarkUpDestinationArrayValuesWhenValueMatchesOnSourceArray(
										sourceGrid, answerArray, cd.pixelArray, p1, cd.zone, cd.subZone);
								}
							}
						}
						TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + ": circle calc.");
						// Needed when radius is 0 or less: no point then passes the strict
						// distance test, and the blob would otherwise stay unflagged.
						cd.blobs[s].Processed = true;
						processedCircles++;
					}
				}
			}

			// Fills the remaining samples. With processedCircles 20 and maxSamples 25 this makes
			// five calls, each taking one blob; if processedCircles already reaches maxSamples, no
			// call is made.
			for (var s = processedCircles; s < maxSamples; s++)
			{
				var processNextLargestBlobResults = processNextLargestBlob(listOfCircularData, s, maxSamples,
					answerArray, sampleLocationsArray2D, sampleLocations, radius);
				answerArray = processNextLargestBlobResults.updatedTarget2DArray;
				sampleLocationsArray2D = processNextLargestBlobResults.updatedSample2DArray;
			}

			// The edited rasters are written back into grid copies, which are returned as the zone
			// grid and the sample grid.
			answerGrid = GridValueReplacer.CloneAndReplaceGridValuesWithThis2DArray(answerGrid, answerArray);
			sampleLocationsArray =
				GridValueReplacer.CloneAndReplaceGridValuesWithThis2DArray(sampleLocationsArray, sampleLocationsArray2D);

			return (answerGrid, sampleLocationsArray);
		}

		/// <summary>
		/// Finds the largest unprocessed blob size, then processes the first unprocessed blob in
		/// list order with that exact size. If nothing is left unprocessed the size stays 0, no blob matches,
		/// and the method throws.
		/// </summary>
		private static (GridRaster updatedTarget2DArray, GridRaster updatedSample2DArray) processNextLargestBlob(
			List<CircularDetail> lcd,
			int currentMinSamples, int maxSamples, GridRaster answer2DArray, GridRaster sampleLocations2DArray,
			Grid zoneGrid, double radius)
		{
			// Only unprocessed blobs can raise the maximum, so a processed blob never counts even
			// if it is larger.
			var largestRemainingBlobSize = 0;
			foreach (var cd in lcd)
			{
				foreach (var blob in cd.blobs)
				{
					TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
						System.Reflection.MethodBase.GetCurrentMethod().Name + ": Inspecting zone " +
						cd.zone.ToString() +
						" blob " + blob.BlobNumber.ToString() + ", size " + blob.BlobSize.ToString() +
						". Processed = " + blob.Processed.ToString());
					if (blob.BlobSize > largestRemainingBlobSize && !blob.Processed)
					{
						TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
							System.Reflection.MethodBase.GetCurrentMethod().Name +
							": New largest blob = " + blob.BlobSize.ToString());
						largestRemainingBlobSize = blob.BlobSize;
					}
				}
			}
			TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + System.Reflection.MethodBase.GetCurrentMethod().Name +
				": The next largest blob (run " +
				currentMinSamples.ToString() + " of " +
				maxSamples.ToString() + ") is " + largestRemainingBlobSize.ToString());

			// Second scan in the same zone-then-list order, so among unprocessed blobs of equal
			// size the lowest zone wins: a size-40 blob in zone 2 is taken before one in zone 5.
			foreach (var cd in lcd)
			{
				foreach (var blob in cd.blobs)
				{
					// Only an unprocessed blob is taken, so a processed blob of equal size found
					// earlier in the list is passed over.
					if (blob.BlobSize == largestRemainingBlobSize && !blob.Processed)
					{
						cd.subZone = cd.subZone + cd.subZoneResolution;
						TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
							System.Reflection.MethodBase.GetCurrentMethod().Name +
							": Processing blob " + blob.BlobNumber.ToString() + ", size " + blob.BlobSize.ToString() +
							" in zone " + cd.zone.ToString());

						// zoneGrid is used here only for its row count, which bounds the y loop
						// when the blob's pixels are written.
						answer2DArray = MarkUpDestinationArrayValuesWhenValueMatchesOnSourceArray(zoneGrid, answer2DArray,
							cd.pixelArray,
							blob.BlobNumber, cd.zone, cd.subZone);

						// Takes the CircularDetail directly instead of indexing by zone, so this
						// path does not depend on the list order.
						var (row, col) = FindBlobCenterMassCoordinates(cd, cd.blobs, blob.BlobNumber, blob.BlobSize);
						sampleLocations2DArray[row, col] = cd.zone + cd.subZone;
						blob.Processed = true;
						TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
							System.Reflection.MethodBase.GetCurrentMethod().Name +
							": Center mass for " + (cd.zone + cd.subZone).ToString() + " is located (" +
							row.ToString() + "," + col.ToString() + ").");

						// Same step as in the round-robin pass: same-zone blobs touched by the
						// circle take this sample's value and are flagged processed.
						var listOfPointsWithinACircledRadius =
							GetListOfPointsWithinARadiusOfAPoint(zoneGrid, row, col, radius);
						// Position of the current point, starting at -1 so the first point is 0;
						// it feeds only log output.
						var x = -1;
						foreach (var p in listOfPointsWithinACircledRadius)
						{
							x++;
							if (p.Value == cd.zone)
							{
								var blobNumber = cd.pixelArray[p.XPos, p.YPos].blobNumber;
								TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
									System.Reflection.MethodBase.GetCurrentMethod().Name +
									": This blob (" + cd.zone.ToString() + "), (" + p.XPos.ToString() + "," +
									p.YPos.ToString() + "), blob number (" + blobNumber.ToString() +
									") is within the radius, update the answer to include this.");
								if (x == 20 && cd.zone == 8)
								{
									TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
										System.Reflection.MethodBase.GetCurrentMethod().Name + ": break.");
								}

								TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
									System.Reflection.MethodBase.GetCurrentMethod().Name + ": Marking up blob " +
									blobNumber.ToString() +
									" as processed.");
								// MarkUpThatThisBlobHasBeenProcessed returns at once for blob
								// number 0, so background points pass through without an
								// exception.
								MarkUpThatThisBlobHasBeenProcessed(cd.blobs, blobNumber);

								TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
									System.Reflection.MethodBase.GetCurrentMethod().Name + ": index is " +
									x.ToString());
								if (GridPointArrayIndexValidityChecker.IsValid2DLookupReference(answer2DArray, 198, 107))
								{
									TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
										System.Reflection.MethodBase.GetCurrentMethod().Name + ": [198,99] is " +
										answer2DArray[198, 99].ToString());
									TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
										System.Reflection.MethodBase.GetCurrentMethod().Name + ": [198,100] is " +
										answer2DArray[198, 100].ToString());
									TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
										System.Reflection.MethodBase.GetCurrentMethod().Name + ": [198,107] is " +
										answer2DArray[198, 107].ToString());
								}

								answer2DArray = MarkUpDestinationArrayValuesWhenValueMatchesOnSourceArray(zoneGrid,
									answer2DArray,
									cd.pixelArray,
									blobNumber,
									cd.zone, cd.subZone);
							}
						}

						// Returns after the first matching blob, so each call takes exactly one
						// sample.
						return (answer2DArray, sampleLocations2DArray);
					}
				}
			}

			// Reached only when no unprocessed blob has the size found in the first scan.
			throw new Exception("Error 384756383. Something is wrong.");
		}

		/// <summary>
		/// Relies on lcd being ordered by zone, index 0 holding zone 1. The blob's position in
		/// cd.blobs is used as an index into cd.blobDetail, so both lists must hold the blobs in
		/// the same order.
		/// </summary>
		private static (int X, int Y) FindBlobCenterMassCoordinates(List<CircularDetail> lcd, int zone,
			int blobNumber, int blobSize)
		{
			var cd = lcd[zone - 1];
			var offset = findBlobOffsetWithThisBlobNumberAndSize(cd.blobs, blobNumber, blobSize);
			return (cd.blobDetail[offset].X, cd.blobDetail[offset].Y);
		}

		private static (int X, int Y) FindBlobCenterMassCoordinates(CircularDetail cd, List<CRBlob> blobs,
			int blobNumber,
			int blobSize)
		{
			var offset = findBlobOffsetWithThisBlobNumberAndSize(blobs, blobNumber, blobSize);
			return (cd.blobDetail[offset].X, cd.blobDetail[offset].Y);
		}

		/// <summary>
		/// Returns the position of the first blob matching both number and size; if no blob matches
		/// both, the method throws.
		/// </summary>
		private static int findBlobOffsetWithThisBlobNumberAndSize(List<CRBlob> blobs, int blobNumber, int blobSize)
		{
			var x = 0;
			foreach (var blob in blobs)
			{
				if (blob.BlobNumber == blobNumber && blob.BlobSize == blobSize)
				{
					return x;
				}
				x++;
			}
			throw new Exception("Error 9383727347. Went through the list of blobs and didn't find a match.");
		}

		/// <summary>
		/// Blob number 0 is background and returns without changes. Only the first blob with the
		/// number is flagged, and a number absent from the list throws.
		/// </summary>
		private static void MarkUpThatThisBlobHasBeenProcessed(List<CRBlob> blobs, int blobNumber)
		{
			if (blobNumber == 0)
			{
				return;
			}
			foreach (var blob in blobs)
			{
				if (blob.BlobNumber == blobNumber)
				{
					blob.Processed = true;
					return;
				}
			}
			throw new Exception("Error 29234987427. Didn't find a blob to mark processed.");
		}

		/// <summary>
		/// Writes zone plus subZone into every target cell whose pixel belongs to blobNumber,
		/// leaves other cells alone and returns the raster it was given. x is bounded by the pixel
		/// array's first dimension but y by sourceGrid.YRows, so the pixel array needs at least
		/// YRows columns.
		/// </summary>
		private static GridRaster MarkUpDestinationArrayValuesWhenValueMatchesOnSourceArray(Grid sourceGrid,
			GridRaster target2DArray,
			CR_RasterPixel[,] sourceArray, int blobNumber, int zone, double subZone)
		{
			var xLength = sourceArray.GetLength(0);
			// For zone 4 and subZone 0.2 the target value is 4.2.
			var targetZone = Convert.ToDouble(zone) + Convert.ToDouble(subZone);
			var x = 0;
			TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
				System.Reflection.MethodBase.GetCurrentMethod().Name + ": Marking up blob " +
				blobNumber.ToString() + " to zone " + targetZone.ToString());

			for (var x1 = 0; x1 < xLength; x1++)
			{
				for (var y = 0; y < sourceGrid.YRows; y++)
				{
					if (sourceArray[x1, y].blobNumber == blobNumber)
					{
						// Logs only when the cell already holds a different nonzero value, that
						// is, when another sample's area is overwritten; cells at 0 or already at
						// the target change without a log line.
						if (sourceArray[x1, y].blobNumber == blobNumber && target2DArray[x1, y] != 0 &&
							target2DArray[x1, y] != targetZone)
						{
							TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
								System.Reflection.MethodBase.GetCurrentMethod().Name + ": SourceArray [" +
								x1.ToString() + "," + y.ToString() + "] matches blob number " +
								blobNumber.ToString() + ", setting targetArray value to " + targetZone.ToString() +
								". Current value of targetArray is " + target2DArray[x1, y].ToString());
						}
						target2DArray[x1, y] = targetZone;
						x++;
					}
				}
			}

			// x counts the pixels written; the count is logged only for blobs of more than 50
			// pixels.
			if (x > 50)
			{
				TimeStamped.WriteLine(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName + "." +
					System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + x.ToString() +
					" pixels updated.");
			}

			return target2DArray;
		}

		/// <summary>
		/// Finds, for each blob, the pixel farthest from the blob's edge. Pass 1 scores every blob
		/// pixel by walking in eight directions, and pass 2 keeps the best pixel per blob. The list
		/// is ordered by where each blob's first pixel appears in an x-then-y scan.
		/// </summary>
		private static List<BlobDetail> DetermineCenterMassOfBlob(CR_RasterPixel[,] pixelArray)
		{
			// Process Pass 1 - What is the minimum NEWS distance in pixels from a background or non-zone pixel?
			var xLength = pixelArray.GetLength(0);
			var yLength = pixelArray.GetLength(1);
			var pixelDistanceValues = new double[xLength, yLength];
			for (var x = 0; x < xLength; x++)
			{
				for (var y = 0; y < yLength; y++)
				{
					// Pass 1 overwrites every cell, with 0 for background or a score for blob
					// pixels, so -1 does not survive it.
					pixelDistanceValues[x, y] = -1;
				}
			} // initialize all to -1. Use to zero out BG.

			for (var x = 0; x < xLength; x++)
			{
				for (var y = 0; y < yLength; y++)
				{
					if (pixelArray[x, y].blobNumber == 0)
					{
						pixelDistanceValues[x, y] = 0;
						continue;
					} // If this is background, this is a zero. Distance the is.

					// Otherwise is is a color. Seek for smallest number of a pixel in a straight line from a BG pixel.

					var blobOfInterest = pixelArray[x, y].blobNumber;
					// Each counter becomes the number of consecutive pixels of the same blob in
					// one direction; a walk stops at the array edge or at any pixel of another
					// blob or background.
					var n = 0;
					var ec = 0;
					var we = 0;
					var s = 0;
					var nw = 0;
					var ne = 0;
					var sw = 0;
					var se = 0;
					//---- step out and find the side of the polygon.
					var x1 = x - 1;
					var x2 = x + 1;
					var y1 = y - 1;
					var y2 = y + 1;
					var xNW = x - 1;
					var yNW = y - 1;
					var xNE = x - 1;
					var yNE = y + 1;
					var xSE = x + 1;
					var ySE = y - 1;
					var xSW = x + 1;
					var ySW = y + 1;
					while (x1 >= 0)
					{
						if (pixelArray[x1, y].blobNumber != blobOfInterest)
						{
							break;
						}
						x1 -= 1;
						n += 1;
					}
					while (x2 < xLength)
					{
						if (pixelArray[x2, y].blobNumber != blobOfInterest)
						{
							break;
						}
						x2 += 1;
						s += 1;
					}
					while (y1 >= 0)
					{
						if (pixelArray[x, y1].blobNumber != blobOfInterest)
						{
							break;
						}
						y1 -= 1;
						we += 1;
					}
					while (y2 < yLength)
					{
						if (pixelArray[x, y2].blobNumber != blobOfInterest)
						{
							break;
						}
						y2 += 1;
						ec += 1;
					}
					while (xNW >= 0 && yNW >= 0)
					{
						if (pixelArray[xNW, yNW].blobNumber != blobOfInterest)
						{
							break;
						}
						xNW -= 1;
						yNW -= 1;
						nw += 1;
					}
					while (xNE >= 0 && yNE < yLength)
					{
						if (pixelArray[xNE, yNE].blobNumber != blobOfInterest)
						{
							break;
						}
						xNE -= 1;
						yNE += 1;
						ne += 1;
					}
					while (xSE < xLength && ySE >= 0)
					{
						if (pixelArray[xSE, ySE].blobNumber != blobOfInterest)
						{
							break;
						}
						xSE += 1;
						ySE -= 1;
						se += 1;
					}
					while (xSW < xLength && ySW < yLength)
					{
						if (pixelArray[xSW, ySW].blobNumber != blobOfInterest)
						{
							break;
						}
						xSW += 1;
						ySW += 1;
						sw += 1;
					}
					//---------- choose the smallest of these four
					var minNS = Math.Min(n, s);
					var minEW = Math.Min(ec, we);
					var minNWSE = Math.Min(nw, se);
					var minNESW = Math.Min(ne, sw);
					// The score is the shortest of the eight runs plus their sum over 10000 as a
					// tie-breaker. For example, runs of 2, 3, 1, 4, 1, 2, 1 and 3 give 1 +
					// 17/10000 = 1.0017. The fraction stays below 1, so it cannot outrank a larger
					// minimum, only while the runs sum to less than 10000.
					var localMinNEWSDistanceInPixels =
						Math.Min(Math.Min(Math.Min(minEW, minNS), minNWSE), minNESW) +
						(n * 1.0 + s * 1.0 + ec * 1.0 + we * 1.0 + nw * 1.0 + se * 1.0 + ne * 1.0 + sw * 1.0) /
						10000.0;
					pixelDistanceValues[x, y] = localMinNEWSDistanceInPixels;
				}
			}

			// Pass 2 - Finding which one had the highest (furthers away from an edge). Keep the first one in case there is a tie.
			var listOfNEWSValues = new List<BlobDetail>();
			for (var x = 0; x < xLength; x++)
			{
				for (var y = 0; y < yLength; y++)
				{
					if (pixelArray[x, y].blobNumber == 0)
					{
						pixelDistanceValues[x, y] = 0;
						continue;
					}

					// Linear search for the blob's entry; the strict less-than keeps the earliest
					// pixel in scan order when scores tie.
					var found = false;
					for (var z = 0; z < listOfNEWSValues.Count; z++)
					{
						if (listOfNEWSValues[z].BlobNumber == pixelArray[x, y].blobNumber)
						{
							// grab it and update it.
							found = true;
							if (listOfNEWSValues[z].MinNEWSDistanceInPixels < pixelDistanceValues[x, y])
							{
								listOfNEWSValues[z].X = x;
								listOfNEWSValues[z].Y = y;
								listOfNEWSValues[z].MinNEWSDistanceInPixels = pixelDistanceValues[x, y];
							}
						}
					}
					if (!found)
					{
						// The first pixel met for a blob seeds its entry.
						var nn = new BlobDetail(pixelArray[x, y].blobNumber)
						{
							X = x,
							Y = y,
							MinNEWSDistanceInPixels = pixelDistanceValues[x, y]
						};
						listOfNEWSValues.Add(nn);
					}
				}
			}
			return listOfNEWSValues;
		}
		/// <summary>
		/// Returns the data points whose distance from the point at X,Y is under radius metres,
		/// with each point's Value replaced by its zone number. X and Y must be valid indices,
		/// since the centre is read without a check.
		/// </summary>
		private static List<GridPoint> GetListOfPointsWithinARadiusOfAPoint(Grid sourceGrid, int X, int Y,
			double radius)
		{
			// This function goes looking first for a square box that is inclusively around a circle of the given radius
			// and centered on X,Y of sourceGrid. After the box (2D square in grid coordinates is built) determine which points are actually
			// within the circle of radius (in meters) radius.

			var gridOfInterest = GridCloner.Clone(sourceGrid);
			// A grid with UTM zone 0 is treated as zone 13, so that GPS coordinates can be
			// computed for the copy.
			if (gridOfInterest.UTMZone == 0)
			{
				gridOfInterest.UTMZone = 13;
			}
			GridGPSBoundsUpdater.UpdateGPSBoundsOfGrid(gridOfInterest);
			var pointsArray = GridPoint2DCollectionFactory.Make2DPointArrayByCloneFromGridParallel1(gridOfInterest);
			var returnValue = new List<GridPoint>();

			// Half-width of the search box in cells: radius 30 with XResolution 10 gives 3, so x
			// runs from X - 3 up to X + 2 because the upper bound is exclusive. Radius and
			// resolution must share a unit for the box to cover the circle.
			var deltaX = (int)Math.Ceiling(Math.Abs(radius / gridOfInterest.XResolution));
			var deltaY = (int)Math.Ceiling(Math.Abs(radius / gridOfInterest.YResolution));

			var upperX = X + deltaX;
			var lowerX = X - deltaX;

			var upperY = Y + deltaY;
			var lowerY = Y - deltaY;

			var centerPoint = new CoordinateSharp.Coordinate(pointsArray[X, Y].YGPS, pointsArray[X, Y].XGPS);
			for (var x = lowerX; x < upperX; x++)
			{
				for (var y = lowerY; y < upperY; y++)
				{
					// Box cells off the grid are skipped, so near the border the box is clipped.
					if (!GridPointArrayIndexValidityChecker.IsValid2DLookupReference(sourceGrid, x, y))
					{
						continue;
					}
					var point = new CoordinateSharp.Coordinate(pointsArray[x, y].YGPS, pointsArray[x, y].XGPS);
					// Distance is measured between coordinates built from YGPS and XGPS;
					// null-valued points are left out.
					if (centerPoint.Get_Distance_From_Coordinate(point).Meters < radius &&
						!GridNullValues.IsNullValueForThisGrid(sourceGrid, pointsArray[x, y].Value))
					{
						returnValue.Add(pointsArray[x, y]);
					}
				}
			}
			// Values are converted only after filtering, because the null check above needs the
			// raw grid value.
			foreach (var p in returnValue)
			{
				p.Value = GridColorToSwatZone.GetZoneOfThisValueWithinTheGridAsIfItWereAZoneMap(sourceGrid,
					p.Value);
			}
			return returnValue;
		}
	}
}
