/*
 * Splits composite soil-test results into one adjusted set of results per sample point. For each
 * composite, zone numbers parsed from its field-area text select the sample points whose swat-zone
 * value, read from the grid file, is among them. Each selected point's landform comes from the
 * landform-code raster, sampled at the point's UTM position. Each selected point then gets a fresh
 * Guid that keys two output dictionaries: one holds the point as a single-vertex list, and the
 * other holds copies of the composite's results with nitrogen, P, K, S and OMPercent values scaled
 * by landform-based factors.
 */
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilTest.SoilTestsConsolidator;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using JalmeDor.Core.GIS.Rasters.Processing.MapCreators;
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeDor.Core.GIS.Models.Rasters;
using JalmeDor.Core.GIS.Models.Identifiers;

namespace JalmeDor.Core.GIS.Disaggregation;

public static class PolygridsCompositeSoilTestDisaggregator
{
    /// <summary>
    /// Preconditions: every list in consolidatedSoilTests must be non-empty, and its first result's
    /// Name must match some SoilTestSampleName, or First throws. Every feature geometry must be a
    /// Point, or the cast throws. The tuple returns the soil tests first and the points second. A
    /// composite with no matching points adds nothing to either dictionary.
    /// </summary>
    public static (
    Dictionary<Guid, List<ConsolidatedSoilTestResult>> disaggregatedSoilTests,
    Dictionary<Guid, List<CRPointD2>> samplePoints
)
DisaggregateCompositeSoilTests(
    Dictionary<Guid, List<ConsolidatedSoilTestResult>> consolidatedSoilTests,
    List<SoilTestSampleNameAndFieldArea_Stub> compositeSoilTestSampleNames,
    List<Feature> samplesFeatures,
    GeoRaster<uint> lmCodeGeoRaster,
    GrdFile swatMapGrdFile,
    int farmUtmZoneNumber)
    {
        var disaggregatedPolygrids = new Dictionary<Guid, List<CRPointD2>>();
        var disaggregatedSoilTests = new Dictionary<Guid, List<ConsolidatedSoilTestResult>>();
        // One converter is reused for every point of every composite.
        var latLon2UTM = new LatLngUTMConverter();

        foreach (var soilTest in consolidatedSoilTests)
        {
            // Only the first result's Name is used to find the field area, e.g. a field area
            // ending in "1, 3" selects points in swat zones 1 and 3.
            int[] soilZones = SoilTestFieldAreaParser.GetZones(compositeSoilTestSampleNames.First(x => x.SoilTestSampleName == soilTest.Value[0].Name).SoilTestFieldArea);
            var insideZonesPoints = new List<(Point, string)>();
            foreach (var sampleFeature in samplesFeatures)
            {
                Point pointD = (Point)sampleFeature.Geometry;
                // Feature coordinates are read as Y = latitude and X = longitude. The swat lookup
                // uses them directly, while the landform raster is sampled at the UTM
                // easting/northing in the farm's zone.
                UTMPoint utmArea = latLon2UTM.convertLatLngToUtm(pointD.Y, pointD.X, farmUtmZoneNumber);
                var swatZoneValue = SwatMapSamplers.GetSwatZone(swatMapGrdFile, pointD.Y, pointD.X, farmUtmZoneNumber);
                // The points are scanned again for each composite, so a point whose zone appears
                // in several composites is added once per composite, each time under its own Guid.
                if (soilZones.Contains(swatZoneValue))
                {
                    // The landform can be null when the point falls outside the raster or on a
                    // no-data cell; such points are kept and passed on with a null landform.
                    string pointLandform = GetLandform(new Point(utmArea.Easting, utmArea.Northing), lmCodeGeoRaster);
                    insideZonesPoints.Add((pointD, pointLandform));
                }
            }

            // Skipping here leaves the composite out of both outputs entirely.
            if (insideZonesPoints.Count == 0)
                continue;
            
            // Get the landforms of the points inside the zones of a composite soil test sample name
            var allLandformsInComposite = insideZonesPoints.Select(p => p.Item2).ToArray();

            foreach (var insidePoint in insideZonesPoints)
            {
                Point pointD = insidePoint.Item1;
                string pointLandform = insidePoint.Item2;
                // The same new Guid keys both dictionaries and pairs each point with its adjusted
                // results.
                Guid pointD_Id = Guid.NewGuid();
                // The stored vertex keeps the feature's original X, Y (longitude, latitude), not
                // the UTM values.
                disaggregatedPolygrids.Add(pointD_Id, new List<CRPointD2> { new(pointD.X, pointD.Y) });

                List<ConsolidatedSoilTestResult> disaggregatedResults = DisaggregateConsolidatedResults(
                    soilTest.Value,
                    pointLandform,
                    allLandformsInComposite
                );

                disaggregatedSoilTests.Add(pointD_Id, disaggregatedResults);
            }
        }
        return (disaggregatedSoilTests, disaggregatedPolygrids);
    }

