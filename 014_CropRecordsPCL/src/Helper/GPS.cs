namespace CropRecordsPCL.Helper
{
    public static class GPS
    {
        /// <summary>
        /// Coordinates are put in with the current culture's formatting, so a comma decimal
        /// separator would change the link.
        /// </summary>
        public static string GoogleMapsLink(this double latitude, double longitude)
        {
            return $"https://maps.google.com/maps?t=k&q=loc:{latitude}+{longitude}";
        }

        public static string GoogleEarthLink(this double latitude, double longitude)
        {
            return $"https://earth.google.com/web/search/{latitude},{longitude}/";
        }

        public static string GoogleMapsLinkShowingFromAndTo
            (this double fromLatitude, double fromLongitude,
            double toLatitude, double toLongitude)
        {
            return $"https://www.google.ca/maps/dir/'{fromLatitude},{fromLongitude}'/'{toLatitude},{toLongitude}'/";
        }

    }
}
