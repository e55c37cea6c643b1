/*
 * Float version of the overlay sampler: each target cell is replaced outright with the overlay
 * value under its cell centre, with no applier and no bit mask. The target is updated in place,
 * not cleared. Cells judged empty by EmptyCheck<T>, cells holding NullNormalizer.StandardNull, and
 * cells whose centre falls outside the overlay all keep their current value.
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

public static class RasterIntersectionApplierFloat
{
    public static void ApplySampledOverlay<T>(GeoRaster<float> target,
        GeoRaster<float> overlay)
    {
        var isEmpty = EmptyCheck<T>.IsEmpty;
        var originalCells = (T[])target.Raster.Cells.Clone();

        for (var y = 0; y < target.Raster.Height; y++)
        {
            for (var x = 0; x < target.Raster.Width; x++)
            {
                // Row-major index: cell (x, y) is at y * Width + x.
                var idx = y * target.Raster.Width + x;
                var cell = originalCells[idx];
                var existing = target.Raster.Cells[idx];

                if (isEmpty(cell)) continue;
                // Cells that already hold the standard null marker stay as no-data instead of
                // being filled from the overlay.
                if (existing == NullNormalizer.StandardNull) continue;
                if (!TrySampleOverlay(x, y, target, overlay, out var overlayValue)) continue;

                target.Raster.Cells[idx] = overlayValue;
            }
        }
    }

    public static bool TrySampleOverlay<T>(double targetX,
        double targetY,
        GeoRaster<T> target,
        GeoRaster<float> overlay,
        out float value)
    {
        // Uses the same cell-centre pixel-to-world mapping as the uint version. The target is not
        // cleared here, so cells that are skipped keep their values.
        var easting = ((targetX + 0.5) / target.Raster.Width) * (target.LongitudeEast - target.LongitudeWest) + target.LongitudeWest;
        var northing = ((targetY + 0.5) / target.Raster.Height) * (target.LatitudeNorth - target.LatitudeSouth) + target.LatitudeSouth;

        var uv = GeometryHelperGeneric.GetUVAtRealWorldPosition(easting, northing,
            overlay.LatitudeNorth, overlay.LatitudeSouth, overlay.LongitudeWest, overlay.LongitudeEast);

        // The same floor-and-range step as TrySampleAtWorldCoordinate, done inline against the
        // overlay. A miss returns false with a value of 0f, and the caller then leaves the cell
        // alone.
        var overlayX = (int)Math.Floor(uv.X * overlay.Raster.Width);
        var overlayY = (int)Math.Floor(uv.Y * overlay.Raster.Height);

        if (overlayX < 0 || overlayX >= overlay.Raster.Width ||
            overlayY < 0 || overlayY >= overlay.Raster.Height) { value = 0f; return false; }

        value = overlay.Raster.Cells[overlayY * overlay.Raster.Width + overlayX];
        return true;
    }
}
