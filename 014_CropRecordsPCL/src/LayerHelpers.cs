using CropRecordsPCL;
using CropRecordsPCL.GIS;
using SkiaSharp;
using CropRecordsPCL.TD;

public static class LayerHelpers
{
    // Makes the legend of a screen overlay readable against a background other than black.
    // Legend images have a black background with white swatches.
    // When the scene background is not black, the white swatch pixels are replaced with the background shade.
    public static ImageBuffer CreateScreenOverlayImageBuffer(CRGIS_ScreenOverlay screenOverlay, bool isSWATMap, SKColor sceneBackColor)
    {
        // Convert from whatever the original was into a PNG / RGBA format
        using (SKBitmap pngDecode = SKBitmap.Decode(screenOverlay.Overlay))
        {
            // Check to see if it is some other format
            if (pngDecode.ColorType != SKColorType.Rgba8888)
            {

                // Convert it to a PNG / RGBA
                using (SKBitmap bitmapMap = SKBitmap.Decode(screenOverlay.Overlay, new SKImageInfo(pngDecode.Width, pngDecode.Height, SKColorType.Rgba8888)))
                {
                    // Invert the legend so that the color shows well against white
                    if (screenOverlay.OverlayFileName.ToLower().Contains("legend"))
                    {
                        // Only overlays whose file name contains "legend", in any case, are
                        // touched up; other overlays are only re-encoded as RGBA PNG.
                        TouchUpLegendLettering(bitmapMap, sceneBackColor, isSWATMap);
                    }
                    // Copy the overlay back to the screen
                    using (SKImage rasterMap = SKImage.FromBitmap(bitmapMap))
                    {
                        // PNG is lossless, so the quality argument of 80 has no effect on the
                        // pixels written back.
                        using (SKData rasterAsData = rasterMap.Encode(SKEncodedImageFormat.Png, 80))
                        {
                            // The overlay bytes are replaced in place, so the caller's overlay
                            // object carries the converted image afterwards.
                            screenOverlay.Overlay = rasterAsData.ToArray();
                        }
                    }
                }

            }
            else if (screenOverlay.OverlayFileName.ToLower().Contains("legend"))
            {
                // While this is already in the RGBA format, we still have more work to do if the background is not black
                if (sceneBackColor != SKColors.Black)
                {
                    // Convert it to a PNG / RGBA
                    using (SKBitmap bitmapMap = SKBitmap.Decode(screenOverlay.Overlay, new SKImageInfo(pngDecode.Width, pngDecode.Height, SKColorType.Rgba8888)))
                    {
                        // Invert the legend so that the color shows well against the new background
                        TouchUpLegendLettering(bitmapMap, sceneBackColor, isSWATMap);
                        // Copy the overlay back to the screen
                        using (SKImage rasterMap = SKImage.FromBitmap(bitmapMap))
                        {
                            using (SKData rasterAsData = rasterMap.Encode(SKEncodedImageFormat.Png, 80))
                            {
                                // An RGBA legend on a black background is never re-encoded here,
                                // so its bytes stay as they were.
                                screenOverlay.Overlay = rasterAsData.ToArray();
                            }
                        }
                    }
                }
            }
        }

        // Return the bitmap, but cut off the bottom part where it is already fully transparent
        return ImageTrimmer.CreateHorizontallyTrimmedImageBuffer(SKBitmap.Decode(screenOverlay.Overlay));
    }

    private static void TouchUpLegendLettering(SKBitmap legend, SKColor sceneBackColor, bool isSwatMap)
    {
        // On a black background nothing changes; the legend already reads well there.
        if (sceneBackColor != SKColors.Black)
        {
            // The shade used for pixels that are replaced with the background.
            SKColor backgroundShade = sceneBackColor == SKColors.Black ? SKColors.WhiteSmoke : SKColors.Black;
            
            // Is this watershed map?
            if (legend.GetPixel(0, 0).Alpha == 0)
            {
                // It is, change all cells that are white to the background shade
                int percentOfHeight = isSwatMap ? 0 : (int)(legend.Height * .55);

                // Per-pixel GetPixel and SetPixel visit every pixel once, so cost grows with width
                // times height.
                for (int i = 0; i < legend.Width; i++)
                {
                    for(int j = 0; j<legend.Height; j++)
                    {
                        // A fully transparent top-left pixel is taken as the sign of the legend
                        // layout this code handles; other legends are left as they are.
                        var color = legend.GetPixel(i, j);
                        // Determine if this pixel should be changed to the background color
                        // 1) It's fully white (representing just the swatch, not an anti-aliased line in the legend)
                        // Or if it is in the lower part of the legend (not there in SWAT maps), and is near white in color
                        if(color == SKColors.White || (j > percentOfHeight && color.Red > 229.5 && color.Green > 229.5 && color.Blue > 229.5))
                        {
                            // The original alpha is kept so transparent and anti-aliased edges
                            // keep their shape; since the shade is only chosen off black, it is
                            // always black here.
                            legend.SetPixel(i, j, new SKColor(backgroundShade.Red, backgroundShade.Green, backgroundShade.Blue, color.Alpha));
                        }
                    }
                }
            }
        }
    }
}
