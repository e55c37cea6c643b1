/*
 * Builds a 3D-scene LayerSet from a list of layer files, reusing Layer objects that earlier calls
 * left in a shared cache. First the elevation grid's UTM corners are converted to latitude and
 * longitude bounds. Every layer is built within those bounds. Next the cache is checked or
 * refreshed for each file in parallel. Finally the cached layers are gathered back in input order,
 * and only layers that carry content are handed to the LayerSet.
 */
using CropRecordsClientDB;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.MultiKMZExport;
using CropRecordsPCL.TD;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using SkiaSharp;

namespace DalbeZo.Views.FieldMapsBlazor3D
{
    public static class LayerSetCreator
    {
        public static LayerSet CreateLayerSet(
            ConcurrentDictionary<string, Layer> layerCache,
            List<(string, uint)> layerFiles,
            int farmUtmZone,
            bool farmIsNorthernHemisphere,
            GrdFile elevationGrid,
            SKColor sceneBackgroundColor)
        {
            // The layer list is fully built before the LayerSet exists. SetLayers then receives
            // the finished list together with the farm's UTM zone and hemisphere.
            List<Layer> layers = CreateLayerList(layerCache, layerFiles, elevationGrid, farmUtmZone, farmIsNorthernHemisphere, sceneBackgroundColor);

            var layerSet = new LayerSet(true);

            layerSet.SetLayers(layers, farmUtmZone, farmIsNorthernHemisphere);

            return layerSet;
        }

        private static List<Layer> CreateLayerList(
            ConcurrentDictionary<string, Layer> layerCache,
            List<(string, uint)> layerFiles,
            GrdFile grid,
            int farmUtmZone,
            bool farmIsNorthernHemisphere,
            SKColor sceneBackgroundColor)
        {
            // Converting the grid's low and high corners gives the bounds shared by every layer.
            // The Xlo,Ylo corner supplies the minimum latitude and longitude, and the Xhi,Yhi
            // corner supplies the maximum.
            LatLngUTMConverter UTMConverter = new LatLngUTMConverter();

            CRLatLon latLonMinimum = UTMConverter.convertUtmToLatLng(grid.Xlo, grid.Ylo, farmUtmZone, farmIsNorthernHemisphere);
            CRLatLon latLonMaximum = UTMConverter.convertUtmToLatLng(grid.Xhi, grid.Yhi, farmUtmZone, farmIsNorthernHemisphere);

            Parallel.ForEach(layerFiles, layerFile =>
            {
                Layer? layer = null;

                // The cache is keyed by file path. A cached layer is reused only while the file's
                // last write time on disk still equals the one stored on the layer.
                if (layerCache.TryGetValue(layerFile.Item1, out layer))
                {
                    DateTime currentWriteTime = File.GetLastWriteTime(layerFile.Item1);

                    if (currentWriteTime != layer.LastWriteTime)
                    {
                        // The bounds are passed as maximum latitude, minimum latitude, minimum
                        // longitude, then maximum longitude.
                        layer = new Layer(layerFile.Item1, layerFile.Item2, sceneBackgroundColor, latLonMaximum.Lat, latLonMinimum.Lat, latLonMinimum.Lon, latLonMaximum.Lon);

                        layerCache[layerFile.Item1] = layer;
                    }
                    else
                    {
                        // An unchanged file keeps its cached layer. Only the opacity from the
                        // tuple's second item is applied to it.
                        layer.Opacity = layerFile.Item2;
                    }
                }
                else
                {
                    layer = new Layer(layerFile.Item1, layerFile.Item2, sceneBackgroundColor, latLonMaximum.Lat, latLonMinimum.Lat, latLonMinimum.Lon, latLonMaximum.Lon);

                    // TryAdd returns false when another entry for the same path is already in the
                    // cache. That can happen when the same path appears twice in layerFiles. The
                    // failure ends in an exception, which Parallel.ForEach surfaces as an
                    // AggregateException.
                    if (!layerCache.TryAdd(layerFile.Item1, layer))
                    {
                        throw new Exception("Attempted to add duplicate layer");
                    }
                }
            });

            List<Layer> layerList = new List<Layer>();

            // This pass walks layerFiles in order, not in the order the parallel loop finished, so
            // the result keeps the caller's ordering. Layers with neither a texture image nor any
            // flags are left out.
            foreach (var layerFile in layerFiles)
            {
                var layer = layerCache[layerFile.Item1];

                if (layer.TextureImage != null || layer.Flags.Count > 0)
                {
                    layerList.Add(layer);
                }
            }

            return layerList;
        }
    }
}
