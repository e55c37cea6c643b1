// Stand-in for SharpKml (not served here): the coordinate and colour types the project calls.
using System.Globalization;

namespace SharpKml.Base
{
    /// <summary>
    /// A position, written as "longitude,latitude[,altitude]"; an altitude that is NaN is left out.
    /// </summary>
    public class Vector
    {
        public Vector(double latitude, double longitude, double altitude)
        {
            Latitude = latitude;
            Longitude = longitude;
            Altitude = double.IsNaN(altitude) ? null : altitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
        public double? Altitude { get; }

        public override string ToString()
        {
            string text = string.Format(CultureInfo.InvariantCulture, "{0},{1}", Longitude, Latitude);
            return Altitude == null ? text : text + string.Format(CultureInfo.InvariantCulture, ",{0}", Altitude);
        }

        internal static Vector Parse(string text)
        {
            double[] parts = text.Split(',').Select(part => double.Parse(part, CultureInfo.InvariantCulture)).ToArray();
            return new Vector(parts[1], parts[0], parts.Length > 2 ? parts[2] : double.NaN);
        }
    }

    /// <summary>
    /// A KML colour, written as eight hex digits in the order alpha, blue, green, red.
    /// </summary>
    public struct Color32
    {
        public Color32(byte alpha, byte blue, byte green, byte red)
        {
            Alpha = alpha;
            Blue = blue;
            Green = green;
            Red = red;
        }

        public byte Alpha { get; }
        public byte Blue { get; }
        public byte Green { get; }
        public byte Red { get; }

        public override string ToString() => $"{Alpha:x2}{Blue:x2}{Green:x2}{Red:x2}";

        internal static Color32 Parse(string text)
        {
            uint value = uint.Parse(text, NumberStyles.HexNumber);
            return new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
        }
    }
}
