/*
 * Crops an image to the band of columns that contain any non-transparent pixel, plus a small
 * margin, while keeping its full height. The bitmap is first copied into an ImageBuffer, which on
 * Windows swaps the first and third bytes of each pixel; the alpha byte at offset 3 is untouched
 * by that swap, so the transparency test is the same on every platform. When no visible pixel is
 * found, a fully transparent buffer of the original size is returned.
 */
using SkiaSharp;
using System;

namespace CropRecordsPCL.TD
{
    internal static class ImageTrimmer
    {
        public static ImageBuffer CreateHorizontallyTrimmedImageBuffer(SKBitmap image)
        {
            // A null bitmap yields null instead of an empty buffer.
            if (image == null) { return null; }

            ImageBuffer imageBuffer = new ImageBuffer(image);

            var trimmedBuffer = TrimImageBufferToHorizontalExtents(imageBuffer);

            return trimmedBuffer;
        }
        private static ImageBuffer TrimImageBufferToHorizontalExtents(ImageBuffer image, int padding = 4)
        {
            int width = image.Width;
            int height = image.Height;

            int minX = width;
            int maxX = 0;

            // Scans every pixel and tracks the leftmost and rightmost columns whose alpha is
            // non-zero.
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    byte[] pixel = image.GetPixel(x, y);

                    // Check if pixel is not fully transparent
                    if (pixel[3] != 0) // assuming pixel format is RGBA
                    {
                        if (x > maxX) maxX = x;
                        if (x < minX) minX = x;
                    }
                }
            }

            // If no non-transparent pixel is found
            if (minX == width || maxX == 0) return new ImageBuffer(new byte[width * height * 4], width, height);

            // Widens the band by padding on each side, clamped to the image edges. For example,
            // with width 100 and visible columns 10 to 50, startX is 6, endX is 54 and newWidth is
            // 49.
            int startX = Math.Max(0, minX - padding);
            int endX = Math.Min(width - 1, maxX + padding);

            int newWidth = Math.Max(1, endX - startX + 1); // Ensure at least 1 pixel width
            ImageBuffer trimmedImage = new ImageBuffer(new byte[newWidth * height * 4], newWidth, height);  // assuming 4 bytes per pixel

            // Copies each row of the band into the new buffer, shifted left by startX.
            for (int y = 0; y < height; y++)
            {
                for (int x = startX; x <= endX; x++)
                {
                    var pixel = image.GetPixel(x, y);
                    trimmedImage.SetPixel(x - startX, y, pixel);
                }
            }

            return trimmedImage;
        }
    }
}
