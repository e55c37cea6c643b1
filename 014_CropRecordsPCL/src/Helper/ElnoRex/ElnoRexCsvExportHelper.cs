using System.Globalization;
using CropRecordsPCL.Models.ElnoRex;
using CsvHelper;

namespace CropRecordsPCL.Helper.ElnoRex;

public static class ElnoRexCsvExportHelper
{
	// Flatten the data for CSV export
	public static void ExportToCsvWithCustomMap(List<ElnoRexMapPoint> elnoRexMapPoints, string filePath)
	{
		// Group the points by image and collect detection type values
		List<ElnoRexImageResultsGroup> groupedData = GroupElnoRexPoints(elnoRexMapPoints);

		// Define all unique detection types
		List<string> uniqueDetectionTypes = elnoRexMapPoints.Select(p => p.DetectionType).Distinct().ToList();

		// Prepare data for CSV export: merge delineation and detections
		var exportData = FlattenGroupedData(groupedData, uniqueDetectionTypes).ToList();

		using var writer = new StreamWriter(filePath);
		using var csv = new CsvWriter(writer, CultureInfo.InvariantCulture);

		// Write header
		csv.WriteField("ElnoRexImageId");
		csv.WriteField("ElnoRexName");
		csv.WriteField("ImagePath");
		csv.WriteField("SwatZone");
		csv.WriteField("Crop");
		csv.WriteField("CropGroup");
		csv.WriteField("BucketName");
		csv.WriteField("FileSize");
		csv.WriteField("LocalTimeTicks");
		csv.WriteField("GpsAccuracy");
		csv.WriteField("Latitude");
		csv.WriteField("Longitude");
		csv.WriteField("LatitudeUtm");
		csv.WriteField("LongitudeUtm");

		foreach (var detection in uniqueDetectionTypes)
		{
			csv.WriteField(detection);
		}
		csv.NextRecord();

		// Write each row of data
		foreach (var dataRow in exportData)
		{
			foreach (var detection in dataRow)
			{
				// Each dictionary's insertion order gives the column order here; adding or
				// reordering keys in FlattenGroupedData shifts the CSV columns.
				csv.WriteField(detection.Value);
			}
			csv.NextRecord();
		}
	}

	// Group ElnoRexMapPoints by image
	private class ElnoRexImageResultsGroup
	{
		public Guid ElnoRexImageId { get; init; }

		/// <summary>
		/// The file name if the image that was uploaded.
		/// </summary>
		public string ElnoRexName { get; init; }
		public string ImagePath { get; init; }
		public string SwatZone { get; init; }
		public string Crop { get; init; }
		public string CropGroup { get; init; } 
		public string BucketName { get; init; } 
		public int FileSize { get; init; }
		/// <summary>
		/// The creation time for the image. Should be UTC if timezone is null, otherwise it should be local time for the given timezone.
		/// Ticks is the same as datetime.ticks
		/// </summary>
		public long LocalTimeTicks { get; init; }
		public double GpsAccuracy { get; init; }
		public double Latitude { get; init; }
		public double Longitude { get; init; }
		public double LatitudeUtm { get; init; }
		public double LongitudeUtm { get; init; }
		
		/// <summary>
		/// Value is false if any point has plantStandDataInvalid = true.
		/// </summary>
		public bool HasValidPlantStandData { get; init; } 

		/// <summary>
		/// A dictionary that represents all the detections for this image. They are grouped by type to detections.
		/// </summary>
		public Dictionary<string, double> DetectionTypes { get; init; } = new ();
	}

