/*
 * Merges a list of geo-referenced layers into one RGBA ImageBuffer and gathers their legend
 * images. CreateLayeredSurfaceImage records textured layers in the static LayerCache by path,
 * optionally reverses the order and picks the last textured layer as TopLayer. GetLayerSetBounds
 * collects every textured layer's corners in TopLayer's coordinate system, and
 * InflateLayerToBounds grows TopLayer's texture to cover them. CreateLayeredSurfaceImageInternal
 * then samples the other layers at each output pixel's real-world position and blends them under
 * TopLayer. A failure while compositing is logged and replaced by a dummy image.
 */
using CropRecordsPCL.GIS;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;

namespace CropRecordsPCL.TD
{
    /// <summary>
    /// A manager of image layers.
    /// </summary>
    public class LayerSet : UrhoSkiaBase
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Shared by every LayerSet and keyed by LayerPath; only layers with a texture are entered.
        /// ReleaseCacheResources disposes its layers and empties it.
        /// </summary>
        public static ConcurrentDictionary<string, Layer> LayerCache { get; } = new ConcurrentDictionary<string, Layer>();

        private bool isDisposed;

        /// <summary>
        /// Chosen by CreateLayeredSurfaceImage before bounds are gathered, and read by both
        /// GetLayerSetBounds and the compositing. It stays null when no layer has a texture.
        /// </summary>
        public Layer TopLayer { get; private set; }
        public int FarmUTMZone { get; private set; }
        public bool FarmIsNorthernHemisphere { get; private set; }
        public bool ReverseLayerOrder { get; private set; }
        /// <summary>
        /// Sets the color of output pixels that nothing covers: transparent black when true, opaque
        /// white when false.
        /// </summary>
        public bool PreserveOpacity { get; set; }
        public List<ImageBuffer> LegendImages { get; set; } = new List<ImageBuffer>();
        public List<Layer> Layers { get; private set; } = new List<Layer>();

        public LayerSet(bool reverseLayerOrder = true)
        {
            ReverseLayerOrder = reverseLayerOrder;
        }

        public LayerSet(List<Layer> layers, int farmUtmZone, bool farmIsNorthernHemisphere, bool reverseLayerOrder = true)
        {
            ReverseLayerOrder = reverseLayerOrder;

            SetLayers(layers, farmUtmZone, farmIsNorthernHemisphere);
        }

        ~LayerSet()
        {
            Dispose(false);
        }

        /// <summary>
        /// Sets all layers and farm location info.
        /// </summary>
        public void SetLayers(List<Layer> layers, int farmUtmZone, bool farmIsNorthernHemisphere)
        {
            // Keeps the caller's list object rather than a copy; Dispose later disposes every
            // layer in it.
            Layers = layers;
            FarmUTMZone = farmUtmZone;
            FarmIsNorthernHemisphere = farmIsNorthernHemisphere;
        }

        public ImageBuffer CreateLayeredSurfaceImage()
        {
            // Cleared first so that repeated calls don't pile up legends from earlier composites.
            LegendImages.Clear();

            ImageBuffer image;

            if (Layers.Count > 0)
            {
                List<Layer> allLayers = new List<Layer>();

                foreach (Layer layer in Layers)
                {
                    if (layer.TextureImage != null)
                    {
                        // A cached entry is replaced by the incoming layer when that layer's
                        // recorded write time no longer matches the file on disk, or when its
                        // opacity differs from the cached one. Compositing below always uses the
                        // incoming layer.
                        if (LayerCache.TryGetValue(layer.LayerPath, out Layer cachedLayer))
                        {
                            DateTime currentWriteTime = File.GetLastWriteTime(layer.LayerPath);

                            if (layer.LastWriteTime != currentWriteTime || layer.Opacity != cachedLayer.Opacity)
                            {
                                LayerCache[layer.LayerPath] = layer;
                            }
                        }
                        else if (!LayerCache.TryAdd(layer.LayerPath, layer))
                        {
                            // TryGetValue has just missed, so TryAdd fails only if another caller
                            // added the same path in between.
                            throw new Exception("Attempted to add duplicate layer");
                        }
                    }

                    allLayers.Add(layer);
                }

                // Reversing decides TopLayer, because the scan below takes the last textured
                // entry. Layers [A, B, C] become [C, B, A] and A ends up on top; without
                // reversing, C does.
                if (ReverseLayerOrder)
                {
                    allLayers.Reverse();
                }

                if (allLayers.Count > 0)
                {
                    int graphicsLayersCount = 0;

                    TopLayer = null;
                    // Counts textured layers while searching from the end. Untextured layers stay
                    // in allLayers so their legends are still collected.
                    for (int i = allLayers.Count - 1; i >= 0; i--)
                    {
                        if (allLayers[i].TextureImage != null)
                        {
                            if (TopLayer == null)
                            {
                                TopLayer = allLayers[i];
                            }
                            graphicsLayersCount++;
                        }
                    }

                    // With no textured layers, GetLayerSetBounds never reads TopLayer, so a null
                    // TopLayer does no harm here.
                    CRBounds layerSetBounds = GetLayerSetBounds(allLayers);

                    try
                    {
                        image = CreateLayeredSurfaceImageInternal(allLayers, graphicsLayersCount, layerSetBounds);
                    }
                    catch (Exception ex)
                    {
                        // Errors such as the size cap in InflateLayerToBounds end up here and
                        // yield a dummy image instead of propagating.
                        logger.Error(ex.ToString());
                        image = DummyImageCreator.InitializeDummyImageBuffer();
                    }
                }
                else
                {
                    image = DummyImageCreator.InitializeDummyImageBuffer();
                }
            }
            else
            {
                image = DummyImageCreator.InitializeDummyImageBuffer();
            }

            return image;
        }

