/*
 * Loads one Pessl weather station by its location Guid. The extension method sends a request
 * holding that id and returns the station reply, or null when Success is false. The reply carries
 * station identifiers, a last-update time, observation dates as strings, raw and debounced
 * coordinates with a debounced distance, and elevation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class QualeVexAdminGetPesslWeatherStation
    {
        public static async Task<QualeVexAdminGetPesslWeatherStationResultDTO> GetPesslWeatherStation(this MELLAREXServerConnection serverConnection, Guid pesslLocationsID)
        {
            var ExecutingRequest = new QualeVexAdminGetPesslWeatherStationRequestDTO
            {
                PesslLocationsID = pesslLocationsID
            };

            var ExecutingResult = await serverConnection.SimpleServerRequest<QualeVexAdminGetPesslWeatherStationRequestDTO, QualeVexAdminGetPesslWeatherStationResultDTO>(ExecutingRequest).ConfigureAwait(false);

            if (ExecutingResult.Success == false)
            {
                return null;
            }

            var ExecutingReturnResult = ExecutingResult.Result;

            return ExecutingReturnResult;
        }
    }

    public class QualeVexAdminGetPesslWeatherStationRequestDTO
    {
        public Guid PesslLocationsID { get; set; } = Guid.Empty;
    }

    public class QualeVexAdminGetPesslWeatherStationResultDTO
    {
        public Guid PesslLocationsID { get; set; } = Guid.Empty;
        public string StationID { get; set; } = "";
        public string StationName { get; set; } = "";
        /// <summary>
        /// Defaults to DateTime.MinValue, so a value left unset reads as the earliest possible date
        /// rather than a current time.
        /// </summary>
        public DateTime LastUpdate { get; set; } = DateTime.MinValue;
        public List<string> ObservationDates { get; set; } = new List<string>();
        public double Latitude { get; set; } = 0.00;
        public double Longitude { get; set; } = 0.00;
        /// <summary>
        /// The debounced coordinates and DebouncedDistance are kept apart from Latitude and
        /// Longitude and all start at 0.
        /// </summary>
        public double LatitudeDebounced { get; set; } = 0.00;
        public double LongitudeDebounced { get; set; } = 0.00;
        public double DebouncedDistance { get; set; } = 0.00;
        public double Elevation { get; set; } = 0.00;
    }
}
