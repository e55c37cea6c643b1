using System;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class GeocodePlaceRequest
    {
        /// <summary>
        /// Converts a place or locality name to approximate lat/lon coordinates.
        /// Optionally provide a hint point (e.g. the farm's current center) to bias
        /// ambiguous names toward the correct state or county.
        /// Returns null if the request failed.
        /// </summary>
        public async static Task<GeocodePlaceResultDTO> GeocodePlaceAsync(
            this MELLAREXServerConnection serverConnection,
            string placeName,
            double? hintLatitude = null,
            double? hintLongitude = null,
            CancellationToken cancellationToken = default)
        {
            GeocodePlaceRequestDTO request = new GeocodePlaceRequestDTO
            {
                PlaceName = placeName,
                HintLatitude = hintLatitude,
                HintLongitude = hintLongitude
            };
            // The two hint values are sent exactly as given; either one may be null without the
            // other.
            var result = await serverConnection.SimpleServerRequest<GeocodePlaceRequestDTO, GeocodePlaceResultDTO>(request, cancellationToken).ConfigureAwait(false);

            // Null means the request failed; a returned result may still carry ErrorMessage and no
            // Candidates.
            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }
}
