/*
 * Turns a SWAT map image into a polygrid GeoRaster using the standard zone groups. The bitmap is
 * cleaned and color-translated into polygrid cells, and in the smoothed variant it is also
 * supersampled and de-jagged.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.Models.Rasters;
using JalmeDor.Core.GIS.KML;
using JalmeDor.Core.GIS.Rasters;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning;
using JalmeDor.Core.GIS.SwatMaps;
using JalmeDor.Core.GIS.SwatMaps.ColorTranslators;
using System.Collections.Generic;
using JalmeDor.Core.GIS;
using CropRecordsPCL.SwatMaps.WorkFlow;
using CropRecordsPCL.Helper;
using CropRecordsSwatMapsVectorized;
using JalmeDor.Core.GIS.Models.Polygrids;
using JalmeDor.Core.GIS.Models.Rasters;

namespace JalmeDor.Core.GIS.Maps;


public static class SwatMapConverters
{
  public static GeoRaster<PolygridCell> GetSmoothedSwatMapPolygridCellGeoRaster(GeoSKBitmap swatMap)
  {

    List<SwatZoneGroup> zoneGroups = SwatZoneGroupSetFactory.CreateSwatZoneGroupSet(SwatZoneGroupSetFactory.SwatZoneGroups.StandardZones);

    // Cleaning runs on the caller's GeoSKBitmap itself, before it is read into a raster.
    SwatMapProcessor.CleanSwatMap(swatMap);

    GeoRaster<PolygridCell> geoRasterPolygridCell = GeoRasterBuilders.FromMapAsPolygrid(
        GeoRasterBuilders.FromGeoSKBitmap(swatMap), zoneGroups
    );

    // Only the raster is replaced; the geographic bounds built from the bitmap are kept.
    geoRasterPolygridCell.Raster = SuperSampler.SuperSampleAndDeJag(geoRasterPolygridCell.Raster);

    return geoRasterPolygridCell;


  }

  public static GeoRaster<PolygridCell> GetCleanSwatMapPolygridCellGeoRaster(CRKmz swatMap)
  {
    List<SwatZoneGroup> zoneGroups = SwatZoneGroupSetFactory.CreateSwatZoneGroupSet(SwatZoneGroupSetFactory.SwatZoneGroups.StandardZones);
    // The CRKmz is wrapped in a new GeoSKBitmap, so the cleaning step works on that wrapper, and
    // this path skips supersampling.
    GeoSKBitmap gsk = new GeoSKBitmap(swatMap);
    SwatMapProcessor.CleanSwatMap(gsk);

    GeoRaster<PolygridCell> geoRasterPolygridCell = GeoRasterBuilders.FromMapAsPolygrid(
        GeoRasterBuilders.FromGeoSKBitmap(gsk), zoneGroups
    );
    return geoRasterPolygridCell;

  }

}
