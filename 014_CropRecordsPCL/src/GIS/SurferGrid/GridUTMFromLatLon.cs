using CropRecordsPCL.Helper;
using System;

namespace CropRecordsPCL.GIS.SurferGrid
{
    /// <summary>
    /// Sets the grid's UTM zone number and letter from one latitude/longitude pair.
    /// </summary>
    public static class GridUTMFromLatLon
    {
        public static void SetUTM(this Grid grid, double latitude, double longitude)
        {
            try
            {
                LatLngUTMConverter conv = new LatLngUTMConverter();
                UTMPoint uTMPoint = conv.convertLatLngToUtm(latitude, longitude);
                grid.UTMZone = uTMPoint.ZoneNumber;
                grid.UTMZoneLetter = uTMPoint.ZoneLetter;
            }
            catch (Exception e)
            {
                throw e;
            }

        }
    }
}
