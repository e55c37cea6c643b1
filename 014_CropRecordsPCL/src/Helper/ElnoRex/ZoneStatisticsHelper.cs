/*
 * Turns per-image model results into map points keyed by detection type, derives weeds points as
 * vegetation minus crop cover, and reduces points into per-zone statistics for reports.
 * GroupDetectionTypes fills a shared bag of points and GroupMapPointsByDetectionType splits them
 * into a dictionary. The weeds, crop stage and plants-per-foot methods read that dictionary or add
 * to it. GenerateZoneStatisticsFromPoints returns rows whose index equals the zone number, the
 * layout GetRepresentativeImagesAndBucketsForReport indexes into.
 */
using System.Collections.Concurrent;
using System.Globalization;
using CropRecordsPCL.GIS.ElnoRex;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.ElnoRex;

namespace CropRecordsPCL.Helper.ElnoRex;

public static class ZoneStatisticsHelper
{
	/// <summary>
	/// Calculates the overall variability for a list of crops.
	/// </summary>
	/// <param name="cropStatistics">List of crop statistics.</param>
	/// <returns>Size-weighted variability as a percentage.</returns>
	public static double CalculateOverallVariability(List<ZoneStatistics> cropStatistics)
	{
		// Weights each crop's coefficient of variation by its Average, so the sum reduces to 100 ×
		// ΣStandardDeviation / ΣAverage. For averages 10 and 30 with deviations 2 and 3,
		// variabilities of 20 % and 10 % give (200 + 300) / 40 = 12.5 %.
		var weightedVariabilitySum = 0.0;
		var totalSize = 0.0;
		foreach (var crop in cropStatistics)
		{
			// A crop with a zero average has no weight; 0/0 would make the whole sum NaN.
			if (crop.Average == 0)
				continue;
			var variability = 100.0 * crop.StandardDeviation / crop.Average;
			var size = crop.Average;

			weightedVariabilitySum += variability * size;
			totalSize += size;
		}

		// An empty list, or one where every Average is zero, leaves totalSize at zero and the
		// division yields NaN.
		return weightedVariabilitySum / totalSize; // Size-weighted variability as a percentage
	}

	public static double CheckVegetationAverage(List<ElnoRexMapPoint> points)
	{
		// An empty list returns 0 instead of reaching Average, which throws on an empty sequence.
		return points.Count == 0 ? 0 : points.Average(p => p.DetectionTypeValue);
	}

	/// <summary>
	/// Picks five report images from a list whose index equals the zone number: zone 1, then a
	/// random one of zones 3–4, 5–6 and 7–8, then zone 10, so the list needs at least eleven
	/// entries. The two returned lists are parallel, each bucket belonging to the image at the same
	/// position.
	/// </summary>
	public static (List<string> representativeImages, List<string> representativeImagesBucketNames) GetRepresentativeImagesAndBucketsForReport(
		IReadOnlyList<ZoneStatistics> zoneStatisticsList)
	{
		var representativeImages = new List<string>();
		var representativeImagesBucketNames = new List<string>();
		// A new Random is created on each call, so repeated reports on the same data can show
		// different images.
		var random = new Random();

		representativeImages.Add(zoneStatisticsList[1].RepresentativeImageImagePath);
		representativeImagesBucketNames.Add(zoneStatisticsList[1].RepresentativeImageBucketName);

		// Random.Next excludes its upper bound, so randomIndex is 2 or 3, and the +1 reads list
		// index 3 or 4.
		var randomIndex = random.Next(2, 4); //index between 2 and 3
		representativeImages.Add(zoneStatisticsList[randomIndex + 1].RepresentativeImageImagePath);
		representativeImagesBucketNames.Add(zoneStatisticsList[randomIndex + 1].RepresentativeImageBucketName);

		randomIndex = random.Next(4, 6); //index between 4 and 5
		representativeImages.Add(zoneStatisticsList[randomIndex + 1].RepresentativeImageImagePath);
		representativeImagesBucketNames.Add(zoneStatisticsList[randomIndex + 1].RepresentativeImageBucketName);

		randomIndex = random.Next(6, 8); //index between 6 and 7
		representativeImages.Add(zoneStatisticsList[randomIndex + 1].RepresentativeImageImagePath);
		representativeImagesBucketNames.Add(zoneStatisticsList[randomIndex + 1].RepresentativeImageBucketName);

		representativeImages.Add(zoneStatisticsList[10].RepresentativeImageImagePath);
		representativeImagesBucketNames.Add(zoneStatisticsList[10].RepresentativeImageBucketName);

		return (representativeImages, representativeImagesBucketNames);
	}

