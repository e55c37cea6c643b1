/*
 * Collects sample regions for a polygrid. The polygrid is turned into watershed-divided features,
 * and each feature's envelope becomes inclusive cell bounds paired with a PolygridCell built from
 * its attributes. The detector then runs feature by feature over one shared scratch bitmap, and
 * the per-feature lists are flattened. Because the bitmap is shared, features earlier in the list
 * claim space first.
 */
using JalmeDor.Core.GIS.SwatMaps;
using CropRecordsPCL.Models.Rasters;
using JalmeDor.Core.GIS.Rasters.Processing;
using JalmeDor.Core.GIS.KML;
using CropRecordsPCL.GIS;
using SkiaSharp;
using System.Collections.Concurrent;
using System.Drawing;
using CropRecordsPCL;
using JalmeDor.Core.GIS.Rasters.Processing.MapCreators;
using JalmeDor.Core.GIS.Rasters.Processing.MapCreators.FeatureSchemaProviders;
using NetTopologySuite.Features;
using JalmeDor.Core.GIS.Models.Polygrids;
using JalmeDor.Core.GIS.Models.Rasters;

namespace JalmeDor.Core.GIS.SamplePointsCreators
{
    public static class SampleRegionFinder
    {
        /// <summary>
        /// Caps the radius of the disc drawn on the scratch bitmap, which bounds how far one kept
        /// region blocks others.
        /// </summary>
        public const int MaxSignificantSampleRegionSize = 64;
        /// <summary>
        /// A candidate needs a largest-circle radius of at least this many cells.
        /// </summary>
        public const int MinSampleRegionSize = 2;


        public static List<SampleRegion> GetSampleRegions(GeoRaster<PolygridCell> polygrid, bool prioritizeLargeRegions)
        {
            var featureBounds = GetPolygridFeatureBounds(WatershedFeatureBuilder.GetWatershedDividedFeaturesCellTransformed(polygrid, new PolygridCellFeatureSchemaProvider()));

            // Collect sample regions for each zone
            List<List<SampleRegion>> zoneSampleRegions = GetFeatureSampleRegions(polygrid.Raster, featureBounds, prioritizeLargeRegions);

            // Flatten
            List<SampleRegion> sampleRegions = new();

            // Feature order is kept, so the flattened list stays grouped by feature in processing
            // order.
            foreach (var zoneSampleRegion in zoneSampleRegions)
            {
                sampleRegions.AddRange(zoneSampleRegion);
            }

            return sampleRegions;
        }

        private static List<(CRBoundsPoint bounds, PolygridCell feature)> GetPolygridFeatureBounds(List<IFeature> features)
        {
            List<(CRBoundsPoint bounds, PolygridCell feature)> featuresBounds = new List<(CRBoundsPoint bounds, PolygridCell feature)>();

            foreach (var geoFeature in features)
            {
                // An unparsable value leaves the ID at 0 instead of throwing.
                uint.TryParse(geoFeature.Attributes["ZoneID"].ToString(), out uint zoneID);
                uint.TryParse(geoFeature.Attributes["LandFormID"].ToString(), out uint landFormID);
                uint.TryParse(geoFeature.Attributes["WatershedI"].ToString(), out uint watershedI);

                PolygridCell feature = new PolygridCell(zoneID, watershedI, landFormID);

                var envelope = geoFeature.Geometry.EnvelopeInternal;

                CRBoundsPoint bounds = new CRBoundsPoint();

                bounds.AddPoint(new Point((int)envelope.MinX, (int)envelope.MinY));
                // The detector loops up to Max inclusively, so the envelope's upper edges are
                // turned into last-cell indices: an envelope from 3 to 7 covers cells 3 to 6. The
                // int casts truncate fractional edges.
                bounds.AddPoint(new Point((int)envelope.MaxX - 1, (int)envelope.MaxY - 1));

                featuresBounds.Add((bounds, feature));
            }

            return featuresBounds;
        }

        private static List<List<SampleRegion>> GetFeatureSampleRegions<T>(Raster<T> raster, List<(CRBoundsPoint bounds, T feature)> featuresBounds, bool prioritizeLargeRegions) where T : IEquatable<T>
        {
            List<List<SampleRegion>> featureSampleRegions = new List<List<SampleRegion>>();

            // The bitmap matches the raster size so that region centres can be tested at their
            // raster coordinates.
            using (SKBitmap uniqueScratchPadBitmap = new SKBitmap(raster.Width, raster.Height, false))
            {
                // Black marks unclaimed cells; the detector keeps a region only while its centre
                // pixel is still black.
                uniqueScratchPadBitmap.Erase(SKColors.Black);

                for (int i = 0; i < featuresBounds.Count; i++)
                {
                    var (featureBounds, feature) = featuresBounds[i];

                    List<SampleRegion> zoneSampleRegions = SampleRegionDetector.GetUniqueSampleRegionsForFeature(raster, featureBounds, feature, MinSampleRegionSize, MaxSignificantSampleRegionSize, prioritizeLargeRegions, uniqueScratchPadBitmap);

                    featureSampleRegions.Add(zoneSampleRegions);
                }
            }

            return featureSampleRegions;
        }
    }
}
