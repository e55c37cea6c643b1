/*
 * Extracts the PNG stored inside a KMZ archive as an SKBitmap and turns it into a temp PNG.
 * GetCoverageImagePath takes that bitmap, converts transparent pixels to white, then resizes and
 * quantizes it by height into a new temp file and returns that file's path.
 */
using CropRecordsPCL.Helper.SkiaSharp;
using SkiaSharp;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;

namespace CropRecordsPCL.Helper.Kmz
{
    public static class KmzUtils
    {
        public static SKBitmap ExtractImageFromKmzAsSKBitmap(string kmzFilePath, string partialFileName)
        {
            using (ZipArchive archive = ZipFile.OpenRead(kmzFilePath))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    // The name test ignores case, and the first entry whose name ends in
                    // ".kmz.png" wins.
                    if (Regex.IsMatch(entry.FullName, @"\.kmz\.png$", RegexOptions.IgnoreCase))
                    {
                        // Read the PNG file as a stream
                        using (Stream entryStream = entry.Open())
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            entryStream.CopyTo(memoryStream);
                            // CopyTo leaves the position at the end of the stream, so it must be
                            // rewound or the decoder would read no data.
                            memoryStream.Seek(0, SeekOrigin.Begin); // Reset the position of the stream for decoding

                            // Decode the PNG into SKBitmap
                            return SKBitmap.Decode(memoryStream);
                        }
                    }
                }
            }
            // Callers get null when the archive holds no matching entry.
            return null; // Return null if no matching file is found
        }

        public static string GetCoverageImagePath(string coverageKmz, float dpi, float widthMm)
        {
            SKBitmap bitmapImage = SkiaUtils.ConvertTransparentPixelsToWhiteBitmap(ExtractImageFromKmzAsSKBitmap(coverageKmz, "kmz.png"));
            string imagePath = Files.GetTempFileName("png");
            // Writes the resized image to imagePath, which is then returned to the caller.
            SkiaUtils.ResizeAndQuantizeImageByHeight(bitmapImage, imagePath, 70, dpi);
            return imagePath;
        }
    }
}
