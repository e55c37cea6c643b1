
/*
 * Fills in missing latitude and longitude for a grid's points by converting each point's X and Y
 * as UTM easting and northing in the grid's zone, then records the smallest and largest longitude
 * and latitude on the grid. The grid's UTM zone number and letter must be set before the call; a
 * point that needs conversion in a grid whose zone number is 0 throws.
 */
namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridGPSBoundsUpdater
    {
        public static void UpdateGPSBoundsOfGrid(this Grid grid)
        {
            #region Update bounds of map
            // Lows start at double.MaxValue and highs at double.MinValue, the most negative
            // double, so the first point sets both; with no points the grid keeps these extremes
            // as its bounds.
            double MinMaxXGPS = double.MaxValue;
            double MaxMaxXGPS = double.MinValue;

            double MinMaxYGPS = double.MaxValue;
            double MaxMaxYGPS = double.MinValue;

            foreach (var p in grid.Points)
            {
                // Only points whose XGPS is NaN are converted; any other point keeps its stored
                // XGPS and YGPS, which feed the bounds as they are.
                if (double.IsNaN(p.XGPS))
                {
                    UTMPoint utmPoint = new UTMPoint();
                    utmPoint.Northing = p.Y;
                    utmPoint.Easting = p.X;
                    utmPoint.ZoneNumber = grid.UTMZone; //Set the UTM zone from the map grid. 
                    utmPoint.ZoneLetter = grid.UTMZoneLetter;
                    if (utmPoint.ZoneNumber == 0)
                    {
                        throw new Exception("I'm trying to compute a lat/lon from a point, but the UTM zone number is not defined for this grid yet. UTM Zone and letter must be set ahead of calculating the GPS Bounds.");
                    }
                    CRLatLon p2 = UTMPoint_Manager.ToCRLatLon(utmPoint);

                    // A result outside ±90 latitude or ±180 longitude throws before this point is
                    // written; points converted earlier in the loop keep their new values.
                    if (p2.Lat > 90) throw new Exception("Point has invalid latitude. Point is "+ $"Northing {utmPoint.Northing} Easting {utmPoint.Easting} Zone Number {utmPoint.ZoneNumber} Zone Letter {utmPoint.ZoneLetter}" + ". Latitude = " + p2.Lat);
                    if (p2.Lat < -90) throw new Exception("Point has invalid latitude. Point is " + $"Northing {utmPoint.Northing} Easting {utmPoint.Easting} Zone Number {utmPoint.ZoneNumber} Zone Letter {utmPoint.ZoneLetter}" + ". Latitude = " + p2.Lat);

                    if (p2.Lon > 180) throw new Exception("Point has invalid longitude. Point is " + $"Northing {utmPoint.Northing} Easting {utmPoint.Easting} Zone Number {utmPoint.ZoneNumber} Zone Letter {utmPoint.ZoneLetter}" + ". Longitude = " + p2.Lon);
                    if (p2.Lon < -180) throw new Exception("Point has invalid longitude. Point is " + $"Northing {utmPoint.Northing} Easting {utmPoint.Easting} Zone Number {utmPoint.ZoneNumber} Zone Letter {utmPoint.ZoneLetter}" + ". Longitude = " + p2.Lon);

                    // Written back to the point, so a later call skips this point's conversion.
                    p.YGPS = p2.Lat;
                    p.XGPS = p2.Lon;
                }               
                
                if (p.XGPS > MaxMaxXGPS) MaxMaxXGPS = p.XGPS;
                if (p.XGPS < MinMaxXGPS) MinMaxXGPS = p.XGPS;

                if (p.YGPS > MaxMaxYGPS) MaxMaxYGPS = p.YGPS;
                if (p.YGPS < MinMaxYGPS) MinMaxYGPS = p.YGPS;
            }
            grid.XhiGPS = MaxMaxXGPS;
            grid.XloGPS = MinMaxXGPS;
            
            grid.YhiGPS = MaxMaxYGPS;
            grid.YloGPS = MinMaxYGPS;
            #endregion
        }
    }
}
