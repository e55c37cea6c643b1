/*
 * Holds the map view state (zoom, canvas size and center latitude/longitude) and derives from it
 * the tile positions of the center and of the canvas's top-left corner, which map items use to
 * place themselves in pixels. The positioning methods update fields and then call Refresh, which
 * recomputes the tile positions and raises "ViewPortChanged". The plain CenterLatitude,
 * CenterLongitude, CanvasWidth and CanvasHeight setters neither refresh nor notify, so a caller
 * that uses them must call Refresh afterward. SetZoom and ZoomWithFixedMousePosition clamp zoom to
 * 0 through 18.
 */
using DalbeZo.Maps;
using CropRecordsPCL.GIS;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace DalbeZo.Maps
{
    public class MapControl2_ViewPort : INotifyPropertyChanged
    {
        private int _zoom;
        private double _canvasWidth;
        private double _canvasHeight;
        private double _centerLongitude;
        private double _centerLatitude;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The setter only stores and notifies. The methods that change zoom call Refresh afterward
        /// so the tile positions match the new level.
        /// </summary>
        public int Zoom
        {
            get
            {
                return _zoom;
            }

            set
            {
                _zoom = value;
                RaisePropertyChanged("Zoom");
            }
        }

        public double CanvasWidth
        {
            get { return _canvasWidth; }
            set
            {
                _canvasWidth = value;
            }
        }

        public double CanvasHeight
        {
            get { return _canvasHeight; }
            set
            {
                _canvasHeight = value;
            }
        }

        /// <summary>
        /// Fractional tile coordinate of the canvas's top-left corner. Map items subtract it from a
        /// point's tile position and multiply by ImageWidth to get pixels. It holds a default
        /// position until the first Refresh.
        /// </summary>
        public CRTilePosition TopLeftTilePosition { get; set; } = new CRTilePosition();
        public CRTilePosition CenterTilePosition { get; set; } = new CRTilePosition();

        public double CenterLongitude
        {
            get
            {
                return _centerLongitude;
            }

            set
            {
                _centerLongitude = value;
            }
        }
        public double CenterLatitude
        {
            get
            {
                return _centerLatitude;
            }

            set
            {
                _centerLatitude = value;
            }
        }

        public CRTileInfo CenterTileInfo { get; set; }

        private string statusTrayText = "";
        public string StatusTrayText { get { return statusTrayText; } set { statusTrayText = value; RaisePropertyChanged("StatusTrayText"); } }

        /// <summary>
        /// The center tile must be computed first, because the top-left tile is offset from it by
        /// minus half the canvas. An 800 by 600 canvas gives offsets of -400 and -300 pixels.
        /// "ViewPortChanged" is not a property, so listeners must watch for that name.
        /// </summary>
        public void Refresh()
        {
            CenterTilePosition = CRWebMercator.GetTilePositionAtLatLon(_zoom, CenterLatitude, CenterLongitude);
            CenterTileInfo = CRTilePosition_Manager.TileInfo(CenterTilePosition);

            TopLeftTilePosition = CRTilePosition_Manager.GetTilePosition_Offset(CenterTilePosition, CanvasWidth / -2, CanvasHeight / -2);

            RaisePropertyChanged("ViewPortChanged");
        }

        public void SetPosition(double centerLatitude, double centerLongitude)
        {
            _centerLatitude = centerLatitude;
            _centerLongitude = centerLongitude;

            Refresh();
        }

        /// <summary>
        /// Returns true only when the clamped value differs from the current zoom. Asking for 20
        /// while at 18 clamps to 18 and returns false without a Refresh. "Zoom" is still raised in
        /// that case.
        /// </summary>
        public bool SetZoom(int newZoom)
        {
            bool result = false;

            if (newZoom < 0)
            {
                newZoom = 0;
            }
            if (newZoom > 18)
            {
                newZoom = 18;
            }

            if (_zoom != newZoom)
            {
                Zoom = newZoom;

                result = true;

                Refresh();
            }

            RaisePropertyChanged("Zoom");

            return result;
        }

        /// <summary>
        /// Takes zoom as given, with no clamping to 0 through 18.
        /// </summary>
        public void SetPositionAndZoom(
            double centerLatitude,
            double centerLongitude,
            int zoom
        )
        {
            _centerLatitude = centerLatitude;
            _centerLongitude = centerLongitude;
            Zoom = zoom;
            Refresh();
        }

        public bool ZoomWithFixedMousePosition(
            double mouseX,
            double mouseY,
            int zoom)
        {
            // previousZoom is captured because the lat/lon under the mouse is read from
            // TopLeftTilePosition, which still reflects the old zoom until Refresh runs.
            int previousZoom = _zoom;
            bool result = false;

            if (zoom < 0)
            {
                zoom = 0;
            }
            if (zoom > 18)
            {
                zoom = 18;
            }
            if (_zoom != zoom)
            {
                Zoom = zoom;

                result = true;

                 // Get position at current mouse position
                 CRLatLon latLonNewCenter = CRTilePosition_Manager.GetLatLonFromTilePosition(
                     new CRTilePosition(
                         TopLeftTilePosition.X + mouseX / CRTilePosition.ImageWidth,
                         TopLeftTilePosition.Y + mouseY / CRTilePosition.ImageWidth,
                         previousZoom)
                     );

                 // Make this position the center at the current zoom level
                 Zoom = zoom;

                 // Get the tile Position for the center of the map
                 CRTilePosition centerTilePosition = CRLatLon_Manager.GetTilePositionAtLatLon(
                                        latLonNewCenter,
                                        zoom);

                 // Get the center position of the mouse relative to the new center
                 double centerOffsetX = centerTilePosition.X * CRTilePosition.ImageWidth - mouseX;
                 double centerOffsetY = centerTilePosition.Y * CRTilePosition.ImageWidth - mouseY;
                 // The new center comes from half the canvas plus the mouse's pixel offset from
                 // the new center tile, turned into a tile position at the new zoom and then into
                 // latitude and longitude.
                 CRLatLon latLonPositionAtMouse = CRTilePosition_Manager.GetLatLonFromTilePosition(
                                         new CRTilePosition(
                                             (_canvasWidth / 2 + centerOffsetX) / CRTilePosition.ImageWidth,
                                             (_canvasHeight / 2 + centerOffsetY) / CRTilePosition.ImageWidth,
                                             _zoom
                                         )
                                     );
                 _centerLatitude = latLonPositionAtMouse.Lat;
                _centerLongitude = latLonPositionAtMouse.Lon;
                

                // Refresh recomputes the top-left tile from the new center and zoom, which
                // Reposition in map items depends on.
                Refresh();

            }

            // False means the clamped zoom equalled the current one and nothing moved.
            return result;
        }

        /// <summary>
        /// Centers on the extents and searches zoom levels downward from 18. It stops at the first
        /// level where the pixel distance from the north-west corner to the center fits in half the
        /// canvas on both axes.
        /// </summary>
        public void ZoomToExtents(
            CRLatLonBounds extents)
        {
            CRLatLon position = extents.CenterPoint();
            CRLatLon position2 = new CRLatLon(extents.MaxLat, extents.MinLon);

            int zoom = 18;

            bool found = false;

            while (!found)
            {
                CRTilePosition tilePosition1 = CRLatLon_Manager.GetTilePositionAtLatLon(position2, zoom);
                CRTilePosition tilePosition2 = CRLatLon_Manager.GetTilePositionAtLatLon(position, zoom);

                double x = (tilePosition2.X - tilePosition1.X) * CRTilePosition.ImageWidth;
                // The fit test is strict. With an 800-wide canvas, a 400-pixel distance fails and
                // 399 passes. A zero-width canvas never passes, so the search ends at its floor.
                bool tilePositionCenterX = CanvasWidth / 2 - x > 0;
                double y = (tilePosition2.Y - tilePosition1.Y) * CRTilePosition.ImageWidth;
                bool tilePositionCenterY = CanvasHeight / 2 - y > 0;

                if (tilePositionCenterX && tilePositionCenterY)
                {
                    found = true;
                }
                else
                {
                    // When zoom 8 still does not fit, the search stops at 7, so extents are never
                    // shown below zoom 7.
                    if (zoom == 8)
                    {
                        zoom = 7;
                        found = true;
                    }
                    else
                    {
                        zoom--;
                    }
                }
            }

            SetPositionAndZoom(position.Lat, position.Lon, zoom);
        }

        /// <summary>
        /// Refresh is needed here because the top-left tile depends on half the canvas size.
        /// </summary>
        public void SetCanvasSize(double actualWidth, double actualHeight)
        {
            _canvasWidth = actualWidth;
            _canvasHeight = actualHeight;
            Refresh();
        }
    }
}
