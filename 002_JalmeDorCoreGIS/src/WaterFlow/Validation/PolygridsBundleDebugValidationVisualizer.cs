using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.ML.Data;
using CropRecordsPCL.Helper;
using MathNet.Numerics.LinearAlgebra;
using SkiaSharp;
using JalmeDor.Core.GIS;
using JalmeDor.Core.GIS.KMeans;
using JalmeDor.Core.GIS.SamplePointsCreators.Polygrids;
using System.Drawing;
using LandMapRLibrary;
using JalmeDor.Core.GIS.Models.Hydrogrids;
using JalmeDor.Core.GIS.Models.Polygrids;
using JalmeDor.Core.GIS.Models.Rasters;

namespace JalmeDor.Core.GIS.WaterFlow.Validation
{
	/// <summary>
	/// Static helpers that write diagnostic PNGs for a watershed run. Every map has one pixel per
	/// raster cell, and region ID 0 is treated as background in all of them.
	/// </summary>
	public static class PolygridsBundleDebugValidationVisualizer
	{


		/// <summary>
		/// Writes the direction raster in random colours and in greyscale, and the landform-region
		/// raster in random colours. The random colours are not reproducible between calls.
		/// </summary>
		public static void OutputSourceValidationMaps(GeoRaster<uint> directions, GeoRaster<HydrogridCell> watershedLandFormCellRegions, string outputPath)
		{
			// Direction matrix
			ExportRandomColorPng(directions.Raster.Cells, directions.Raster.Width, directions.Raster.Height, Path.Combine(outputPath, $"Directions.png"));
			ExportGreyscalePng(directions.Raster.Cells, directions.Raster.Width, directions.Raster.Height, Path.Combine(outputPath, $"Directions_GreyScale.png"));
			// Landforms
			ExportRandomColorPng(watershedLandFormCellRegions.Raster.Cells, watershedLandFormCellRegions.Raster.Width, watershedLandFormCellRegions.Raster.Height, Path.Combine(outputPath, "WatershedLandforms.png"));

		}

		/// <summary>
		/// The run tag is added to each file name so that several runs can write into the same
		/// folder. Every map uses the same regionMap and transitions.
		/// </summary>
		public static void OutputResultValidationMaps(string outputPath,string run, Dictionary<int, Region<HydrogridCell>> regionsDictionary, GeoRaster<int> regionMap, Dictionary<(int from, int to), int> transitions)
		{


			SaveRegionMapAsPng(regionMap, Path.Combine(outputPath, $"regions_basic_{run}.png"));
			SaveFlowDominanceMapAsPng(regionMap, transitions, regionsDictionary, Path.Combine(outputPath, $"flow_in_dominance_{run}.png"));
			SaveSecondaryFlowDominanceMapAsPng(regionMap, transitions, regionsDictionary, Path.Combine(outputPath, $"secondary_flow_in_dominance_{run}.png"));
			SaveOutFlowDominanceMapAsPng(regionMap, transitions, regionsDictionary, Path.Combine(outputPath, $"flow_out_dominance_{run}.png"));
			SaveSecondaryOutflowDominanceMapAsPng(regionMap, transitions, regionsDictionary, Path.Combine(outputPath, $"secondary_flow_out_dominance_{run}.png"));
			SaveFlowIntensityMapAsPng(regionMap, transitions, Path.Combine(outputPath, $"flow_intensity_{run}.png"));

		}





		static void ExportGreyscalePng(uint[] cells, int width, int height, string outputPath)
		{
			using (var bmp = new SKBitmap(width, height, false))
			{
				for (int i = 0; i < cells.Length; i++)
				{
					int x = i % width;
					int y = i / width;
					// The byte cast keeps only the low 8 bits. Values up to 24 give 10..250, for
					// example 4 gives 50, while 25 gives 260, which wraps round to 4 and looks
					// nearly black.
					byte intensity = (byte)((cells[i] + 1) * 10);
					var color = new SKColor(intensity, intensity, intensity);
					bmp.SetPixel(x, y, color);
				}
				using var image = SKImage.FromBitmap(bmp);
				using var data = image.Encode(SKEncodedImageFormat.Png, 100);
				// File.OpenWrite does not truncate. If an older, larger file exists at this path,
				// its trailing bytes stay after the new PNG.
				using var stream = File.OpenWrite(outputPath);
				data.SaveTo(stream);
			}
		}

		public static void ExportRandomColorPng<T>(T[] data, int width, int height, string outputPath)
		{
			if (data.Length != width * height)
				throw new ArgumentException("Array length must equal width * height");

			using SKBitmap bitmap = new SKBitmap(width, height, false);
			// The generator is unseeded, so colours change from run to run. Use
			// CreateDeterministicColorMap when images need to be compared across runs.
			var random = new Random();
			var uniqueValues = new Dictionary<T, SKColor>();

			// First pass: collect unique values
			foreach (T item in data)
			{
				if (!uniqueValues.ContainsKey(item))
				{
					// Handle null values manually
					T nullCheckValue = item;
					// Both default(T) and a value whose text is "0" map to transparent. For uint
					// cells this makes direction 0 and landform 0 invisible. Calling ToString on a
					// null reference-type item throws before the "0" test is reached.
					if (EqualityComparer<T>.Default.Equals(nullCheckValue, default(T)) ||
						item.ToString() == "0")
					{
						uniqueValues[item] = SKColor.Empty; // Transparent
					}
					else
					{
						// Generate random color for this unique value
						uniqueValues[item] = new SKColor(
							(byte)random.Next(256),
							(byte)random.Next(256),
							(byte)random.Next(256)
						);
					}
				}
			}

			// Second pass: apply colors
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					int index = y * width + x;
					T value = data[index];
					SKColor color = uniqueValues[value];
					bitmap.SetPixel(x, y, color);
				}
			}

