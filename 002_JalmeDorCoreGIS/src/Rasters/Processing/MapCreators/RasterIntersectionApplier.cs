/*
 * Stamps a uint overlay raster onto a georeferenced target raster. ApplySampledOverlay takes a
 * snapshot of the target and clears it. For each cell that was not empty, TrySampleOverlay maps
 * the cell's pixel centre to world coordinates, and TrySampleAtWorldCoordinate looks that point up
 * in the overlay. An ICellValueApplier then merges the 16-bit-masked value into the original cell.
 * Cells that were empty, or whose centre lies outside the overlay, end up as default(T).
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

namespace JalmeDor.Core.GIS.Rasters.Processing.MapCreators;

public static class RasterIntersectionApplier
{
    public static void ApplySampledOverlay<T>(GeoRaster<T> target,
        GeoRaster<uint> overlay,
        ICellValueApplier<T> applier)
    {
        var isEmpty = EmptyCheck<T>.IsEmpty;
        // The snapshot must be taken before the clear, because the loop reads the original values
        // while it writes results; after Array.Clear, every cell the loop skips stays default(T).
        var originalCells = (T[])target.Raster.Cells.Clone();
        Array.Clear(target.Raster.Cells, 0, target.Raster.Cells.Length);

        for (var y = 0; y < target.Raster.Height; y++)
        {
            for (var x = 0; x < target.Raster.Width; x++)
            {
                var idx = y * target.Raster.Width + x;
                var cell = originalCells[idx];

                if (isEmpty(cell)) continue;
                if (!TrySampleOverlay(x, y, target, overlay, out var overlayValue)) continue;

                target.Raster.Cells[idx] = applier.ApplyToCell(cell, overlayValue);
            }
        }
    }

    public static bool TrySampleOverlay<T>(double targetX,
        double targetY,
        GeoRaster<T> target,
        GeoRaster<uint> overlay,
        out uint value)
    {
        // Pixel index maps onto the extent at cell centres, so x=0 gives the centre of the West
        // column and x=Width-1 the centre of the East column.
        var easting = ((targetX + 0.5) / target.Raster.Width) * (target.LongitudeEast - target.LongitudeWest) + target.LongitudeWest;
        var northing = ((targetY + 0.5) / target.Raster.Height) * (target.LatitudeNorth - target.LatitudeSouth) + target.LatitudeSouth;
        if (!TrySampleAtWorldCoordinate(easting, northing, overlay, out value)) return false;
        // Only the low 16 bits reach the applier, so an overlay value of 0x00010005 is applied as
        // 5.
        value &= 0xFFFFu;
        return true;
    }

    public static bool TrySampleAtWorldCoordinate<T>(double easting, double northing, GeoRaster<T> raster, out T value)
    {
        var uv = GeometryHelperGeneric.GetUVAtRealWorldPosition(easting, northing,
            raster.LatitudeNorth, raster.LatitudeSouth, raster.LongitudeWest, raster.LongitudeEast);

        // The UV position is scaled by the raster size and floored to a cell index. With a width
        // of 8, a uv.X of 0.3 gives column 2, and a uv.X of exactly 1.0 gives 8, which the range
        // check rejects.
        var overlayX = (int)Math.Floor(uv.X * raster.Raster.Width);
        var overlayY = (int)Math.Floor(uv.Y * raster.Raster.Height);

        if (overlayX < 0 || overlayX >= raster.Raster.Width ||
            overlayY < 0 || overlayY >= raster.Raster.Height)
        {
            value = default;
            return false;
        }

        value = raster.Raster.Cells[overlayY * raster.Raster.Width + overlayX];
        return true;
    }
}
