/*
 * Supplies hourly weather details to the water model by forwarding each request to the server
 * through the injected connection. It is registered as a single instance exposed through its
 * interfaces.
 */
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.WaterModel;
using Microsoft.Extensions.Logging;

namespace CropRecordsClientDB.WaterMaps
{
    [SRDISingletonAsInterfaces]
    public class HourlyWeatherProviderDesktop
        : IHourlyWeather_Provider
    {
        public HourlyWeatherProviderDesktop(MELLAREXServerConnection serverConnection)
        {
            this.serverConnection = serverConnection;
        }

        public async Task<GetWeatherDetailsForFieldV2ResultDTO> GetWeatherDetailsForField_V2(Guid fieldID, DateTime start, DateTime end, double latitude, double longitude, string primaryWeatherSource)
        {
            // Passes the field, date range, coordinates and weather source through unchanged and
            // returns the server's result DTO as is.
            return await GetWeatherDetailsForFieldV2Request.GetWeatherDetailsForFieldV2(serverConnection, fieldID, start, end, latitude, longitude, primaryWeatherSource).
                ConfigureAwait(false);
        }

        MELLAREXServerConnection serverConnection;

    }
}
