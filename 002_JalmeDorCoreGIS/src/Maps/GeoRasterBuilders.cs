/*
 * Builds GeoRaster instances, each pairing a raster of cells with north, south, west and east
 * bounds. The GRD builder fills a row-major uint raster from a grid file's zone values. The other
 * builders convert a color raster or a uint raster into another cell type and copy the source
 * bounds unchanged.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.Models.Rasters;
using SkiaSharp;
using JalmeDor.Core.GIS.KML;
using JalmeDor.Core.GIS.Rasters;
using JalmeDor.Core.GIS.Rasters.Processing.Partitioning;
using JalmeDor.Core.GIS.SwatMaps;
using JalmeDor.Core.GIS.SwatMaps.ColorTranslators;
using System.Collections.Generic;
using System.Linq;
using JalmeDor.Core.GIS.Models.Identifiers;
using JalmeDor.Core.GIS.Models.Polygrids;
using JalmeDor.Core.GIS.Models.Rasters;


namespace JalmeDor.Core.GIS.Maps;


public static class GeoRasterBuilders
{
  /// <summary>
  /// Creates a SwatMapGeoRaster from a SWAT GRD file, using a specified null value to represent empty cells.
  /// </summary>
  public static GeoRaster<uint> GetSwatMapGeoRasterFromSwatGrdFile(GrdFile swatGrdFile, float nullValue)
  {
    // The flip flag is set when Yres is negative, and the returned array is read below as [column,
    // row].
    float[,] hydrantArray = swatGrdFile.CreateGridArray(0, swatGrdFile.Yres < 0);
    uint[] swatMapCellsArray = new uint[swatGrdFile.Nx * swatGrdFile.Ny];

    for (int j = 0; j < swatGrdFile.Ny; j++)
    {
      for (int i = 0; i < swatGrdFile.Nx; i++)
      {
        float value = hydrantArray[i, j];
        // Cells equal to nullValue are skipped and keep the uint default of 0.
        if (value != nullValue)
        {
          // The zone is cast to byte before it is stored, so stored zones lie in 0 to 255 even
          // though the raster holds uint.
          byte zone = (byte) swatGrdFile.GetZone(value);
          // The layout is row-major: with Nx = 4, column 1 of row 2 lands at index 2 * 4 + 1 = 9.
          swatMapCellsArray[j * swatGrdFile.Nx + i] = zone;
        }
      }
    };

    // Yhi becomes north, Ylo south, Xlo west and Xhi east.
    return new GeoRaster<uint>(new Raster<uint>(swatMapCellsArray, swatGrdFile.Nx, swatGrdFile.Ny), swatGrdFile.Yhi, swatGrdFile.Ylo, swatGrdFile.Xlo, swatGrdFile.Xhi);

  }


  public static GeoRaster<SKColor> FromGeoSKBitmap(GeoSKBitmap map)
  {
    return new GeoRaster<SKColor>(
        RasterBuilders.FromBitmap(map.Bitmap),
        map.LatitudeNorth,
        map.LatitudeSouth,
        map.LongitudeWest,
        map.LongitudeEast
    );
  }

  public static GeoRaster<PolygridCell> FromSKColorGeoRasterAsPolygrid(GeoRaster<SKColor> geoRaster)
  {
    return new GeoRaster<PolygridCell>(
        RasterBuilders.FromSKColorRasterAsPolygrid(geoRaster.Raster),
        geoRaster.LatitudeNorth,
        geoRaster.LatitudeSouth,
        geoRaster.LongitudeWest,
        geoRaster.LongitudeEast
    );
  }


  public static GeoRaster<SpatialPartitioningCell<ZoneID>> BuildFromColorRasterAsPartitionedZoneIDGeoRaster(GeoRaster<SKColor> geoRaster)
  {
    return new GeoRaster<SpatialPartitioningCell<ZoneID>>(
        RasterBuilders.BuildFromColorRasterAsPartitionedZoneIDRaster(geoRaster.Raster),
        geoRaster.LatitudeNorth,
        geoRaster.LatitudeSouth,
        geoRaster.LongitudeWest,
        geoRaster.LongitudeEast
    );
  }

  public static GeoRaster<SpatialPartitioningCell<ZoneID>> BuildFromUintGeoRasterAsPartitionedZoneIDGeoRaster(GeoRaster<uint> geoRaster)
  {
    return new GeoRaster<SpatialPartitioningCell<ZoneID>>(
        new Raster<SpatialPartitioningCell<ZoneID>>(PartitionedZoneIDCellConvertors.FromUints(geoRaster.Raster.Cells), geoRaster.Raster.Width, geoRaster.Raster.Height),
        geoRaster.LatitudeNorth,
        geoRaster.LatitudeSouth,
        geoRaster.LongitudeWest,
        geoRaster.LongitudeEast
    );
  }


  /// <summary>
  /// Colors are first translated through the zone groups, and each translated color then becomes a
  /// PolygridCell. Width and height come from the source map's raster.
  /// </summary>
  public static GeoRaster<PolygridCell> FromMapAsPolygrid(GeoRaster<SKColor> map, List<SwatZoneGroup> zoneGroups)
  {
    ZoneGroupColorTranslator zgct = new ZoneGroupColorTranslator(zoneGroups);
    return new GeoRaster<PolygridCell>(
        new Raster<PolygridCell>(PolygridCellConvertors.FromSKColors(SwatMapProcessor.GetColorTranslatedRaster(map, zgct).Cells), map.Raster.Width, map.Raster.Height),
        map.LatitudeNorth,
        map.LatitudeSouth,
        map.LongitudeWest,
        map.LongitudeEast
    );
  }

}
