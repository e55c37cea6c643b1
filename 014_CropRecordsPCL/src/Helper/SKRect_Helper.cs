/*
 * Turns a rectangle's stored edges into its four corner points, pairing Left or Right with Top or
 * Bottom exactly as stored, without reordering, so an inverted rectangle gives swapped corners.
 */
using SkiaSharp;

namespace CropRecordsPCL.Helper
{
    public static class SKRect_Helper
    {
        public static SKPoint TopLeft(this SKRect skRect)
        {
            return new SKPoint(skRect.Left, skRect.Top);
        }

        public static SKPoint TopRight(this SKRect skRect)
        {
            return new SKPoint(skRect.Right, skRect.Top);
        }

        public static SKPoint BottomLeft(this SKRect skRect)
        {
            return new SKPoint(skRect.Left, skRect.Bottom);
        }

        public static SKPoint BottomRight(this SKRect skRect)
        {
            return new SKPoint(skRect.Right, skRect.Bottom);
        }
    }
}