	public static List<ZoneStatistics> GetZoneStatisticsForDetectionType(
		Dictionary<string, List<ZoneStatistics>> zoneStatisticsListDictionary,
		string detectionType)
	{
		var zoneStatisticsList = new List<ZoneStatistics>();
		// When the key is missing, a fresh empty list is returned and not stored. When the key is
		// present, the stored list itself is returned, so changes to it show in the dictionary.
		if (zoneStatisticsListDictionary.TryGetValue(detectionType, out var value))
		{
			zoneStatisticsList = value;
		}

		return zoneStatisticsList;
	}

	public static List<ZoneStatistics> ConvertPlantsPerAcreToPlantsPerSquareFoot(
		Dictionary<string, List<ZoneStatistics>> zoneStatisticsListDictionary)
	{
		// Each output row carries only Average divided by 43,560, the number of square feet in an
		// acre; for example, 87,120 plants per acre becomes 2. Zone, count and image fields stay
		// at their defaults.
		var list = new List<ZoneStatistics>();
		if (zoneStatisticsListDictionary.TryGetValue("plantspera", out var value))
		{
			foreach (var item in value)
			{
				list.Add(new ZoneStatistics { Average = item.Average / 43560.0 }); // Convert plants per acre to plants per square foot
			}

			// Replaces any existing plantsperf entry. If plantspera is missing, nothing is stored
			// and an empty list is returned.
			zoneStatisticsListDictionary["plantsperf"] = list;
		}

		return list;
	}

	public static string? GetOverlayDataTitle(string overlayName)
	{
		// The tests are case-insensitive substring matches taken in order, so the first matching
		// token wins. A name that matches none of them falls through to % Cover.
		return overlayName.Contains("plantspera", StringComparison.InvariantCultureIgnoreCase) ? "Plants/Acre" :
			overlayName.Contains("plantsperf", StringComparison.InvariantCultureIgnoreCase) ? "Plants/Foot" :
			overlayName.Contains("plantspers", StringComparison.InvariantCultureIgnoreCase) ? "Plants/Square Foot" :
			overlayName.Contains("plantcount", StringComparison.InvariantCultureIgnoreCase) ? "# Plants" :
			overlayName.Contains("plantspace", StringComparison.InvariantCultureIgnoreCase) ? "Plant Spacing" : "% Cover";
	}

