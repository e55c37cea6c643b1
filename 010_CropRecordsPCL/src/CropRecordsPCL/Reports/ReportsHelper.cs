/*
 * Shared report utilities built on the injected temp paths, a logger and SkiaSharp. They escape
 * text for XML markup and extract embedded images into a temp directory under new GUID file names.
 * They also convert millimetres to pixel sizes, render text turned a quarter turn into a PNG, and
 * flatten a header image's transparency onto white. Extraction failures are logged and return an
 * empty path rather than throwing.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using SkiaSharp;
using System;
using System.IO;

namespace CropRecordsPCL.Reports
{
    [SRDISingleton]
    public class ReportsHelper
    {
        private ITempDirectoryPaths _tempDirectoryPaths;
        private ILogger<ReportsHelper> _logger;

        public ReportsHelper(ITempDirectoryPaths tempDirectoryPaths, ILogger<ReportsHelper> logger)
        {
            _tempDirectoryPaths = tempDirectoryPaths;
            _logger = logger;
        }

        /// <summary>
        /// "&amp;" must be replaced first, or the "&amp;" opening each entity added afterwards
        /// would be escaped again. Quotes become curly-quote character references, and null returns
        /// "". For example, Tom's &lt;b&gt; &amp; co becomes Tom&amp;#8217;s &amp;lt;b&amp;gt;
        /// &amp;amp; co.
        /// </summary>
        public string CleanXML(string dirtyString)
        {
            if (dirtyString == null)
            {
                dirtyString = "";
            }

            dirtyString = dirtyString.Replace("&", "&amp;");
            dirtyString = dirtyString.Replace("'", "&#8217;");
            dirtyString = dirtyString.Replace("\"", "&#8220;");
            dirtyString = dirtyString.Replace("<", "&lt;");
            dirtyString = dirtyString.Replace(">", "&gt;");

            return dirtyString;

        }

        /// <summary>
        /// Month and day are not zero-padded, so month 3 and day 7 end the string with "_3_7".
        /// </summary>
        public static string ShortDate()
        {
            DateTime dt = DateTime.Now;
            return $"{dt.Year}_{dt.Month}_{dt.Day}";
        }

        //Get the placeholder for an image where image file is empty.
        public string GetPlaceholderJPG()
        {
            // Each call writes a new copy under a fresh GUID name in the daily temp directory.
            // Directory creation does nothing if the directory exists, but it sits outside the
            // try, so any failure there propagates. A failed extraction is logged and leaves "" as
            // the result.
            string shortPath = "";

            string dir = this._tempDirectoryPaths.TempDirectoryDaily.ToString();
            string ext = ".jpg";
            string fileName = Guid.NewGuid().ToString() + ext;
            string filePath = Path.Combine(dir, fileName);

            Directory.CreateDirectory(dir);

            try
            {
                ResourceHelper2.ExtractEmbeddedResource("EmptyImage.jpg", filePath);
                shortPath = filePath;
            }
            catch (Exception ex)
            {
                _logger?.LogError(ex.ToString());
            }
            return shortPath;
        }

        /// <summary>
        /// Works like the parameterless overload but writes into the given directory; the report
        /// loaders pass their report's temp path.
        /// </summary>
        public string GetPlaceholderJPG(FilePathApp tempDirectory)
        {
            string shortPath = "";

            string dir = tempDirectory.ToString();
            string ext = ".jpg";
            string fileName = Guid.NewGuid().ToString() + ext;
            string filePath = Path.Combine(dir, fileName);

            Directory.CreateDirectory(dir);

            try
            {
                ResourceHelper2.ExtractEmbeddedResource("EmptyImage.jpg", filePath);
                shortPath = filePath;
            }
            catch (Exception ex)
            {
                _logger?.LogError(ex.ToString());
            }
            return shortPath;
        }

        /// <summary>
        /// Converts backslashes to forward slashes, so a\b.jpg becomes a/b.jpg.
        /// </summary>
        public string FOPCompatiblePath(string Path)
        {
            string result = Path.Replace("\\", "/");
            return result;
        }

        /// <summary>
        /// Millimetres divided by 25.4 give inches, then multiplying by dpi gives pixels.
        /// Convert.ToInt64 rounds to the nearest whole number, with halves going to even, so 118 mm
        /// at 96 dpi (445.98) becomes 446.
        /// </summary>
        public static CRSizeLong getFOPImageSize(double widthMM, double heightMM, double dpi = 96)
        {
            CRSizeLong pageSize = new CRSizeLong();
            pageSize.Width = Convert.ToInt64((widthMM / 25.4) * dpi); //pixels, not points
            pageSize.Height = Convert.ToInt64((heightMM / 25.4) * dpi); //pixels, not points
            return pageSize;
        }

        public string GetEmbeddedResourceImage(string resourceName, FilePathApp tempDirectory)
        {
            string shortPath = "";

            string dir = tempDirectory.ToString();
            string ext = ".jpg";
            string fileName = Guid.NewGuid().ToString() + ext;
            string filePath = Path.Combine(dir, fileName);

            Directory.CreateDirectory(dir);

            try
            {
                ResourceHelper2.ExtractEmbeddedResource(resourceName, filePath);
                shortPath = filePath;
            }
            catch (Exception ex)
            {
                _logger?.LogError(ex.ToString());
            }
            return shortPath;
        }

        public string GenerateImage(string text, float fontSize, SKColor fontColor, SKColor backgroundColor, int paddingTop, int paddingBottom, int paddingLeft, int paddingRight, bool isBold)
        {
            string filePath = "";
            using (SKPaint paint = new SKPaint())
            {
                paint.TextSize = fontSize;
                paint.IsAntialias = true;
                paint.SubpixelText = true;
                paint.LcdRenderText = true;

                paint.Color = fontColor;
                paint.Typeface = SKTypeface.FromFamilyName("Calibri", SKFontStyleWeight.Normal, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright);

                if (isBold)
                {
                    paint.Typeface = SKTypeface.FromFamilyName("Calibri", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright);
                }

                SKRect textBounds = new SKRect();
                paint.MeasureText(text, ref textBounds);

                // Swap width and height for the rotated text
                textBounds.Size = new SKSize(textBounds.Height, textBounds.Width);

                // Size is the swapped bounds plus padding. Text measuring 100 x 20 becomes 20 x
                // 100, so 5 pixels of padding on each side gives a 30 x 110 image; the int casts
                // drop fractions.
                int imageWidth = (int)(textBounds.Width + paddingLeft + paddingRight);
                int imageHeight = (int)(textBounds.Height + paddingTop + paddingBottom);

                SKBitmap bitmap = new SKBitmap(imageWidth, imageHeight, false);
                using (var canvas = new SKCanvas(bitmap))
                {
                    canvas.Clear(backgroundColor); // Set background color

                    paint.Color = fontColor;

                    // Translate the canvas to the center for rotation
                    float centerX = paddingLeft + textBounds.Width / 2;
                    // The pivot is the centre of the text area above the bottom padding. After the
                    // 270-degree turn, DrawText starts half the text's length before the pivot
                    // with the baseline half its height below it, so the text reads bottom to top
                    // around the pivot.
                    float centerY = imageHeight - paddingBottom - textBounds.Height / 2;
                    canvas.Translate(centerX, centerY);
                    canvas.RotateDegrees(270); // Rotate the canvas

                    // Draw text at the adjusted position for rotation
                    canvas.DrawText(text, -(textBounds.Height / 2), textBounds.Width / 2, paint);
                }

                // Get the system's temporary directory
                string tempPath = Path.GetTempPath();
                Guid guid = Guid.NewGuid();
                // The text goes into the file name, so characters not allowed there are replaced.
                string safeText = FilePaths_Helper.MakeValidFileName(text);
                // GetTempPath ends with a separator, so concatenation forms a valid path. The GUID
                // keeps repeated texts from overwriting each other.
                string fName = $"{tempPath}{safeText}Rotated{guid}.png";

                Bitmap_Helper.SaveSKBitmapAsPNG(bitmap, fName, 100);
                filePath = fName;
            }
            return filePath;
        }

        /// <summary>
        /// Copies the named embedded header image into the app's temp directory, flattens its
        /// transparency onto white, and returns the copy's path.
        /// </summary>
        public string GetHeaderImagePath(string path = "jalmedor_header.png")
        {
            string path2 = ResourceHelper2.CopyEmbeddedResourceToTemporaryFile(this._tempDirectoryPaths, path);
            ConvertTransparentPixelsToWhite(path2);
            return path2;
        }

        /// <summary>
        /// The input stream is closed before writing, which frees the file when the output path is
        /// the same. Drawing over white with default blending turns fully transparent pixels white
        /// and blends partly transparent ones. Output goes to the input path with a .png extension,
        /// so a .png input is overwritten.
        /// </summary>
        public static void ConvertTransparentPixelsToWhite(string inputImagePath)
        {
            SKBitmap bitmap;
            using (var inputStream = File.OpenRead(inputImagePath))
            {
                bitmap = SKBitmap.Decode(inputStream);
            }

            // Create a new bitmap with a white background and same dimensions as the original
            SKBitmap whiteBackground = new SKBitmap(bitmap.Width, bitmap.Height, false);
            using (SKCanvas canvas = new SKCanvas(whiteBackground))
            {
                canvas.Clear(SKColors.White);
                canvas.DrawBitmap(bitmap, 0, 0, new SKPaint());
            }

            var outputImagePath = Path.ChangeExtension(inputImagePath, ".png");

            // Save the result
            using (var outputStream = File.OpenWrite(outputImagePath))
            using (var image = SKImage.FromBitmap(whiteBackground))
            using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
            {
                data.SaveTo(outputStream);
            }
        }
    }
}
