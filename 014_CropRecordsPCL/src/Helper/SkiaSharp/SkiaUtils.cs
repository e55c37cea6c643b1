using NLog;
using SkiaSharp;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace CropRecordsPCL.Helper.SkiaSharp
{
    /// <summary>
    /// Bitmap, colour and encoding helpers for printed images; sizes in millimetres become pixels
    /// via dpi / 25.4.
    /// </summary>
    public static class SkiaUtils
    {
        public static SKBitmap ConvertTransparentPixelsToWhiteBitmap(SKBitmap originalBitmap)
        {
            int width = originalBitmap.Width;
            int height = originalBitmap.Height;

            // Non-opaque so alpha from pixels that are not fully transparent is kept in the copy.
            SKBitmap newBitmap = new SKBitmap(width, height, isOpaque: false);

            SKColor[] originalPixels = originalBitmap.Pixels;
            SKColor[] newPixels = new SKColor[width * height];
            // Rows are processed in parallel; each row writes only its own index range, so no
            // locking is needed.
            Parallel.For(0, height, (y) =>
            {
                for (int x = 0; x < width; x++)
                {
                    int index = y * width + x;
                    var pixel = originalPixels[index];
                    // Only fully transparent pixels (alpha 0) become white; partly transparent
                    // ones keep their colour and alpha.
                    newPixels[index] = pixel.Alpha == 0 ? SKColors.White : pixel;
                }
            });

            newBitmap.Pixels = newPixels;
            return newBitmap;
        }

        /// <summary>
        /// Only portrait input (height greater than width) is rotated; square and landscape bitmaps
        /// are returned as the same instance, so callers must not dispose both.
        /// </summary>
        public static SKBitmap RotateToLandscape(SKBitmap originalBitmap)
        {
            // Prüfen, ob das Bild im Hochformat vorliegt
            if (originalBitmap.Height > originalBitmap.Width)
            {
                // Erstelle eine neue Bitmap mit vertauschten Breiten und Höhen
                SKBitmap rotatedBitmap = new SKBitmap(originalBitmap.Height, originalBitmap.Width, isOpaque: false);

                // Erstelle ein Canvas-Objekt zum Zeichnen auf das neue Bitmap
                using (var canvas = new SKCanvas(rotatedBitmap))
                {
                    // Drehen um 90 Grad (Uhrzeigersinn) und am rechten Rand ausrichten
                    canvas.Translate(rotatedBitmap.Width, 0); // Verschieben nach rechts
                    // Shifting by the new width first keeps the rotated image inside the canvas;
                    // without it the clockwise turn would land at negative x.
                    canvas.RotateDegrees(90); // Drehen um 90 Grad
                    canvas.DrawBitmap(originalBitmap, 0, 0);
                }

                return rotatedBitmap; // Rückgabe des gedrehten Bitmaps
            }

            return originalBitmap; // Rückgabe des Originals, wenn es bereits im Querformat ist
        }

        /// <summary>
        /// Decodes the bytes, applies the stored EXIF orientation, and re-encodes as JPEG; returns
        /// false when the bytes cannot be decoded.
        /// </summary>
        public static bool SaveJpgFromBytes(byte[] imageBytes, string outputPath, int quality = 100)
        {
            using var codec = SKCodec.Create(new SKMemoryStream(imageBytes));
            if (codec == null)
                return false;
            using var originalBitmap = SKBitmap.Decode(codec);

            if (originalBitmap == null)
                return false;

            // Read from the codec because decoding alone does not rotate the pixels.
            var origin = codec.EncodedOrigin;
            using var skImage = SKImage.FromBitmap(SKResizeHelper.CorrectOrientation(originalBitmap, origin));
            using var data = skImage.Encode(SKEncodedImageFormat.Jpeg, quality);
            File.WriteAllBytes(outputPath, data.ToArray());
            return true;
        }

        /// <summary>
        /// Resizes to the given printed width, snaps every pixel to a colour of the original image
        /// and saves as PNG; the returned bitmap is owned by the caller.
        /// </summary>
        public static SKBitmap ResizeAndQuantizeImage(SKBitmap originalBitmap, string outputFilePath, float targetWidthMm, float dpi)
        {
            // Berechne die neue Breite in Pixeln für die Ausgabe von mindestens der als Param übergebenen TargetWidthMM
            SKBitmap resizedBitmap = ResizeImage(originalBitmap, targetWidthMm, dpi);

            // Unique farben aus original bitmap bestimmen, da sich sonst alles in der größe verdoppelt.
            var uniqueColors = GetUniqueColors(originalBitmap);

            // Quantisiere das Bild auf die Anzahl der einzigartigen Farben
            var quantizedBitmap = QuantizeImage(resizedBitmap, uniqueColors);

            // Speichere das quantisierte Bild
            using (var data = SKImage.FromBitmap(quantizedBitmap).Encode(SKEncodedImageFormat.Png, 100))
            {
                // The palette comes from the original, so smoothing colours created by resizing
                // are mapped back and the PNG does not gain new colours.
                File.WriteAllBytes(outputFilePath, data.ToArray());
                return quantizedBitmap;
            }
        }
        public static SKBitmap ResizeAndQuantizeImageByHeight(SKBitmap originalBitmap, string outputFilePath, int targetHeightMm, float dpi)
        {
            // Berechne die neue Höhe in Pixeln für die Ausgabe der als Param übergebenen TargetHeightMm
            SKBitmap resizedBitmap = ResizeImageByHeight(originalBitmap, targetHeightMm, dpi);

            // Unique farben aus original bitmap bestimmen, da sich sonst alles in der größe verdoppelt.
            var uniqueColors = GetUniqueColors(originalBitmap);

            // Quantisiere das Bild auf die Anzahl der einzigartigen Farben
            var quantizedBitmap = QuantizeImage(resizedBitmap, uniqueColors);

            // Speichere das quantisierte Bild
            using (var data = SKImage.FromBitmap(quantizedBitmap).Encode(SKEncodedImageFormat.Png, 100))
            {
                File.WriteAllBytes(outputFilePath, data.ToArray());
                return quantizedBitmap;
            }
        }

        /// <summary>
        /// Example: 50 mm at 300 dpi gives 50 × 300 / 25.4 ≈ 590.55, truncated to 590 px; height
        /// keeps the aspect ratio and is truncated too.
        /// </summary>
        private static SKBitmap ResizeImage(SKBitmap originalBitmap, float targetWidthMm, float dpi)
        {
            // Berechne die neue Breite in Pixeln
            float newWidthInPixels = (targetWidthMm * dpi) / 25.4f;
            // A zero-width bitmap divides by zero here and yields infinity or NaN.
            float aspectRatio = (float)originalBitmap.Height / originalBitmap.Width;
            int newHeightInPixels = (int)(newWidthInPixels * aspectRatio);

            // Skaliere das Bild
            return originalBitmap.Resize(new SKImageInfo((int)newWidthInPixels, newHeightInPixels), SKFilterQuality.High);
        }

        private static SKBitmap ResizeImageByHeight(SKBitmap originalBitmap, float targetHeightMm, float dpi)
        {
            // Berechne die neue Höhe in Pixeln
            float newHeightInPixels = (targetHeightMm * dpi) / 25.4f;
            // Example: 20 mm at 300 dpi gives about 236 px high; a 2:1 image is then 472 px wide.
            float aspectRatio = (float)originalBitmap.Width / originalBitmap.Height;
            int newWidthInPixels = (int)(newHeightInPixels * aspectRatio);

            // Skaliere das Bild
            return originalBitmap.Resize(new SKImageInfo(newWidthInPixels, (int)newHeightInPixels), SKFilterQuality.High);
        }


        private static SKBitmap ResizeImageByHeightPixels(SKBitmap originalBitmap, int maxHeightPx, float dpi)
        {
            // Wie viele Zentimeter stellt die Originalbitmap dar?
            var originalCm = originalBitmap.Info.Height / (originalBitmap.Height / dpi);
            // Angepasste DPI
            var newDPI = dpi / originalCm;
            // Pixelanzahl in Bezug zu den neuen DPI
            int newHeightInPixels = (int)(maxHeightPx * newDPI);
            float aspectRatio = (float)originalBitmap.Width / originalBitmap.Height;
            int newWidthInPixels = (int)(newHeightInPixels * aspectRatio);

            // Skaliere das Bild
            return originalBitmap.Resize(new SKImageInfo(newWidthInPixels, newHeightInPixels), SKFilterQuality.High);
        }

        #region Color Quantisation

        /// <summary>
        /// Palette for quantization; alpha is part of SKColor equality, so the same RGB with
        /// different alpha counts twice.
        /// </summary>
        private static HashSet<SKColor> GetUniqueColors(SKBitmap bitmap)
        {
            var uniqueColors = new HashSet<SKColor>();

            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    // Every pixel is visited with GetPixel, so cost grows with image area and
                    // large photos give large palettes.
                    uniqueColors.Add(bitmap.GetPixel(x, y));
                }
            }

            return uniqueColors;
        }

        private static SKBitmap QuantizeImage2(SKBitmap bitmap, HashSet<SKColor> palette)
        {
            var quantizedBitmap = new SKBitmap(bitmap.Width, bitmap.Height, isOpaque: false);

            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    SKColor originalColor = bitmap.GetPixel(x, y);
                    SKColor closestColor = GetClosestColor(originalColor, palette);
                    quantizedBitmap.SetPixel(x, y, closestColor);
                }
            }

            return quantizedBitmap;
        }

        /// <summary>
        /// Each pixel is compared with the whole palette: cost is pixels × palette size.
        /// </summary>
        private static SKBitmap QuantizeImage(SKBitmap bitmap, HashSet<SKColor> palette)
        {
            var quantizedBitmap = new SKBitmap(bitmap.Width, bitmap.Height, isOpaque: false);
            // Works on whole-array copies of the pixels and writes them back in one assignment,
            // avoiding per-pixel SetPixel calls.
            SKColor[] originalPixels = bitmap.Pixels;
            SKColor[] quantizedPixels = new SKColor[originalPixels.Length];

            for (int i = 0; i < originalPixels.Length; i++)
            {
                SKColor originalColor = originalPixels[i];
                SKColor closestColor = GetClosestColor(originalColor, palette);
                quantizedPixels[i] = closestColor;
            }

            quantizedBitmap.Pixels = quantizedPixels;
            return quantizedBitmap;
        }


        private static SKColor GetClosestColor2(SKColor color, HashSet<SKColor> palette)
        {
            SKColor closestColor = palette.First();
            double minDistance = double.MaxValue;

            foreach (SKColor paletteColor in palette)
            {
                double distance = GetColorDistance(color, paletteColor);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    closestColor = paletteColor;
                }
            }

            return closestColor;
        }

        /// <summary>
        /// Returns black when the palette is empty; on equal distance the first colour met in set
        /// order wins.
        /// </summary>
        private static SKColor GetClosestColor(SKColor color, HashSet<SKColor> palette)
        {
            // Nullable so an empty palette can be told apart from a real match.
            SKColor? closestColor = null;
            double minDistance = double.MaxValue;

            foreach (SKColor paletteColor in palette)
            {
                double distance = GetColorDistance(color, paletteColor);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    closestColor = paletteColor;
                }
            }

            return closestColor ?? SKColors.Black;
        }

        /// <summary>
        /// Squared RGB distance; the square root is skipped because only the ordering is used.
        /// Alpha is ignored.
        /// </summary>
        private static double GetColorDistance(SKColor c1, SKColor c2)
        {
            int rDiff = c1.Red - c2.Red;
            int gDiff = c1.Green - c2.Green;
            int bDiff = c1.Blue - c2.Blue;

            return rDiff * rDiff + gDiff * gDiff + bDiff * bDiff;
        }
        /// <summary>
        /// Bestimmt, ob die Textfarbe dunkel oder hell sein soll, basierend auf der Helligkeit der Hintergrundfarbe.
        /// </summary>
        /// <param name="hexColor">Die Hintergrundfarbe im Hex-Format</param>
        /// <param name="darkFont">Die zu verwendende dunkle Font</param>
        /// <param name="lightFont">Die zu verwendende helle Font</param>
        /// <returns>Die passende Schriftfarbe</returns>
        public static string GetContrastingTextColor(string hexColor, string darkFont = "#000000", string lightFont = "#FFFFFF")
        {
            // Entferne das virtuelle '#' Zeichen, falls es vorhanden ist
            hexColor = hexColor.TrimStart('#');

            // Überprüfe, ob das Hex-Format korrekt ist
            if (hexColor.Length == 6)
            {
                // Konvertiere den Hex-Wert in RGB
                int r = Convert.ToInt32(hexColor.Substring(0, 2), 16);
                // Input must be exactly six hex digits after trimming '#'; non-hex characters make
                // Convert.ToInt32 throw rather than fall back.
                int g = Convert.ToInt32(hexColor.Substring(2, 2), 16);
                int b = Convert.ToInt32(hexColor.Substring(4, 2), 16);

                // Berechne die Helligkeit anhand der YIQ-Formel
                var yiq = ((r * 299) + (g * 587) + (b * 114)) / 1000;

                // Bestimme die Schriftfarbe basierend auf der Helligkeit
                return yiq <= 128 ? lightFont : darkFont; // Dunkle Schrift für hellere Farben, helle für dunklere
            }

            // Wrong length such as a three-digit or eight-digit hex value falls back to the dark
            // font.
            return darkFont; // Standard bei ungültigem Hex
        }
        #endregion
    }
}
