/*
 * Renders a tile map with vector polygons, image overlays and points drawn on top, and turns
 * pointer input into panning, zooming, hover highlighting and picking. Drawing has two stages:
 * DrawOffscreenTarget paints tiles and vector layers onto OffScreenSurface, and OnPaintSurface
 * copies that surface to the screen, applying any drag offset or pinch scale in progress as a
 * quick preview. Most changes only set rebuildPending, so the host is expected to call
 * LoadTileTimer_Tick and RebuildTimer_Tick repeatedly. The mouse handlers share isMouseDown, the
 * press position, targetTranslate and targetScale; MouseUp or MouseLeave turns these into a new
 * centre or zoom level, then resets them and redraws.
 */
using CropRecordsPCL.GIS;
using CropRecordsPCL.Maps;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using static CropRecordsPCL.TD.UrhoSkiaBase;
namespace CropRecordsPCL.TD
{
    public class MapSkia
    {
        /// <summary>
        /// Setting the view size only flags a rebuild; Refresh and OnPaintSurface read the new size
        /// on the next draw.
        /// </summary>
        public SKSize Size
        {
            get { return size; }
            set
            {
                size = value;
                rebuildPending = true;
            }
        }

        public float ScreenScale { get; set; }
        /// <summary>
        /// The point under the cursor at the last hover. While the mouse is down, MouseMove drags
        /// this point instead of panning the map.
        /// </summary>
        PointVisual2D pointSelected = null;
        /// <summary>
        /// Set by anything that changes what the offscreen surface should show; RebuildTimer_Tick
        /// clears it after redrawing.
        /// </summary>
        bool rebuildPending = false;
        public const double OffScreenSurfaceScale = 3.0;
        public string Highlighted { get; private set; } = string.Empty;
        readonly TileTree<Quad> tileTree;
        /// <summary>
        /// Longitude span of the view, recomputed on every paint and passed to each tile query. It
        /// is 0 until the first OnPaintSurface.
        /// </summary>
        float degreesWidth = 0;
        CRTileInfo CenterTileInfo;
        bool isMouseDown = false;
        /// <summary>
        /// Where the press started, as a position and in pixels. The pan deltas and the click
        /// threshold in MouseUp are measured from here.
        /// </summary>
        CRLatLon mouseDownLatLon;
        PointF mouseDownPoint;
        SKSize size;
        readonly bool renderSubLevels;
        int zoomLevel = 4;
        List<QuadTreeNode<Quad>> lastScene = new List<QuadTreeNode<Quad>>();
        IMapTileDownloader _mapTileDownloader;


        /// <summary>
        /// Latitude is kept with its sign inverted: ZoomToViewRange stores -center.Lat, and Refresh
        /// and DrawOffscreenTarget negate it again before converting to tile positions.
        /// </summary>
        double CenterLatitude = -52.420101165771484;
        double CenterLongitude = -104.49849700927734;
        /// <summary>
        /// TopLeftTileTargetPosition is the corner of the offscreen surface and TopLeftTilePosition
        /// the corner of the visible view. Refresh sets both, and mouse lat/lon lookups depend on
        /// the latter.
        /// </summary>
        CRTilePosition TopLeftTileTargetPosition = new CRTilePosition();
        CRTilePosition TopLeftTilePosition = new CRTilePosition();
        CRTilePosition CenterTilePosition = new CRTilePosition();
        /// <summary>
        /// Live drag offset and pinch factor, applied only to the front canvas. A scale of exactly
        /// 1 means no pinch is in progress.
        /// </summary>
        SKPoint targetTranslate = new SKPoint(0, 0);
        float targetScale = 1;

        List<OverlayVisual2D> overlays = new List<OverlayVisual2D>();
        List<MultiPolygonVisual2D> polygons = new List<MultiPolygonVisual2D>();
        List<PointVisual2D> points = new List<PointVisual2D>();
        /// <summary>
        /// Colour tables are indexed by a visual's Color + 10, or by 1 when the visual is
        /// highlighted; see DrawScene.
        /// </summary>
        List<SKColor> _fillColors = new List<SKColor>();
        List<SKColor> _strokeColors = new List<SKColor>();
        List<SKColor> _pointFillColors = new List<SKColor>();
        List<SKColor> _pointStrokeColors = new List<SKColor>();


