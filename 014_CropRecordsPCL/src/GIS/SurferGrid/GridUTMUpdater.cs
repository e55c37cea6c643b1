namespace CropRecordsPCL.GIS.SurferGrid
{
    public static class GridUTMUpdater
    {
        /// <summary>
        /// Sets the grid's UTM zone and letter, then recomputes the points' GPS positions and the
        /// grid's GPS bounds in that zone.
        /// </summary>
        public static void UpdateUTMZoneAndBounds(this Grid grid, int utmZone, string utmZoneLetter)
        {
            grid.UTMZone = utmZone;
            grid.UTMZoneLetter = utmZoneLetter;
            foreach (var p in grid.Points)
            {
                p.XGPS = double.NaN;
                p.YGPS = double.NaN;
            }

            GridGPSBoundsUpdater.UpdateGPSBoundsOfGrid(grid);
        }
    }
}
