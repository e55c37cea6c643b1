/*
 * Holds an image as a flat array of four bytes per pixel, stored row by row, and moves pixels
 * between that array and SkiaSharp bitmaps. On Windows the first and third byte of every pixel are
 * exchanged both when reading from a bitmap and when writing one back, so a round trip restores
 * the bitmap's own byte order. The pixel accessors compute offsets as (y * width + x) * 4 and do
 * no bounds checks. CreateDataUrl builds a bitmap from the array when none is given and encodes it
 * as a base64 PNG data URL.
 */
using SkiaSharp;
using System;
using System.Runtime.InteropServices;

namespace CropRecordsPCL.TD
{
    public class ImageBuffer
    {
        byte[] _pixels;
        int _width;
        int _height;

        /// <summary>
        /// Copies the bitmap's raw pixel memory, so later edits to the buffer do not touch the
        /// bitmap.
        /// </summary>
        public ImageBuffer(SKBitmap bitmap)
        {
            _pixels = GetBytesFromSKBitmap(bitmap);

            // Check if we're running on Windows
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                // Manually swap the red and blue channels
                _pixels = SwapRedAndBlueChannels(_pixels);
            }

            _width = bitmap.Width;
            _height = bitmap.Height;
        }
        /// <summary>
        /// Keeps a reference to the caller's array rather than copying it, so later writes through
        /// SetPixel are visible to the caller. The array must hold width * height * 4 bytes.
        /// </summary>
        public ImageBuffer(byte[] pixels, int width, int height)
        {
            _pixels = pixels;
            _width = width;
            _height = height;
        }
        public SKBitmap CreateSKBitmap()
        {
            SKBitmap bitmap = new SKBitmap(_width, _height, false);
            // Starts out aliasing _pixels; the swap below writes into a new array, which leaves
            // the stored bytes in their swapped order for the next call.
            byte[] pixelConverted = _pixels;
            // Check if we're running on Windows
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                // Manually swap the red and blue channels
                pixelConverted = SwapRedAndBlueChannels(_pixels);
            }
            SetBitmapPixelsFromBytes(bitmap, pixelConverted);

