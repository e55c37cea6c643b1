using NLog;
using SkiaSharp;
using System.Drawing.Imaging;

namespace CropRecordsPCL.Helper.SkiaSharp
{
    /// <summary>
    /// Orientation correction and millimetre-based resizing that write JPEG or PNG files.
    /// </summary>
    public static class SKResizeHelper
    {
        public static SKBitmap ToBitmap(this SKImage image)
        {
            // Uses the default colour type for the new bitmap, which may differ from the source
            // image.
            var bitmap = new SKBitmap(image.Width, image.Height);
            using var canvas = new SKCanvas(bitmap);
            canvas.DrawImage(image, 0, 0);
            return bitmap;
        }

        /// <summary>
        /// correct orientation
        /// </summary>
        public static SKBitmap CorrectOrientation(this SKBitmap bitmap, SKEncodedOrigin origin)
        {
            using var surface = SKSurface.Create(new SKImageInfo(bitmap.Width, bitmap.Height));
            var canvas = surface.Canvas;
            // Only 180° and the two 90° EXIF orientations are handled; mirrored ones and TopLeft
            // return the input bitmap unchanged.
            switch (origin)
            {
                // Same dimensions, so rotating about the centre keeps the image in place.
                case SKEncodedOrigin.BottomRight:
                    canvas.RotateDegrees(180, bitmap.Width / 2, bitmap.Height / 2);
                    canvas.DrawBitmap(bitmap, 0, 0);
                    break;
                // Clockwise turn into a swapped-size surface; translating by the new width keeps
                // the result on canvas.
                case SKEncodedOrigin.RightTop:
                    var bitHorizontal = new SKBitmap(bitmap.Height, bitmap.Width);
                    using (var surfHorizontal = SKSurface.Create(new SKImageInfo(bitHorizontal.Width, bitHorizontal.Height)))
                    {
                        var canvasHorizontal = surfHorizontal.Canvas;
                        canvasHorizontal.Translate(bitHorizontal.Width, 0);
                        canvasHorizontal.RotateDegrees(90);
                        canvasHorizontal.DrawBitmap(bitmap, 0, 0);

                        return surfHorizontal.Snapshot().ToBitmap();
                    }
                case SKEncodedOrigin.LeftBottom:
                    var bitmapVertical = new SKBitmap(bitmap.Height, bitmap.Width);
                    using (var surfaceVertical = SKSurface.Create(new SKImageInfo(bitmapVertical.Width, bitmapVertical.Height)))
                    {
                        var canvasVertical = surfaceVertical.Canvas;

                        // Counter-clockwise turn; translating down by the new height moves the
                        // rotated content back into view.
                        canvasVertical.Translate(0, bitmapVertical.Height);
                        canvasVertical.RotateDegrees(-90);
                        canvasVertical.DrawBitmap(bitmap, 0, 0);
                        return surfaceVertical.Snapshot().ToBitmap();
                    }
                default:
                    return bitmap;
            }
            return surface.Snapshot().ToBitmap();
        }

        /// <summary>
        /// Unlike SaveJpgFromBytes, the EXIF orientation read here is not applied; the image is
        /// only turned to landscape before resizing.
        /// </summary>
        public static bool ResizeImageToTargetMeasurement(byte[] imageBytes, float targetWidthMm, float dpi, string outputPath, int quality = 100)
        {
            // Berechne die neue Breite und Höhe in Pixeln
            float targetWidthPx = (targetWidthMm * dpi) / 25.4f;

            using var codec = SKCodec.Create(new SKMemoryStream(imageBytes));
            if (codec == null)
                return false;
            // **Original-Orientierung speichern**
            var origin = codec.EncodedOrigin;
            // Decoding from the codec allows both the origin and the pixels to come from a single
            // stream.
            using var originalBitmap = SKBitmap.Decode(codec);
            if (originalBitmap == null)
                return false;

            // dreht das bild, weil das Bild im Hochformat vorliegt, es soll aber im Querformat ausgegeben werden
            var imageInLandscaping = SkiaUtils.RotateToLandscape(originalBitmap);

            // Berechne die Seitenverhältnisse
            float aspectRatio = (float)imageInLandscaping.Height / imageInLandscaping.Width;

            // Berechne die neue Höhe basierend auf dem Seitenverhältnis
            int targetHeightPx = (int)(targetWidthPx * aspectRatio);

            // Ändere die Größe des Bildes                                 
            using var resizedBitmap = imageInLandscaping.Resize(new SKImageInfo((int)targetWidthPx, targetHeightPx), SKFilterQuality.High);

            // When the input is already landscape, the rotated bitmap is the same object as
            // originalBitmap and is disposed once.
            using var skImage = SKImage.FromBitmap(resizedBitmap);
            using var data = skImage.Encode(SKEncodedImageFormat.Jpeg, quality);
            File.WriteAllBytes(outputPath, data.ToArray());
            return true;
        }

        /// <summary>
        /// Resized das Bild
        /// </summary>
        public static bool ConvertAndResizeImage(string inputFilePath, float targetWidthMm, float dpi, string outputPath, int quality = 100)
        {
            // Berechne die neue Breite und Höhe in Pixeln
            float targetWidthPx = (targetWidthMm * dpi) / 25.4f;

            // Lade das Bild
            using var originalBitmap = SKBitmap.Decode(inputFilePath);

            if (originalBitmap == null)
                return false;

            // Berechne die Seitenverhältnisse
            float aspectRatio = (float)originalBitmap.Height / originalBitmap.Width;

            // Berechne die neue Höhe basierend auf dem Seitenverhältnis
            int targetHeightPx = (int)(targetWidthPx * aspectRatio);

            // Ändere die Größe des Bildes
            using var resizedBitmap = originalBitmap.Resize(new SKImageInfo((int)targetWidthPx, targetHeightPx), SKFilterQuality.High);

            // Speichere das angepasste Bild
            using var skImage = SKImage.FromBitmap(resizedBitmap);
            // Output is always JPEG, whatever the input format; JPEG carries no alpha.
            using var data = skImage.Encode(SKEncodedImageFormat.Jpeg, quality); // Beispiel: Speichern als JPEG
            File.WriteAllBytes(outputPath, data.ToArray());
            return true;
        }

        /// <summary>
        /// Speichert ein PNG 
        /// </summary>
        public static bool ResizePngImage(string inputFilePath, float targetWidthMm, float dpi, string outputPath, int quality = 100)
        {
            // Berechne die neue Breite und Höhe in Pixeln
            float targetWidthPx = (targetWidthMm * dpi) / 25.4f;

            // Lade das Bild
            using var originalBitmap = SKBitmap.Decode(inputFilePath);

            if (originalBitmap == null)
                return false;

            // Berechne die Seitenverhältnisse
            float aspectRatio = (float)originalBitmap.Height / originalBitmap.Width;

            // Berechne die neue Höhe basierend auf dem Seitenverhältnis
            int targetHeightPx = (int)(targetWidthPx * aspectRatio);

            // Ändere die Größe des Bildes
            using var resizedBitmap = originalBitmap.Resize(new SKImageInfo((int)targetWidthPx, targetHeightPx), SKFilterQuality.High);

            // Speichere das angepasste Bild
            using var skImage = SKImage.FromBitmap(resizedBitmap);
            // PNG is lossless, so quality has no effect on the pixels.
            using var data = skImage.Encode(SKEncodedImageFormat.Png, quality);
            File.WriteAllBytes(outputPath, data.ToArray());
            return true;
        }
    }
}