        public MapSkia(bool renderSubLevels = true)
        {
            this.renderSubLevels = renderSubLevels;
            // renderSubLevels is forwarded to every QueryQuads call.
            tileTree = new TileTree<Quad>(new TileTreeOptions());
        }


        public List<OverlayVisual2D> Overlays
        {
            get
            {
                return overlays;
            }
            // Replacing a layer list re-fits the view to all polygons and overlays and flags a
            // rebuild. ZoomExtents reads OffScreenCanvasSize, so that size should be set first.
            set
            {
                overlays = value;
                ZoomExtents();
                rebuildPending = true;
            }
        }
        public List<MultiPolygonVisual2D> Polygons
        {
            get
            {
                return polygons;
            }
            set
            {
                polygons = value;
                ZoomExtents();
                rebuildPending = true;
            }
        }
        public List<PointVisual2D> Points
        {
            get
            {
                return points;
            }
            set
            {
                points = value;
                ZoomExtents();
                rebuildPending = true;
            }
        }
        public SKSurface OffScreenSurface { get; set; }

        public SKSize OffScreenCanvasSize { get; set; }



        public int ZoomLevel
        {
            get { return zoomLevel; }
            // Clamps to 0..18: setting 20 stores 18, and setting -3 stores 0. MouseWheel and
            // ApplyScale rely on this clamp.
            set
            {
                zoomLevel = value;
                if (zoomLevel < 0) { zoomLevel = 0;  }
                if (zoomLevel > 18) { zoomLevel = 18; }
            }
        }


        public List<SKColor> FillColors
        {
            get { return _fillColors; }
            set { _fillColors = value; rebuildPending = true; }
        }
        public List<SKColor> StrokeColors
        {
            get { return _strokeColors; }
            set { _strokeColors = value; rebuildPending = true; }
        }
        public List<SKColor> PointFillColors
        {
            get { return _pointFillColors; }
            set { _pointFillColors = value; rebuildPending = true; }
        }
        public List<SKColor> PointStrokeColors
        {
            get { return _pointStrokeColors; }
            set { _pointStrokeColors = value; rebuildPending = true; }
        }
        public IMapTileDownloader MapTileDownloader
        {
            get { return _mapTileDownloader; }
            set
            {
                _mapTileDownloader = value;
                // The tile tree receives the downloader so it can fetch quads that a query asks
                // for.
                tileTree.SetMapTileDownloader(_mapTileDownloader);
            }
        }

        public CRLatLon CursorLatLon { get; private set; }

        public void OnPaintSurface(SKSurface frontSurface)
        {
            SKCanvas frontCanvas = frontSurface.Canvas;

            frontCanvas.Scale(ScreenScale);
            frontCanvas.Clear(SKColors.White);
            // Degrees per pixel at this zoom, times the view width. At zoom 4 and width 800: 360 /
            // 16 / 256 ≈ 0.0879, times 800 ≈ 70.3 degrees.
            degreesWidth = 360.0f / (float)Math.Pow(2, ZoomLevel) / 256.0f * Size.Width;

            // A pinch preview scales about the view centre; only when there is no pinch is the
            // drag translation applied.
            if (targetScale != 1)
            {
                frontCanvas.Scale(targetScale, targetScale, Size.Width / ScreenScale / 2, Size.Height / ScreenScale / 2);
            }
            else
            {
                frontCanvas.Translate(targetTranslate);
            }

            // The offset subtracts one and a half view sizes from the view centre, which places
            // the middle of a surface three times the view size at that centre.
            frontCanvas.DrawSurface(OffScreenSurface, new SKPoint(Size.Width / ScreenScale / 2 - Size.Width * 3 / 2, Size.Height / ScreenScale / 2 - Size.Height * 3 / 2));
            // Captions are drawn on the front surface on each paint, over the copied offscreen
            // image, rather than being baked into it.
            DrawCaptions(frontSurface, TopLeftTilePosition, ZoomLevel);
            frontCanvas.Flush();
        }

        /// <summary>
        /// Queries the quads for the current centre and zoom and flags a rebuild only when the set
        /// differs from the previous query in either direction. It does not draw anything.
        /// </summary>
        public void LoadTileTimer_Tick()
        {
            List<QuadTreeNode<Quad>> scene = tileTree.QueryQuads(new PointF((float)CenterLongitude, (float)CenterLatitude), ZoomLevel, degreesWidth, renderSubLevels);

            List<QuadTreeNode<Quad>> added = scene.Except(lastScene).ToList();
            List<QuadTreeNode<Quad>> removed = lastScene.Except(scene).ToList();
            if (added.Any() || removed.Any())
            {
                rebuildPending = true;
            }
            lastScene = scene;



        }