        private ImageBuffer CreateLayeredSurfaceImageInternal(List<Layer> layers, int graphicalLayersCount, CRBounds layerSetBounds)
        {
            ImageBuffer image;

            if (graphicalLayersCount > 0)
            {
                // TopLayer's inflated texture fixes the output grid: its size becomes the image
                // size, and its bounds map rows and columns to positions.
                InflateLayerToBounds(TopLayer, layerSetBounds);

                if (graphicalLayersCount > 1)
                {
                    image = new ImageBuffer(new byte[TopLayer.TextureImage.Width * TopLayer.TextureImage.Height * 4], TopLayer.TextureImage.Width, TopLayer.TextureImage.Height);

                    for (int i = 0; i < image.Height; i++)
                    {
                        // Row centers run from north to south: with height 100, row 0 sits at
                        // 0.995 of the span above the south edge and row 99 at 0.005.
                        double latScale = TopLayer.LatitudeSouth + ((image.Height - (i + 0.5)) / image.Height) * (TopLayer.LatitudeNorth - TopLayer.LatitudeSouth);

                        for (int j = 0; j < image.Width; j++)
                        {
                            double lonScale = TopLayer.LongitudeWest + ((j + 0.5) / image.Width) * (TopLayer.LongitudeEast - TopLayer.LongitudeWest);

                            byte[] topLayerPixel = TopLayer.TextureImage.GetPixel(j, i);

                            // Starts as transparent black. Its alpha stays 0 only while no lower
                            // layer has contributed, since every contribution leaves a nonzero
                            // alpha.
                            byte[] pixel = new byte[4];
                            // Every textured layer except TopLayer is blended here; TopLayer is
                            // applied last.
                            for (int k = 0; k < layers.Count; k++)
                            {
                                if (layers[k].TextureImage != null && layers[k] != TopLayer)
                                {
                                    // The position is expressed in TopLayer's system, as given by
                                    // TopLayer.IsUTM, and the farm zone and hemisphere are passed
                                    // along with it.
                                    byte[] candidatePixel = layers[k].GetPixelAtRealWorldPosition(lonScale, latScale, TopLayer.IsUTM, FarmUTMZone, FarmIsNorthernHemisphere);

                                    // Opacity is a percentage and is multiplied by the sample's
                                    // alpha. Opacity 50 with alpha 255 gives 0.5, and opacity 80
                                    // with alpha 128 gives about 0.4.
                                    float layerOpacity = (layers[k].Opacity / 100.0f);
                                    float candidateAlpha = candidatePixel[3] / 255.0f;
                                    float candidateOpacity = layerOpacity * candidateAlpha;

                                    //Blend pixels if layer is not 100%
                                    if (candidateOpacity < 1.0f)
                                    {
                                        // Contributions below 0.01 are skipped, and those from
                                        // 0.01 up to just under 1 are blended over what earlier
                                        // layers left. A layer later in the list therefore lands
                                        // on top of earlier ones.
                                        if (candidateOpacity >= 0.01)
                                        {
                                            pixel = ApplyPixel(pixel, candidatePixel, candidateOpacity);
                                        }
                                    }
                                    else //Just use pixel when at 100%
                                    {
                                        // A sample whose combined opacity reaches 1 replaces the
                                        // result outright, hiding every earlier layer at this
                                        // position.
                                        pixel = candidatePixel;
                                    }
                                }
                            }

                            float topOpacity = topLayerPixel[3] / 255.0f;
                            float topLayerOpacity = (TopLayer.Opacity / 100.0f) * topOpacity;

                            // A pixel counts as uncovered only when no lower layer contributed and
                            // the top contribution is 0, because the top sample is transparent or
                            // the top layer's opacity is 0.
                            if (pixel[3] == 0 && topLayerOpacity == 0)
                            {
                                pixel = PreserveOpacity ? new byte[] { 0x00, 0x00, 0x00, 0x00 } : new byte[] { 0xFF, 0xFF, 0xFF, 0xFF };
                            }
                            else //Blend pixels if layer is not 100%
                            {
                                // When topLayerOpacity is 0, this keeps the color and just forces
                                // alpha to 255.
                                pixel = ApplyPixel(pixel, topLayerPixel, topLayerOpacity);
                            }

                            image.SetPixel(j, i, pixel);
                        }
                    }
                }
                else
                {
                    // A single textured layer is returned as TopLayer's own inflated buffer, with
                    // no per-pixel pass.
                    image = TopLayer.TextureImage;
                }
            }
            else //No layers, just initialize blank background
            {
                image = DummyImageCreator.InitializeDummyImageBuffer();
            }

            // Legends follow the possibly reversed order, with each layer's logo followed by its
            // legend.
            foreach (Layer layer in layers)
            {
                if (layer.LogoImage != null)
                {
                    LegendImages.Add(layer.LogoImage);
                }

                if (layer.LegendImage != null)
                {
                    LegendImages.Add(layer.LegendImage);
                }
            }

            //Only need the first copyright, the rest are dups.
            foreach (Layer layer in layers)
            {
                if (layer.CopyrightImage != null)
                {
                    LegendImages.Add(layer.CopyrightImage);
                    break;
                }
            }

            return image;
        }