	public static (string?, List<ElnoRexMapPoint>?) GetBestCropStage(Dictionary<string, List<ElnoRexMapPoint>> detectionTypeDict)
	{
		// Keys are matched exactly. The points inside are then filtered on DetectionType
		// lowercased with spaces turned into underscores, so only points whose own type normalises
		// to the key's text count toward the average.
		var hasMidStage = detectionTypeDict.TryGetValue("cropmidstage", out var cropMidStageStats);
		var hasEarlyStage = detectionTypeDict.TryGetValue("cropearlystage", out var cropEarlyStageStats);

		if (!hasMidStage && !hasEarlyStage)
		{
			// When neither stage exists, the result is an empty name rather than null, paired with
			// a null list.
			return (string.Empty, null);
		}

		if (hasMidStage && hasEarlyStage)
		{
			// Average throws InvalidOperationException if no point survives the filter.
			var midStageAvg = cropMidStageStats
				.Where(p => p.DetectionType.ToLowerInvariant().Replace(" ", "_") == "cropmidstage")
				.Average(p => p.DetectionTypeValue);

			var earlyStageAvg = cropEarlyStageStats
				.Where(p => p.DetectionType.ToLowerInvariant().Replace(" ", "_") == "cropearlystage")
				.Average(p => p.DetectionTypeValue);

			// A tie goes to the mid stage.
			if (midStageAvg >= earlyStageAvg)
			{
				// Use midstage
				return ("cropmidstage", cropMidStageStats);
			}

			// Otherwise use earlystage
			return ("cropearlystage", cropEarlyStageStats);
		}

		if (!hasMidStage)
		{
			// Otherwise return the list that exists
			return ("cropearlystage", cropEarlyStageStats);
		}

		return ("cropmidstage", cropMidStageStats);
	}

	public static List<ElnoRexMapPoint>? GenerateWeedsStatistics(Dictionary<string, List<ElnoRexMapPoint>> detectionTypeDict)
	{
		//First get vegetation points
		if (!detectionTypeDict.TryGetValue("vegetation", out var vegetationList))
		{
			// Without vegetation there is nothing to subtract crop cover from, so null is returned
			// before any crop list is read.
			Console.WriteLine("Not generating weeds statistics: Vegetation statistics are null.");
			return null;
		}

		// The local function below appends to this list. For each of the three crop types that
		// exists, it adds one weeds point per vegetation point that has a matching crop point,
		// under that type's own weeds detection type.
		var weedsList = new List<ElnoRexMapPoint>();
		CalculateWeeds("crop", "weeds");
		CalculateWeeds("cropearlystage", "weedsearlystage");
		CalculateWeeds("cropmidstage", "weedsmidstage");

		if (weedsList.Count != 0)
		{
			return weedsList;
		}

		// Reached when none of the three crop types exist, or when no vegetation image id matched
		// a crop point.
		Console.WriteLine("Not generating weeds statistics: No crop statistics found.");
		return null;

		void CalculateWeeds(string cropDetectionType, string weedsDetectionType)
		{
			if (!detectionTypeDict.TryGetValue(cropDetectionType, out var cropList))
			{
				return;
			}

			foreach (var vegetationPoint in vegetationList)
			{
				// Matching is by image id with a linear scan, which takes the first crop point
				// with that id. Vegetation points without a match produce nothing.
				var cropPoint = cropList.FirstOrDefault(cr => cr.ElnoRexImageId == vegetationPoint.ElnoRexImageId);
				if (vegetationPoint == null || cropPoint == null)
				{
					continue;
				}

				// Weeds cover is vegetation minus crop, floored at zero: 40 and 25 give 15, while
				// 20 and 30 give 0 rather than a negative value.
				var weedsPercentage = Math.Max(vegetationPoint.DetectionTypeValue - cropPoint.DetectionTypeValue, 0);
				var weedsPoint = new ElnoRexMapPoint
				{
					ElnoRexImageId = vegetationPoint.ElnoRexImageId,
					ElnoRexName = vegetationPoint.ElnoRexName,
					DetectionTypeValue = weedsPercentage,
					DetectionType = weedsDetectionType,
					BucketName = vegetationPoint.BucketName,
					ImagePath = vegetationPoint.ImagePath,
					SwatZone = vegetationPoint.SwatZone,
					Crop = vegetationPoint.Crop,
					CropGroup = vegetationPoint.CropGroup,
					ImageSpacing = vegetationPoint.ImageSpacing,
					GpsAccuracy = vegetationPoint.GpsAccuracy,
					Latitude = vegetationPoint.Latitude,
					Longitude = vegetationPoint.Longitude,
					LatitudeUtm = vegetationPoint.LatitudeUtm,
					LongitudeUtm = vegetationPoint.LongitudeUtm,
				};

				weedsList.Add(weedsPoint);
			}
		}
	}

