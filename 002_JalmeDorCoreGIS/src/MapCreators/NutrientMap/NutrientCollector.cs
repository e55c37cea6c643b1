/*
 * Groups soil-test results into per-nutrient lists of sample points tagged with a landform.
 * CollectNutrientData matches each result group to its sample locations by id, skips ids without
 * one, and hands the group to ProcessSampleResults. That method keeps only nutrients whose value
 * parses as a positive float at single-point locations. For each one it makes sure a NutrientData
 * entry exists for the nutrient name and appends the point built by CreatePointData. The only
 * shared state is the dictionary created in CollectNutrientData, which each step adds to in place.
 */
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using JalmeDor.Core.GIS.PolygridsCatena.Models;
using CRPointD2 = CropRecordsPCL.GIS.CRPointD2;
using SoilTestsConsolidator = CropRecordsPCL.Models.SoilTest.SoilTestsConsolidator;
using UTMPoint = CropRecordsPCL.GIS.UTMPoint;
using JalmeDor.Core.GIS.Models.Identifiers;

namespace JalmeDor.Core.GIS.MapCreators.NutrientMap;

public static class NutrientCollector
{
    public static Dictionary<string, NutrientData> CollectNutrientData(Dictionary<Guid, List<CRPointD2>> sampleLocationsDictionary,
                                                                       Dictionary<Guid, List<SoilTestsConsolidator.ConsolidatedSoilTestResult>> gridSampleNameResults,
                                                                       List<Feature> lmCodeFeatures,
                                                                       CropRecordsPCL.GIS.LatLngUTMConverter utmConverter)
    {
        Dictionary<string, NutrientData> nutrientMapsData = new();

        foreach ((Guid assigningLocationId, List<SoilTestsConsolidator.ConsolidatedSoilTestResult> soilTestResults) in gridSampleNameResults)
        {
            if (sampleLocationsDictionary.TryGetValue(assigningLocationId, out List<CRPointD2>? sampleLocation))
            {
                ProcessSampleResults(soilTestResults, sampleLocation, lmCodeFeatures, utmConverter, nutrientMapsData);
            }
        }

        return nutrientMapsData;
    }

    private static PointData? CreatePointData(float nutrientValue, List<CRPointD2> sampleLocation, List<Feature> lmCodeFeatures,
                                              CropRecordsPCL.GIS.LatLngUTMConverter utmConverter)
    {
        // Only the first point is used, and IsValidNutrient has already required exactly one.
        CRPointD2 firstLocation = sampleLocation[0];
        // The converter receives Y before X. The intersect test below uses the unconverted X and
        // Y, so features must share the raw sample point's coordinate system, while the stored X
        // and Y are UTM easting and northing.
        UTMPoint utmPoint = utmConverter.convertLatLngToUtm(firstLocation.Y, firstLocation.X);
        Point point = new(firstLocation.X, firstLocation.Y);

        // The first intersecting feature in list order wins where features overlap. A point
        // outside every feature yields null and is dropped.
        Feature? lmCodeFeature = lmCodeFeatures
            .Where(f => f.Geometry?.Intersects(point) ?? false)
            .FirstOrDefault();
        if (lmCodeFeature == null)
        {
            return null;
        }

        // The first attribute value must be an integer string, otherwise int.Parse throws and the
        // exception propagates out of CollectNutrientData.
        int lmCode = int.Parse(lmCodeFeature.Attributes.GetValues()[0].ToString()!);

        return new PointData
        {
            Value = nutrientValue,
            X = utmPoint.Easting,
            Y = utmPoint.Northing,
            Landform = LandformCodes.FromNumericCode(lmCode)
        };
    }

    private static void EnsureNutrientMapExists(string nutrientName, Dictionary<string, NutrientData> nutrientMapsData)
    {
        if (!nutrientMapsData.ContainsKey(nutrientName))
        {
            nutrientMapsData.Add(nutrientName, new NutrientData(new List<PointData>(),
                                                                new List<CentroidData>()));
        }
    }

    private static bool IsValidNutrient((string Key, string Value) nutrient, List<CRPointD2> sampleLocation)
    {
        // Multi-point locations fail here for every nutrient, so they add neither points nor
        // entries. Zero and negative values are excluded too.
        return !string.IsNullOrWhiteSpace(nutrient.Value) &&
               float.TryParse(nutrient.Value, out float nutrientValue) &&
               nutrientValue > 0 &&
               sampleLocation.Count == 1;
    }

    private static void ProcessSampleResults(List<SoilTestsConsolidator.ConsolidatedSoilTestResult> soilTestResults,
                                             List<CRPointD2> sampleLocation, List<Feature> lmCodeFeatures,
                                             CropRecordsPCL.GIS.LatLngUTMConverter utmConverter,
                                             Dictionary<string, NutrientData> nutrientMapsData)
    {
        // Results sharing a nutrient name, within one location or across locations, all append to
        // the same list.
        foreach (SoilTestsConsolidator.ConsolidatedSoilTestResult? soilTestResult in soilTestResults)
        {
            IEnumerable<(string Key, string Value)> nutrients = soilTestResult.GetSortedProperties();
            foreach ((string Key, string Value) nutrient in nutrients)
            {
                if (!IsValidNutrient(nutrient, sampleLocation))
                {
                    continue;
                }

                float nutrientValue = float.Parse(nutrient.Value);
                // The entry is created before the landform lookup, so a nutrient can end up with
                // an empty PointsData list when no feature contains its sample.
                EnsureNutrientMapExists(nutrient.Key, nutrientMapsData);

                PointData? pointData = CreatePointData(nutrientValue, sampleLocation, lmCodeFeatures, utmConverter);
                // NutrientData is a struct, so TryGetValue yields a copy. That copy holds the same
                // PointsData list reference, so the Add lands in the dictionary's entry.
                if (pointData != null && nutrientMapsData.TryGetValue(nutrient.Key, out NutrientData currentNutrientData))
                {
                    currentNutrientData.PointsData.Add(pointData);
                }
            }
        }
    }
}
