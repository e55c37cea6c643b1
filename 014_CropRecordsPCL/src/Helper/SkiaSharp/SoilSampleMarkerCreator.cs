/*
 * Draws map marker icons into new transparent premultiplied BGRA bitmaps: a flag on a pole and a
 * teardrop pin. Each has a blurred shadow offset by 2 px and, when selected, an extra outline.
 * Both static methods derive every coordinate from the width and height arguments, so the shapes
 * scale with the icon size. Each builds paths on a canvas over its own bitmap, disposes its paints
 * and paths, and returns the bitmap for the caller to own and dispose. The two methods share no
 * state.
 */
using SkiaSharp;

namespace CropRecordsPCL.Helper.SkiaSharp
{
    public class SoilSampleMarkerCreator
    {
        /// <summary>
        /// Erstellt eine Vektor-Grafik eines Fähnchen-Icons im 3D-Stil
        /// </summary>
        /// <param name="flagColor">Farbe des Fähnchens</param>
        /// <param name="isSelected">Gibt an, ob das Icon ausgewählt ist</param>
        /// <param name="width">Breite des Icons</param>
        /// <param name="height">Höhe des Icons</param>
        /// <returns>Ein SKBitmap, das das Fähnchen-Icon darstellt</returns>
        public static SKBitmap CreateVectorFlagIcon(SKColor flagColor, bool isSelected, int width = 32, int height = 32)
        {
            // Erstelle eine neue Bitmap mit transparentem Hintergrund
            var flagBitmap = new SKBitmap(width, height, SKColorType.Bgra8888, SKAlphaType.Premul);

            using var flagCanvas = new SKCanvas(flagBitmap);
            // Clearing to transparent starts every pixel at alpha 0, so only the pole, flag,
            // outline and shadow end up visible.
            flagCanvas.Clear(SKColors.Transparent);

            // Icon-Parameter
            float iconWidth = width*0.08f;
            // At 32×32 the values are pole width 2.56, pole height 28.8, flag 19.2×12.8, and pole
            // origin (4.8, 1.6). The pole therefore ends at y = 30.4, leaving part of the bottom
            // margin for the shadow.
            float iconHeight = height*0.9f; // Abzüglich Schatten
            float flagWidth = width * 0.6f;
            float flagHeight = height * 0.4f;
            float iconXOffset = width * 0.15f;
            float iconYOffset = height * 0.05f;

            // Berechnungen für das Fähnchen
            float flagXOffset = iconXOffset + iconWidth;
            // The flag starts 10% of the pole height below the pole top: 1.6 + 2.88 = 4.48 at 32
            // px. Its left edge equals the pole's right edge (7.36), so the flag touches the pole
            // without overlapping it.
            float flagYOffset = iconYOffset + (iconHeight * 0.1f);

            // Farben bestimmen
            SKPaint basePaint = new SKPaint
            {
                Color = isSelected ? SKColors.Gold : SKColors.DarkGray,
                Style = SKPaintStyle.Fill,
                IsAntialias = true
            };

            SKPaint flagPaint = new SKPaint
            {
                Color = flagColor,
                Style = SKPaintStyle.Fill,
                IsAntialias = true
            };

            // The outline paint exists only for a selected icon, and it is disposed right after
            // use below.
            SKPaint selectionOutlinePaint = null;
            if (isSelected)
            {
                selectionOutlinePaint = new SKPaint
                {
                    Color = SKColors.Gold,
                    Style = SKPaintStyle.Stroke,
                    StrokeWidth = 2,
                    IsAntialias = true
                };
            }

            // Zeichne die Basis des Icons (Rechteck)
            SKRect baseRect = new SKRect(iconXOffset, iconYOffset, iconXOffset + iconWidth, iconYOffset + iconHeight);
            // The pole is gold when selected and dark gray otherwise. The flag colour comes only
            // from flagColor.
            flagCanvas.DrawRect(baseRect, basePaint);

            // Zeichne das Fähnchen (flache Form)
            SKPath flagPath = new SKPath();
            flagPath.MoveTo(flagXOffset, flagYOffset);
            flagPath.LineTo(flagXOffset + flagWidth, flagYOffset);
            // The notch depth is 10% of the flag height, 1.28 px at 32 px. The right edge
            // therefore runs from (26.56, 4.48) in to (25.28, 10.88) at mid height and back out to
            // (26.56, 17.28).
            float flagPointOffset = flagHeight * 0.1f;
            flagPath.LineTo(
                flagXOffset + flagWidth - flagPointOffset,
                flagYOffset + flagHeight * 0.5f); // Spitze gerade
            flagPath.LineTo(flagXOffset + flagWidth, flagYOffset + flagHeight);
            // The bottom edge returns to the pole side, and Close joins it back to the starting
            // corner.
            flagPath.LineTo(flagXOffset, flagYOffset + flagHeight);
            flagPath.Close();
            flagCanvas.DrawPath(flagPath, flagPaint);

            // Wenn ausgewählt, zeichne Umrandung
            if (isSelected && selectionOutlinePaint != null)
            {
                // The 2 px stroke is centred on the edges, so it covers 1 px inside and 1 px
                // outside both the pole and the flag. Because it is drawn after the fills, it lies
                // on top of them.
                flagCanvas.DrawRect(baseRect, selectionOutlinePaint);
                flagCanvas.DrawPath(flagPath, selectionOutlinePaint);
                selectionOutlinePaint.Dispose();
            }

            // Hinzufügen von Vektorschatten
            SKPaint shadowPaint = new SKPaint
            {
                Color = SKColors.Black.WithAlpha(60), // Transparenter Schatten
                Style = SKPaintStyle.Fill,
                IsAntialias = true,
                BlendMode = SKBlendMode.DstOver,
                MaskFilter = SKMaskFilter.CreateBlur(SKBlurStyle.Normal, 2) // Schattenweichzeichnung
            };

            // Schattenversatz
            float shadowOffsetX = 2;
            // Both shadows are shifted 2 px right and down. At 32 px the pole shadow reaches y =
            // 32.4, so its last fraction of a pixel falls outside the bitmap and is clipped.
            float shadowOffsetY = 2;

            // Schatten von Basis
            SKRect shadowRect = new SKRect(
                iconXOffset + shadowOffsetX,
                iconYOffset + shadowOffsetY,
                iconXOffset + iconWidth + shadowOffsetX,
                iconYOffset + iconHeight + shadowOffsetY);

            // The shadow is drawn after the icon, but its blend mode places it behind the pole
            // and flag.
            flagCanvas.DrawRect(shadowRect, shadowPaint);

            // Schatten von Flagge
            SKPath shadowFlagPath = new SKPath();
            // The flag shadow repeats the flag outline point by point, including the notch, with
            // each point shifted by the shadow offset.
            shadowFlagPath.MoveTo(flagXOffset + shadowOffsetX, flagYOffset + shadowOffsetY);
            shadowFlagPath.LineTo(flagXOffset + flagWidth + shadowOffsetX, flagYOffset + shadowOffsetY);
            shadowFlagPath.LineTo(flagXOffset + flagWidth - flagPointOffset + shadowOffsetX,
                flagYOffset + flagHeight * 0.5f + shadowOffsetY);
            shadowFlagPath.LineTo(flagXOffset + flagWidth + shadowOffsetX, flagYOffset + flagHeight + shadowOffsetY);
            shadowFlagPath.LineTo(flagXOffset + shadowOffsetX, flagYOffset + flagHeight + shadowOffsetY);
            shadowFlagPath.Close();

            // The blur with sigma 2 softens the shadow edges. At 60 of 255 alpha the shadow stays
            // faint where it shows around the shapes.
            flagCanvas.DrawPath(shadowFlagPath, shadowPaint);

            // Aufräumen
            basePaint.Dispose();
            flagPaint.Dispose();
            shadowPaint.Dispose();
            flagPath.Dispose();
            shadowFlagPath.Dispose();

            // The canvas is disposed when the method exits, but the bitmap is returned undisposed.
            return flagBitmap;
        }