        /// <summary>
        /// Returns true only when it redrew the offscreen surface, so the caller knows the front
        /// view needs repainting.
        /// </summary>
        public bool RebuildTimer_Tick()
        {
            bool ans = false;
            if (rebuildPending)
            {
                DrawOffscreenTarget();
                rebuildPending = false;
                ans = true;

            }
            return ans;
        }
        public void ZoomExtents()
        {

            var viewRange = GetViewRange();
            ZoomToViewRange(viewRange);

        }

        /// <summary>
        /// Chooses the highest zoom, searching down from 18, at which the half-extent from the
        /// north-west corner to the centre fits within half of the offscreen canvas, reduced by
        /// OffScreenSurfaceScale and ScreenScale. It then recentres the map on the extents.
        /// </summary>
        public void ZoomToViewRange(CRLatLonBounds extents)
        {
            var center = extents.CenterPoint();

            CRLatLon geographic = new CRLatLon(extents.MaxLat, extents.MinLon);

            int z = 18;
            bool found = false;
            while (found == false)
            {
                CRTilePosition geoMin = CRLatLon_Manager.GetTilePositionAtLatLon(geographic, z);
                CRTilePosition geoCenter = CRLatLon_Manager.GetTilePositionAtLatLon(center, z);


                // Horizontal tile distance from the corner to the centre, converted to pixels
                // using the tile image width.
                double width = (geoCenter.X - geoMin.X) * CropRecordsPCL.GIS.CRTilePosition.ImageWidth;
                bool WidthOK = ((double)(OffScreenCanvasSize.Width / OffScreenSurfaceScale / ScreenScale / 2) - width) > 0;
                double height = (geoCenter.Y - geoMin.Y) * CropRecordsPCL.GIS.CRTilePosition.ImageWidth;
                bool HeightOK = ((double)(OffScreenCanvasSize.Height / OffScreenSurfaceScale / ScreenScale / 2) - height) > 0;
                if ((WidthOK & HeightOK))
                {
                    found = true;
                }
                else
                {
                    // The search stops at 8; failing there sets z to 7 and ends the loop.
                    if (z == 8)
                    {
                        z = 7;
                        found = true;
                    }
                    else
                    {
                        z--;
                    }


                }
            }


            // The result is never below 15. For example, a loop that ends at z = 12 still sets
            // ZoomLevel to 15.
            ZoomLevel = Math.Max(15, z - 0);

            CenterLongitude = center.Lon;
            CenterLatitude = -center.Lat;
        }

        /// <summary>
        /// Must run before anything uses the top-left positions. It converts the centre to a tile
        /// position, then offsets by half the view, divided by ScreenScale, for the visible corner,
        /// and by half the view times OffScreenSurfaceScale for the offscreen corner.
        /// </summary>
        private void Refresh()
        {
            CenterTilePosition = CropRecordsPCL.GIS.CRWebMercator.GetTilePositionAtLatLon(ZoomLevel, -CenterLatitude, CenterLongitude);
            CenterTileInfo = CropRecordsPCL.GIS.CRTilePosition_Manager.TileInfo(CenterTilePosition);
            TopLeftTilePosition = CRTilePosition_Manager.GetTilePosition_Offset(CenterTilePosition, Size.Width / ScreenScale / -2f,
                                                                                            Size.Height / ScreenScale / -2f);
            TopLeftTileTargetPosition = CRTilePosition_Manager.GetTilePosition_Offset(CenterTilePosition, Size.Width * OffScreenSurfaceScale / -2f,
                                                                    Size.Height * OffScreenSurfaceScale / -2f);

        }