	/// <summary>
	/// Generates statistics for SWAT zones using a list of ElnoRexMapPoint objects.
	/// </summary>
	/// <param name="points">List of ElnoRexMapPoint objects.</param>
	/// <param name="percentile">Percentile for clamping detection type values.</param>
	/// <param name="clamp">Whether to clamp detection type values to the calculated percentile.</param>
	/// <param name="isPlantStand">Whether the data is from a plant stand.</param>
	/// <returns>List of ZoneStatistics objects for each SWAT zone.</returns>
	public static List<ZoneStatistics> GenerateZoneStatisticsFromPoints(List<ElnoRexMapPoint> points, double percentile = 0.95, bool clamp = true, bool isPlantStand = false)
	{
		// Clamping rewrites DetectionTypeValue on the caller's point objects, so they stay capped
		// after this method returns. Any value the helper judges greater than the percentile value
		// is set to that value.
		if (clamp)
		{
			var detectionValues = points.Select(p => p.DetectionTypeValue).ToList();
			var detectionPercentile = ElnoRexMapGeneration.CalculatePercentile2(detectionValues, percentile);

			foreach (var point in points)
			{
				if (ElnoRexMapGeneration.IsGreaterThan2(point.DetectionTypeValue, detectionPercentile))
				{
					point.DetectionTypeValue = detectionPercentile;
				}
			}
		}

		var groupDictionary = new Dictionary<string, List<ElnoRexMapPoint>>();
		// For plant stand data, points flagged PlantStandDataInvalid are left out of every zone,
		// although they were still included when the clamp percentile was computed.
		if (isPlantStand)
		{
			groupDictionary = points
				.Where(x => x.PlantStandDataInvalid == false)
				.GroupBy(p => p.SwatZone)
				.ToDictionary(g => g.Key, g => g.ToList());
		}
		else
		{
			groupDictionary = points
				.GroupBy(p => p.SwatZone)
				.ToDictionary(g => g.Key, g => g.ToList());
		}

		var zoneStatisticsList = new List<ZoneStatistics>();

		double overallTotal = 0;
		double overallTotalSq = 0;
		var overallCount = 0;

		ElnoRexMapPoint? fallbackPoint = null; // fallback image

		//zones 1-10
		for (var zone = 1; zone <= 10; zone++)
		{
			// Zones are looked up by the strings "1" to "10". Points whose SwatZone holds any
			// other value never enter a zone row or the overall row.
			var zoneList = groupDictionary.GetValueOrDefault(zone.ToString()) ?? [];
			var count = zoneList.Count;

			if (count > 0)
			{
				var average = zoneList.Average(p => p.DetectionTypeValue);
				// This is the population standard deviation, dividing by count: values 2, 4 and 9
				// give an average of 5 and a deviation of √(26/3) ≈ 2.94.
				var stdDev = Math.Sqrt(zoneList.Average(p => Math.Pow(p.DetectionTypeValue - average, 2)));

				// The representative is the point with the smallest value at or above the average;
				// for 2, 4 and 9 that is 9. If rounding leaves every value below the computed
				// average, the first point is used instead.
				var representativePoint = zoneList
					.OrderBy(x => x.DetectionTypeValue)
					.FirstOrDefault(x => x.DetectionTypeValue >= average) ?? zoneList.First();

				zoneStatisticsList.Add(new ZoneStatistics
				{
					Zone = zone,
					ImageCount = count,
					Average = average,
					StandardDeviation = stdDev,
					RepresentativeImageId = representativePoint.ElnoRexImageId,
					RepresentativeImageBucketName = representativePoint.BucketName,
					RepresentativeImageImagePath = representativePoint.ImagePath
				});

				overallTotal += count * average;
				// Each zone adds count × (σ² + μ²), which equals the sum of its squared values.
				// The overall variance can then be rebuilt as the mean of squares minus the
				// squared mean, without keeping the points.
				overallTotalSq += count * (Math.Pow(stdDev, 2) + Math.Pow(average, 2));
				overallCount += count;

				// This ends up holding the representative of the lowest-numbered non-empty zone,
				// which zone 0 reuses.
				fallbackPoint ??= representativePoint; // first valid rep as fallback
			}
			else
			{
				// An empty zone still gets a row, so the list keeps one entry per zone.
				zoneStatisticsList.Add(new ZoneStatistics
				{
					Zone = zone
				});
			}
		}

		//Zone 0
		if (overallCount > 0)
		{
			var overallAverage = overallTotal / overallCount;
			// Worked example: one zone with two values of 2 and another with two values of 4 give
			// total 12, squares 2·4 + 2·16 = 40, mean 3, and deviation √(40/4 − 9) = 1.
			var overallStdDev = Math.Sqrt((overallTotalSq / overallCount) - Math.Pow(overallAverage, 2));

			// Inserting at index 0 shifts zones 1–10 to indexes 1–10, so the returned list always
			// has eleven rows, each at the index equal to its zone.
			zoneStatisticsList.Insert(0, new ZoneStatistics
			{
				Zone = 0,
				ImageCount = overallCount,
				Average = overallAverage,
				StandardDeviation = overallStdDev,
				RepresentativeImageId = fallbackPoint?.ElnoRexImageId,
				RepresentativeImageBucketName = fallbackPoint?.BucketName,
				RepresentativeImageImagePath = fallbackPoint?.ImagePath
			});
		}
		else
		{
			zoneStatisticsList.Insert(0, new ZoneStatistics
			{
				Zone = 0 // still include a 0 row with no data
			});
		}

		return zoneStatisticsList;
	}

