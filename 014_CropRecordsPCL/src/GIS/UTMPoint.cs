/*
 * Holds one UTM position in meters with its zone number, letter and hemisphere, and converts it
 * back to latitude/longitude through the WGS 84 formula in UTMZone.
 */
using System;
using System.Linq;

namespace CropRecordsPCL.GIS
{
    [Serializable]
    public class UTMPoint
    {
        public double Easting { get; set; }

        public double Northing { get; set; }

        public int ZoneNumber { get; set; }

        /// <summary>
        /// Joins number and letter, so zone 13 with letter U gives 13U; with no letter set it is
        /// just the number.
        /// </summary>
        public string Zona => this.ZoneNumber + this.ZoneLetter;

        public string ZoneLetter { get; set; } = "";

        /// <summary>
        /// Only the constructors set this, and the parameterless one leaves it true; assigning
        /// ZoneLetter later does not update it.
        /// </summary>
        public bool NorthernHemisphere { get; } = true;

        public UTMPoint() { }

		/// <summary>
		/// Takes the hemisphere directly and leaves the letter empty, so Zona and ToString show
		/// only the zone number.
		/// </summary>
		public UTMPoint(double easting, double northing, int zoneNumber, bool northernHemisphere)
		{
			Easting = easting;
			Northing = northing;
			ZoneNumber = zoneNumber;
			NorthernHemisphere = northernHemisphere;
            ZoneLetter = "";
        }

        public UTMPoint(double easting, double northing, int zoneNumber, string zoneLetter)
        {
            this.Easting = easting;
            this.Northing = northing;
            this.ZoneNumber = zoneNumber;
            this.ZoneLetter = zoneLetter;
            this.NorthernHemisphere = SetNorthSouthFromZone(zoneLetter);
        }

        /// <summary>
        /// Uppercase N through X mean north; any other letter, including a lowercase one, gives
        /// southern.
        /// </summary>
        private bool SetNorthSouthFromZone(string zoneLetter)
        {
            var northZone = new string[] { "N", "P", "Q", "R", "S", "T", "U", "V", "W", "X" };
            return northZone.Any(t => t == zoneLetter);
        }

        public override string ToString() => $"{ZoneNumber}{ZoneLetter} {Easting} {Northing}";
    }

    public static class UTMPoint_Manager
    {
        /// <summary>
        /// Passes NorthernHemisphere, not ZoneLetter, to decide whether the false northing is
        /// removed.
        /// </summary>
        public static CRLatLon ToCRLatLon(this UTMPoint utmPoint)
        {
            var crLatLon = UTMZone.UTM_To_LatLon(utmPoint.Easting, utmPoint.Northing, utmPoint.ZoneNumber, utmPoint.NorthernHemisphere);
            return crLatLon;
        }
    }
}
