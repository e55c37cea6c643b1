/*
 * Collects map features into numbered layers and renders them to an overlay image. Points and
 * polygon vertices are projected to Web Mercator meters as they are added, and each addition grows
 * shared X/Y bounds padded by a fixed border. GenerateImage then sizes the image from those
 * bounds, maps meters to pixels and draws the layers in list order. Each layer is styled by its
 * own PELDANEX_VAF or by the one passed in. All features must be added before GenerateImage,
 * because the pixel mapping depends on the final bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.GIS
{

    public class CRGISOverlay
    {
        #region Private fields

        /// <summary>
        /// One drawing layer: the styling it was loaded with, where null means the style passed to
        /// GenerateImage is used, plus its points and polygons already converted to meters.
        /// </summary>
        private class OverlayLayer
        {
            public CR_PELDANEX_VAF CR_PELDANEX_VAF;
            public readonly List<PointToDraw> pointsToDraw =
                new List<PointToDraw>();
            public readonly List<PolygonToDraw> polygonsToDraw =
                new List<PolygonToDraw>();
        }

        private class PolygonToDraw
        {
            public readonly CRPointD2[] points = Array.Empty<CRPointD2>();

            public PolygonToDraw(CRPointD2[] points)
            {
                this.points = points;
            }
        }

        /// <summary>
        /// Keeps the original latitude and longitude alongside the projected X/Y in meters; drawing
        /// reads only X, Y and Label.
        /// </summary>
        private class PointToDraw
        {
            public readonly double Lat;
            public readonly double Lon;
            public readonly double X;
            public readonly double Y;
            public readonly string Label;

            public PointToDraw(double lat, double lon, double x, double y, string label)
            {
                Lat = lat;
                Lon = lon;
                X = x;
                Y = y;
                Label = label;
            }
        }

        #endregion
        private ICROverlayImage_Factory cao;
        public CRGISOverlay(ICROverlayImage_Factory overlayImageFactory)
        {
            cao = overlayImageFactory;
            // Bounds start inverted, with max very low and min very high, so the first point added
            // replaces all four.
            Y_Max = -100000000;
            Y_Min = 100000000;
            X_Max = -100000000;
            X_Min = 100000000;
            _mapBorder = 200;

            // Layer 0 always exists, both for AddPointToLayer callers and because GenerateImage
            // assigns its style argument to layer 0.
            _layers = new List<OverlayLayer>(1)
            {
                new OverlayLayer()
            };
        }
        public double Y_Max { get; private set; }
        public double Y_Min { get; private set; }
        public double X_Max { get; private set; }
        public double X_Min { get; private set; }

        #region Private Fields

        /// <summary>
        /// Padding in projected meters added on every side of each point, so features never sit on
        /// the image edge.
        /// </summary>
        private readonly double _mapBorder;
        private readonly List<OverlayLayer> _layers;

        #endregion

        #region Public methods

        /// <summary>
        /// The layer index may be past the current count; the missing layers are created empty.
        /// </summary>
        public void AddPointToLayer(double lat, double lon, string label, int layer)
        {
            var pointMeters = CRWebMercator.LatLonToMeters(lat, lon);
            AdjustMinAndMax(pointMeters);
            EnsureEnoughLayers(layer);
            this._layers[layer].pointsToDraw.
                Add(new PointToDraw(lat, lon, pointMeters.X, pointMeters.Y, label));
        }
        /// <summary>
        /// Grows the bounds to include the point plus _mapBorder in each direction. For example, a
        /// first point at X = 1000 gives X_Min = 800 and X_Max = 1200, and a later point at X =
        /// 1500 only raises X_Max to 1700.
        /// </summary>
        private void AdjustMinAndMax(SRVectorD2 pointMeters)
        {
            if (pointMeters.Y + _mapBorder > Y_Max)
            {
                Y_Max = pointMeters.Y + _mapBorder;
            }
            if (pointMeters.Y - _mapBorder < Y_Min)
            {
                Y_Min = pointMeters.Y - _mapBorder;
            }
            if (pointMeters.X + _mapBorder > X_Max)
            {
                X_Max = pointMeters.X + _mapBorder;
            }
            if (pointMeters.X - _mapBorder < X_Min)
            {
                X_Min = pointMeters.X - _mapBorder;
            }
        }
        /// <summary>
        /// Appends empty layers until the index exists; with one layer and layer = 3 it adds layers
        /// 1, 2 and 3. A negative index returns early and then fails at the list indexer in the
        /// caller.
        /// </summary>
        private void EnsureEnoughLayers(int layer)
        {
            if (layer <= _layers.Count - 1) return;
            for (int i = _layers.Count; i <= layer; i++)
            {
                _layers.Add(new OverlayLayer());
            }
        }

        /// <summary>
        /// Grows the layer list the same way as EnsureEnoughLayers, then appends the polygon. It
        /// leaves the bounds alone, so callers adjust them per vertex.
        /// </summary>
        private void AddPolygonToLayer(PolygonToDraw polygon, int layer)
        {
            if (layer > _layers.Count - 1)
            {
                for (int i = _layers.Count; i <= layer; i++)
                {
                    _layers.Add(new OverlayLayer());
                }
            }
            _layers[layer].polygonsToDraw.Add(polygon);
        }


        public void AddImage(SRVectorD2 NorthWest, SRVectorD2 SouthEast, byte[] bytes)
        {

        }

        /// <summary>
        /// Each shape file gets its own new layer at the end of the list, which keeps its own
        /// styling. Shape records store longitude in X and latitude in Y, hence the swapped
        /// arguments below.
        /// </summary>
        public void AddShapeFile(ShapeFile shapeFile)
        {
            int layer = _layers.Count();
            OverlayLayer ol = new OverlayLayer();
            _layers.Add(ol);
            ol.CR_PELDANEX_VAF = shapeFile.CR_PELDANEX_VAF;

            foreach (var record in shapeFile.Records)
            {
                if (record.ShapeType == ShapeType.Polygon)
                {
                    // Each part of a multi-part polygon becomes a separate closed outline; parts
                    // with no points are dropped.
                    foreach (var part in (record as PolygonRecord).Parts)
                    {
                        CRPointD2[] points = new CRPointD2[part.Points.Count];
                        for (int i = 0; i < part.Points.Count; i++)
                        {
                            var point = part.Points[i];
                            var point_meters = CRWebMercator.LatLonToMeters(point.Y, point.X);
                            AdjustMinAndMax(point_meters);
                            points[i] = new CRPointD2(point_meters.X, point_meters.Y);
                        }
                        if (points.Length > 0)
                        {
                            AddPolygonToLayer(new PolygonToDraw(points), layer);
                        }
                    }
                }

                if (record.ShapeType == ShapeType.Point)
                {
                    var pointRecord = record as PointRecord;
                    // Point records join the same layer with an empty label, so no text is drawn
                    // for them.
                    AddPointToLayer(pointRecord.Y, pointRecord.X, "", layer);
                }
            }
        }

        /// <summary>
        /// Image width is fixed at 1024 pixels and height follows the bounds' aspect ratio. A
        /// positive sizeLimit caps only the height and rescales the width. Example: 2000 m wide by
        /// 4000 m tall gives 1024 x 2048, and with sizeLimit 1000 it becomes 500 x 1000.
        /// </summary>
        public ICROverlayImage GenerateImage(CR_PELDANEX_VAF cr_PELDANEX_VAF, int sizeLimit = -1)
        {

            var m_height = Y_Max - Y_Min;
            var m_width = X_Max - X_Min;

            var imgwidth = 1024;
            var imgheight = Convert.ToInt32(imgwidth * (m_height / m_width));

            if (sizeLimit > 0)
            {
                if (imgheight > sizeLimit)
                {
                    imgheight = sizeLimit;
                    imgwidth = Convert.ToInt32(imgheight * (m_width / m_height));
                }
            }



            // The north edge uses Y_Max because projected Y grows northward; the corners are
            // converted back to lat/lon to give the image its geographic extent.
            var NorthWestPoint = new SRVectorD2(X_Min, Y_Max);
            var SouthEastPoint = new SRVectorD2(X_Max, Y_Min);

            var NorthWest = CRWebMercator.MetersToLatLon(NorthWestPoint);
            var SouthEast = CRWebMercator.MetersToLatLon(SouthEastPoint);

            var coi = cao.CreateNew(imgwidth, imgheight, NorthWest, SouthEast);

            var cgm_vaf = cr_PELDANEX_VAF;
            // The passed style replaces layer 0's style and also stands in for any other layer
            // whose own style is null.
            _layers[0].CR_PELDANEX_VAF = cgm_vaf;

            foreach (var layer in _layers)
            {
                var cgm = layer.CR_PELDANEX_VAF;
                if (cgm == null)
                {
                    cgm = cgm_vaf;
                }
                // Both colors default to opaque red, which is kept when the style gives no fill or
                // line color.
                var cr_FillColor = new CR_RGBA(255, 0, 0, 255);
                if (cgm.DrawingAttributes.DrawingFillColor != null)
                {
                    cr_FillColor = cgm.DrawingAttributes.DrawingFillColor.toCF_RGBA();
                }
                var cr_LineColor = new CR_RGBA(255, 0, 0, 255);
                if (cgm.DrawingAttributes.DrawingLineColor != null)
                {
                    cr_LineColor = cgm.DrawingAttributes.DrawingLineColor.toCF_RGBA();
                }
                double labelSize = 18;
                double pointSize = 1;
                double pointStyle = 0;
                if (cgm != null)
                {
                    labelSize = cgm.DrawingAttributes.LabelSize;
                    // World sizes are treated as feet: m_width / imgwidth is meters per pixel and
                    // 3.28084 turns it into feet per pixel. For 1024 m across 1024 px, a 10 ft
                    // point is about 3.05 px. Fixed sizes are multiplied by 5 to get pixels.
                    if (cgm.DrawingAttributes.DrawWithWorldSize)
                    {
                        pointSize = cgm.DrawingAttributes.PointWorldSize / (m_width / imgwidth * 3.28084);
                    }
                    else
                    {
                        //pointsize is pixels
                        pointSize = cgm.DrawingAttributes.PointFixedSize * 5;
                    }
                    pointStyle = cgm.DrawingAttributes.PointStyle;

                }

                // Label height in pixels uses the same feet-per-pixel scale as world-size points,
                // so LabelSize is read as a height in feet.
                var heightpixels = labelSize / (m_width / imgwidth * 3.28084);

                var newspacing = (heightpixels * .75) * 1.0;


                foreach (var point in layer.pointsToDraw)
                {
                    var lat = point.Lat;
                    var lon = point.Lon;
                    // Meters map linearly to pixels. Y is flipped because pixel rows grow
                    // downward, so Y_Max lands on row 0 and Y_Min on the bottom row.
                    var x = (imgwidth * (point.X - X_Min) / (m_width));

                    var y = imgheight - (imgheight * (point.Y - Y_Min) / (m_height));
                    // PointStyle 0 draws a circle of diameter pointSize, 2 draws a triangle, and
                    // any other value draws a square.
                    if (pointStyle == 0)
                    {
                        coi.DrawCircle(x, y, pointSize / 2, cr_FillColor);
                    }
                    else if (pointStyle == 2)
                    {
                        coi.DrawTriangle(x, y, pointSize, cr_FillColor, cr_LineColor);
                    }
                    else
                    {
                        coi.DrawRectangle(x, y, pointSize, pointSize, cr_FillColor, cr_LineColor);
                    }

                    // Labels are drawn at the point's own pixel position and only when non-empty.
                    if (point.Label != "")
                    {
                        coi.DrawText(x, y, point.Label, heightpixels, cr_LineColor);
                    }

                }

                foreach (var polygon in layer.polygonsToDraw)
                {
                    var points = new CRPointD2[polygon.points.Length];
                    for (int i = 0; i < polygon.points.Length; i++)
                    {
                        var x = imgwidth * (polygon.points[i].X - X_Min) / m_width;
                        var y = imgheight - imgheight * (polygon.points[i].Y - Y_Min) / m_height;
                        points[i] = new CRPointD2(x, y);

                    }

                    // Polygons are drawn as outlines only, in the line color with a fixed width of
                    // 2 pixels.
                    coi.DrawPolygon(points, cr_LineColor, 2);
                }

            }

            return coi;

        }

        /// <summary>
        /// Renders with a default PELDANEX_VAF and no height limit.
        /// </summary>
        public ICROverlayImage GenerateImage()
        {
            return GenerateImage(new CR_PELDANEX_VAF(), -1);
        }

        #endregion
    }
}
