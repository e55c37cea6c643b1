/*
 * A map item that holds geographic points and the pixel points drawn for them. Assigning
 * LatLonPoints triggers Reposition, which projects each point through the viewport's zoom and
 * top-left tile. GetExtents builds a bounding box from the same geographic points.
 */
using CropRecordsPCL.GIS;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace DalbeZo.Maps
{
    public class MapControl2_MapItem_ScatterPoints : MapControl2_MapItem
    {
        private PointCollection points;
        private PointCollection latLonPoints;

        /// <summary>
        /// Raises "Points" only when a different collection is assigned, so views update after each
        /// Reposition.
        /// </summary>
        public PointCollection Points { get { return points; } set { if (points != value) { points = value; RaisePropertyChanged("Points"); } } }

        /// <summary>
        /// A new collection triggers Reposition right away. Changing points inside the same
        /// collection does not.
        /// </summary>
        public PointCollection LatLonPoints { get { return latLonPoints; } set { if (latLonPoints != value) { latLonPoints = value; Reposition(); } } }

        public MapControl2_MapItem_ScatterPoints(
            MapControl2_ViewPort viewPort
        ) : base(viewPort)
        {
            // Points starts as a fixed three-point pixel set until LatLonPoints is assigned and
            // Reposition replaces it.
            Points = new PointCollection(new List<Point>()
            {
                new Point(2,2),
                new Point(30,2),
                new Point(2,30)
            });
        }

        public override void Reposition()
        {
            PointCollection tempPoints = new PointCollection();

            // LatLonPoints must be assigned before this runs, since it stays null until set. Each
            // point's X is read as longitude and its Y as latitude.
            foreach (Point currPoint in LatLonPoints)
            {
                CRTilePosition tilePosition = CRLatLon_Manager.GetTilePositionAtLatLon(new CRLatLon(currPoint.Y, currPoint.X), _viewPort.Zoom);
                // A pixel is the tile distance from the viewport's top-left tile times ImageWidth.
                // A point half a tile right of the top-left lands half of ImageWidth pixels from
                // the left edge. Y uses the same ImageWidth scale.
                double x = (tilePosition.X - _viewPort.TopLeftTilePosition.X) * CRTilePosition.ImageWidth;
                double y = (tilePosition.Y - _viewPort.TopLeftTilePosition.Y) * CRTilePosition.ImageWidth;
                tempPoints.Add(new Point(x, y));
            }

            Points = tempPoints;
        }

        public override CRLatLonBounds GetExtents()
        {
            CRLatLonBounds bounds = new CRLatLonBounds();

            // Reads the backing field with the same X-as-longitude, Y-as-latitude order as
            // Reposition, so it also requires LatLonPoints to be set.
            foreach (Point currPoint in latLonPoints)
            {
                bounds.AddPoint(new CRLatLon(currPoint.Y, currPoint.X));
            }

            return bounds;
        }
    }
}
