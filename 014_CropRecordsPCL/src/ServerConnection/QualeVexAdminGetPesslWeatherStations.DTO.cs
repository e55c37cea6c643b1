/*
 * Lists Pessl weather stations through a parameterless server call. An empty request DTO is sent,
 * and the reply holds a list of station entries, or null comes back when Success is false. Each
 * entry has the same fields as the single-station reply except that its date is named LastDataDate
 * and it carries no observation dates.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public static class QualeVexAdminGetPesslWeatherStations
    {
        public static async Task<QualeVexAdminGetPesslWeatherStationsResultDTO> GetPesslWeatherStations(this MELLAREXServerConnection serverConnection)
        {
            var ExecutingRequest = new QualeVexAdminGetPesslWeatherStationsRequestDTO();

            var ExecutingResult = await serverConnection.SimpleServerRequest<QualeVexAdminGetPesslWeatherStationsRequestDTO, QualeVexAdminGetPesslWeatherStationsResultDTO>(ExecutingRequest).ConfigureAwait(false);

            if (ExecutingResult.Success == false)
            {
                return null;
            }

            var ExecutingReturnResult = ExecutingResult.Result;

            return ExecutingReturnResult;
        }
    }

    public class QualeVexAdminGetPesslWeatherStationsRequestDTO
    {
        
    }

    public class QualeVexAdminGetPesslWeatherStationsResultDTO
    {
        /// <summary>
        /// The list starts empty, so a reply with no stations enumerates as zero items.
        /// </summary>
        public List<QualeVexAdminGetWeatherStations_StationDTO> WeatherStations { get; set; } = new List<QualeVexAdminGetWeatherStations_StationDTO>();
    }

    public class QualeVexAdminGetWeatherStations_StationDTO
    {
        public Guid PesslLocationsID { get; set; } = Guid.Empty;
        public string StationID { get; set; } = "";
        public string StationName { get; set; } = "";
        /// <summary>
        /// DateTime.MinValue is the initial value; coordinates, debounced values and elevation
        /// start at 0.
        /// </summary>
        public DateTime LastDataDate { get; set; } = DateTime.MinValue;
        public double Latitude { get; set; } = 0.00;
        public double Longitude { get; set; } = 0.00;
        public double LatitudeDebounced { get; set; } = 0.00;
        public double LongitudeDebounced { get; set; } = 0.00;
        public double DebouncedDistance { get; set; } = 0.00;
        public double Elevation { get; set; } = 0.00;
    }
}
