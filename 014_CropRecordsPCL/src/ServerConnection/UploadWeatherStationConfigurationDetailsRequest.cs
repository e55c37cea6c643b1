/*
 * Extension method that sends a weather station's company, name, ID, key, position and elevation
 * to the server. It returns the response, or null when the wrapper's Success is false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL;

namespace CropRecordsPCL.ServerConnection
{
    public static class UploadWeatherStationConfigurationDetailsRequest
    {
        public static async Task<UploadWeatherStationConfigurationDetailsResultDTO> UploadWeatherStationConfigurationDetails(
            this MELLAREXServerConnection serverConnection,
            Guid companyID,
            string stationName,
            string stationID,
            string stationKey,
            double lat,
            double lon,
            double elevation__feet
            )
        {
            // StationName falls back to UNKNOWN when the argument is null, empty or whitespace, so
            // "  " becomes UNKNOWN while "North" stays "North". FieldID and Message are not set
            // and keep their defaults.
            var request = new UploadWeatherStationConfigurationDetailsRequestDTO()
            {
                CompanyID = companyID,
                StationID = stationID,
                StationKey = stationKey,
                Latitude = lat,
                Longitude = lon,
                Elevation__feet = elevation__feet,
                StationName = string.IsNullOrWhiteSpace(stationName) ? "UNKNOWN" : stationName
            };

            var result = await serverConnection.SimpleServerRequest<UploadWeatherStationConfigurationDetailsRequestDTO, UploadWeatherStationConfigurationDetailsResultDTO>(request, CancellationToken.None).ConfigureAwait(false);
            if (!result.Success) return null;
            return result.Result;
        }
    }
}