        /// <summary>
        /// Mixes linearly, writing into the first array and returning it. Pixel red 0, candidate
        /// red 200 and opacity 0.25 give 0*0.75 + 200*0.25 = 50. The cast truncates, and alpha is
        /// forced to 255 whatever the inputs.
        /// </summary>
        private static byte[] ApplyPixel(byte[] pixel, byte[] pixelCandidate, float pixelOpacity)
        {
            pixel[0] = (byte)(pixel[0] * (1.0f - pixelOpacity) + pixelCandidate[0] * pixelOpacity);
            pixel[1] = (byte)(pixel[1] * (1.0f - pixelOpacity) + pixelCandidate[1] * pixelOpacity);
            pixel[2] = (byte)(pixel[2] * (1.0f - pixelOpacity) + pixelCandidate[2] * pixelOpacity);
            pixel[3] = 255;

            return pixel;
        }

        /// <summary>
        /// All bounds are expressed in the top layer's system: UTM layers go to lat/lon using
        /// FarmUTMZone and FarmIsNorthernHemisphere, and lat/lon layers are converted to UTM
        /// otherwise.
        /// </summary>
        private CRBounds GetLayerSetBounds(List<Layer> layers)
        {
            LatLngUTMConverter utmconverter = new LatLngUTMConverter();

            CRBounds layerSetBounds = new CRBounds();

            foreach (Layer layer in layers)
            {
                if (layer.TextureImage != null)
                {
                    if (TopLayer.IsUTM)
                    {
                        if (layer.IsUTM)
                        {
                            // For UTM layers, the longitude fields hold eastings and the latitude
                            // fields northings, so X is easting and Y is northing here.
                            layerSetBounds.AddPoint(new SRVectorD2(layer.LongitudeWest, layer.LatitudeSouth));
                            layerSetBounds.AddPoint(new SRVectorD2(layer.LongitudeEast, layer.LatitudeNorth));
                        }
                        else
                        {
                            // Converts the south-west and north-east corners, passing latitude
                            // before longitude.
                            UTMPoint pointSW = utmconverter.convertLatLngToUtm(layer.LatitudeSouth, layer.LongitudeWest);
                            layerSetBounds.AddPoint(new SRVectorD2(pointSW.Easting, pointSW.Northing));
                            UTMPoint pointNE = utmconverter.convertLatLngToUtm(layer.LatitudeNorth, layer.LongitudeEast);
                            layerSetBounds.AddPoint(new SRVectorD2(pointNE.Easting, pointNE.Northing));
                        }
                    }
                    else
                    {
                        if (layer.IsUTM)
                        {
                            // UTM corners go back to lat/lon with the farm's zone and hemisphere;
                            // X becomes longitude and Y latitude.
                            CRLatLon pointSW = utmconverter.convertUtmToLatLng(layer.LongitudeWest, layer.LatitudeSouth, FarmUTMZone, FarmIsNorthernHemisphere);
                            layerSetBounds.AddPoint(new SRVectorD2(pointSW.Lon, pointSW.Lat));
                            CRLatLon pointNE = utmconverter.convertUtmToLatLng(layer.LongitudeEast, layer.LatitudeNorth, FarmUTMZone, FarmIsNorthernHemisphere);
                            layerSetBounds.AddPoint(new SRVectorD2(pointNE.Lon, pointNE.Lat));
                        }
                        else
                        {
                            layerSetBounds.AddPoint(new SRVectorD2(layer.LongitudeWest, layer.LatitudeSouth));
                            layerSetBounds.AddPoint(new SRVectorD2(layer.LongitudeEast, layer.LatitudeNorth));
                        }
                    }
                }
            }

            return layerSetBounds;
        }