	public static Dictionary<string, List<ElnoRexMapPoint>> GroupMapPointsByDetectionType(List<ElnoRexMapPoint> elnoRexMapPoints)
	{
		// Keys are DetectionType exactly as stored, so types differing only in case or separators
		// form separate groups. Each point lands in exactly one list.
		return elnoRexMapPoints
			.GroupBy(i => i.DetectionType)
			.ToDictionary(g => g.Key, g => g.ToList());
	}

	/// <summary>
	/// Builds one base point from the image and then emits points for each model result into a
	/// ConcurrentBag, whose Add allows callers on several threads to share it.
	/// </summary>
	public static void GroupDetectionTypes(List<ElnorexProcessImageResultMessage_AIModel> aiModels, IElnoRexImage img, ConcurrentBag<ElnoRexMapPoint> elnoRexMapPoints)
	{
		foreach (var set in aiModels)
		{
			//if detection type is PlantStand, replace PlantCount with PlantStand_PlantsPerAcre
			var detectionType = string.IsNullOrEmpty(set.DetectionType) ? "" : set.DetectionType.ToLowerInvariant().Replace(" ", "").Replace("_", "");
			// p is copied through with expressions, so each emitted point is a separate object
			// carrying the same image fields.
			var p = new ElnoRexMapPoint
			{
				ElnoRexImageId = img.ElnoRexImageId,
				BucketName = img.BucketName,
				ImagePath = img.ImagePath,
				ImageSpacing = img.ImageSpacing,
				SwatZone = img.SwatZone,
				Longitude = img.Longitude,
				Latitude = img.Latitude,
				LatitudeUtm = img.LatitudeUtm,
				LongitudeUtm = img.LongitudeUtm,
				FileSize = img.FileSize,
				GpsAccuracy = img.GpsAccuracy,
				ElnoRexName = img.ElnoRexName,
				LocalTimeTicks = img.LocalTimeTicks,
				CropGroup = img.CropGroup,
				Crop = img.Crop
			};


			// "PlantStand".ToLower() yields the lowercase token, which is matched against the
			// normalised text as a substring.
			if (detectionType.Contains("PlantStand".ToLower()))
			{
				if (set.RawData != null && set.RawData.Count != 0)
				{
					// The validity flag is set on p before the copies are made, so all five plant
					// stand points carry it. Only the first RawData entry is read.
					p.PlantStandDataInvalid = !ModelOutputRawDataValidator.IsPlantStandImageDataValid(set.RawData[0], set.BoxData);
					var pPerAcre = p with
					{
						DetectionType = "plantspera",
						DetectionTypeValue = set.RawData[0].PlantsPerAcre
					};
					elnoRexMapPoints.Add(pPerAcre);

					//Also do plants per square foot
					var pPerFoot = p with
					{
						DetectionType = "plantsperf",
						DetectionTypeValue = set.RawData[0].PlantsPerAcre / 43560.0
					};
					elnoRexMapPoints.Add(pPerFoot);

					var pSpacing = p with
					{
						DetectionType = "plantspace",
						DetectionTypeValue = set.RawData[0].PlantSpacing
					};
					elnoRexMapPoints.Add(pSpacing);

					//Also do total plants
					var pTotalPlants = p with
					{
						DetectionType = "totalplants",
						DetectionTypeValue = set.RawData[0].TotalPlants
					};
					elnoRexMapPoints.Add(pTotalPlants);

					//Also do image scale
					var pImageScale = p with
					{
						DetectionType = "imagescale",
						DetectionTypeValue = set.RawData[0].Image_Scale
					};
					elnoRexMapPoints.Add(pImageScale);
				}
			}
			else if (detectionType.Contains("NarrowLeaf".ToLower()))
			{
				// The weeds coverage point is made before the raw-data check and before the
				// validity flag is set. It therefore keeps p's flag as built and is added even
				// when RawData is empty.
				if (detectionType.Contains("weeds"))
				{
					//NarrowLeaf has weeds % in the percent coverage
					var pWeedsCoverage = p with
					{
						DetectionType = detectionType
					};

					// Parsing uses the invariant culture with thousands separators allowed, so
					// "1,234.5" reads as 1234.5. If parsing fails, the point is still added with
					// its default value.
					if (double.TryParse(set.PercentCoverage, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var v))
					{
						pWeedsCoverage.DetectionTypeValue = v;
					}

					elnoRexMapPoints.Add(pWeedsCoverage);
				}

				//NarrowLeaf has more than 1 detection box in the raw data, but for now we will just average plants per acre
				if (set.RawData != null && set.RawData.Count != 0)
				{
					// Here validity comes from the narrow-leaf check on the first raw entry alone,
					// and only three plant points are emitted.
					p.PlantStandDataInvalid = !ModelOutputRawDataValidator.IsNarrowLeafImageDataValid(set.RawData[0]);
					var pPerAcre = p with
					{
						DetectionType = "plantspera",
						DetectionTypeValue = set.RawData[0].PlantsPerAcre
					};
					elnoRexMapPoints.Add(pPerAcre);

					//Also do plants per square foot
					var pPerFoot = p with
					{
						DetectionType = "plantsperf",
						DetectionTypeValue = set.RawData[0].PlantsPerAcre / 43560.0
					};
					elnoRexMapPoints.Add(pPerFoot);

					//Also do total plants
					var pTotalPlants = p with
					{
						DetectionType = "totalplants",
						DetectionTypeValue = set.RawData[0].TotalPlants
					};
					elnoRexMapPoints.Add(pTotalPlants);
				}
			}
			else
			{
				// Any other type becomes one coverage point under its normalised name, using the
				// same parse rules as the weeds coverage above.
				var pc = p with
				{
					DetectionType = detectionType
				};

				if (double.TryParse(set.PercentCoverage, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var v))
				{
					pc.DetectionTypeValue = v;
				}

				elnoRexMapPoints.Add(pc);
			}
		}
	}
}
