/*
 * Encodes a SkiaSharp bitmap or image as PNG and writes the bytes to a file. The bitmap overload
 * wraps the bitmap in an SKImage and passes it to the image overload. That overload returns false
 * when the image is null or the encoder returns no data, and true once the file is written.
 */
using SkiaSharp;

namespace CropRecordsPCL.Helper.SkiaSharp
{
    public class SKBitmapPngSaverOldWay : ISKBitmapPNGSaver
    {
        public bool SaveSkBitMapAsPng(SKBitmap skBitMap, string destinationFilePath, int quality)
        {
            var skImageFromSkBitMap = SKImage.FromBitmap(skBitMap);
            return SaveSkImageAsPng(skImageFromSkBitMap, destinationFilePath, quality);
        }

        public bool SaveSkImageAsPng(SKImage ski, string destinationFilePath, int quality)
        {
            if (ski == null)
                return false;

            // The quality value goes to the encoder unchanged, and a null result means encoding
            // failed.
            var skImageData = ski.Encode(SKEncodedImageFormat.Png, quality);

            if (skImageData == null)
                return false;

            byte[] pngAsBytes;
            using (var skStream = skImageData.AsStream())
            {
                // The encoded data is copied into a MemoryStream so that ToArray can return the
                // whole PNG as one byte array.
                MemoryStream ms = new MemoryStream();
                skStream.CopyTo(ms);

                using (var binary = new BinaryReader(ms))
                {
                    pngAsBytes = ms.ToArray();
                }
            }
            // This writes or overwrites the file at the path. IO exceptions from
            // File.WriteAllBytes propagate instead of producing false.
            File.WriteAllBytes(Path.Combine(destinationFilePath), pngAsBytes);
            return true;
        }
    }
}
