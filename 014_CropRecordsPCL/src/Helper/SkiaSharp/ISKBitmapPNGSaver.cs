/*
 * Saves a SkiaSharp bitmap or image as a PNG file at a path, with a quality value, and returns a
 * bool.
 */
namespace CropRecordsPCL.Helper.SkiaSharp
{
    public interface ISKBitmapPNGSaver
    {
        /// <summary>
        /// The global:: prefix is needed because this namespace ends in SkiaSharp, which would
        /// otherwise hide the library's own SkiaSharp namespace.
        /// </summary>
        bool SaveSkBitMapAsPng(global::SkiaSharp.SKBitmap skBitMap, string destinationFilePath, int quality);
        bool SaveSkImageAsPng(global::SkiaSharp.SKImage ski, string destinationFilePath, int quality);
    }
}