    /// <summary>
    /// Produces one copy per original result, each with a new ID. Only the nitrogen, phosphorus, K,
    /// S and OMPercent fields are scaled; every other measure is copied unchanged.
    /// </summary>
    private static List<ConsolidatedSoilTestResult> DisaggregateConsolidatedResults(
        List<ConsolidatedSoilTestResult> originalResults,
        string pointLandform,
        string[] allLandformsInComposite)
    {
        var results = new List<ConsolidatedSoilTestResult>();

        foreach (var original in originalResults)
        {
            // Calculate adjustment factors for each test parameter
            var nAdj = CatenaDisaggregator.GetAdjustmentFactor(pointLandform, allLandformsInComposite, "N");
            var pAdj = CatenaDisaggregator.GetAdjustmentFactor(pointLandform, allLandformsInComposite, "P");
            var kAdj = CatenaDisaggregator.GetAdjustmentFactor(pointLandform, allLandformsInComposite, "K");
            var sAdj = CatenaDisaggregator.GetAdjustmentFactor(pointLandform, allLandformsInComposite, "S");
            var omAdj = CatenaDisaggregator.GetAdjustmentFactor(pointLandform, allLandformsInComposite, "OM");

            // Create disaggregated result with adjusted values
            var disaggregated = new ConsolidatedSoilTestResult
            {
                ID = Guid.NewGuid(), // New ID for the disaggregated result
                Name = original.Name,
                ReportDate = original.ReportDate,
                OrderID = original.OrderID,
                CMPTDate = original.CMPTDate,
                SampleDepth = original.SampleDepth,
                N1 = CatenaDisaggregator.AdjustValue(original.N1, nAdj),
                N2 = CatenaDisaggregator.AdjustValue(original.N2, nAdj),
                N3 = CatenaDisaggregator.AdjustValue(original.N3, nAdj),
                NO3 = CatenaDisaggregator.AdjustValue(original.NO3, nAdj),
                NO3_SubSoil = CatenaDisaggregator.AdjustValue(original.NO3_SubSoil, nAdj),
                Total_N = CatenaDisaggregator.AdjustValue(original.Total_N, nAdj),
                NO3_0_6 = CatenaDisaggregator.AdjustValue(original.NO3_0_6, nAdj),
                NO3_6_24 = CatenaDisaggregator.AdjustValue(original.NO3_6_24, nAdj),
                P = CatenaDisaggregator.AdjustValue(original.P, pAdj),
                P_Olsen = CatenaDisaggregator.AdjustValue(original.P_Olsen, pAdj),
                P_Bray = CatenaDisaggregator.AdjustValue(original.P_Bray, pAdj),
                P_Consolidated = CatenaDisaggregator.AdjustValue(original.P_Consolidated, pAdj),
                K = CatenaDisaggregator.AdjustValue(original.K, kAdj),
                S = CatenaDisaggregator.AdjustValue(original.S, sAdj),
                OMPercent = CatenaDisaggregator.AdjustValue(original.OMPercent, omAdj),
                PH = original.PH,
                PH_Buffer = original.PH_Buffer,
                Texture = original.Texture,
                Salinity = original.Salinity,
                Cu = original.Cu,
                B = original.B,
                Mn = original.Mn,
                Zn = original.Zn,
                CL = original.CL,
                Calcium_ppm = original.Calcium_ppm,
                Magnesium_ppm = original.Magnesium_ppm,
                CEC = original.CEC,
                Na = original.Na,
                Fe = original.Fe,
                Al = original.Al,
                K_Percent = original.K_Percent,
                Mg_Percent = original.Mg_Percent,
                Ca_Percent = original.Ca_Percent,
                Na_Percent = original.Na_Percent,
                H_Percent = original.H_Percent,
                P_ConsolidatedSource = original.P_ConsolidatedSource
            };

            results.Add(disaggregated);
        }

        return results;
    }
    /// <summary>
    /// Returns null when sampling fails or the cell value is 0; any other value is mapped through
    /// LandformCodes.
    /// </summary>
    private static string? GetLandform(Point sampleLocation, GeoRaster<uint> lmCodeGeoRaster)
    {
        // The caller passes UTM easting/northing, so the raster must be georeferenced in the same
        // UTM coordinates.
        if (!RasterIntersectionApplier.TrySampleAtWorldCoordinate(
            sampleLocation.X,
            sampleLocation.Y,
            lmCodeGeoRaster,
            out uint rawValue))
        {
            return null;
        }

        // Treat "no data" as null during validation
        if (rawValue == 0)
        {
            return null;
        }
        return LandformCodes.FromNumericCode((int)rawValue);
    }
}
