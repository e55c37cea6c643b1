/*
 * A bindable point that can hold both pixel X/Y and geographic Lat/Lon. Each setter raises a
 * change notification every time it is called, even when the value is unchanged.
 */
using System.ComponentModel;
using System.Windows;

namespace DalbeZo.Maps
{
    public class MapPoint : INotifyPropertyChanged
    {
        private double x, y;
        private double lat, lon;

        public double X { get { return x; } set { x = value; RaisePropertyChanged("X"); } }
        public double Y { get { return y; } set { y = value; RaisePropertyChanged("Y"); } }

        public double Lat { get { return lat; } set { lat = value; RaisePropertyChanged("Lat"); } }
        public double Lon { get { return lon; } set { lon = value; RaisePropertyChanged("Lon"); } }

        public MapPoint()
        {

        }

        public MapPoint(Point point)
        {
            // Constructors write the fields directly, so they raise no notifications. This one
            // leaves Lat and Lon at 0, just as the lat/lon constructor leaves X and Y at 0.
            x = point.X;
            y = point.Y;
        }

        public MapPoint(double lat, double lon)
        {
            this.lat = lat;
            this.lon = lon;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
