/*
 * Declares translating a single SkiaSharp pixel colour into another colour.
 */
using SkiaSharp;

namespace JalmeDor.Core.GIS.SwatMaps.ColorTranslators;
public interface IColorTranslator
{
    SKColor TranslateColor(SKColor pixel);
}