            return bitmap;
        }

        /// <summary>
        /// Passing null renders the current pixels through CreateSKBitmap first; the PNG quality
        /// argument has no effect on a lossless format.
        /// </summary>
        public string CreateDataUrl(SKBitmap bitmap=null)
        {
            if (bitmap == null)
            {
                bitmap = CreateSKBitmap();
            }
                
            using (var image = SKImage.FromBitmap(bitmap))
            using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
            {
                var base64String = Convert.ToBase64String(data.ToArray());
                return $"data:image/png;base64,{base64String}";
            }
        }


        /// <summary>
        /// Exposes the live array: writes through it change this buffer directly, unlike
        /// GetDataBytesCopy.
        /// </summary>
        public byte[] DataBytes { get { return _pixels; } }

        public byte[] GetDataBytesCopy()
        {
            return (byte[])_pixels.Clone();
        }
        public int Width { get { return _width; } }
        public int Height { get { return _height; } }
        /// <summary>
        /// Throws when the array size differs from the bitmap's ByteCount. If PeekPixels fails,
        /// nothing is copied and no error is raised.
        /// </summary>
        public static void SetBitmapPixelsFromBytes(SKBitmap bitmap, byte[] bytes)
        {
            if (bytes.Length != bitmap.ByteCount)
            {
                throw new ArgumentException("Byte array length doesn't match bitmap's byte count.", nameof(bytes));
            }

            using (var pixmap = new SKPixmap())
            {
                if (bitmap.PeekPixels(pixmap))
                {
                    Marshal.Copy(bytes, 0, pixmap.GetPixels(), bytes.Length);
                }
            }
        }
        /// <summary>
        /// Takes coordinates normalised to 0..1 and blends the four nearest pixels, weighted by
        /// distance. Coordinates outside that range return a fully transparent zero pixel.
        /// </summary>
        public byte[] GetPixelBilinear(float x, float y)
        {
            // Check that the x and y values are normalized between 0.0 and 1.0
            if (x < 0.0f || x > 1.0f || y < 0.0f || y > 1.0f)
            {
                return new byte[4];
            }

            // Convert x and y to pixel coordinates
            x = Math.Max(x * _width - 0.5f, 0.0f);
            y = Math.Max(y * _height - 0.5f, 0.0f);

            int x0 = (int)x;
            // Clamps at the last column: with x = 1.0 and width 4 the position becomes 3.5, so x0
            // and x1 are both 3.
            int x1 = Math.Min(x0 + 1, _width - 1);

            int y0 = (int)y;
            int y1 = Math.Min(y0 + 1, _height - 1);

            float dx = x - x0;
            float dy = y - y0;

            float dx_ = 1.0f - dx;
            float dy_ = 1.0f - dy;

            int p00 = (y0 * _width + x0) * 4;
            int p01 = (y1 * _width + x0) * 4;
            int p10 = (y0 * _width + x1) * 4;
            int p11 = (y1 * _width + x1) * 4;

            // The weighted sum is truncated by the byte cast rather than rounded.
            byte r = (byte)(_pixels[p00] * dx_ * dy_ + _pixels[p10] * dx * dy_ + _pixels[p01] * dx_ * dy + _pixels[p11] * dx * dy);
            byte g = (byte)(_pixels[p00 + 1] * dx_ * dy_ + _pixels[p10 + 1] * dx * dy_ + _pixels[p01 + 1] * dx_ * dy + _pixels[p11 + 1] * dx * dy);
            byte b = (byte)(_pixels[p00 + 2] * dx_ * dy_ + _pixels[p10 + 2] * dx * dy_ + _pixels[p01 + 2] * dx_ * dy + _pixels[p11 + 2] * dx * dy);
            byte a = (byte)(_pixels[p00 + 3] * dx_ * dy_ + _pixels[p10 + 3] * dx * dy_ + _pixels[p01 + 3] * dx_ * dy + _pixels[p11 + 3] * dx * dy);

            return new byte[] { r, g, b, a };
        }
        public uint GetPixelAsInt(int x, int y)
        {
            int index = (y * _width + x) * 4;
            // Packs byte 0 into the top eight bits. For example, the bytes 10, 20, 30, 255 give
            // 0x0A141EFF.
            return (uint)(_pixels[index] << 24 | _pixels[index + 1] << 16 | _pixels[index + 2] << 8 | _pixels[index + 3]);
        }
        public SKColor GetPixelAsSKColor(int x, int y)
        {
            int index = (y * _width + x) * 4;
            // Reads the bytes in the order red, green, blue, alpha, which is the order the
            // constructor leaves them in on Windows.
            return new SKColor(_pixels[index], _pixels[index + 1], _pixels[index + 2], _pixels[index + 3]);
        }

        private static byte[] GetBytesFromSKBitmap(SKBitmap bitmap)
        {
            var byteCount = bitmap.ByteCount;
            var bytes = new byte[byteCount];

            // Copies ByteCount bytes straight from the pixmap's memory.
            using (var pixmap = bitmap.PeekPixels())
            {
                Marshal.Copy(pixmap.GetPixels(), bytes, 0, byteCount);
            }

            return bytes;
        }
        /// <summary>
        /// Exchanges bytes 0 and 2 of each four-byte group and keeps bytes 1 and 3. The input array
        /// is left unchanged.
        /// </summary>
        private byte[] SwapRedAndBlueChannels(byte[] input)
        {
            byte[] swappedChannels = new byte[input.Length];
            for (int i = 0; i < input.Length; i += 4)
            {
                swappedChannels[i] = input[i + 2];
                swappedChannels[i + 1] = input[i + 1];
                swappedChannels[i + 2] = input[i];
                swappedChannels[i + 3] = input[i + 3];
            }
            return swappedChannels;
        }



        public byte[] GetPixel(int x, int y)
        {
            var index = (y * _width + x) * 4;
            return new byte[] { _pixels[index], _pixels[index + 1], _pixels[index + 2], _pixels[index + 3] };
        }

        /// <summary>
        /// Writes the first four entries of pixel in place; the array must have at least four
        /// elements.
        /// </summary>
        public void SetPixel(int x, int y, byte[] pixel)
        {
            var index = (y * _width + x) * 4;
            _pixels[index] = pixel[0];
            _pixels[index + 1] = pixel[1];
            _pixels[index + 2] = pixel[2];
            _pixels[index + 3] = pixel[3];
        }
    }
}
