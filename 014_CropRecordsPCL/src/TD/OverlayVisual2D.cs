/*
 * Draws an overlay's bitmap model stretched over its geographic bounding box on the target canvas.
 * Draw stores scaleFactor so that MapSkia's later Pick calls can use it. The finaliser and the
 * guarded Dispose override pass disposal to the base class only once.
 */
using SkiaSharp;

namespace CropRecordsPCL.TD
{
    public class OverlayVisual2D : QuadVisual2D
    {
        public SRVectorD2 scaleFactor;
        public override void Draw(SKSurface target, CropRecordsPCL.GIS.CRTilePosition topLeftTilePosition, int zoomLevel, SKColor fillColor, SKColor strokeColor)
        {
            CalculateScaleFactorAndOffset(topLeftTilePosition, zoomLevel, out scaleFactor, out var offset);
            // The destination width and height are the pixel size of the bounding box, truncated
            // to whole pixels.
            SKImageInfo destImageInfo = new SKImageInfo((int)scaleFactor.X, (int)scaleFactor.Y);
            var paint = new SKPaint { FilterQuality = SKFilterQuality.Low };

            // Centres the image on offset, rounded down to whole pixels.
            drawOffset = new SKPoint((int)(offset.X - (scaleFactor.X / 2.0)), (int)(offset.Y - (scaleFactor.Y / 2.0)));
            SKRect quadSKRect = new SKRect(drawOffset.X, drawOffset.Y, drawOffset.X + destImageInfo.Width, drawOffset.Y + destImageInfo.Height);

            target.Canvas.DrawBitmap((SKBitmap)Model, quadSKRect, paint);
        }

        ~OverlayVisual2D()
        {

            Dispose(false);
        }
        bool isDisposed = false;
        protected override void Dispose(bool disposing)
        {

            if (this.isDisposed)
                return;

            this.isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
