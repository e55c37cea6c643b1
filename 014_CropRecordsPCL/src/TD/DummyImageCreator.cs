/*
 * Builds placeholder 256×256 images filled entirely with one wheat color, either as an ImageBuffer
 * from raw bytes or as a SkiaSharp bitmap.
 */
using SkiaSharp;

namespace CropRecordsPCL.TD
{
    internal static class DummyImageCreator
    {
        private static readonly SKColor WheatSKColor = new(245, 222, 179);
        /// <summary>
        /// The same three color components as WheatSKColor, followed by 255, as the per-pixel byte
        /// form that ImageBuffer.SetPixel takes.
        /// </summary>
        private static readonly byte[] WheatColorBytes = new byte[] { 245, 222, 179, 255 };


        public static ImageBuffer InitializeDummyImageBuffer()
        {
            const int width = 256;
            const int height = 256;
            const int bytesPerPixel = 4;

            // 256 × 256 × 4 = 262,144 bytes, one 4-byte group per pixel, matching WheatColorBytes.
            var pixelBuffer = new byte[width * height * bytesPerPixel];
            var ib = new ImageBuffer(pixelBuffer, width, height);

            for (var yPixel = 0; yPixel < ib.Height; yPixel++)
            {
                for (var xPixel = 0; xPixel < ib.Width; xPixel++)
                {
                    ib.SetPixel(xPixel, yPixel, WheatColorBytes);
                }
            }
            return ib;
        }

        public static SKBitmap InitializeDummySKBitmap()
        {
            const int width = 256;
            const int height = 256;
            var image = new SKBitmap(width, height, false);

            using (var canvas = new SKCanvas(image))
            {
                // Clears to transparent first; the loops below then overwrite every pixel, so the
                // result is fully wheat-colored.
                canvas.Clear();

                for (var yPixel = 0; yPixel < image.Height; yPixel++)
                {
                    for (var xPixel = 0; xPixel < image.Width; xPixel++)
                    {
                        image.SetPixel(xPixel, yPixel, WheatSKColor);
                    }
                }
            }
            return image;
        }
    }
}