        private static void InflateLayerToBounds(Layer layer, CRBounds layerSetBounds)
        {
            // Both values are pixels per coordinate unit (size divided by span), so a coordinate
            // gap multiplied by them gives a gap in pixels.
            double latUnitsPerPixel = (layer.TextureImage.Height / (layer.LatitudeNorth - layer.LatitudeSouth));
            double lonUnitsPerPixel = (layer.TextureImage.Width / (layer.LongitudeEast - layer.LongitudeWest));

            // Each side grows by enough whole pixels to reach the set's bounds. For example, 1000
            // rows over 0.01 degrees is 100000 per degree, so a bound 0.0005 above the north edge
            // adds ceil(50) = 50 rows.
            int topInflation = (int)Math.Ceiling((layerSetBounds.MaxY - layer.LatitudeNorth) * latUnitsPerPixel);
            int bottomInflation = (int)Math.Ceiling((layer.LatitudeSouth - layerSetBounds.MinY) * latUnitsPerPixel);
            int leftInflation = (int)Math.Ceiling((layer.LongitudeWest - layerSetBounds.MinX) * lonUnitsPerPixel);
            int rightInflation = (int)Math.Ceiling((layerSetBounds.MaxX - layer.LongitudeEast) * lonUnitsPerPixel);

            if (topInflation > 0 || bottomInflation > 0 || leftInflation > 0 || rightInflation > 0)
            {
                // Edges move by whole pixels, so they can land slightly past the set's bounds
                // while the pixel size stays the same.
                layer.LatitudeNorth += topInflation / latUnitsPerPixel;
                layer.LatitudeSouth -= bottomInflation / latUnitsPerPixel;
                layer.LongitudeWest -= leftInflation / lonUnitsPerPixel;
                layer.LongitudeEast += rightInflation / lonUnitsPerPixel;

                int inflatedWidth = layer.TextureImage.Width + leftInflation + rightInflation;
                int inflatedHeight = layer.TextureImage.Height + topInflation + bottomInflation;
                // An inflated dimension above 5000 pixels throws, and CreateLayeredSurfaceImage
                // catches this and falls back to a dummy image.
                const int maxBoundsValue = 5000;

                if (inflatedWidth > maxBoundsValue || inflatedHeight > maxBoundsValue)
                {
                    throw new Exception("Layers do not overlap");
                }

                ImageBuffer inflatedTopLayer = new ImageBuffer(new byte[inflatedWidth * inflatedHeight * 4], inflatedWidth, inflatedHeight);

                for (int i = topInflation; i < inflatedTopLayer.Height - bottomInflation; i++)
                {
                    for (int j = leftInflation; j < inflatedTopLayer.Width - rightInflation; j++)
                    {
                        // Copies the original texture into the window offset by the top and left
                        // margins; the new margins stay zero, which is fully transparent.
                        inflatedTopLayer.SetPixel(j, i, layer.TextureImage.GetPixel(j - leftInflation, i - topInflation));
                    }
                }

                // The layer is changed in place, so this Layer object keeps the inflated bounds
                // and texture for later calls.
                layer.TextureImage = inflatedTopLayer;
            }
        }

        public static void ReleaseCacheResources()
        {
            // Disposes every cached layer for all LayerSets at once, then empties the cache.
            foreach (Layer layer in LayerCache.Values)
            {
                layer.Dispose();
            }

            LayerCache.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                // Managed cleanup runs only from Dispose. Legend images are dropped but not
                // disposed, while every layer in Layers is disposed, including any that LayerCache
                // also holds.
                if (disposing)
                {
                    LegendImages = null;
                    foreach (Layer layer in Layers)
                    {
                        layer.Dispose();
                    }

                    Layers = null;
                }

                isDisposed = true;
                base.Dispose(disposing);
            }
        }
    }
}
