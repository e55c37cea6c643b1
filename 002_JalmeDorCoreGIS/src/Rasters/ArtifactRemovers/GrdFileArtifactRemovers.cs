/*
 * Cleans small colour islands out of a grid. It renders the grid's values to a bitmap through the
 * grid's colour mapping, runs the bitmap island remover keyed on colorKey, and maps each changed,
 * non-transparent pixel back to a value. That value is written into the array read from the map.
 */
using CropRecordsPCL;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.Models.Rasters;
using LandMapRLibrary;
using SkiaSharp;
using System;

namespace JalmeDor.Core.GIS.Rasters.ArtifactRemovers
{
    public static class GrdFileArtifactRemovers
    {
        public static void RemoveColorIslands(this CropRecordsPCL.GIS.MultiKMZExport.GrdFile grdFile, int cellSquareRemovalSize, SKColor colorKey)
        {
            float[] grdMapValues = grdFile.Map.GetMapValues();
            SKBitmap bitmap = new SKBitmap(grdFile.Nx, grdFile.Ny);
            SKColor[] pixels = bitmap.Pixels;
            // The bitmap is Nx by Ny but the loops run over the map's length, so the two sizes
            // must match.
            for (int i = 0; i < grdMapValues.Length; i++)
            {
                pixels[i] = grdFile.GetSKColor(grdMapValues[i]);
            }
            bitmap.Pixels = pixels;

            SKBitmapArtifactRemovers.RemoveColorIslands(bitmap, cellSquareRemovalSize, colorKey);

            SKColor[] updatedPixels = bitmap.Pixels;
            for (int i = 0; i < grdMapValues.Length; i++)
            {
                // Pixels left transparent by the remover, and pixels it did not change, keep their
                // original values.
                if (updatedPixels[i].Alpha != 0)
                {
                    if (pixels[i] != updatedPixels[i])
                    {
                        float updatedValue = GetFloatFromColor(grdFile, updatedPixels[i]);
                        grdMapValues[i] = updatedValue;
                    }
                }
            }
        }

        private static float GetFloatFromColor(GrdFile grdFile, SKColor color)
        {
            int firstIndex = grdFile.ColorGroups.IndexOf(color);
            int lastIndex = grdFile.ColorGroups.LastIndexOf(color);
            // Takes the midpoint of the colour's first and last positions in ColorGroups and
            // scales it linearly between Zlo and Zhi. With 11 groups, the colour at positions 4 to
            // 6, Zlo 0 and Zhi 100, the index is 5 and the value is 50. A colour missing from
            // ColorGroups gives index -1 and a value below Zlo.
            int index = (firstIndex + lastIndex) / 2;
            double percentOfStops = index / ((double)grdFile.ColorGroups.Count - 1);
            double rangeOfValues = grdFile.Zhi - grdFile.Zlo;
            return (float)((percentOfStops * rangeOfValues) + grdFile.Zlo);
        }
    }
}
