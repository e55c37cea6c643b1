namespace CropRecordsPCL.Helper
{
    public static class GPS
    {
        /// <summary>
        /// Coordinates are put in with the invariant number format, so the decimal separator is
        /// always a dot.
        /// </summary>
        public static string GoogleMapsLink(this double latitude, double longitude)
        {
            return FormattableString.Invariant($"https://maps.google.com/maps?t=k&q=loc:{latitude}+{longitude}");
        }

        public static string GoogleEarthLink(this double latitude, double longitude)
        {
            return FormattableString.Invariant($"https://earth.google.com/web/search/{latitude},{longitude}/");
        }

        public static string GoogleMapsLinkShowingFromAndTo
            (this double fromLatitude, double fromLongitude,
            double toLatitude, double toLongitude)
        {
            return FormattableString.Invariant($"https://www.google.ca/maps/dir/'{fromLatitude},{fromLongitude}'/'{toLatitude},{toLongitude}'/");
        }

    }
}