        public void SKElement_MouseDown(float x, float y)
        {


            mouseDownPoint = new PointF(x, y);
            // Converts using TopLeftTilePosition from the last Refresh, so it reflects the view as
            // last drawn.
            mouseDownLatLon = GetMouseLatLon(mouseDownPoint);

            isMouseDown = true;

        }
        /// <summary>
        /// Ends a press when the pointer leaves. It resolves a pinch or pan the same way MouseUp
        /// does, but uses the last CursorLatLon from MouseMove as the release position, and it does
        /// no picking.
        /// </summary>
        public void SKElement_MouseLeave()
        {
            if (isMouseDown)
            {
                if (targetScale != 1)
                {
                    ApplyScale();
                }
                else
                {
                    CenterLatitude = CenterLatitude + CursorLatLon.Lat - mouseDownLatLon.Lat;
                    CenterLongitude = CenterLongitude - CursorLatLon.Lon + mouseDownLatLon.Lon;
                }
                targetScale = 1;
                targetTranslate = new SKPoint(0, 0);
                DrawOffscreenTarget();
                isMouseDown = false;
            }

        }
        public void SKElement_MouseUp(float x, float y)
        {
            // A release without a matching press is ignored.
            if (isMouseDown == false) { return; }

            if (targetScale != 1)
            {
                ApplyScale();
            }
            else
            {
                PointF mouseUpLoc = new PointF(x, y);


                CRLatLon mouseUpLatLon = GetMouseLatLon(mouseUpLoc);
                // Releasing after dragging a point only deselects it; the map centre does not
                // move.
                if (pointSelected != null)
                {
                    pointSelected.State = 0;
                    pointSelected = null;
                }
                else if ((Math.Abs(mouseUpLatLon.Lat - mouseDownLatLon.Lat) < 0.001) && (Math.Abs(mouseUpLatLon.Lon - mouseDownLatLon.Lon) < 0.001))
                {

                    foreach (var poly in Polygons)
                    {
                        poly.State = 0;//unselect all others
                        if (poly.Pick(new PointF(mouseUpLoc.X, mouseUpLoc.Y), mouseUpLatLon, poly.scaleFactor, Size, OffScreenSurfaceScale, ScreenScale))
                        {
                            poly.PolygonPressedEvent?.Invoke(poly.Tag);

                        }
                    }

                    foreach (var o in Overlays)
                    {
                        o.State = 0;//unselect all others
                        if (o.Pick(new PointF(mouseUpLoc.X, mouseUpLoc.Y), mouseUpLatLon, o.scaleFactor, Size, OffScreenSurfaceScale, ScreenScale))
                        {
                            o.PolygonPressedEvent?.Invoke(o.Tag);

                        }
                    }
                }
                else
                {

                    // Otherwise it is a pan: the centre shifts by the difference between the press
                    // and release positions.
                    CenterLatitude = CenterLatitude + mouseUpLatLon.Lat - mouseDownLatLon.Lat;
                    CenterLongitude = CenterLongitude - mouseUpLatLon.Lon + mouseDownLatLon.Lon;

                }
            }

            // The preview transform is cleared and the offscreen surface redrawn immediately,
            // without waiting for the rebuild tick.
            targetScale = 1;
            targetTranslate = new SKPoint(0, 0);
            DrawOffscreenTarget();
            isMouseDown = false;
        }
        private void ApplyScale()
        {
            // Converts the pinch factor to whole zoom steps, limited to ±4. For example, a factor
            // of 4 gives log2 = 2, so ZoomLevel rises by 2.
            double level = Math.Log(targetScale, 2);

            level = Math.Round(level + Math.Sign(level) / 2);
            if (level < -4) { level = -4; }
            if (level > 4) { level = 4; }
            ZoomLevel = ZoomLevel + (int)level;
        }
        public bool SKElement_TwoFingerScale(float scaleFactor)
        {
            // Only stores the factor for the paint preview; ApplyScale turns it into zoom steps
            // when the press ends.
            targetScale = scaleFactor;
            return true;
        }