        /// <summary>
        /// Erstellt eine Vektor-Grafik eines Tropfen-Icons im 3D-Stil
        /// </summary>
        /// <param name="markerColor">Farbe des Tropfen-Icons</param>
        /// <param name="isSelected">Gibt an, ob das Icon ausgewählt ist</param>
        /// <param name="width">Breite des Icons</param>
        /// <param name="height">Höhe des Icons</param>
        /// <returns>Ein SKBitmap, das das Tropfen-Icon darstellt</returns>
        public static SKBitmap CreateVectorTeardropIcon(
            SKColor markerColor,
            bool isSelected,
            int width = 32,
            int height = 32)
        {
            // This uses the same pixel format and alpha type as the flag icon, so both marker
            // kinds produce compatible bitmaps.
            var markerBitmap = new SKBitmap(width, height, SKColorType.Bgra8888, SKAlphaType.Premul);

            using var markerCanvas = new SKCanvas(markerBitmap);
            // Transparenter Hintergrund
            markerCanvas.Clear(SKColors.Transparent);

            // Marker-Parameter
            var markerWidth = width  * 0.925f; // Abzüglich Schatten
            // The body fills the full height, so the tip touches the bottom edge. The body width
            // of 29.6 at 32 px is centred by xOffset = (32 − 29.6) / 2 = 1.2.
            int markerHeight = height * 1;
            // At 32 px the corner radius is 3.552, the tip is 9.6 tall and 11.1 wide, and the tip
            // section starts at y = 22.4.
            float borderRadius = markerWidth * 0.12f;
            float tipHeight = markerHeight * 0.3f;
            float tipWidth = markerWidth * 0.375f;
            float xOffset = (width - markerWidth) / 2; // Nach rechts verschoben
            float yOffset = 0; // Keine Verschiebung über die Y-Achse

            // Marker-Path erstellen
            SKPath markerPath = new SKPath();

            // Startpunkt oben links
            markerPath.MoveTo(xOffset + borderRadius, yOffset);

            // Oben Linie
            markerPath.LineTo(xOffset + markerWidth - borderRadius, yOffset);

            // Oben rechts abrunden
            markerPath.ArcTo(
                new SKRect(
                    xOffset + markerWidth - borderRadius * 2,
                    yOffset,
                    xOffset + markerWidth,
                    yOffset + borderRadius * 2),
                270,
                90,
                false);

            // Rechte Linie
            markerPath.LineTo(xOffset + markerWidth, yOffset + markerHeight - tipHeight);

            // Spitze
            float tipXStart = xOffset + markerWidth - tipWidth;
            // The tip begins with a horizontal step inward from the right side, from (30.8, 22.4)
            // to (19.7, 22.4).
            float tipYStart = yOffset + markerHeight - tipHeight;
            markerPath.LineTo(tipXStart, tipYStart);

            float tipXCenter = xOffset + markerWidth / 2;
            float tipYEnd = yOffset + markerHeight;
            // The point sits at the horizontal centre of the body, xOffset + markerWidth / 2 = 16,
            // on the bitmap's bottom row.
            markerPath.LineTo(tipXCenter, tipYEnd);

            // tipXEnd mirrors tipXStart around the centre: 12.3 and 19.7 are each 3.7 from 16.
            float tipXEnd = xOffset + tipWidth;
            markerPath.LineTo(tipXEnd, tipYStart);

            // A second horizontal step returns to the left side before the path climbs to the
            // top-left arc.
            markerPath.LineTo(xOffset, tipYStart);

            // Linke Seite
            markerPath.LineTo(xOffset, yOffset + borderRadius);

            // Oben links abrunden
            markerPath.ArcTo(
                new SKRect(
                    xOffset,
                    yOffset,
                    xOffset + borderRadius * 2,
                    yOffset + borderRadius * 2),
                180,
                90,
                false);

            // The top-left arc ends at (xOffset + borderRadius, yOffset), which is the path's
            // starting point, so Close adds no visible segment.
            markerPath.Close();

            // Farben bestimmen
            SKPaint basePaint = new SKPaint
            {
                Color = markerColor,
                Style = SKPaintStyle.Fill,
                IsAntialias = true
            };

            // Umrandung
            SKPaint outlinePaint = new SKPaint
            {
                Color = SKColors.Black,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 1, // Feine Umrandung
                IsAntialias = true
            };

            // The selection stroke is 4 px wide and centred on the path, so 2 px lie outside the
            // body. Near the bitmap edges part of it is cut off, for example past x = 32 at the
            // right edge.
            SKPaint selectionOutlinePaint = null;
            if (isSelected)
            {
                selectionOutlinePaint = new SKPaint
                {
                    Color = SKColors.Black,
                    Style = SKPaintStyle.Stroke,
                    StrokeWidth = 4, // Dickere, schwarze Umrandung für Auswahl
                    IsAntialias = true
                };
            }

            // Hinzufügen von Vektorschatten
            SKPaint shadowPaint = new SKPaint
            {
                Color = SKColors.Black.WithAlpha(60), // Transparenter Schatten
                Style = SKPaintStyle.Fill,
                IsAntialias = true,
                MaskFilter = SKMaskFilter.CreateBlur(SKBlurStyle.Normal, 2) // Schattenweichzeichnung
            };

            // Schattenversatz
            float shadowOffsetX = 2;
            float shadowOffsetY = 2;

            // Schatten von Marker
            SKPath shadowPath = new SKPath();
            // The shadow is a copy of the marker path translated by (2, 2). The marker path itself
            // stays untouched for the later fill and strokes.
            shadowPath.AddPath(markerPath);
            shadowPath.Transform(SKMatrix.CreateTranslation(shadowOffsetX, shadowOffsetY));

            // Unlike the flag icon, the shadow uses the normal blend mode. It is drawn first so
            // the marker fill covers all of it except the offset rim.
            markerCanvas.DrawPath(shadowPath, shadowPaint);

            // Zeichne den Marker
            markerCanvas.DrawPath(markerPath, basePaint);
            // The thin black outline is drawn over the fill. When selected, the thicker selection
            // stroke then covers it.
            markerCanvas.DrawPath(markerPath, outlinePaint);

            // Wenn ausgewählt, zeichne die schwarze Umrandung
            if (isSelected && selectionOutlinePaint != null)
            {
                markerCanvas.DrawPath(markerPath, selectionOutlinePaint);
                // The selection paint is disposed here because it exists only when isSelected is
                // true.
                selectionOutlinePaint.Dispose();
            }

            // Aufräumen
            basePaint.Dispose();
            outlinePaint.Dispose();
            shadowPaint.Dispose();
            markerPath.Dispose();
            shadowPath.Dispose();

            // The returned bitmap belongs to the caller. The canvas disposed at scope exit does
            // not dispose it.
            return markerBitmap;
        }
    }
}
