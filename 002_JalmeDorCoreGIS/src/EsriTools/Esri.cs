/*
 * Turns either a WKT string or a KMZ zone image into a shapefile. Both KMZ paths convert the image
 * into a polygrid raster, polygonize it into features with a "ZoneID" attribute schema, and export
 * the result. The smoothed path also runs the feature-collection smoother before export.
 */
using CropRecordsPCL.GIS;
using JalmeDor.Core.GIS.Features;
using JalmeDor.Core.GIS.NTS;
using JalmeDor.Core.GIS.Rasters.Processing.MapCreators.FeatureSchemaProviders;
using JalmeDor.Core.GIS.Rasters.Vectorization;

namespace JalmeDor.Core.GIS.EsriTools
{
    public class Esri : IEsri
    {

        public void CreateShapeFile(string wkt, string destinationPath, string featureAttributeName)
        {
            EsriManagerNetTopologySuite.CreateShapeFile(wkt, destinationPath, featureAttributeName);
        }

        public void CreateSwatMapShapeFile(CRKmz kmz, string destinationPath)
        {
            var polygrid = Maps.SwatMapConverters.GetCleanSwatMapPolygridCellGeoRaster(kmz);

            var featureCollection = RasterPolygonizer.Polygonize(
                polygrid,
                new PolygridCellCustomFeatureSchemaProvider("ZoneID"));

            GISFeatureCollectionShapeFileExporter.ExportToShapefile(featureCollection, destinationPath);

        }

        public void CreateSmoothedSwatMapShapeFile(CRKmz kmz, string destinationPath)
        {
            var polygrid = Maps.SwatMapConverters.GetSmoothedSwatMapPolygridCellGeoRaster(new GeoSKBitmap(kmz));

            var featureCollection = RasterPolygonizer.Polygonize(
                polygrid,
                new PolygridCellCustomFeatureSchemaProvider("ZoneID"));

            // The smoother returns false when any of its passes keeps no feature with a positive
            // integer zone id; the unsmoothed polygons are then exported instead.
            if (GISFeatureCollectionSmoother.TrySmoothFeatureCollection(featureCollection, out var smoothed))
            { 
                featureCollection = smoothed;
            }           
            GISFeatureCollectionShapeFileExporter.ExportToShapefile(featureCollection, destinationPath);
        }
    }
}