        /// <summary>
        /// Always updates CursorLatLon. Returns true when the front view or offscreen content needs
        /// repainting.
        /// </summary>
        public bool SKElement_MouseMove(float x, float y)
        {
            PointF mouseLoc = new PointF(x, y);
            bool returnValue = false;
            CursorLatLon = GetMouseLatLon(mouseLoc);

            if (isMouseDown)
            {
                // Moving a selected point rewrites its coordinates and flags a rebuild; otherwise
                // the drag only shifts the front-canvas preview.
                if (pointSelected != null)
                {
                    var pt = GetMouseLatLon(mouseLoc);
                    pointSelected.Point = new SRVectorD2(pt.Lon, pt.Lat);
                    rebuildPending = true;
                    returnValue = true;
                }
                else
                {
                    targetTranslate = new SKPoint(mouseLoc.X - mouseDownPoint.X, mouseLoc.Y - mouseDownPoint.Y);
                    returnValue = true;
                }
            }
            else
            {
                // Hover pass: each visual is reset, and a visual previously in a non-zero state
                // forces a rebuild. Highlighted ends up as the caption of the last visual hit.
                Highlighted = string.Empty;

                foreach (var poly in Polygons)
                {
                    if (poly.State != 0)
                    {
                        rebuildPending = true;
                        returnValue = true;
                    }
                    poly.State = 0;
                    // Polygons without a PolygonPressedEvent are never hover-picked, while
                    // overlays and points are tested regardless.
                    if (poly.PolygonPressedEvent != null && poly.Pick(new PointF(mouseLoc.X, mouseLoc.Y), CursorLatLon, poly.scaleFactor, Size, OffScreenSurfaceScale, ScreenScale))
                    {
                        poly.State = 1;
                        rebuildPending = true;
                        returnValue = true;
                        Highlighted = poly.Caption;
                    }
                }
                foreach (var poly in Overlays)
                {
                    if (poly.State != 0)
                    {
                        rebuildPending = true;
                        returnValue = true;

                    }
                    poly.State = 0;
                    if (poly.Pick(new PointF(mouseLoc.X, mouseLoc.Y), CursorLatLon, poly.scaleFactor, Size, OffScreenSurfaceScale, ScreenScale))
                    {
                        poly.State = 1;
                        rebuildPending = true;
                        returnValue = true;
                        Highlighted = poly.Caption;

                    }
                }
                // If several points are hit, pointSelected ends as the last one in the list.
                pointSelected = null;
                foreach (var pt in Points)
                {
                    if (pt.State != 0)
                    {
                        rebuildPending = true;
                        returnValue = true;

                    }
                    pt.State = 0;
                    if (pt.Pick(new PointF(mouseLoc.X, mouseLoc.Y), CursorLatLon, pt.scaleFactor, Size, OffScreenSurfaceScale, ScreenScale))
                    {
                        pt.State = 1;
                        rebuildPending = true;
                        returnValue = true;
                        Highlighted = pt.Caption;
                        pointSelected = pt;
                    }
                }
            }

            return returnValue;

        }
        public void SKElement_MouseWheel(int zoomIncrement)
        {
            // The zoom clamp keeps the wheel within 0..18, and the redraw happens at once.
            ZoomLevel += zoomIncrement;
            DrawOffscreenTarget();
        }

        private CRLatLon GetMouseLatLon(PointF mousePosition)
        {

            // Pixel offsets from the view's top-left are divided by the tile image width to get
            // fractional tile coordinates at the current zoom.
            CRTilePosition mouseTilePosition = new CRTilePosition(TopLeftTilePosition.X + (mousePosition.X) / CRTilePosition.ImageWidth, TopLeftTilePosition.Y + (mousePosition.Y) / CRTilePosition.ImageWidth, ZoomLevel);


            return CRTilePosition_Manager.GetLatLonFromTilePosition(mouseTilePosition);

        }

