/*
 * Builds a new bitmap by copying a base bitmap's raw pixels into one byte buffer, replacing pixels
 * in that buffer with pixels from each overlay in list order, and writing the buffer out once at
 * the end. Overlays must match the base in width, height and stride and use four bytes per pixel;
 * any other overlay is skipped without error. Where several overlays replace the same pixel, the
 * last one wins.
 */
using SkiaSharp;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;

namespace DalbeZo.Views.ElnoRex.ElnoRexImage
{
    public class OverlayedImageCreator
    {
        public static BitmapSource CreateOverlayedImage(BitmapSource image, List<BitmapSource> overlayImages, bool isTransparentOverlay)
        {

            var yolocolor = new SKColor(20, 215, 198, 255);

            // Get the dimensions of the original image
            int stride = (image.PixelWidth * image.Format.BitsPerPixel + 7) / 8;
            // Stride rounds each row up to whole bytes: a 1920-wide 32-bit image gives
            // (1920*32+7)/8 = 7680 bytes, and the buffer holds PixelHeight such rows.
            byte[] pixels = new byte[image.PixelHeight * stride];
            image.CopyPixels(pixels, stride, 0);

            // The result always gets 96 DPI and the base's pixel format, and is filled only by the
            // single WritePixels call at the end.
            var resultBitmap = new WriteableBitmap(image.PixelWidth, image.PixelHeight, 96, 96, image.Format, null);

            // Iterate over each overlay image
            foreach (var overlay in overlayImages)
            {
                // Get the dimensions of the overlay image
                int overlayStride = (overlay.PixelWidth * overlay.Format.BitsPerPixel + 7) / 8;
                // In the example above, 7680/1920 = 4; a 24-bit overlay gives 3 and fails the
                // check below.
                int bytesPerPixel = overlayStride / overlay.PixelWidth;

                // Equal width and equal stride mean the base also has 4 bytes per pixel; the pixel
                // formats themselves are not compared.
                if (overlay.PixelWidth == image.PixelWidth && overlay.PixelHeight == image.PixelHeight && overlayStride == stride && bytesPerPixel == 4)
                {
                    int overlayY = overlay.PixelHeight * overlayStride;
                    byte[] overlayPixels = new byte[overlayY];
                    overlay.CopyPixels(overlayPixels, overlayStride, 0);

                    // Blend the overlay image with the result image
                    for (int i = 0; i < overlayY; i += bytesPerPixel)
                    {
                        // Read the current overlay color
                        var color = new SKColor(overlayPixels[i + 2], overlayPixels[i + 1], overlayPixels[i], overlayPixels[i + 3]);

                        // Bytes are read as B, G, R, A, so i+2 is red. When isTransparentOverlay
                        // is true, a pixel replaces the base only if its red is above 100 and it
                        // is not exactly yolocolor, alpha included; when false, every pixel does.
                        // All four bytes are copied, with no alpha blending.
                        if ((color.Red > 100 && color != yolocolor) || isTransparentOverlay == false)
                        {
                            for (int h = 0; h < bytesPerPixel; h++)
                            {
                                pixels[i + h] = overlayPixels[i + h];
                            }
                        }
                    }
                }
            }

            resultBitmap.WritePixels(new Int32Rect(0, 0, image.PixelWidth, image.PixelHeight), pixels, stride, 0);

            return resultBitmap;
        }
    }
}
