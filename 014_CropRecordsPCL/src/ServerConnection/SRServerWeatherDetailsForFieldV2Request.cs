/*
 * Requests detailed weather for one field over a time range. GetWeatherDetailsForFieldV2 builds
 * the request from the field ID, coordinates, tick range and preferred data source, awaits
 * SimpleServerRequest and yields the result DTO only when the transport succeeds, else null; the
 * detail payload sits in the result's Result property.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;

using NodaTime;

using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;


namespace CropRecordsPCL.ServerConnection
{
    public static class GetWeatherDetailsForFieldV2Request
    {
        public static async Task<GetWeatherDetailsForFieldV2ResultDTO> GetWeatherDetailsForFieldV2(
            this MELLAREXServerConnection serverConnection,
            Guid fieldID,
            DateTime start,
            DateTime end,
            double latitude,
            double longitude,
            string weatherDataSource
        )
        {
            var requestDTO = new GetWeatherDetailsForFieldV2RequestDTO()
            {
                FieldID = fieldID,
                Latitude = latitude,
                Longitude = longitude,
                TimeStampStartTicks = start.Ticks,
                TimeStampEndTicks = end.Ticks,
                PrimaryWeatherDataSource = weatherDataSource
            };

            var response = await serverConnection.SimpleServerRequest<
                GetWeatherDetailsForFieldV2RequestDTO,
                GetWeatherDetailsForFieldV2ResultDTO
            >(requestDTO).ConfigureAwait(false);

            // Same outcome as an if/return pair: null on transport failure, otherwise the DTO
            // whose Result property holds the detail payload.
            return response.Success ? response.Result : null;
        }
    }
    public class GetWeatherDetailsForFieldV2RequestDTO
    {
        public Guid FieldID { get; set; } = Guid.Empty;
        
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public long TimeStampStartTicks { get; set; }
        public long TimeStampEndTicks { get; set; }
        public string PrimaryWeatherDataSource { get; set; } = string.Empty;
    }
    public class GetWeatherDetailsForFieldV2ResultDTO
    {
        // Outgoing
        public ServerSync_GetWeatherDetailsForField_Result_V2 Result { get; set; }
    }
}
