namespace CropRecordsPCL.ServerConnection
{
    public class GeocodePlaceRequestDTO
    {
        /// <summary>
        /// Free-text place or county name (e.g. "West Branch", "Lance Township").
        /// </summary>
        public string PlaceName { get; set; } = "";

        /// <summary>
        /// Optional latitude of a known nearby point (e.g. farm center) used to
        /// disambiguate same-named places across different states or countries.
        /// </summary>
        public double? HintLatitude { get; set; }

        /// <summary>
        /// Optional longitude of a known nearby point (e.g. farm center) used to
        /// disambiguate same-named places across different states or countries.
        /// </summary>
        public double? HintLongitude { get; set; }
    }
}
