using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    /// <summary>
    /// The top-level coordinates repeat the primary result; Candidates holds every match.
    /// </summary>
    public class GeocodePlaceResultDTO
    {
        /// <summary>First/primary result — kept for full backwards compatibility</summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        /// <summary>
        /// Nullable, unlike DisplayName on a candidate, which defaults to an empty string.
        /// </summary>
        public string? DisplayName { get; set; }
        public string? ErrorMessage { get; set; }

        /// <summary>All results returned by the geocoder (multiple if ambiguous)</summary>
        public List<GeocodePlaceCandidate> Candidates { get; set; } = new List<GeocodePlaceCandidate>();
    }

    public class GeocodePlaceCandidate
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string DisplayName { get; set; } = "";
    }
}
