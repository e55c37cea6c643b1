/*
 * Turns per-image ElnoRex AI results into per-zone summary statistics for each detection type. The
 * results go into a caller-supplied dictionary keyed by lowercased detection type. Each public
 * entry point first collects raw measures into an eleven-slot array per detection type: slot 0
 * gathers every accepted image, and slot n gathers images whose SwatZone parses to n. It then
 * calls GenerateElnorexStatistics, which computes the count, mean, standard deviation and a
 * representative image for each slot. Crop-and-weeds input takes each AI model's PercentCoverage
 * as its measure and gains derived weeds entries (vegetation minus crop), while plant-stand input
 * yields six fixed measures from the first model's raw data. The numbered variants read flat
 * server sync rows instead of date clusters paired with a result lookup.
 */
using CropRecordsPCL.GIS.ElnoRex;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models.ElnoRex;
using CropRecordsPCL.Sync;
using CropRecordsPCL.ElnoRex;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CropRecordsPCL.ElnoRex
{
    /// <summary>
    /// Holds one zone's summary for one detection type. Zone 0 stands for all accepted images
    /// together, because every collector adds each record to slot 0 as well as to its own zone
    /// slot.
    /// </summary>
    public class ZoneStatistics
    {
        public int Zone { get; set; }
        public int ImageCount { get; set; }
        public double Average { get; set; }
        public double StandardDeviation { get; set; }


        public double OverlayFieldPercentCoverage { get; set; }
        public string OverlayFileName { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to Guid.Empty rather than null, and GenerateElnorexStatistics leaves it there
        /// for zones with no images, so a null check cannot detect a missing representative image.
        /// </summary>
        public Guid? RepresentativeImageId { get; set; } = Guid.Empty;
        public string RepresentativeImageBucketName { get; set; } = string.Empty;
        public string RepresentativeImageImagePath { get; set; } = string.Empty;

        public ZoneStatistics()
        {
        }

        public ZoneStatistics(int zone, int imageCount, double average, double standardDeviation)
        {
            Zone = zone;
            ImageCount = imageCount;
            Average = average;
            StandardDeviation = standardDeviation;
        }

        /// <summary>
        /// Order matters here: weeds entries are derived from the collected vegetation and crop
        /// data before statistics run, so they receive statistics like any detected type.
        /// </summary>
        public static void GenerateElnorexStatisticsCropAndWeeds(ImageDateCluster dateClusters,
            ElnorexBaseData imageProcessingDeserializedResults, Dictionary<string, List<ZoneStatistics>> statistics)
        {
            var rawDataByDetectionType = GetRawDataCropAndWeedsByDetectionType(dateClusters, imageProcessingDeserializedResults);
            GenerateWeedsDetectionType(rawDataByDetectionType);
            GenerateElnorexStatistics(rawDataByDetectionType, statistics);
        }

        /// <summary>
        /// Runs the same pipeline as GenerateElnorexStatisticsCropAndWeeds, but each row already
        /// carries its own result JSON, model type, zone and image identity.
        /// </summary>
        public static void GenerateElnorexStatisticsCropAndWeeds2(
            List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1> images, Dictionary<string, List<ZoneStatistics>> statistics)
        {
            var rawDataByDetectionType = GetRawDataCropAndWeedsByDetectionType2(images);
            GenerateWeedsDetectionType(rawDataByDetectionType);
            GenerateElnorexStatistics(rawDataByDetectionType, statistics);
        }

        /// <summary>
        /// Plant-stand input derives no weeds entries. All six fixed measure keys are added to the
        /// statistics even when no image contributed, and each then shows zero counts.
        /// </summary>
        public static void GenerateElnorexStatisticsPlantStands(ImageDateCluster dateClusters,
            ElnorexBaseData imageProcessingDeserializedResults, Dictionary<string, List<ZoneStatistics>> statistics, ILogger logger)
        {
            var rawDataByDetectionType = GetRawDataPlantStandByDetectionType(dateClusters, imageProcessingDeserializedResults, logger);
            GenerateElnorexStatistics(rawDataByDetectionType, statistics);
        }

        public static void GenerateElnorexStatisticsPlantStands2(
            List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1> images, Dictionary<string, List<ZoneStatistics>> statistics)
        {
            var rawDataByDetectionType = GetRawDataPlantStandByDetectionType2(images);
            GenerateElnorexStatistics(rawDataByDetectionType, statistics);
        }

        /// <summary>
        /// Adds one list per detection type, with one entry per zone slot, normally eleven. It uses
        /// Dictionary.Add, so the statistics dictionary must not already hold any of the lowercased
        /// keys; otherwise an ArgumentException is thrown partway through.
        /// </summary>
        private static void GenerateElnorexStatistics(ElnoRexAiImageProcessedRawData rawDataByDetectionType,
            Dictionary<string, List<ZoneStatistics>> statistics)
        {
            foreach (var detectionType in rawDataByDetectionType.Keys)
            {
                var zoneStatsList = new List<ZoneStatistics>();
                var rawDataByMeasure = rawDataByDetectionType[detectionType];
                for (int zone = 0; zone < rawDataByMeasure.Length; zone++)
                {
                    var countDetails = new ZoneStatistics
                    {
                        Zone = zone,
                        ImageCount = rawDataByMeasure[zone].Count
                    };

                    // Empty zones keep Average, StandardDeviation and the representative fields at
                    // their defaults, which also avoids calling Average on an empty sequence,
                    // since that would throw.
                    if (countDetails.ImageCount > 0)
                    {
                        countDetails.Average = rawDataByMeasure[zone].Average(x => x.Measure);
                        // The mean and the standard deviation come from the same list of measures,
                        // and ListHelper.StandardDeviation2 is only reached with at least one
                        // value.
                        countDetails.StandardDeviation = ListHelper.StandardDeviation2(rawDataByMeasure[zone].Select(x => x.Measure).ToList());

                        // The representative image is the one with the lowest measure at or above
                        // the mean. Measures 1, 2 and 9 give a mean of 4, so the image measuring 9
                        // is picked; measures 2, 5 and 8 give a mean of 5 and pick the 5.
                        var representativeImageDetails = rawDataByMeasure[zone].OrderBy(x => x.Measure)
                            .FirstOrDefault(x => x.Measure >= countDetails.Average);
                        // When no measure reaches the computed mean, continue skips the Add below,
                        // so that zone is absent and later zones sit at lower list positions. Use
                        // the Zone property, not the list index, to identify a slot.
                        if (representativeImageDetails == null) continue;
                        countDetails.RepresentativeImageId = representativeImageDetails.ImageId;
                        countDetails.RepresentativeImageBucketName = representativeImageDetails.BucketName;
                        countDetails.RepresentativeImageImagePath = representativeImageDetails.ImagePath;
                    }

                    zoneStatsList.Add(countDetails);
                }

                // Plant-stand keys such as PlantsPerA are stored lowercased here, as plantspera.
                statistics.Add(detectionType.ToLowerInvariant(), zoneStatsList);
            }
        }

        /// <summary>
        /// Looks up each image's results by ImageID and keeps only CropAndWeeds results. Images
        /// with no entry in the lookup, or with a null entry, contribute nothing.
        /// </summary>
        private static ElnoRexAiImageProcessedRawData GetRawDataCropAndWeedsByDetectionType(ImageDateCluster dateClusters,
            ElnorexBaseData elnorexData)
        {
            var rawDataByDetectionType = new ElnoRexAiImageProcessedRawData();
            // The anonymous pair built by the first SelectMany is discarded by the second, leaving
            // one flat list of images across all date clusters and cluster days.
            var imagesData = dateClusters.SelectMany(dateCluster => dateCluster.Value, (dateCluster, clusterDay) => new { dateCluster, clusterDay })
                .SelectMany(a => a.clusterDay.Images, (a, image) => image).ToList();
            foreach (var image in imagesData)
            {
                // Both checks are needed because the lookup can map an image ID to null results.
                if (!elnorexData.ElnoRexResult.ContainsKey(image.ImageID) || elnorexData.ElnoRexResult[image.ImageID] == null) continue;

                var results = elnorexData.ElnoRexResult[image.ImageID];
                foreach (var result in results)
                {
                    // Results with empty JSON are skipped before deserializing. The model-type
                    // check comes after deserialization, so every non-empty result is parsed even
                    // when it is then ignored.
                    if (result.ResultJson == "") continue;
                    var imageResults = JsonConvert.DeserializeObject<ElnorexProcessImageResultMessage>(result.ResultJson);
                    if (result.AiModelType != "CropAndWeeds") continue;

                    foreach (var aiModel in imageResults.AIModels)
                    {
                        // The bucket for a detection type is created before the measure and zone
                        // are checked. A type whose values never parse therefore still appears
                        // with eleven empty slots and yields zero-count statistics.
                        if (!rawDataByDetectionType.TryGetValue(aiModel.DetectionType.ToLowerInvariant(), out var rawDataByMeasure))
                        {
                            rawDataByMeasure = InitializeRawDataByMeasure();
                            rawDataByDetectionType.Add(aiModel.DetectionType.ToLowerInvariant(), rawDataByMeasure);
                        }

                        // PercentCoverage is parsed with invariant culture and thousands
                        // separators allowed, so "1,234.5" reads as 1234.5. A model is dropped
                        // when the coverage or SwatZone fails to parse, or when the zone is zero
                        // or negative.
                        if (!double.TryParse(aiModel.PercentCoverage, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double measure) || !int.TryParse(image.SwatZone, out int imageZone) || imageZone <= 0) continue;
                        var rawData = new ElnoRexRawData
                        {
                            ImageId = image.ImageID,
                            BucketName = image.BucketName,
                            ImagePath = image.ImagePath,
                            Measure = measure
                        };
                        // The same record goes into slot 0, the all-zones aggregate, and into its
                        // own zone slot. The eleven-slot array gives SwatZone a usable range of 1
                        // to 10.
                        rawDataByMeasure[0].Add(rawData);
                        rawDataByMeasure[imageZone].Add(rawData);
                    }
                }
            }

            return rawDataByDetectionType;
        }

        /// <summary>
        /// Works on flat rows, so no lookup-miss check is needed, and the image identity comes from
        /// ElnoRexImageID rather than ImageID.
        /// </summary>
        private static ElnoRexAiImageProcessedRawData GetRawDataCropAndWeedsByDetectionType2(List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1> images)
        {
            var rawDataByDetectionType = new ElnoRexAiImageProcessedRawData();
           
            foreach (var image in images)
            {
                if (image.ResultJson == "") continue;
                var imageResults = JsonConvert.DeserializeObject<ElnorexProcessImageResultMessage>(image.ResultJson);
                if (image.AiModelType != "CropAndWeeds") continue;

                foreach (var aiModel in imageResults.AIModels)
                {
                    if (!rawDataByDetectionType.TryGetValue(aiModel.DetectionType.ToLowerInvariant(), out var rawDataByMeasure))
                    {
                        rawDataByMeasure = InitializeRawDataByMeasure();
                        rawDataByDetectionType.Add(aiModel.DetectionType.ToLowerInvariant(), rawDataByMeasure);
                    }

                    if (!double.TryParse(aiModel.PercentCoverage, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double measure) || !int.TryParse(image.SwatZone, out int imageZone) || imageZone <= 0) continue;
                    var rawData = new ElnoRexRawData
                    {
                        ImageId = image.ElnoRexImageID,
                        BucketName = image.BucketName,
                        ImagePath = image.ImagePath,
                        Measure = measure
                    };
                    rawDataByMeasure[0].Add(rawData);
                    rawDataByMeasure[imageZone].Add(rawData);
                }
            }

            return rawDataByDetectionType;
        }

        /// <summary>
        /// Slot 0 aggregates across zones and slots 1 to 10 hold single zones. Every slot starts as
        /// an empty list so callers can Add without null checks, and GenerateElnorexStatistics
        /// emits one entry per slot.
        /// </summary>
        private static List<ElnoRexRawData>[] InitializeRawDataByMeasure()
        {
            var rawDataByMeasure = new List<ElnoRexRawData>[11];
            for (int zone = 0; zone < rawDataByMeasure.Length; zone++) rawDataByMeasure[zone] = new List<ElnoRexRawData>();
            return rawDataByMeasure;
        }

        /// <summary>
        /// Keeps one eleven-slot array per plant-stand measure and hands each PlantStand result to
        /// AddDetections, which fills all six arrays in step for that image.
        /// </summary>
        private static ElnoRexAiImageProcessedRawData GetRawDataPlantStandByDetectionType(ImageDateCluster dateClusters, ElnorexBaseData elnorexData,
            ILogger logger)
        {
            var plantsPerAcreDetectionTypeRawData = InitializeRawDataByMeasure();
            var plantsPerSqftDetectionTypeRawData = InitializeRawDataByMeasure();
            var plantsPerFootDetectionTypeRawData = InitializeRawDataByMeasure();
            var plantSpaceDetectionTypeRawData = InitializeRawDataByMeasure();
            var plantCountDetectionTypeRawData = InitializeRawDataByMeasure();
            var plantInRowDetectionTypeRawData = InitializeRawDataByMeasure();

            var imagesData = dateClusters.SelectMany(dateCluster => dateCluster.Value, (dateCluster, clusterDay) => new { dateCluster, clusterDay })
                .SelectMany(a => a.clusterDay.Images, (a, image) => image).ToList();
            foreach (var image in imagesData)
            {
                if (!elnorexData.ElnoRexResult.ContainsKey(image.ImageID) || elnorexData.ElnoRexResult[image.ImageID] == null) continue;

                var results = elnorexData.ElnoRexResult[image.ImageID];
                foreach (var result in results)
                {
                    if (result.ResultJson == "") continue;
                    var imageResults = JsonConvert.DeserializeObject<ElnorexProcessImageResultMessage>(result.ResultJson);
                    if (result.AiModelType != "PlantStand") continue;
                    var imageSwatZone = image.SwatZone;
                    var imageID = image.ImageID;
                    var imageBucketName = image.BucketName;
                    var imagePath = image.ImagePath;
                    AddDetections(plantsPerAcreDetectionTypeRawData,
                        plantsPerSqftDetectionTypeRawData,
                        plantsPerFootDetectionTypeRawData,
                        plantSpaceDetectionTypeRawData,
                        plantCountDetectionTypeRawData,
                        plantInRowDetectionTypeRawData, imageResults, imageSwatZone, imageID, imageBucketName, imagePath);
                }
            }

            // The keys are fixed and mixed case, and GenerateElnorexStatistics lowercases them.
            // PlantsPerF receives the per-square-foot values and PlantsPerL the per-foot values.
            var results2 = new ElnoRexAiImageProcessedRawData()
            {
                { "PlantsPerA", plantsPerAcreDetectionTypeRawData },
                { "PlantsPerF", plantsPerSqftDetectionTypeRawData },
                { "PlantsPerL", plantsPerFootDetectionTypeRawData },
                { "PlantSpace", plantSpaceDetectionTypeRawData },
                { "PlantCount", plantCountDetectionTypeRawData },
                { "PlantInRow", plantInRowDetectionTypeRawData },
            };
            return results2;
        }

        /// <summary>
        /// Row-based counterpart of GetRawDataPlantStandByDetectionType, taking the zone and
        /// identity from each row instead of from a cluster image.
        /// </summary>
        private static ElnoRexAiImageProcessedRawData GetRawDataPlantStandByDetectionType2(List<ServerSync_ElnoRex_ImageProcessingResults_Result_V1> images)
        {
            var plantsPerAcreDetectionTypeRawData = InitializeRawDataByMeasure();
            var plantsPerSqftDetectionTypeRawData = InitializeRawDataByMeasure();
            var plantsPerFootDetectionTypeRawData = InitializeRawDataByMeasure();
            var plantSpaceDetectionTypeRawData = InitializeRawDataByMeasure();
            var plantCountDetectionTypeRawData = InitializeRawDataByMeasure();
            var plantInRowDetectionTypeRawData = InitializeRawDataByMeasure();

         
            foreach (var image in images)
            {
                if (image.ResultJson == "") continue;
                var imageResults = JsonConvert.DeserializeObject<ElnorexProcessImageResultMessage>(image.ResultJson);
                if (image.AiModelType != "PlantStand") continue;
                var imageSwatZone = image.SwatZone;
                var imageID = image.ElnoRexImageID;
                var imageBucketName = image.BucketName;
                var imagePath = image.ImagePath;
                AddDetections(plantsPerAcreDetectionTypeRawData,
                    plantsPerSqftDetectionTypeRawData,
                    plantsPerFootDetectionTypeRawData,
                    plantSpaceDetectionTypeRawData,
                    plantCountDetectionTypeRawData,
                    plantInRowDetectionTypeRawData, imageResults, imageSwatZone, imageID, imageBucketName, imagePath);
            }

            var results2 = new ElnoRexAiImageProcessedRawData()
            {
                { "PlantsPerA", plantsPerAcreDetectionTypeRawData },
                { "PlantsPerF", plantsPerSqftDetectionTypeRawData },
                { "PlantsPerL", plantsPerFootDetectionTypeRawData },
                { "PlantSpace", plantSpaceDetectionTypeRawData },
                { "PlantCount", plantCountDetectionTypeRawData },
                { "PlantInRow", plantInRowDetectionTypeRawData },
            };
            return results2;
        }

        /// <summary>
        /// Adds one record per measure to slot 0 and to the image's zone in each of the six arrays.
        /// Only the first AI model and its first raw-data entry are read; anything else in the
        /// result is ignored.
        /// </summary>
        private static void AddDetections(List<ElnoRexRawData>[] plantsPerAcreDetectionTypeRawData, List<ElnoRexRawData>[] plantsPerSqftDetectionTypeRawData,
            List<ElnoRexRawData>[] plantsPerFootDetectionTypeRawData, List<ElnoRexRawData>[] plantSpacingDetectionTypeRawData, List<ElnoRexRawData>[] plantCountDetectionTypeRawData,
            List<ElnoRexRawData>[] plantInRowDetectionTypeRawData, ElnorexProcessImageResultMessage result,
            string imageSwatZone, Guid imageID, string imageBucketName, string imagePath)
        {
            // An unparsable or non-positive zone drops the image from all six measures at once.
            if (!int.TryParse(imageSwatZone, out int imageZone) || imageZone <= 0) return;
            var model = result.AIModels.FirstOrDefault();
            var modelData = model?.RawData?.FirstOrDefault();
            try
            {
                // A missing model, a missing raw-data entry, or data the validator rejects also
                // drops the image. The modelData null check short-circuits before model.BoxData is
                // read, and modelData is always null when model is.
                if (modelData == null || !ModelOutputRawDataValidator.IsPlantStandImageDataValid(modelData, model.BoxData)) return;

                // Plants Per Acre
                var measure = modelData.PlantsPerAcre;
                var rawData = new ElnoRexRawData
                {
                    ImageId = imageID,
                    BucketName = imageBucketName,
                    ImagePath = imagePath,
                    Measure = measure
                };
                plantsPerAcreDetectionTypeRawData[0].Add(rawData);
                // Each measure gets its own record object, so one image appears once in each
                // measure array's slot 0 and once in its zone slot.
                plantsPerAcreDetectionTypeRawData[imageZone].Add(rawData);

                // Plants Per Sqft
                var measure2 = new UnitsPerArea(modelData.PlantsPerAcre, new AreaUOMAcre()).ConvertToUOM(new AreaUOMft2()).Value;
                var rawData2 = new ElnoRexRawData
                {
                    ImageId = imageID,
                    BucketName = imageBucketName,
                    ImagePath = imagePath,
                    Measure = measure2
                };
                plantsPerSqftDetectionTypeRawData[0].Add(rawData2);
                plantsPerSqftDetectionTypeRawData[imageZone].Add(rawData2);

                // Plants Per Foot
                var measure3 = modelData.PlantsPerFoot;
                var rawData3 = new ElnoRexRawData
                {
                    ImageId = imageID,
                    BucketName = imageBucketName,
                    ImagePath = imagePath,
                    Measure = measure3
                };
                plantsPerFootDetectionTypeRawData[0].Add(rawData3);
                plantsPerFootDetectionTypeRawData[imageZone].Add(rawData3);

                // Plant Spacing
                var measure4 = modelData.PlantSpacing;
                var rawData4 = new ElnoRexRawData
                {
                    ImageId = imageID,
                    BucketName = imageBucketName,
                    ImagePath = imagePath,
                    Measure = measure4
                };
                plantSpacingDetectionTypeRawData[0].Add(rawData4);
                plantSpacingDetectionTypeRawData[imageZone].Add(rawData4);

                // Plant Count
                var measure5 = modelData.TotalPlants;
                var rawData5 = new ElnoRexRawData
                {
                    ImageId = imageID,
                    BucketName = imageBucketName,
                    ImagePath = imagePath,
                    Measure = measure5
                };
                plantCountDetectionTypeRawData[0].Add(rawData5);
                plantCountDetectionTypeRawData[imageZone].Add(rawData5);

                // Plant in Row
                var measure6 = modelData.PlantInRow;
                var rawData6 = new ElnoRexRawData
                {
                    ImageId = imageID,
                    BucketName = imageBucketName,
                    ImagePath = imagePath,
                    Measure = measure6
                };
                plantInRowDetectionTypeRawData[0].Add(rawData6);
                plantInRowDetectionTypeRawData[imageZone].Add(rawData6);
            }
            catch (Exception ex)
            {
                // A failure is written to the console and swallowed. Records added before the
                // failing step stay in place, so the six measures can end up with different counts
                // for the same zone.
                Console.WriteLine($"PlantStand stats failure for imageid {result.ElnoRexImageID} {ex}");
            }
       }

        /// <summary>
        /// Tuple-based variant that takes results already deserialized and keyed by image ID. It
        /// applies the same zone rules but checks no model type and returns plain tuples instead of
        /// ElnoRexRawData.
        /// </summary>
        private static Dictionary<string, List<(Guid, string, string, double value)>[]> GetRawDataByDetectionType(ImageDateCluster dateClusters, Dictionary<Guid, ElnorexProcessImageResultMessage> imageProcessingDeserializedResults)
        {
            var rawDataByDetectionType = new Dictionary<string, List<(Guid, string, string, double)>[]>();

            foreach (var dateCluster in dateClusters)
            {
                foreach (var clusterDay in dateCluster.Value)
                {
                    foreach (var image in clusterDay.Images)
                    {
                        if (!imageProcessingDeserializedResults.ContainsKey(image.ImageID) || imageProcessingDeserializedResults[image.ImageID] == null) continue;

                        var imageResults = imageProcessingDeserializedResults[image.ImageID];
                        foreach (var aiModel in imageResults.AIModels)
                        {
                            if (!rawDataByDetectionType.TryGetValue(aiModel.DetectionType.ToLowerInvariant(), out var rawDataByMeasure))
                            {
                                // Same eleven-slot layout as InitializeRawDataByMeasure, but
                                // holding tuples instead of ElnoRexRawData objects.
                                rawDataByMeasure = new List<(Guid, string, string, double)>[11];
                                for (int zone = 0; zone < rawDataByMeasure.Length; zone++) rawDataByMeasure[zone] = new List<(Guid, string, string, double)>();
                                rawDataByDetectionType.Add(aiModel.DetectionType.ToLowerInvariant(), rawDataByMeasure);
                            }

                            // These checks are split across three lines, but the outcome matches
                            // the other collectors. Unparsable coverage, an unparsable zone, or a
                            // zone of zero or less skips the model after its bucket already
                            // exists.
                            if (!double.TryParse(aiModel.PercentCoverage, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out double measure)) continue;
                            if (!int.TryParse(image.SwatZone, out int imageZone)) continue;
                            if (imageZone <= 0) continue;
                            rawDataByMeasure[0].Add((image.ImageID, image.BucketName, image.ImagePath, measure));
                            rawDataByMeasure[imageZone].Add((image.ImageID, image.BucketName, image.ImagePath, measure));
                        }
                    }
                }
            }

            return rawDataByDetectionType;
        }

        /// <summary>
        /// Adds a weeds entry for each crop-prefixed detection type, computed per image as
        /// vegetation minus crop and floored at zero. Vegetation 40 and crop 25 give 15; vegetation
        /// 10 and crop 12 give 0. Nothing happens when there is no vegetation key.
        /// </summary>
        private static void GenerateWeedsDetectionType(ElnoRexAiImageProcessedRawData rawDataByDetectionType)
        {
            if (!rawDataByDetectionType.TryGetValue("vegetation", out var vegetationRawDataByMeasure)) return;
            var weedsRawDataByDetectionType = new List<(string key, List<ElnoRexRawData>[] value)>();
            foreach (var v in rawDataByDetectionType)
            {
                // The vegetation lookup above depends on the collectors having already lowercased
                // the keys; lowercasing here only affects the crop prefix test.
                if (!v.Key.ToLowerInvariant().StartsWith("crop")) continue;
                var cropRawDataByMeasure = v.Value;
                var isValid = true;
                var weedsRawDataByMeasure =
                    new List<ElnoRexRawData>[v.Value.Length];
                for (int zone = 0; zone < weedsRawDataByMeasure.Length; zone++)
                {
                    weedsRawDataByMeasure[zone] = new List<ElnoRexRawData>();
                    // Pairing is by position. Both lists were appended in the same image order, so
                    // each zone must hold the same count and the same ImageId at each index. A
                    // mismatch in any zone discards the whole weeds entry for this crop type
                    // rather than part of it.
                    if (vegetationRawDataByMeasure[zone].Count != cropRawDataByMeasure[zone].Count)
                    {
                        isValid = false;
                        break;
                    }

                    for (int x = 0; x < vegetationRawDataByMeasure[zone].Count; x++)
                    {
                        if (vegetationRawDataByMeasure[zone][x].ImageId == cropRawDataByMeasure[zone][x].ImageId)
                        {
                            var rawData = new ElnoRexRawData()
                            {
                                ImageId = cropRawDataByMeasure[zone][x].ImageId,
                                BucketName = cropRawDataByMeasure[zone][x].BucketName,
                                ImagePath = cropRawDataByMeasure[zone][x].ImagePath,
                                Measure = Math.Max(vegetationRawDataByMeasure[zone][x].Measure -
                                                   cropRawDataByMeasure[zone][x].Measure,
                                    0),
                            };
                            weedsRawDataByMeasure[zone].Add(rawData);
                        }
                        else
                        {
                            isValid = false;
                            break;
                        }
                    }
                }

                if (!isValid) continue;
                // String.Replace swaps every occurrence, so a key of crop becomes weeds. Because
                // Add is used below, no existing detection type may already have that weeds name.
                var weedKey = v.Key.Replace("crop", "weeds");
                weedsRawDataByDetectionType.Add((weedKey, weedsRawDataByMeasure));
            }

            // The new entries are added only after the loop, because adding to the dictionary
            // while enumerating it would throw.
            foreach (var w in weedsRawDataByDetectionType) rawDataByDetectionType.Add(w.key, w.value);
        }
    }
}
