/*
 * Wraps a multipolygon, built from polygon objects or from well-known text, as a visual that
 * MapSkia can draw, pick and caption. Both constructors set the tag, caption, layer name and press
 * handler, and derive the bounding box from the shape's bounds. Draw creates a pick bitmap the
 * first time it runs, then scales the polygon path to screen pixels from the tile position and
 * zoom. It stores scaleFactor, which MapSkia later passes to Pick, so picking uses the scale from
 * the last draw.
 */
using CropRecordsPCL.GIS;
using SkiaSharp;
using System.Collections.Generic;

namespace CropRecordsPCL.TD
{
    public class MultiPolygonVisual2D : QuadVisual2D
    {

        readonly CRMultiPolygon multiPolygon;
        public SRVectorD2 scaleFactor;


        public MultiPolygonVisual2D(object tag, string layerName, string caption, PolygonPressedEvent polygonPressedEvent, List<CRPolygon> shapePolygons)
        {
            multiPolygon = new CRMultiPolygon(shapePolygons);
            InitializeProperties(tag, layerName, caption, polygonPressedEvent);
        }
        public MultiPolygonVisual2D(object tag, string layerName, string caption, PolygonPressedEvent polygonPressedEvent, string shapeWellKnownText)
        {
            multiPolygon = new CRMultiPolygon(shapeWellKnownText);
            InitializeProperties(tag, layerName, caption, polygonPressedEvent);
        }

        private void InitializeProperties(object tag, string layerName, string caption, PolygonPressedEvent polygonPressedEvent)
        {
            Tag = tag;
            this.Caption = caption;
            this.LayerName = layerName;
            this.PolygonPressedEvent = polygonPressedEvent;
            // The bounds are passed as max Y, min Y, min X and max X.
            BoundingBox = new QuadModelBoundingBox(multiPolygon.Bounds.MaxY, multiPolygon.Bounds.MinY, multiPolygon.Bounds.MinX, multiPolygon.Bounds.MaxX);

        }
        public override void Draw(SKSurface target, CRTilePosition topLeftTilePosition, int zoomLevel, SKColor fillColor, SKColor strokeColor)
        {
            // The pick bitmap is created once, using the colours from the first Draw call; later
            // colour changes do not alter it.
            if (this.Model == null) { Model = CreatePickSKBitmap(fillColor, strokeColor); }
            CalculateScaleFactorAndOffset(topLeftTilePosition, zoomLevel, out scaleFactor, out var offset);
            var size = BoundingBox.GetSize();
            
            // Shifts the path by half its pixel size so that offset marks the shape's centre.
            drawOffset = new SKPoint((float)(offset.X - scaleFactor.X / 2.0), (float)(offset.Y - scaleFactor.Y / 2.0));
            // Dividing by the bounding-box size turns shape coordinates into pixels, so the box
            // spans scaleFactor pixels on screen.
            CRMultiPolygon.DrawPolygon(multiPolygon.CreatePath(new SRVectorD2(scaleFactor.X / size.X, scaleFactor.Y / size.Y), new SRVectorD2(drawOffset.X, drawOffset.Y)), target.Canvas, new SRVectorD2(1, 1), fillColor, strokeColor, 1, false);
        }
        private SKBitmap CreatePickSKBitmap(SKColor fillColor, SKColor strokeColor)
        {
            SKImageInfo imageInfo = new SKImageInfo(Tile.Size, Tile.Size);
            return multiPolygon.CreateSKBitmap(imageInfo, SKColors.Transparent, fillColor, strokeColor, 0, 0, false, true);
        }
        ~MultiPolygonVisual2D()
        {

            Dispose(false);
        }
        bool isDisposed = false;
        /// <summary>
        /// The flag makes repeated Dispose or finaliser calls reach the base only once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (this.isDisposed)
                return;

            this.isDisposed = true;
            base.Dispose(disposing);
        }
    }
}
