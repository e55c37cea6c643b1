/*
 * Keeps each pixel's red channel, zeroes green and blue, and returns an opaque colour.
 */
using SkiaSharp;

namespace JalmeDor.Core.GIS.SwatMaps.ColorTranslators
{

    public class MaskColorTranslator : IColorTranslator
    {
        public SKColor TranslateColor(SKColor pixel)
        {
            return new SKColor(pixel.Red, 0, 0);
        }
    }
}
