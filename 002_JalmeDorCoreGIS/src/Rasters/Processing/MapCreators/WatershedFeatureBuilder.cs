/*
 * Converts classified rasters into lists of NetTopologySuite features by delegating to
 * RasterPolygonizer and collecting GetNTSFeatures into a List<IFeature>. Each method pairs a
 * raster with a schema provider that supplies the attribute names. The watershed and land-form
 * methods make the same calls and differ only in their method and parameter names.
 */
using System;
using SkiaSharp;
using CropRecordsPCL;
using CropRecordsPCL.Models.Rasters;
using CropRecordsPCL.TD;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.Operation.Polygonize;
using JalmeDor.Core.GIS.NTS;
using JalmeDor.Core.GIS.Rasters.Processing.MapCreators.CellValueAppliers;
using JalmeDor.Core.GIS.Rasters.Processing.MapCreators.FeatureSchemaProviders;
using JalmeDor.Core.GIS.Rasters.Semantics;
using JalmeDor.Core.GIS.Models.Rasters;
using JalmeDor.Core.GIS.Rasters.Vectorization;

namespace JalmeDor.Core.GIS.Rasters.Processing.MapCreators;

public static class WatershedFeatureBuilder
{
    /// <summary>
    /// Passes the farm's UTM zone and hemisphere to RasterPolygonizer.Polygonize along with the
    /// raster and the schema.
    /// </summary>
    public static List<IFeature> GetWatershedDividedFeatures<T>(GeoRaster<T> map,
        int farmUTMZone, bool farmIsNorthernHemisphere,
        IFeatureSchemaProvider<T> polygridRasterFeatureSchemaProvider)
        where T : struct, IEquatable<T>
    {
        return RasterPolygonizer.Polygonize(map, farmUTMZone, farmIsNorthernHemisphere, polygridRasterFeatureSchemaProvider)
            .GetNTSFeatures().ToList();
    }

    /// <summary>
    /// Calls RasterPolygonizer.PolygonizeCellTransformed, which takes no UTM zone or hemisphere,
    /// only the raster and the schema.
    /// </summary>
    public static List<IFeature> GetWatershedDividedFeaturesCellTransformed<T>(GeoRaster<T> map,
        IFeatureSchemaProvider<T> polygridRasterFeatureSchemaProvider)
        where T : struct, IEquatable<T>
    {
        return RasterPolygonizer.PolygonizeCellTransformed(map, polygridRasterFeatureSchemaProvider)
            .GetNTSFeatures().ToList();
    }

    /// <summary>
    /// Makes the same call as GetWatershedDividedFeatures; the schema provider decides which
    /// attributes the features carry.
    /// </summary>
    public static List<IFeature> GetLandFormsDividedFeatures<T>(GeoRaster<T> map,
        int farmUTMZone, bool farmIsNorthernHemisphere,
        IFeatureSchemaProvider<T> landformWaterRasterFeatureSchemaProvider)
        where T : struct, IEquatable<T>
    {
        return RasterPolygonizer.Polygonize(map, farmUTMZone, farmIsNorthernHemisphere, landformWaterRasterFeatureSchemaProvider)
            .GetNTSFeatures().ToList();
    }

    /// <summary>
    /// Makes the same call as GetWatershedDividedFeaturesCellTransformed, here with the land-form
    /// schema provider.
    /// </summary>
    public static List<IFeature> GetLandFormsDividedFeaturesCellTransformed<T>(GeoRaster<T> map,
        IFeatureSchemaProvider<T> landformWaterRasterFeatureSchemaProvider)
        where T : struct, IEquatable<T>
    {
        return RasterPolygonizer.PolygonizeCellTransformed(map, landformWaterRasterFeatureSchemaProvider)
            .GetNTSFeatures().ToList();
    }
}