        void DrawOffscreenTarget()
        {
            // Nothing is drawn until the host supplies OffScreenSurface.
            if (OffScreenSurface == null) { return; }
            SKCanvas targetCanvas = OffScreenSurface.Canvas;
            targetCanvas.Clear();
            List<QuadTreeNode<Quad>> scene = tileTree.QueryQuads(new PointF((float)CenterLongitude, (float)CenterLatitude), ZoomLevel, degreesWidth, renderSubLevels);
            tileTree.ReleaseUnusedResources();

            // Refresh must come before DrawScene below, which relies on the
            // TopLeftTileTargetPosition it sets.
            Refresh();
            for (int i = 0; i < scene.Count; i++)
            {
                var quad = scene[i].Value;
                CRTilePosition isoCenter = CRWebMercator.GetTilePositionAtLatLon(quad.Level, -CenterLatitude, CenterLongitude);
                // Quads from coarser levels are enlarged. For example, at ZoomLevel 16 a level-14
                // quad has scale 4 and is drawn four tile widths wide, positioned relative to the
                // canvas centre.
                double scale = Math.Pow(2, ZoomLevel - quad.Level);
                int x = (int)((quad.BoundingBox.X - isoCenter.X) * CRTilePosition.ImageWidth * scale + OffScreenCanvasSize.Width / 2);
                int y = (int)((quad.BoundingBox.Y - isoCenter.Y) * CRTilePosition.ImageWidth * scale + OffScreenCanvasSize.Height / 2);

                var quadSKRect = new SKRect(x, y, x + CRTilePosition.ImageWidth * (int)scale, y + CRTilePosition.ImageWidth * (int)scale);
                var quadPositionTrgetRect = new RectangleF(x, y, CRTilePosition.ImageWidth * (int)scale, CRTilePosition.ImageWidth * (int)scale);
                var targetBoundsRect = new RectangleF(0, 0, OffScreenCanvasSize.Width, OffScreenCanvasSize.Height);

                // Quads wholly outside the offscreen canvas are skipped.
                if (quadPositionTrgetRect.IntersectsWith(targetBoundsRect))
                {
                    targetCanvas.DrawBitmap((SKBitmap)scene[i].Value.Model, quadSKRect);
                    targetCanvas.Flush();
                }
            }
            // IMPORTANT
            DrawScene(OffScreenSurface, TopLeftTileTargetPosition, ZoomLevel);

        }

        private void DrawScene(SKSurface surface, CRTilePosition topLeftTilePosition, int zoomLevel)
        {
            foreach (OverlayVisual2D overlayVisual in Overlays)
            {
                // Highlighted visuals use colour index 1; others use Color + 10. For example,
                // Color 2 reads entry 12, so each list needs at least Color + 11 entries.
                int color = overlayVisual.Color + 10;
                if (overlayVisual.State == 1) { color = 1; }
                SKColor fillColor = FillColors[color];
                SKColor strokeColor = StrokeColors[color];
                overlayVisual.Draw(surface, topLeftTilePosition, zoomLevel, fillColor, strokeColor);
                // Only overlays get an extra outline when highlighted.
                if (overlayVisual.State == 1)
                {
                    overlayVisual.DrawOutline(surface, topLeftTilePosition, zoomLevel);
                }
            }

            foreach (MultiPolygonVisual2D polygon in Polygons)
            {
                int color = polygon.Color + 10;
                if (polygon.State == 1) { color = 1; }
                SKColor fillColor = FillColors[color];
                SKColor strokeColor = StrokeColors[color];
                polygon.Draw(surface, topLeftTilePosition, zoomLevel, fillColor, strokeColor);
            }

            foreach (PointVisual2D point in Points)
            {
                int color = point.Color + 10;
                if (point.State == 1) { color = 1; }
                SKColor fillColor = PointFillColors[color];
                SKColor strokeColor = PointStrokeColors[color];
                point.Draw(surface, topLeftTilePosition, zoomLevel, fillColor, strokeColor);
            }
        }


        private void DrawCaptions(SKSurface surface, CRTilePosition topLeftTilePosition, int zoomLevel)
        {

            // Points are not given captions here.
            foreach (OverlayVisual2D overlayVisual in Overlays)
            {
                overlayVisual.DrawCaption(surface, topLeftTilePosition, zoomLevel);
            }

            foreach (MultiPolygonVisual2D polygon in Polygons)
            {
                polygon.DrawCaption(surface, topLeftTilePosition, zoomLevel);
            }

        }

        /// <summary>
        /// Collects the north-west and south-east corners of every polygon and overlay bounding
        /// box; points do not affect the extents.
        /// </summary>
        private CRLatLonBounds GetViewRange()
        {
            CRLatLonBounds extents = new CRLatLonBounds();
            if (Polygons != null)
            {
                foreach (MultiPolygonVisual2D polygon in Polygons)
                {
                    extents.AddPoint(new CRLatLon(polygon.BoundingBox.North, polygon.BoundingBox.West));
                    extents.AddPoint(new CRLatLon(polygon.BoundingBox.South, polygon.BoundingBox.East));
                }
            }
            if (Overlays != null)
            {
                foreach (OverlayVisual2D overlay in Overlays)
                {
                    extents.AddPoint(new CRLatLon(overlay.BoundingBox.North, overlay.BoundingBox.West));
                    extents.AddPoint(new CRLatLon(overlay.BoundingBox.South, overlay.BoundingBox.East));
                }
            }

            return extents;
        }


    }



}
