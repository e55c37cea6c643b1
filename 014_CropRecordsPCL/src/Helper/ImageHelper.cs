/*
 * Image utilities built on SkiaSharp that read a file, build a new bitmap and write the result to
 * disk. TrimImageToExtents scans every pixel to find the box around non-background content, then
 * draws that padded region onto a fresh bitmap and encodes it as JPEG. RotateLeft and RotateRight
 * pass fixed angles of -90 and 90 to RotateDegrees, which decodes the source, hands it to Rotate
 * and saves the result through Bitmap_Helper. Rotate works only in memory and returns a new bitmap
 * sized to hold the whole turned image.
 */
using SkiaSharp;
using System;
using System.IO;

namespace CropRecordsPCL.Helper;

public static class ImageHelper
{
    /// <summary>
    /// Crops the image to the bounding box of every pixel that differs from backgroundColor,
    /// widened by padding on each side, and writes it as JPEG. Returns false when the source
    /// file does not exist, cannot be decoded or has no pixel that differs from backgroundColor;
    /// a failed save still returns true.
    /// </summary>
    public static bool TrimImageToExtents(string sourceFilePath, string destinationFilePath, int padding, SKColor backgroundColor)
    {
        if (File.Exists(sourceFilePath) == false)
        {
            return false;
        }
        using (SKBitmap sourceImage = SKBitmap.Decode(sourceFilePath))
        {
            if (sourceImage == null)
            {
                return false;
            }
            int srcWidth = sourceImage.Width;
            int srcHeight = sourceImage.Height;

            // Start values are set past the far edge so the first non-background pixel replaces
            // them. If every pixel matches the background they stay inverted, and nothing is
            // written.
            int startX = srcWidth, endX = 0;
            int startY = srcHeight, endY = 0;

            for (int y = 0; y < srcHeight; y++)
            {
                for (int x = 0; x < srcWidth; x++)
                {
                    var pixel = sourceImage.GetPixel(x, y);
                    // The comparison is exact on all four channels, so a pixel that differs from
                    // backgroundColor by one unit in any channel, alpha included, counts as
                    // content.
                    if (pixel != backgroundColor)
                    {
                        if (endX < x)
                            endX = x;
                        if (startX > x)
                            startX = x;
                        if (endY < y)
                            endY = y;
                        if (startY > y)
                            startY = y;
                    }
                }
            }

            if (startX > endX)
            {
                return false;
            }

            // add padding to boundaries
            startX = startX < padding ? 0 : startX - padding;
            // Padding example: content spanning x 5..90 in a 100-wide image with padding 10 gives
            // startX 0, because 5 < 10, and endX 100, because 100 is capped at srcWidth, so the
            // output is 100 pixels wide.
            endX = endX + padding > srcWidth ? srcWidth : endX + padding;
            startY = startY < padding ? 0 : startY - padding;
            endY = endY + padding > srcHeight ? srcHeight : endY + padding;

            // Create destination image
            using (SKBitmap destinationImage = new SKBitmap(endX - startX, endY - startY, false))
            {
                using (SKCanvas destinationCanvas = new SKCanvas(destinationImage))
                {
                    // The source rectangle selects the padded region, and displayArea is the same
                    // size placed at the origin, so DrawBitmap copies the region without scaling.
                    var crop = new SKRect(startX, startY, endX, endY);
                    var displayArea = new SKRect(0, 0, (endX - startX), (endY - startY));

                    destinationCanvas.DrawBitmap(sourceImage, crop, displayArea);

                    try
                    {
                        // File.Create replaces any existing file at destinationFilePath.
                        using (Stream sw = File.Create(destinationFilePath))
                        {
                            SKImage.FromBitmap(destinationImage).Encode(SKEncodedImageFormat.Jpeg, 100).SaveTo(sw);
                            sw.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        return true;
    }
    public static void RotateLeft(string sourceFilePath, string destinationFilePath)
    {
        RotateDegrees(sourceFilePath, destinationFilePath, -90);
    }
    public static void RotateRight(string sourceFilePath, string destinationFilePath)
    {
        RotateDegrees(sourceFilePath, destinationFilePath, 90);
    }
    /// <summary>
    /// Only a destination path ending in lowercase ".jpg" is written; for any other ending, such as
    /// ".JPG" or ".jpeg", the method returns and writes nothing. Exceptions from decoding or saving
    /// are swallowed, so the caller gets no sign of failure.
    /// </summary>
    public static void RotateDegrees(string sourceFilePath, string destinationFilePath, double degrees)
    {
        try
        {
            if (destinationFilePath.EndsWith(".jpg"))
            {
                using (var sourceBitmap = SKBitmap.Decode(sourceFilePath))
                {
                    Bitmap_Helper.SaveSKBitmapAsJPG(Rotate(sourceBitmap, degrees), destinationFilePath, 100);
                }
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// The output size is the bounding box of the turned rectangle, width = |cos|·w + |sin|·h and
    /// height = |cos|·h + |sin|·w, truncated to int. For a 400×300 bitmap at 90 degrees, sine is 1
    /// and cosine is near zero, which gives 300×400. The input is only read, and the caller owns
    /// the returned bitmap.
    /// </summary>
    public static SKBitmap Rotate(SKBitmap bitmap, double angle)
    {
        double radians = System.Math.PI * angle / 180;
        float sine = (float)System.Math.Abs(System.Math.Sin(radians));
        float cosine = (float)System.Math.Abs(System.Math.Cos(radians));

        int originalWidth = bitmap.Width;
        int originalHeight = bitmap.Height;

        int rotatedWidth = (int)(cosine * originalWidth + sine * originalHeight);
        int rotatedHeight = (int)(cosine * originalHeight + sine * originalWidth);

        var rotatedBitmap = new SKBitmap(rotatedWidth, rotatedHeight, false);

        using (var surface = new SKCanvas(rotatedBitmap))
        {
            // Moving the origin to the new centre, rotating, then shifting back by half the
            // original size turns the image about its own centre and leaves it centred in the
            // larger canvas. The halves use integer division, so odd sizes shift by up to half a
            // pixel.
            surface.Translate(rotatedWidth / 2, rotatedHeight / 2);
            surface.RotateDegrees((float)angle);
            surface.Translate(-originalWidth / 2, -originalHeight / 2);
            surface.DrawBitmap(bitmap, new SKPoint());
        }
        return rotatedBitmap;
    }

}
