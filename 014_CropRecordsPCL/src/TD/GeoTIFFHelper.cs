/*
 * Decodes an uncompressed 8-bit GeoTIFF, from a file path or from a caller's stream, into an
 * SKBitmap plus its model-space extent. Both public entry points open a LibTiff Tiff and hand it
 * to FromTiff. FromTiff checks the format, derives the four bounds from the pixel-scale and
 * tiepoint tags, then copies each scanline into the bitmap's pixels. The stream overload wraps the
 * stream in NonClosingTiffStream, so disposing the Tiff leaves the caller's stream open.
 */
using BitMiracle.LibTiff.Classic;
using System;
using System.IO;
using SkiaSharp;

namespace CropRecordsPCL.TD
{
    public static class GeoTIFFHelper
    {
        /// <summary>
        /// Reads a GeoTIFF from a stream.
        /// </summary>
        public static (double minX, double maxX, double minY, double maxY, SKBitmap bitmap) DecodeGeoTIFF(Stream stream)
        {
            // The caller keeps ownership of the stream; only the Tiff wrapper is disposed when
            // this block ends.
            using (var tiff = Tiff.ClientOpen("InMemory", "r", stream, new NonClosingTiffStream()))
            {
                return FromTiff(tiff);
            }
        }

        /// <summary>
        /// Stream adapter that leaves the underlying stream open when the image is disposed.
        /// </summary>
        private sealed class NonClosingTiffStream : TiffStream
        {
            /// <summary>
            /// With an empty body, closing the Tiff does nothing to the client stream.
            /// </summary>
            public override void Close(object clientData)
            {
            }
        }

        /// <summary>
        /// Reads a GeoTIFF file to memory as SKBitmap.
        /// </summary>
        public static (double minX, double maxX, double minY, double maxY, SKBitmap bitmap) DecodeGeoTIFF(string filePath)
        {
            using (Tiff tiff = Tiff.Open(filePath, "r"))
            {
                return FromTiff(tiff);
            }
        }

        /// <summary>
        /// Does the work of reading GeoTIFFs.
        /// </summary>
        private static (double minX, double maxX, double minY, double maxY, SKBitmap bitmap) FromTiff(Tiff tiff)
        {
            int width = tiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
            int height = tiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
            int samplesPerPixel = tiff.GetField(TiffTag.SAMPLESPERPIXEL)[0].ToInt();
            int bitsPerSample = tiff.GetField(TiffTag.BITSPERSAMPLE)[0].ToInt();
            int compression = tiff.GetField(TiffTag.COMPRESSION)[0].ToInt();

            // Only uncompressed images with 8 bits per sample get through; anything else throws
            // before any geo tag is read.
            if (compression != (int)BitMiracle.LibTiff.Classic.Compression.NONE)
            {
                throw new Exception("Unsupported format - Tiff must be uncompressed");
            }
            if (bitsPerSample != 8)
            {
                throw new Exception("Unsupported format - Tiff must be 8 bits per channel");
            }

            FieldValue[] modelTiepoint = tiff.GetField(TiffTag.GEOTIFF_MODELTIEPOINTTAG);
            FieldValue[] modelPixelScale = tiff.GetField(TiffTag.GEOTIFF_MODELPIXELSCALETAG);

            // The second FieldValue carries the tag's raw doubles. The first two, at byte offsets
            // 0 and 8, are the X and Y size of one pixel in model units.
            byte[] modelPixelScaleBytes = modelPixelScale[1].GetBytes();
            double xScale = BitConverter.ToDouble(modelPixelScaleBytes, 0);
            double yScale = BitConverter.ToDouble(modelPixelScaleBytes, 8);

            byte[] modelTiepointBytes = modelTiepoint[1].GetBytes();
            // Offsets 24 and 32 are the fourth and fifth tiepoint doubles, the model X and Y of
            // the tied point. That point is used as the image's upper-left corner, giving the west
            // and north edges.
            double minX = BitConverter.ToDouble(modelTiepointBytes, 24);
            double maxY = BitConverter.ToDouble(modelTiepointBytes, 32);

            // The extent is size times scale, with Y decreasing downward. For example, width 100,
            // xScale 0.5 and minX 1000 give maxX 1050; height 200, yScale 0.5 and maxY 2000 give
            // minY 1900.
            double maxX = minX + width * xScale;
            double minY = maxY - height * yScale;

            SKBitmap bitmap = new SKBitmap(new SKImageInfo(width, height));
            SKColor[] pixels = bitmap.Pixels;
            byte[] scanline = new byte[width * samplesPerPixel];
            for (int y = 0; y < height; y++)
            {
                // A row that fails to read, as in a tiled image or a damaged strip, throws.
                if (tiff.ReadScanline(scanline, y))
                {
                    int dataIndex = 0;
                    while (dataIndex < scanline.Length)
                    {
                        SKColor pixelColor;
                        // A grey sample is repeated into red, green and blue. Three samples are
                        // read as RGB and four as RGBA, and any other count throws on the row's
                        // first pixel.
                        if (samplesPerPixel == 1)
                        {
                            pixelColor = new SKColor(scanline[dataIndex], scanline[dataIndex], scanline[dataIndex]);
                        }
                        else if (samplesPerPixel == 3)
                        {
                            pixelColor = new SKColor(scanline[dataIndex], scanline[dataIndex + 1], scanline[dataIndex + 2]);
                        }
                        else if (samplesPerPixel == 4)
                        {
                            pixelColor = new SKColor(scanline[dataIndex], scanline[dataIndex + 1], scanline[dataIndex + 2], scanline[dataIndex + 3]);
                        }
                        else
                        {
                            throw new Exception("Unsupported format: Tiff must be 1, 3 or 4 bytes per pixel");
                        }

                        // dataIndex counts bytes, so dividing by samplesPerPixel gives the column:
                        // with 3 samples, byte 6 is column 2 of row y.
                        pixels[y * width + dataIndex / samplesPerPixel] = pixelColor;
                        dataIndex += samplesPerPixel;
                    }
                }
                else
                {
                    throw new Exception("Unsupported format - Tiff scanline " + y + " could not be read");
                }
            }

            // Writes the filled color array into the bitmap in one assignment.
            bitmap.Pixels = pixels;

            return (minX, maxX, minY, maxY, bitmap);
        }
    }
}