			// Export to image file
			using SKImage image = SKImage.FromBitmap(bitmap);
			using SKData encodedData = image.Encode(SKEncodedImageFormat.Png, 100);
			using var stream = File.OpenWrite(outputPath);
			encodedData.SaveTo(stream);
		}

		/// <summary>
		/// Works out a percentage for each outgoing flow, but the value is never used and nothing
		/// is printed.
		/// </summary>
		public static void PrintFlowSummary<T>(List<RegionFlowSummary<T>> flowSummaries)
		{
			foreach (var summary in flowSummaries.OrderBy(s => s.RegionID))
			{

				foreach (var flow in summary.OutgoingFlows)
				{
					// A region with zero TotalOutgoingCells gives Infinity or NaN, not an
					// exception, because the division is done in double.
					double percentage = (flow.CellCount * 100.0) / summary.TotalOutgoingCells;
				}
			}
		}

		// PNG export functions
		static void SaveRegionMapAsPng(GeoRaster<int> regionMap, string filePath)
		{
			int width = regionMap.Raster.Width;
			int height = regionMap.Raster.Height;

			using (var bitmap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Premul))
			{
				// Find all regions for color mapping
				var allRegions = new HashSet<int>();
				for (int row = 0; row < height; row++)
				{
					for (int col = 0; col < width; col++)
					{
						allRegions.Add(regionMap.Raster[col, row]);
					}
				}

				// Generate deterministic colors for all regions
				var colorMap = CreateDeterministicColorMap(allRegions.ToList());

				// Fill bitmap with region colors
				for (int row = 0; row < height; row++)
				{
					for (int col = 0; col < width; col++)
					{
						int regionID = regionMap.Raster[col, row];
						SKColor regionColor = colorMap[regionID];
						bitmap.SetPixel(col, row, regionColor);
					}
				}

				SaveBitmap(bitmap, filePath);
			}
		}

		/// <summary>
		/// Centroid coordinates are taken as pixel positions, X from element 0 and Y from element
		/// 1, with no georeferencing. Each VBuffer must hold at least two values.
		/// </summary>
		public static void SaveRegionMapWithCentroidsAsPng(GeoRaster<int> regionMap, (Dictionary<Point, Prediction> predictionsDictionary, VBuffer<float>[] Centroids)[] result, string filePath)
		{
			int width = regionMap.Raster.Width;
			int height = regionMap.Raster.Height;

			using (var bitmap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Premul))
			{
				// Find all regions for color mapping
				var allRegions = new HashSet<int>();
				for (int row = 0; row < height; row++)
				{
					for (int col = 0; col < width; col++)
					{
						allRegions.Add(regionMap.Raster[col, row]);
					}
				}

				// Generate deterministic colors for all regions
				var colorMap = CreateDeterministicColorMap(allRegions.ToList());

				// Fill bitmap with region colors
				for (int row = 0; row < height; row++)
				{
					for (int col = 0; col < width; col++)
					{
						int regionID = regionMap.Raster[col, row];
						SKColor regionColor = colorMap[regionID];
						bitmap.SetPixel(col, row, regionColor);
					}
				}

				// Draw centroids as white filled circles
				using (var canvas = new SKCanvas(bitmap))
				{
					foreach (var r in result)
					{
						// Results without centroids are skipped, not treated as an error.
						if (r.Centroids != null)
						{
							foreach (var centroid in r.Centroids)
							{
								// centroid[0] = X, centroid[1] = Y
								var span = centroid.GetValues();
								float cx = span[0];
								float cy = span[1];

								var color = SKColors.White;
								using var paint = new SKPaint
								{
									Color = color,
									IsAntialias = true,
									Style = SKPaintStyle.Fill
								};
								canvas.DrawCircle(cx, cy, 5, paint); // radius=5 px
							}
						}
					}
				}

				SaveBitmap(bitmap, filePath);
			}
		}

		public static void SaveRegionMapWithSelectdCellsAsPng(List<int> swatZonesIDsToSample, List<int> landformsIDsToSample, GeoRaster<int> regionMap, Dictionary<int, Region<PolygridCell>> regionLookup, List<SampleLocation> selectdCells, string filePath)
		{
			// Build collections for all unique values
			var uniqueRegionIDs = new HashSet<int>();
			var uniqueLandformIDs = new HashSet<int>();
			var uniqueSoilPolygonIDs = new Dictionary<string, int>();

			// Collect all unique values from the region map
			for (int row = 0; row < regionMap.Raster.Height; row++)
			{
				for (int col = 0; col < regionMap.Raster.Width; col++)
				{
					int regionID = regionMap.Raster[col, row];
					uniqueRegionIDs.Add(regionID);

					// Background cells have no entry in regionLookup, so they are skipped before
					// any look-up. Any other ID missing from regionLookup throws
					// KeyNotFoundException.
					if (regionID == 0) continue;

					{
						var cell = regionLookup[regionID];
						uint landform = (uint)regionLookup[regionID].Key.LandFormID;
						uniqueLandformIDs.Add((int)landform);

						string soilPolygon = regionLookup[regionID].Key.SoilPolygonID;
						if (!uniqueSoilPolygonIDs.ContainsKey(soilPolygon))
						{
							// Numbers soil polygons 0, 1, 2 and so on in the order they are first
							// met in a row-major scan. These indices are later shifted to the 1..N
							// colour keys.
							uniqueSoilPolygonIDs.Add(soilPolygon, uniqueSoilPolygonIDs.Count);
						}
					}
				}
			}

			// Generate deterministic color maps for all value types
			var regionDeterministicColorMap = CreateDeterministicColorMap(uniqueRegionIDs.ToList());
			var landformDeterministicColorMap = CreateDeterministicColorMap(uniqueLandformIDs.ToList(), 2);
			var SoilPolygonIDsList = Enumerable.Range(1, uniqueSoilPolygonIDs.Count).ToList();
			var soilPolygonDeterministicColorMap = CreateDeterministicColorMap(SoilPolygonIDsList, 4);

			// Create bitmaps for all four map types
			int width = regionMap.Raster.Width;
			int height = regionMap.Raster.Height;

			var regionIDMap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Premul);
			var landformIDMap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Premul);
			var zoneIDMap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Premul);
			var soilPolygonIDMap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Premul);

			var zoneColorMap = CropRecordsPCL.Helper.SWAT.GetZoneColors();

			// Fill all bitmaps with deterministic colors
			for (int row = 0; row < height; row++)
			{
				for (int col = 0; col < width; col++)
				{
					int regionID = regionMap.Raster[col, row];
					if (regionID == 0) continue;

					{
						var region = regionLookup[regionID];

						SKColor regionColor = regionDeterministicColorMap[regionID];
						regionIDMap.SetPixel(col, row, regionColor);

						SKColor landformColor = landformDeterministicColorMap[(int)region.Key.LandFormID];
						landformIDMap.SetPixel(col, row, landformColor);

						int zoneID = (int)(region.Key.ZoneID);
						// Zones are shown in pairs. An even zoneID is moved down to the odd index
						// before it, so zones 3 and 4 both use indices 3 and 4 and get the same
						// blended colour. This needs zoneColorMap to have an entry at zoneID + 1.
						var neighbourIndex = zoneID % 2 == 0 ? zoneID - 1 : zoneID;
						var neighbourIndex2 = neighbourIndex + 1;
						SKColor evenColor = zoneColorMap[neighbourIndex];
						SKColor oddColor = zoneColorMap[neighbourIndex2];
						SKColor mergedZoneColor = new SKColor(
							(byte)((evenColor.Red + oddColor.Red) / 2),
							(byte)((evenColor.Green + oddColor.Green) / 2),
							(byte)((evenColor.Blue + oddColor.Blue) / 2),
							(byte)((evenColor.Alpha + oddColor.Alpha) / 2));
						zoneIDMap.SetPixel(col, row, mergedZoneColor);

						// The soil colour map is keyed 1..N while uniqueSoilPolygonIDs holds
						// indices 0..N-1. Going through SoilPolygonIDsList shifts index k to key
						// k+1, so the first polygon gets key 1 and never the black colour kept for
						// 0.
						SKColor soilColor = soilPolygonDeterministicColorMap[SoilPolygonIDsList[uniqueSoilPolygonIDs[region.Key.SoilPolygonID]]];
						soilPolygonIDMap.SetPixel(col, row, soilColor);
					}
				}
			}

			// Mark sampled sites on every map
			var allMaps = new[]
			{
				(regionIDMap, SKColors.Red),
				(landformIDMap, SKColors.Red),
				(zoneIDMap, SKColors.Blue),
				(soilPolygonIDMap, SKColors.Red)
			};
			foreach (var (baseMap, centroidColor) in allMaps)
			{
				using (var canvas = new SKCanvas(baseMap))
				{
					foreach (var sampledSite in selectdCells)
					{
						int cx = sampledSite.X;
						int cy = sampledSite.Y;

						// Outer white ring
						using (var paint = new SKPaint { Color = SKColors.White, IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeWidth = 3 })
						{
							canvas.DrawCircle(cx, cy, 6, paint);
						}

						// Inner colored circle
						using (var paint = new SKPaint { Color = centroidColor, IsAntialias = true, Style = SKPaintStyle.Stroke, StrokeWidth = 2 })
						{
							canvas.DrawCircle(cx, cy, 5, paint);
						}
					}
				}

			}

			//Black border Crop
			regionIDMap = CropBlackBorders(regionIDMap);
			landformIDMap = CropBlackBorders(landformIDMap);
			soilPolygonIDMap = CropBlackBorders(soilPolygonIDMap);
			zoneIDMap = CropBlackBorders(zoneIDMap);


			// Calculate layout dimensions
			width = regionIDMap.Width;
			height = regionIDMap.Height;

			// Sampling analysis
			var samplingAnalysis = AnalyzeSamplingResults(selectdCells, regionMap, regionLookup, swatZonesIDsToSample, landformsIDsToSample);


			// Quadrant layout
			int legendWidth = 300;
			// Layout is a 2x2 grid of cropped maps plus a right-hand column legendWidth pixels
			// wide that holds four stacked panels, each a quarter of totalHeight.
			int totalWidth = width * 2 + legendWidth;
			int totalHeight = height * 2;

			var combinedLegend = new SKBitmap(totalWidth, totalHeight, SKColorType.Rgba8888, SKAlphaType.Premul);
			try
			{
				using (var canvas = new SKCanvas(combinedLegend))
				{
					canvas.Clear(SKColors.White);

					// Top-left: regionIDMap
					canvas.DrawBitmap(regionIDMap, 0, 0);

					// Top-right: landformIDMap
					canvas.DrawBitmap(landformIDMap, width, 0);
					// The legend is drawn on top of the landform map in the top-right panel,
					// inside the top margin left by the crop.
					DrawLandformLegendAll(canvas, landformDeterministicColorMap, width + 10, 10);

					// Bottom-left: zoneIDMap
					canvas.DrawBitmap(zoneIDMap, 0, height);

					DrawSwatZoneLegend(canvas, zoneColorMap, swatZonesIDsToSample, 10, height + 10);

					// Bottom-right: soilPolygonIDMap
					canvas.DrawBitmap(soilPolygonIDMap, width, height);

					// Add individual quadrant titles and histograms
					int histogramWidth = legendWidth;
					int histogramHeight = totalHeight / 2;

					// Right column: sampling summary and histograms
					int rightStartX = width * 2;

					// Draw sampling summary at the top
					DrawSamplingSummaryQuadrant(canvas, samplingAnalysis, swatZonesIDsToSample, landformsIDsToSample, rightStartX, 0, histogramWidth, histogramHeight / 2);

					// Draw landform histogram below summary
					DrawLandformHistogramQuadrantWithColors(canvas, samplingAnalysis.LandformAnalysis, landformsIDsToSample, landformDeterministicColorMap, rightStartX, histogramHeight / 2, histogramWidth, histogramHeight / 2);

					// Lower half: zone and soil polygon histograms
					DrawZoneHistogramQuadrantWithColors(canvas, samplingAnalysis.ZoneAnalysis, swatZonesIDsToSample, zoneColorMap, rightStartX, histogramHeight, histogramWidth, histogramHeight / 2);
					DrawSoilPolygonHistogramQuadrant(canvas, samplingAnalysis.SoilPolygonAnalysis, soilPolygonDeterministicColorMap, uniqueSoilPolygonIDs, rightStartX, histogramHeight + histogramHeight / 2, histogramWidth, histogramHeight / 2);
				}

				SaveBitmap(combinedLegend, filePath);
			}
			finally
			{
				// combinedLegend is created outside any using block, so the finally block disposes
				// it even when drawing or saving throws.
				combinedLegend?.Dispose();
			}
		}

		static void SaveFlowDominanceMapAsPng<T>(GeoRaster<int> regionMap, Dictionary<(int from, int to), int> transitions, Dictionary<int, Region<T>> regions, string filePath)
		{
			int width = regionMap.Raster.Width;
			int height = regionMap.Raster.Height;

			using (var bitmap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Premul))
			{
				// Calculate dominant inflow for each region
				var dominantInflows = CalculateDominantInflows(transitions);

				// Generate deterministic colors
				var sourceIds = dominantInflows.Values
					.Where(source => source.HasValue)
					.Select(source => source.Value)
					.Distinct()
					.ToList();
				// Adds 0 so that the colour map is guaranteed to hold the background key. The
				// entry is then set to black again below.
				sourceIds.Add(0);
				var colorMap = CreateDeterministicColorMap(sourceIds);

				// Add background color for regions with no inflow
				colorMap[0] = SKColors.Black; // No inflow

				// Despite its name, this holds white. Regions that have no inflow entry are
				// painted white, so they stand apart from the black background.
				var gray = SKColors.White;

				// Fill bitmap
				for (int row = 0; row < height; row++)
				{
					for (int col = 0; col < width; col++)
					{
						int regionID = regionMap.Raster[col, row];
						SKColor color;

						if (regionID == 0)
						{
							// Non-region cells (0) -> black
							color = SKColors.Black;
						}
						else if (dominantInflows.TryGetValue(regionID, out var dominant) && dominant.HasValue)
						{
							color = colorMap[dominant.Value];
						}
						else
						{
							color = gray;
						}

						bitmap.SetPixel(col, row, color);
					}
				}

				SaveBitmap(bitmap, filePath);
			}
		}

		static void SaveFlowIntensityMapAsPng(GeoRaster<int> regionMap, Dictionary<(int from, int to), int> transitions, string filePath)
		{
			int width = regionMap.Raster.Width;
			int height = regionMap.Raster.Height;

			using (var bitmap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Premul))
			{
				// Calculate flow intensity for each region
				var inflowIntensities = new Dictionary<int, int>();
				// Adds up the cells leaving each from-region, including self-transitions. Despite
				// the "inflow" name, this map shows outflow volume per source region.
				foreach (var transition in transitions)
				{
					int fromRegion = transition.Key.from;
					int cells = transition.Value;

					if (!inflowIntensities.ContainsKey(fromRegion))
						inflowIntensities[fromRegion] = 0;

					inflowIntensities[fromRegion] += cells;
				}

				// Find maximum intensity for normalization
				int maxIntensity = inflowIntensities.Values.DefaultIfEmpty(0).Max();

				// Fill bitmap
				for (int row = 0; row < height; row++)
				{
					for (int col = 0; col < width; col++)
					{
						int regionID = regionMap.Raster[col, row];
						SKColor color;

						if (regionID == 0)
						{
							// Non-region cells (0) -> black
							color = SKColors.Black;
						}
						else if (inflowIntensities.ContainsKey(regionID))
						{
							// Normalize intensity (0 = blue, 1 = red)
							float intensity = maxIntensity > 0
								? (float)inflowIntensities[regionID] / maxIntensity
								: 0;

							color = CreateIntensityColor(intensity);
						}
						else
						{
							color = SKColors.Gray; // No flows
						}

						bitmap.SetPixel(col, row, color);
					}
				}

				SaveBitmap(bitmap, filePath);
			}
		}

		static Dictionary<int, int?> CalculateDominantInflows(Dictionary<(int from, int to), int> transitions)
		{
			var inflowsPerRegion = new Dictionary<int, Dictionary<int, int>>();

			// Collect all inflows for each region
			foreach (var transition in transitions)
			{
				int fromRegion = transition.Key.from;
				int toRegion = transition.Key.to;
				int cells = transition.Value;

				// Skip self-transitions (within region)
				if (fromRegion == toRegion)
					continue;

				// Add inflow record
				if (!inflowsPerRegion.ContainsKey(toRegion))
				{
					inflowsPerRegion[toRegion] = new Dictionary<int, int>();
				}

				// The transition key is a (from, to) pair, so each pair is written only once and
				// no count is overwritten.
				inflowsPerRegion[toRegion][fromRegion] = cells;
			}

			// Determine dominant inflow for each region
			var dominantInflows = new Dictionary<int, int?>();

			foreach (var toRegionEntry in inflowsPerRegion)
			{
				int toRegion = toRegionEntry.Key;
				var inflows = toRegionEntry.Value;

				// Always true, because a dictionary is only created when its first entry is being
				// added. The null branch never runs, and regions with no inflow simply have no
				// key.
				if (inflows.Count > 0)
				{
					// Find region with highest inflow cells
					var dominant = inflows
						.OrderByDescending(x => x.Value)
						.First();

					dominantInflows[toRegion] = dominant.Key;
				}
				else
				{
					// No inflows
					dominantInflows[toRegion] = null;
				}
			}

			return dominantInflows;
		}

		// Function to save dominant outflow map
		static void SaveOutFlowDominanceMapAsPng<T>(GeoRaster<int> regionMap, Dictionary<(int from, int to), int> transitions, Dictionary<int, Region<T>> regions, string filePath)
		{
			int width = regionMap.Raster.Width;
			int height = regionMap.Raster.Height;

			using (var bitmap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Premul))
			{
				// Calculate dominant outflow for each region
				var dominantOutflows = CalculateDominantOutflows(transitions);

				// Generate deterministic colors
				var destinationIds = dominantOutflows.Values
					.Where(destination => destination.HasValue)
					.Select(destination => destination.Value)
					.Distinct()
					.ToList();
				destinationIds.Add(0);
				var colorMap = CreateDeterministicColorMap(destinationIds);

				// Add background color for regions with no outflow
				colorMap[0] = SKColors.Black; // No outflow

				var gray = SKColors.White;

				// Fill bitmap
				for (int row = 0; row < height; row++)
				{
					for (int col = 0; col < width; col++)
					{
						int regionID = regionMap.Raster[col, row];
						SKColor color;

						if (regionID == 0)
						{
							// Non-region cells (0) -> black
							color = SKColors.Black;
						}
						else if (dominantOutflows.TryGetValue(regionID, out var dominant) && dominant.HasValue)
						{
							color = colorMap[dominant.Value];
						}
						else
						{
							color = gray;
						}

						bitmap.SetPixel(col, row, color);
					}
				}

				SaveBitmap(bitmap, filePath);
			}
		}

		static Dictionary<int, int?> CalculateDominantOutflows(Dictionary<(int from, int to), int> transitions)
		{
			var outflowsPerRegion = new Dictionary<int, Dictionary<int, int>>();

			// Collect all outflows for each region
			foreach (var transition in transitions)
			{
				int fromRegion = transition.Key.from;
				int toRegion = transition.Key.to;
				int cells = transition.Value;

				// Skip self-transitions (within region)
				if (fromRegion == toRegion)
					continue;

				// Add outflow record
				if (!outflowsPerRegion.ContainsKey(fromRegion))
				{
					outflowsPerRegion[fromRegion] = new Dictionary<int, int>();
				}

				outflowsPerRegion[fromRegion][toRegion] = cells;
			}

			// Determine dominant outflow for each region
			var dominantOutflows = new Dictionary<int, int?>();

			foreach (var fromRegionEntry in outflowsPerRegion)
			{
				int fromRegion = fromRegionEntry.Key;
				var outflows = fromRegionEntry.Value;

				if (outflows.Count > 0)
				{
					// Find region with highest outflow cells
					var dominant = outflows
						.OrderByDescending(x => x.Value)
						.First();

					dominantOutflows[fromRegion] = dominant.Key;
				}
				else
				{
					// No outflows
					dominantOutflows[fromRegion] = null;
				}
			}

			return dominantOutflows;
		}


		static void SaveSecondaryFlowDominanceMapAsPng<T>(GeoRaster<int> regionMap, Dictionary<(int from, int to), int> transitions, Dictionary<int, Region<T>> regions, string filePath)
		{
			int width = regionMap.Raster.Width;
			int height = regionMap.Raster.Height;

			// Uses Unpremul so that SKColors.Transparent is written without premultiplication, and
			// cells without a secondary flow stay see-through over another map.
			using (var bitmap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Unpremul)) // Unpremul for transparency
			{
				// Calculate secondary inflow for each region
				var secondaryInflows = CalculateSecondaryInflows(transitions);

				// Generate deterministic colors
				var colorMap = CreateDeterministicColorMap(
					secondaryInflows.Values
						.Where(source => source.HasValue)
						.Select(source => source.Value)
						.Distinct()
						.ToList()
				);


				// Fill bitmap
				for (int row = 0; row < height; row++)
				{
					for (int col = 0; col < width; col++)
					{
						int regionID = regionMap.Raster[col, row];
						SKColor color;

						if (regionID == 0)
						{
							// Non-region cells (0) -> transparent
							color = SKColors.Transparent;
						}
						else if (secondaryInflows.TryGetValue(regionID, out var secondary) && secondary.HasValue)
						{
							color = colorMap[secondary.Value];
						}
						else
						{
							color = SKColors.Transparent; // No secondary inflow - transparent
						}

						bitmap.SetPixel(col, row, color);
					}
				}

				SaveBitmap(bitmap, filePath);
			}
		}

		static Dictionary<int, int?> CalculateSecondaryInflows(Dictionary<(int from, int to), int> transitions)
		{
			var inflowsPerRegion = new Dictionary<int, Dictionary<int, int>>();

			// Collect all inflows for each region
			foreach (var transition in transitions)
			{
				int fromRegion = transition.Key.from;
				int toRegion = transition.Key.to;
				int cells = transition.Value;

				// Skip self-transitions
				if (fromRegion == toRegion)
					continue;

				// Add inflow record
				if (!inflowsPerRegion.ContainsKey(toRegion))
				{
					inflowsPerRegion[toRegion] = new Dictionary<int, int>();
				}

				inflowsPerRegion[toRegion][fromRegion] = cells;
			}

			// Determine secondary inflow for each region
			var secondaryInflows = new Dictionary<int, int?>();

			foreach (var toRegionEntry in inflowsPerRegion)
			{
				int toRegion = toRegionEntry.Key;
				var inflows = toRegionEntry.Value;

				if (inflows.Count >= 2)
				{
					// Find region with second highest inflow cells
					var secondary = inflows
						.OrderByDescending(x => x.Value)
						.ToList()[1]; // Second element

					secondaryInflows[toRegion] = secondary.Key;
				}
				else
				{
					// Less than 2 inflows - no secondary
					secondaryInflows[toRegion] = null;
				}
			}

			return secondaryInflows;
		}

		/// <summary>
		/// Each ID seeds its own Random, so an ID gets the same colour on every map and every run.
		/// Channels are taken from 50..255 so that no region is as dark as the black background at
		/// 0. The seedMultiplier argument is not used in the body, so landform and soil maps with
		/// equal IDs share colours.
		/// </summary>
		static Dictionary<int, SKColor> CreateDeterministicColorMap(List<int> regionIds, int seedMultiplier = 1)
		{
			var colorMap = new Dictionary<int, SKColor>();

			// Handle background/zero value first
			colorMap[0] = SKColors.Black;

			// Generate deterministic colors based on region ID
			foreach (int regionID in regionIds.Where(id => id != 0).OrderBy(id => id))
			{
				// Use region ID as random seed for consistent colors
				var rng = new Random(regionID);

				// Generate colors with good visibility (avoid dark colors)
				byte r = (byte)rng.Next(50, 256);
				byte g = (byte)rng.Next(50, 256);
				byte b = (byte)rng.Next(50, 256);

				colorMap[regionID] = new SKColor(r, g, b);
			}

			return colorMap;
		}

		static SKColor CreateIntensityColor(float intensity)
		{
			// Exactly zero, including a region whose only transitions carry zero cells, is shown
			// as dark blue, not as the blue end of the scale.
			if (intensity == 0)
				return SKColors.DarkBlue; // No flows

			// Color scale: blue (weak) → red (strong)
			byte red = (byte)(intensity * 255);
			byte blue = (byte)((1 - intensity) * 255);
			byte green = 0;

			return new SKColor(red, green, blue);
		}

		// Crop black borders from a bitmap
		public static SKBitmap CropBlackBorders(
			SKBitmap bitmap,
			int blackBorderPixels = 10,      // Margin kept on left, right and bottom in pixels
			int topBorderPixels = 120)       // Margin kept above the content in pixels
		{
			// Scans from each edge for the first column or row that has a non-black pixel, then
			// widens the crop by the margin, limited to the bitmap. If every pixel is black, all
			// four scans find nothing and the whole bitmap is returned as a copy.
			int left = 0;
			int top = 0;
			int right = bitmap.Width - 1;
			int bottom = bitmap.Height - 1;

			// Find leftmost colored pixel
			for (int x = 0; x < bitmap.Width; x++)
			{
				bool hasColor = false;
				for (int y = 0; y < bitmap.Height; y++)
				{
					if (!IsBlackPixel(bitmap.GetPixel(x, y)))
					{
						hasColor = true;
						break;
					}
				}
				if (hasColor)
				{
					left = Math.Max(0, x - blackBorderPixels);
					break;
				}
			}

			// Find rightmost colored pixel
			for (int x = bitmap.Width - 1; x >= 0; x--)
			{
				bool hasColor = false;
				for (int y = 0; y < bitmap.Height; y++)
				{
					if (!IsBlackPixel(bitmap.GetPixel(x, y)))
					{
						hasColor = true;
						break;
					}
				}
				if (hasColor)
				{
					right = Math.Min(bitmap.Width - 1, x + blackBorderPixels);
					break;
				}
			}

			// Find topmost colored pixel
			for (int y = 0; y < bitmap.Height; y++)
			{
				bool hasColor = false;
				for (int x = 0; x < bitmap.Width; x++)
				{
					if (!IsBlackPixel(bitmap.GetPixel(x, y)))
					{
						hasColor = true;
						break;
					}
				}
				if (hasColor)
				{
					// Keeps a larger margin above the content, 120 pixels by default. This leaves
					// room for the legend that is drawn over the top of the landform and zone
					// panels.
					top = Math.Max(0, y - topBorderPixels);
					break;
				}
			}

			// Find bottommost colored pixel
			for (int y = bitmap.Height - 1; y >= 0; y--)
			{
				bool hasColor = false;
				for (int x = 0; x < bitmap.Width; x++)
				{
					if (!IsBlackPixel(bitmap.GetPixel(x, y)))
					{
						hasColor = true;
						break;
					}
				}
				if (hasColor)
				{
					bottom = Math.Min(bitmap.Height - 1, y + blackBorderPixels);
					break;
				}
			}

			// Calculate crop dimensions
			int cropWidth = right - left + 1;
			int cropHeight = bottom - top + 1;

			// Create new bitmap with cropped content
			var croppedBitmap = new SKBitmap(cropWidth, cropHeight, bitmap.ColorType, bitmap.AlphaType);

			// Copy pixels
			for (int y = 0; y < cropHeight; y++)
			{
				for (int x = 0; x < cropWidth; x++)
				{
					var pixel = bitmap.GetPixel(left + x, top + y);
					croppedBitmap.SetPixel(x, y, pixel);
				}
			}

			return croppedBitmap;
		}

		static bool IsBlackPixel(SKColor pixel)
		{
			// Alpha is ignored, so transparent pixels with zero RGB count as black too. These
			// include unpainted cells in a new bitmap, which is why region-0 cells get cropped
			// away.
			return pixel.Red == 0 && pixel.Green == 0 && pixel.Blue == 0;
		}


		// Helper function to save bitmap
		static void SaveBitmap(SKBitmap bitmap, string filePath)
		{
			using var image = SKImage.FromBitmap(bitmap);
			using var data = image.Encode(SKEncodedImageFormat.Png, 100);
			// File.OpenWrite does not truncate, so rewriting a path that holds a larger earlier
			// image leaves stale bytes after the end of the new PNG.
			using var stream = File.OpenWrite(filePath);
			data.SaveTo(stream);
		}

		/// <summary>
		/// Analyze sampling results and organize data for histograms
		/// </summary>
		static SamplingAnalysisResult AnalyzeSamplingResults(List<SampleLocation> selectedCells, GeoRaster<int> regionMap, Dictionary<int, Region<PolygridCell>> regionLookup, List<int> targetZones, List<int> targetLandforms)
		{
			// Count sampling by zones, landforms, and soil polygons
			var zoneAnalysis = new Dictionary<int, int>();
			var landformAnalysis = new Dictionary<int, int>();
			var soilPolygonAnalysis = new Dictionary<string, int>();

			foreach (var cell in selectedCells)
			{
				// Raster is indexed [col, row], so X is the column and Y is the row. Samples on
				// cells whose region is not in regionLookup add to the soil counts only.
				int regionID = regionMap.Raster[cell.X, cell.Y];
				if (regionLookup.TryGetValue(regionID, out var region))
				{
					var gridCell = region.Key;
					int zoneID = (int)gridCell.ZoneID;
					int landformID = (int)gridCell.LandFormID;

					zoneAnalysis[zoneID] = zoneAnalysis.GetValueOrDefault(zoneID, 0) + 1;
					landformAnalysis[landformID] = landformAnalysis.GetValueOrDefault(landformID, 0) + 1;
				}

				// Also track by soil polygon if available
				if (!string.IsNullOrEmpty(cell.SoilPolygonID))
				{
					soilPolygonAnalysis[cell.SoilPolygonID] = soilPolygonAnalysis.GetValueOrDefault(cell.SoilPolygonID, 0) + 1;
				}
			}

			// Ensure zone IDs 1-10 are represented even if not sampled
			for (int i = 1; i <= 10; i++) // Zone IDs 1-10
			{
				if (!zoneAnalysis.ContainsKey(i))
				{
					zoneAnalysis[i] = 0;
				}
			}

			return new SamplingAnalysisResult
			{
				ZoneAnalysis = zoneAnalysis,
				LandformAnalysis = landformAnalysis,
				SoilPolygonAnalysis = soilPolygonAnalysis
			};
		}

		private class SamplingAnalysisResult
		{
			public Dictionary<int, int> ZoneAnalysis { get; set; } = new();
			public Dictionary<int, int> LandformAnalysis { get; set; } = new();
			public Dictionary<string, int> SoilPolygonAnalysis { get; set; } = new();
		}

		/// <summary>
		/// Draw quadrant title with consistent styling
		/// </summary>
		static void DrawQuadrantTitle(SKCanvas canvas, string title, int offsetX, int offsetY, int width, int height)
		{
			using var titlePaint = new SKPaint
			{
				Color = SKColors.Black,
				TextSize = 16,
				IsAntialias = true,
				TextAlign = SKTextAlign.Center,
				Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyle.Bold)
			};
			canvas.DrawText(title, offsetX + width / 2, offsetY + 20, titlePaint);
		}
		/// <summary>
		/// Save flow dominance map showing secondary outflow destinations
		/// </summary>

		static void SaveSecondaryOutflowDominanceMapAsPng<T>(GeoRaster<int> regionMap, Dictionary<(int from, int to), int> transitions, Dictionary<int, Region<T>> regions, string filePath)
		{
			int width = regionMap.Raster.Width;
			int height = regionMap.Raster.Height;

			using (var bitmap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Unpremul)) // Unpremul for transparency
			{
				// Calculate secondary outflow for each region
				var secondaryOutflows = CalculateSecondaryOutflows(transitions);

				// Generate deterministic colors
				var colorMap = CreateDeterministicColorMap(
					secondaryOutflows.Values
						.Where(destination => destination.HasValue)
						.Select(destination => destination.Value)
						.Distinct()
						.ToList()
				);


				// Fill bitmap
				for (int row = 0; row < height; row++)
				{
					for (int col = 0; col < width; col++)
					{
						int regionID = regionMap.Raster[col, row];
						SKColor color;

						if (regionID == 0)
						{
							// Non-region cells (0) -> transparent
							color = SKColors.Transparent;
						}
						else if (secondaryOutflows.TryGetValue(regionID, out var secondary) && secondary.HasValue)
						{
							color = colorMap[secondary.Value];
						}
						else
						{
							color = SKColors.Transparent; // No secondary outflow - transparent
						}

						bitmap.SetPixel(col, row, color);
					}
				}

				SaveBitmap(bitmap, filePath);
			}
		}

		/// <summary>
		/// Calculate secondary outflow destinations for each region
		/// </summary>
		static Dictionary<int, int?> CalculateSecondaryOutflows(Dictionary<(int from, int to), int> transitions)
		{
			var outflowsPerRegion = new Dictionary<int, Dictionary<int, int>>();

			// Collect all outflows for each region
			foreach (var transition in transitions)
			{
				int fromRegion = transition.Key.from;
				int toRegion = transition.Key.to;
				int cells = transition.Value;

				// Skip self-transitions
				if (fromRegion == toRegion)
					continue;

				// Add outflow record
				if (!outflowsPerRegion.ContainsKey(fromRegion))
				{
					outflowsPerRegion[fromRegion] = new Dictionary<int, int>();
				}

				outflowsPerRegion[fromRegion][toRegion] = cells;
			}

			// Determine secondary outflow for each region
			var secondaryOutflows = new Dictionary<int, int?>();

			foreach (var fromRegionEntry in outflowsPerRegion)
			{
				int fromRegion = fromRegionEntry.Key;
				var outflows = fromRegionEntry.Value;

				if (outflows.Count >= 2)
				{
					// Find region with second highest outflow cells
					var secondary = outflows
						.OrderByDescending(x => x.Value)
						.ToList()[1]; // Second element

					secondaryOutflows[fromRegion] = secondary.Key;
				}
				else
				{
					// Less than 2 outflows - no secondary
					secondaryOutflows[fromRegion] = null;
				}
			}

			return secondaryOutflows;
		}

		/// <summary>
		/// Draw landform legend for every landform present in the color map
		/// </summary>
		static void DrawLandformLegendAll(SKCanvas canvas, Dictionary<int, SKColor> landformColorMap, int startX, int startY)
		{
			using var textPaint = new SKPaint
			{
				Color = SKColors.White,
				TextSize = 12,
				IsAntialias = true,
				TextAlign = SKTextAlign.Center
			};

			int rectSizeSqar = 22;
			int spacing = 26;
			int index = 0;

			// Draw landforms in enum order
			foreach (F_NAME landform in Enum.GetValues(typeof(F_NAME)))
			{
				// Landform IDs are the enum values shifted up by one, so enum value 0 shows as ID
				// 1. GetSampleNamesFromLandformIDs applies the reverse shift.
				int landformValue = (int)landform + 1;
				if (landformColorMap.TryGetValue(landformValue, out var color))
				{
					int x = startX + index * spacing;
					int y = startY + 30;

					// Draw colored rectangle
					using (var paint = new SKPaint { Color = color })
					{
						canvas.DrawRect(x, y, rectSizeSqar, rectSizeSqar, paint);

						// Draw border
						using var borderPaint = new SKPaint
						{
							Color = SKColors.White,
							Style = SKPaintStyle.Stroke,
							StrokeWidth = 2
						};
						canvas.DrawRect(x, y, rectSizeSqar, rectSizeSqar, borderPaint);

						// Draw landform text below the rectangle
						canvas.DrawText(landform.ToString(), x + rectSizeSqar / 2, y + rectSizeSqar + 15, textPaint);
					}
					index++;
				}
			}
		}

		/// <summary>
		/// Draw SWAT zone legend with actual colors from SWAT.GetZoneColors() (grouped as pairs)
		/// </summary>
		static void DrawSwatZoneLegend(SKCanvas canvas, SKColor[] swatColors, List<int> targetZones, int startX, int startY)
		{
			using var textPaint = new SKPaint
			{
				Color = SKColors.White,
				TextSize = 12,
				IsAntialias = true,
				TextAlign = SKTextAlign.Center
			};

			int rectSizeSqar = 22;
			int spacing = 26;
			int index = 0;

			// Draw swat zones
			foreach (int zoneID in targetZones.OrderBy(z => z))
			{
				// Create merged color like in ZoneIDMap
				SKColor evenColor = swatColors[zoneID * 2 - 1]; // Zone 1 = index 1, Zone 2 = index 3, etc.
				SKColor oddColor = swatColors[zoneID * 2];     // Zone 1 = index 2, Zone 2 = index 4, etc.

				SKColor mergedColor = new SKColor(
					(byte)((evenColor.Red + oddColor.Red) / 2),
					(byte)((evenColor.Green + oddColor.Green) / 2),
					(byte)((evenColor.Blue + oddColor.Blue) / 2),
					(byte)((evenColor.Alpha + oddColor.Alpha) / 2)
				);

				// Calculate position
				int x = startX + index * spacing;
				int y = startY + 30;

				// Draw colored rectangle for merged zone group
				using (var paint = new SKPaint { Color = mergedColor })
				{
					canvas.DrawRect(x, y, rectSizeSqar, rectSizeSqar, paint);

					// Draw border
					using var borderPaint = new SKPaint
					{
						Color = SKColors.White,
						Style = SKPaintStyle.Stroke,
						StrokeWidth = 2
					};
					canvas.DrawRect(x, y, rectSizeSqar, rectSizeSqar, borderPaint);

					// Draw zone number text below the rectangle
					canvas.DrawText($"{(zoneID*2)-1}/{zoneID*2}", x + rectSizeSqar / 2, y + rectSizeSqar + 15, textPaint);
				}
				index++;
			}
		}

		/// <summary>
		/// Draw sampling summary panel
		/// </summary>
		static void DrawSamplingSummaryQuadrant(SKCanvas canvas, SamplingAnalysisResult samplingAnalysis, List<int> targetZones, List<int> targetLandforms,

				   int offsetX, int offsetY, int width, int height)
		{
			using var backgroundPaint = new SKPaint { Color = SKColors.Lavender };
			canvas.DrawRect(offsetX, offsetY, width, height, backgroundPaint);
			DrawQuadrantTitle(canvas, "Sampling Overview", offsetX, offsetY, width, height);

			// Draw summary text
			using var textPaint = new SKPaint
			{
				Color = SKColors.Black,
				TextSize = 14,
				IsAntialias = true
			};

			using var titlePaint = new SKPaint
			{
				Color = SKColors.DarkBlue,
				TextSize = 16,
				IsAntialias = true,
				Typeface = SKTypeface.FromFamilyName("Arial", SKFontStyle.Bold)
			};

			int textY = offsetY + 60;
			int lineHeight = 25;

			canvas.DrawText($"Sampling Summary:", offsetX + 10, textY, titlePaint);
			textY += lineHeight;
			canvas.DrawText($"Total sample points: {samplingAnalysis.ZoneAnalysis.Values.Sum()}", offsetX + 20, textY, textPaint);
			textY += lineHeight;

			// Calculate how many non-target landforms were also sampled
			int nonTargetLandforms = samplingAnalysis.LandformAnalysis.Count(l => !targetLandforms.Contains(l.Key));
			int targetLandformsHit = samplingAnalysis.LandformAnalysis.Count(l => targetLandforms.Contains(l.Key));
			canvas.DrawText($"Landforms - Target: {targetLandforms.Count}, Hit: {targetLandformsHit}", offsetX + 20, textY, textPaint);
			textY += lineHeight;

			// Calculate how many non-target zones were also sampled
			int nonTargetZones = samplingAnalysis.ZoneAnalysis.Count(z => !targetZones.Contains(z.Key));
			// Each target is a zone group covering raw zones 2g-1 and 2g. A group counts as hit
			// when at least one sample falls in either of its raw zones.
			int targetZonesHit = targetZones.Count(g => samplingAnalysis.ZoneAnalysis.GetValueOrDefault(g * 2 - 1, 0) + samplingAnalysis.ZoneAnalysis.GetValueOrDefault(g * 2, 0) > 0);
			canvas.DrawText($"SWAT Zone Groups - Target: {targetZones.Count}, Hit: {targetZonesHit}", offsetX + 20, textY, textPaint);
			textY += lineHeight + 10;

			canvas.DrawText($"Coverage Analysis:", offsetX + 10, textY, titlePaint);
			textY += lineHeight;
			// An empty target list divides by zero here, and the double result prints as NaN
			// instead of throwing.
			double zoneCoverage = (double)targetZonesHit / targetZones.Count * 100;
			double landformCoverage = (double)targetLandformsHit / targetLandforms.Count * 100;

			canvas.DrawText($"Landforms Coverage: {landformCoverage:F1}%", offsetX + 20, textY, textPaint);
			textY += lineHeight;
			canvas.DrawText($"SWAT Zone Groups Coverage: {zoneCoverage:F1}%", offsetX + 20, textY, textPaint);
			textY += lineHeight;
		}
		/// <summary>
		/// Draw landform sampling histogram quadrant with actual colors
		/// </summary>
		static void DrawLandformHistogramQuadrantWithColors(SKCanvas canvas, Dictionary<int, int> landformAnalysis, List<int> targetLandforms, Dictionary<int, SKColor> landformColorMap, int offsetX, int offsetY, int width, int height)
		{
			var SampleNames = GetSampleNamesFromLandformIDs(targetLandforms);


			// Draw histogram background
			using var backgroundPaint = new SKPaint { Color = SKColors.AliceBlue };
			canvas.DrawRect(offsetX, offsetY, width, height, backgroundPaint);
			DrawQuadrantTitle(canvas, "Landforms Sampling Distribution", offsetX, offsetY, width, height);

			// Find max count for scaling
			int maxCount = landformAnalysis.Values.DefaultIfEmpty(0).Max();
			// Landforms that were sampled but are not in the target list get extra orange bars
			// labelled "ERR" after the target bars.
			var nonTargetLandforms = landformAnalysis.Keys.Where(l => !targetLandforms.Contains(l)).OrderBy(l => l).ToList();

			int histHeight = height - 80;
			int histWidth = width - 40;
			int totalBars = targetLandforms.Count + nonTargetLandforms.Count;
			// Bars are at least 8 pixels wide, so with many bars the row can run past the panel
			// width.
			int barWidth = Math.Max(8, histWidth / Math.Max(totalBars, 1));

			// Draw bars with actual colors for target landforms
			int barIndex = 0;
			for (int i = 0; i < targetLandforms.Count; i++)
			{
				int landformID = targetLandforms[i];
				int count = landformAnalysis.GetValueOrDefault(landformID, 0);
				// Names are matched by position to targetLandforms. Because both lists are built
				// from the same list, they line up, and "???" is only a guard.
				string name = i < SampleNames.Count ? SampleNames[i] : "???";

				int x = offsetX + 20 + barIndex * (barWidth + 2);
				// Bars use at most 80% of the plot height, so the count text above the tallest bar
				// still fits inside the panel.
				int barHeight = maxCount > 0 ? (int)((double)count / maxCount * histHeight * 0.8) : 0;
				int y = offsetY + height - 45 - barHeight; // Moved up to account for smaller text

				// Use actual landform colors
				SKColor barColor;
				if (landformColorMap.TryGetValue(landformID, out var actualColor))
				{
					barColor = actualColor;
				}
				else
				{
					barColor = SKColors.Blue; // Fallback
				}

				using var barPaint = new SKPaint { Color = barColor };

				// Draw bar
				if (barHeight == 0)
				{
					// Draw minimal baseline for zero values
					canvas.DrawRect(x, offsetY + height - 47, barWidth, 2, barPaint);
				}
				else
				{
					canvas.DrawRect(x, y, barWidth, barHeight, barPaint);
				}

				// Draw landform ID and name
				using var textPaint = new SKPaint
				{
					Color = SKColors.Black,
					TextSize = 9, // Smaller to fit labels below bars
					IsAntialias = true,
					TextAlign = SKTextAlign.Center
				};

				canvas.DrawText($"{landformID}", x + barWidth/2, offsetY + height - 25, textPaint); // Moved up
				canvas.DrawText(name, x + barWidth/2, offsetY + height - 10, textPaint); // Moved up

				// Draw count on top if significant
				if (count > 0)
				{
					canvas.DrawText(count.ToString(), x + barWidth/2, y - 5, textPaint);
				}

				barIndex++;
			}

			// Draw non-target landforms in a different color if any were sampled
			foreach (int landformID in nonTargetLandforms)
			{
				int count = landformAnalysis[landformID];

				int x = offsetX + 20 + barIndex * (barWidth + 2);
				int barHeight = maxCount > 0 ? (int)((double)count / maxCount * histHeight * 0.8) : 0;
				int y = offsetY + height - 45 - barHeight; // Moved up to account for smaller text

				// Use orange color for non-target landforms
				SKColor barColor = SKColors.Orange;
				using var barPaint = new SKPaint { Color = barColor };
				canvas.DrawRect(x, y, barWidth, barHeight, barPaint);

				using var textPaint = new SKPaint
				{
					Color = SKColors.Black,
					TextSize = 9, // Smaller to fit properly
					IsAntialias = true,
					TextAlign = SKTextAlign.Center
				};

				canvas.DrawText($"{landformID}", x + barWidth/2, offsetY + height - 25, textPaint); // Moved up
				canvas.DrawText($"ERR", x + barWidth/2, offsetY + height - 10, textPaint); // Moved up
				canvas.DrawText(count.ToString(), x + barWidth/2, y - 5, textPaint);

				barIndex++;
			}
		}

		/// <summary>
		/// Draw zone sampling histogram quadrant with actual colors
		/// </summary>
		static void DrawZoneHistogramQuadrantWithColors(SKCanvas canvas, Dictionary<int, int> zoneAnalysis, List<int> targetZones,
			SKColor[] swatColors, int offsetX, int offsetY, int width, int height)
		{
			// Draw histogram background
			using var backgroundPaint = new SKPaint { Color = SKColors.WhiteSmoke };
			canvas.DrawRect(offsetX, offsetY, width, height, backgroundPaint);
			DrawQuadrantTitle(canvas, "SWAT Zone Group Distribution", offsetX, offsetY, width, height);

			// Find max count for scaling
			int maxCount = int.MinValue;
			foreach (var zoneID in targetZones)
			{
				// The indexer throws if a raw zone is missing from zoneAnalysis. Only raw zones
				// 1..10 are filled by AnalyzeSamplingResults, so target groups above 5 cannot be
				// looked up here.
				int zoneCount = zoneAnalysis[zoneID*2-1] + zoneAnalysis[zoneID * 2 ];
				if (zoneCount > maxCount)
					maxCount = zoneCount;
			}
			int histHeight = height - 80;
			int histWidth = width - 40;
			int totalBars = targetZones.Count;
			int barWidth = Math.Max(8, histWidth / Math.Max(totalBars, 1));

			// Draw bars with actual zone colors (even and odd combined)
			int barIndex = 0;
			foreach (int zoneID in targetZones)
			{
				int count1 = zoneAnalysis.GetValueOrDefault(zoneID * 2 - 1, 0);
				int count2 = zoneAnalysis.GetValueOrDefault(zoneID * 2, 0);
				int count = count1 + count2;
				int x = offsetX + 20 + barIndex * (barWidth + 2);
				// There is no guard against maxCount being zero here, unlike the other histograms.
				int barHeight = (int)((double)count / maxCount * histHeight * 0.8);
				int y = offsetY + height - 30 - barHeight; // Moved up to account for smaller text
				// Use actual zone colors (merged like in ZoneIDMap)
				SKColor evenColor = swatColors[zoneID * 2 - 1];
				SKColor oddColor = swatColors[zoneID * 2];
				// Merge colors like in ZoneIDMap: average of even and odd
				SKColor barColor = new SKColor(
					(byte)((evenColor.Red + oddColor.Red) / 2),
					(byte)((evenColor.Green + oddColor.Green) / 2),
					(byte)((evenColor.Blue + oddColor.Blue) / 2),
					(byte)((evenColor.Alpha + oddColor.Alpha) / 2));
				using var barPaint = new SKPaint { Color = barColor };

				// Draw bar
				if (barHeight == 0)
				{
					// Draw minimal baseline for zero values
					canvas.DrawRect(x, offsetY + height - 32, barWidth, 2, barPaint);
				}
				else
				{
					canvas.DrawRect(x, y, barWidth, barHeight, barPaint);
				}

				// Draw zone ID and count
				using var textPaint = new SKPaint
				{
					Color = SKColors.Black,
					TextSize = 10,
					IsAntialias = true,
					TextAlign = SKTextAlign.Center
				};

				string label = $"{zoneID*2-1}/{zoneID*2}";
				canvas.DrawText(label, x + barWidth/2, offsetY + height - 10, textPaint); // Moved up
				if (count > 0)
				{
					canvas.DrawText(count.ToString(), x + barWidth/2, y - 5, textPaint); // Moved up
				}

				barIndex++;
			}
		}

		/// <summary>
		/// Draw soil polygon sampling histogram quadrant with actual colors
		/// </summary>
		static void DrawSoilPolygonHistogramQuadrant(SKCanvas canvas, Dictionary<string, int> soilPolygonAnalysis, Dictionary<int, SKColor> soilPolygonDeterministicColorMap, Dictionary<string, int> uniqueSoilPolygonIDs, int offsetX, int offsetY, int width, int height)
		{
			// Draw histogram background
			using var backgroundPaint = new SKPaint { Color = SKColors.MistyRose };
			canvas.DrawRect(offsetX, offsetY, width, height, backgroundPaint);
			DrawQuadrantTitle(canvas, "Soil Polygon Sampling Distribution", offsetX, offsetY, width, height);

			// If no soil polygon data, draw a message
			if (soilPolygonAnalysis.Count == 0)
			{
				using var noDataPaint = new SKPaint
				{
					Color = SKColors.Gray,
					TextSize = 14,
					IsAntialias = true,
					TextAlign = SKTextAlign.Center
				};
				canvas.DrawText("No soil polygon data", offsetX + width / 2, offsetY + height / 2, noDataPaint);
				return;
			}

			// Take top N soil polygons for visualization (limit to avoid overcrowding)
			var topSoilPolygons = soilPolygonAnalysis.OrderByDescending(p => p.Value).Take(10).ToList();
			// The empty case returned earlier, so Max always has at least one element here.
			int maxCount = topSoilPolygons.Max(p => p.Value);

			int histHeight = height - 80;
			int histWidth = width - 40;
			int barWidth = Math.Max(8, histWidth / Math.Max(topSoilPolygons.Count, 1));

			// Draw bars with actual soil polygon colors
			int barIndex = 0;
			foreach (var polygon in topSoilPolygons)
			{
				int count = polygon.Value;
				int x = offsetX + 20 + barIndex * (barWidth + 2);
				int barHeight = maxCount > 0 ? (int)((double)count / maxCount * histHeight * 0.8) : 0;
				int y = offsetY + height - 30 - barHeight; // Moved up to account for smaller text

				// Use actual soil polygon color from the map
				SKColor barColor = soilPolygonDeterministicColorMap[uniqueSoilPolygonIDs[polygon.Key]+1];

				using var barPaint = new SKPaint { Color = barColor };

				// Draw bar
				canvas.DrawRect(x, y, barWidth, barHeight, barPaint);

				// Draw polygon name
				string polygonName = polygon.Key;
				using var textPaint = new SKPaint
				{
					Color = SKColors.Black,
					TextSize = 10,
					IsAntialias = true,
					TextAlign = SKTextAlign.Center
				};

				canvas.DrawText(polygonName, x + barWidth/2, offsetY + height - 10, textPaint); // Moved up

				// Draw count on top if significant
				if (count > 0)
				{
					canvas.DrawText(count.ToString(), x + barWidth/2, y - 5, textPaint);
				}

				barIndex++;
			}

			// Draw summary text
			using var summaryPaint = new SKPaint
			{
				Color = SKColors.DarkSlateGray,
				TextSize = 12,
				IsAntialias = true,
				TextAlign = SKTextAlign.Left
			};

			canvas.DrawText($"Total soil polygons: {soilPolygonAnalysis.Count}", offsetX + 10, offsetY + 40, summaryPaint);
			if (soilPolygonAnalysis.Count > 10)
			{
				canvas.DrawText($"(Showing top 10)", offsetX + 10, offsetY + 55, summaryPaint);
			}
		}

		static List<string> GetSampleNamesFromLandformIDs(List<int> landformIDs)
		{
			var sampleNames = new List<string>();

			foreach (var landformID in landformIDs)
			{
				// Reverses the +1 offset used in the legend. An ID with no matching enum member
				// gives its number as the name.
				var landform = (F_NAME)(landformID-1);
				sampleNames.Add(landform.ToString()); // Use landform enum name
			}

			return sampleNames;
		}
	}
}
