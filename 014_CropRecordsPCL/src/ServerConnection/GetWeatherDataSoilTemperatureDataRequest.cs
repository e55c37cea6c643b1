/*
 * Fetches soil temperature data for one system serial number, optionally narrowed by start date,
 * end date and depth. It returns the result DTO, or null when the request fails.
 */
using System.Threading.Tasks;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetWeatherDataSoilTemperatureDataRequest
    {
        public static async Task<GetSoilTemperatureDataResultDTO> GetQualeVexSoilTempertureData(
            this MELLAREXServerConnection serverConnection,
            int serialNumber,
            System.DateTime? startDate,
            System.DateTime? endDate,
            double? depth)
        {
            // The nullable start date, end date and depth are copied as given, so a null argument
            // leaves that request field null.
            var request = new GetSoilTemperatureDataRequestDTO
            {
                StartDate = startDate,
                EndDate = endDate,
                Depth = depth,
                SystemSerialNumber = serialNumber
            };

            var result = await serverConnection.SimpleServerRequest<GetSoilTemperatureDataRequestDTO, GetSoilTemperatureDataResultDTO>(request, System.Threading.CancellationToken.None).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }
}
