/*
 * Represents a single map point as a small square polygon that can be drawn on a Skia surface and
 * hit-tested. The square is the point plus the fixed corner offsets passed in, and its extent
 * becomes the bounding box that the base classes use to place it in pixels. A pick bitmap is
 * rendered lazily on the first Draw and kept in Model for Pick. Changing Description, or changing
 * Point to a different value, raises PropertyChanged and, when that event has subscribers,
 * ErrorsChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using SkiaSharp;

namespace CropRecordsPCL.TD
{
    public class PointVisual2D : QuadVisual2D, INotifyPropertyChanged
    {
        private bool isDisposed;
        private CRMultiPolygon multiPolygon;
        /// <summary>
        /// Pixel width and height of the bounding box, rewritten on every Draw; it is public and
        /// has the type Pick expects for its scaleFactor argument.
        /// </summary>
        public SRVectorD2 scaleFactor;
        private SRVectorD2 _point;
        private string _description;
        /// <summary>
        /// Corner offsets relative to the point, kept so that the Point setter can rebuild the
        /// square around a new point.
        /// </summary>
        private readonly CRBounds _pointPolygonBounds;

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                RemoveMeRaisePropertyChanged();
            }
        }

        public SRVectorD2 Point
        {
            get { return _point; }
            set
            {
                // A value equal by == returns early, so the polygon is not rebuilt and listeners
                // are not notified.
                if (_point == value)
                    return;
                _point = value;
                // Rebuilds the square and BoundingBox around the new point before the change is
                // announced.
                InitializeVisual(_pointPolygonBounds);
                RemoveMeRaisePropertyChanged();
            }
        }

        public PointVisual2D(object tag,
            string layerName,
            string caption,
            PolygonPressedEvent polygonPressedEvent,
            SRVectorD2 point,
            CRBounds pointPolygonBounds )
        {
            // _point must be set before InitializeVisual, because that method reads it to place
            // the corners.
            _point = point;
            _pointPolygonBounds = pointPolygonBounds;
            InitializeVisual(pointPolygonBounds);
            InitializeProperties(tag, layerName, caption, polygonPressedEvent);
        }

        /// <summary>
        /// Builds four corners, (MinX,MinY), (MinX,MaxY), (MaxX,MaxY) and (MaxX,MinY), each shifted
        /// by the point, and replaces multiPolygon. Example: point (10,50) with bounds -1..1 on
        /// both axes gives corners (9,49), (9,51), (11,51) and (11,49).
        /// </summary>
        private void InitializeVisual(CRBounds pointPolygonBounds)
        {
            var polygons = new List<CRPolygon>();
            var polygon = new CRPolygon();
            polygon.Points.Add(new SRVectorD2(_point.X + pointPolygonBounds.MinX, _point.Y + pointPolygonBounds.MinY));
            polygon.Points.Add(new SRVectorD2(_point.X + pointPolygonBounds.MinX, _point.Y + pointPolygonBounds.MaxY));
            polygon.Points.Add(new SRVectorD2(_point.X + pointPolygonBounds.MaxX, _point.Y + pointPolygonBounds.MaxY));
            polygon.Points.Add(new SRVectorD2(_point.X + pointPolygonBounds.MaxX, _point.Y + pointPolygonBounds.MinY));
            polygons.Add(polygon);
            multiPolygon = new CRMultiPolygon(polygons);
            // Y is treated as latitude and X as longitude: MaxY becomes North, MinY South, MinX
            // West and MaxX East. For the example above the box is N 51, S 49, W 9, E 11.
            // Assigning BoundingBox also refreshes Bounds in Quad.
            BoundingBox = new QuadModelBoundingBox(
                multiPolygon.Bounds.MaxY,
                multiPolygon.Bounds.MinY,
                multiPolygon.Bounds.MinX,
                multiPolygon.Bounds.MaxX);
        }

        private void InitializeProperties(
            object tag,
            string layerName,
            string caption,
            PolygonPressedEvent polygonPressedEvent)
        {
            this.Tag = tag;
            this.Caption = caption;
            LayerName = layerName;
            PolygonPressedEvent = polygonPressedEvent;
        }

        /// <summary>
        /// The colours passed on the first call are also the ones used to build the cached pick
        /// bitmap.
        /// </summary>
        public override void Draw(SKSurface target, CropRecordsPCL.GIS.CRTilePosition topLeftTilePosition, int zoomLevel, SKColor fillColor, SKColor strokeColor)
        {
            // Model caches the pick bitmap, so it is built once and then reused by Pick on later
            // frames.
            if (Model == null)
            {
                object obj = CreatePickSKBitmap( fillColor, strokeColor);
                Model = obj;
            }

            // scaleFactor becomes the box's pixel size and offset becomes its pixel centre, both
            // measured from topLeftTilePosition.
            CalculateScaleFactorAndOffset(topLeftTilePosition, zoomLevel, out scaleFactor, out SRVectorD2 offset);

            var size = BoundingBox.GetSize();
            // drawOffset is the pixel top-left of the box, which is the centre minus half the
            // size. Pick subtracts it to map a screen point into bitmap pixels. Example: centre
            // (384,384) and size (256,256) give (256,256).
            drawOffset = new SKPoint(
                (float)(offset.X - scaleFactor.X / 2),
                (float)(offset.Y - scaleFactor.Y / 2));

            // The path is built with a pixels-per-unit scale (pixel size divided by size in box
            // units) and the top-left offset. This is why it is drawn with a unit scale and a
            // stroke width of 1.
            CRMultiPolygon.DrawPolygon(
                multiPolygon.CreatePath(
                    new SRVectorD2(scaleFactor.X / size.X, scaleFactor.Y / size.Y),
                    new SRVectorD2(drawOffset.X, drawOffset.Y)),
                target.Canvas,
                new SRVectorD2(1, 1),
                fillColor,
                strokeColor,
                1,
                false);
        }private SKBitmap CreatePickSKBitmap(SKColor fillColor, SKColor strokeColor)
        {
            // The background passed is transparent, so in Pick only pixels drawn by the shape can
            // have non-zero alpha.
            var tileSKImageInfo = new SKImageInfo(256, 256);
            return multiPolygon.CreateSKBitmap(tileSKImageInfo, SKColors.Transparent, fillColor, strokeColor, 0f, 0, false, true);
        }


        /// <summary>
        /// Finalizer path: passes false so that managed resources are not touched.
        /// </summary>
        ~PointVisual2D()
        {
            Dispose(false);
        }

        /// <summary>
        /// isDisposed makes repeated calls no-ops. Each base class keeps its own flag, and Quad
        /// frees Model only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (isDisposed)
                return;

            isDisposed = true;
            base.Dispose(disposing);
        }

        #region INotifyPropertyChanged members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Raises a <see cref="PropertyChanged"/> event for a property identified by the given name.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        protected void RemoveMeRaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copying the handler to a local means an unsubscribe between the null check and the
            // call cannot turn it null.
            var propertyChanged = PropertyChanged;
            if (propertyChanged == null)
                return;

            propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            // ErrorsChanged is raised only from here, after PropertyChanged. When PropertyChanged
            // has no subscribers, the early return skips it as well.
            RemoveMeNotifyErrorsChanged(propertyName);
        }

        #endregion

        #region ErrorsChanged members

        /// <summary>
        /// Occurs when the validation errors have changed for a property or for the entire object.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;

        /// <summary>
        /// Raises an <see cref="ErrorsChanged"/> event for a property identified by the given name.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        protected void RemoveMeNotifyErrorsChanged(string propertyName)
        {
            // The null-conditional invoke does nothing when no handler is attached.
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        #endregion
    }
}