	/// <summary>
	/// The plant stand columns (plantsperf, plantspace, plantspera) depend on totalplants. If it is
	/// missing, they are blank. If it is 0, they are 0. If it is negative or any point flagged
	/// invalid data, they are "N/A".
	/// </summary>
	private static IEnumerable<Dictionary<string, object>> FlattenGroupedData(List<ElnoRexImageResultsGroup> groupedData, List<string> uniqueDetectionTypes)
	{
		foreach (var group in groupedData)
		{
			// Start with the delineation data
			var flattenedRow = new Dictionary<string, object>
			{
				{ "ElnoRexImageId", group.ElnoRexImageId },
				{ "ElnoRexName", group.ElnoRexName },
				{ "ImagePath", group.ImagePath }, 
				{ "SwatZone", group.SwatZone },
				{ "Crop", group.Crop },
				{ "CropGroup", group.CropGroup },
				{ "BucketName", group.BucketName },
				{ "FileSize", group.FileSize },
				{ "LocalTimeTicks", group.LocalTimeTicks },
				{ "GpsAccuracy", group.GpsAccuracy },
				{ "Latitude", group.Latitude },
				{ "Longitude", group.Longitude },
				{ "LatitudeUtm", group.LatitudeUtm },
				{ "LongitudeUtm", group.LongitudeUtm }
			};

			// Looked up once per image, because every plant stand column depends on it.
			var hasTotalPlants = group.DetectionTypes.TryGetValue("totalplants", out var totalPlants);

			// Add detection data (blank if missing)
			foreach (var type in uniqueDetectionTypes)
			{
				var isPlantStandDataType = type == "plantsperf" || type == "plantspace" || type == "plantspera";
				
				// If this is the total plants detection type, add these values.
				if (type == "totalplants")
				{
					// If total plants is null, add a null value.
					if (!hasTotalPlants)
					{
						flattenedRow[type] = null;
					// If total plants is negative, add it as "N/A"
					}
					else if (totalPlants < 0)
					{
						flattenedRow[type] = "N/A";
					}
					// Add total plants value
					else
					{
						flattenedRow[type] = totalPlants;
					}
				}
				// If the type is plant perf/space/er, and total plants is null, add a null value.
				else if (isPlantStandDataType && !hasTotalPlants)
				{
					flattenedRow[type] = null;
				}
				// If the type is plant perf/space/er, and total plants value is 0, add 0.
				else if (isPlantStandDataType && hasTotalPlants && totalPlants == 0)
				{
					flattenedRow[type] = 0;
				}
				// If the type is plant perf/space/er, and total plants value is negative, add "N/A"
				else if (isPlantStandDataType && hasTotalPlants && totalPlants < 0)
				{
					flattenedRow[type] = "N/A";
				}
				// If the type is plant perf/space/er, and plant stand data is invalid, and total plants is not null,
				// add "N/A"
				else if (isPlantStandDataType && !group.HasValidPlantStandData)
				{
					flattenedRow[type] = "N/A";
				}
				// Any other scenario, try to add the value. Will add a null value if the value does not
				// exist.
				else
				{
					if (group.DetectionTypes.TryGetValue(type, out var value))
						flattenedRow[type] = value;
					else
						flattenedRow[type] = null; // Leave blank if no detection data for this type
				}
			}

			yield return flattenedRow;
		}
	}
	
	/// <summary>
	/// Points with the same image fields form one row. ToDictionary throws if one image repeats a
	/// detection type, and a point whose image fields differ slightly starts a separate row.
	/// </summary>
	private static List<ElnoRexImageResultsGroup> GroupElnoRexPoints(List<ElnoRexMapPoint> points)
	{
		return points
			.GroupBy(p => new
			{
				p.ElnoRexImageId,
				p.ElnoRexName,
				p.ImagePath,
				p.SwatZone,
				p.Crop,
				p.CropGroup,
				p.BucketName,
				p.FileSize,
				p.LocalTimeTicks,
				p.GpsAccuracy,
				p.Latitude,
				p.Longitude,
				p.LatitudeUtm,
				p.LongitudeUtm
			})
			.Select(group => new ElnoRexImageResultsGroup
			{
				// Delineation data (we grab from the first row for each image)
				ElnoRexImageId = group.Key.ElnoRexImageId,
				ElnoRexName = group.Key.ElnoRexName,
				ImagePath = group.Key.ImagePath,
				SwatZone = group.Key.SwatZone,
				Crop = group.Key.Crop,
				CropGroup = group.Key.CropGroup,
				BucketName = group.Key.BucketName,
				FileSize = group.Key.FileSize,
				LocalTimeTicks = group.Key.LocalTimeTicks,
				GpsAccuracy = group.Key.GpsAccuracy,
				Latitude = group.Key.Latitude,
				Longitude = group.Key.Longitude,
				LatitudeUtm = group.Key.LatitudeUtm,
				LongitudeUtm = group.Key.LongitudeUtm,
				// Detection type values (merged into a dictionary)
				DetectionTypes = group.ToDictionary(g => g.DetectionType, g => g.DetectionTypeValue),
				HasValidPlantStandData = group.All(x => !x.PlantStandDataInvalid)
			}).ToList();
	}
}
