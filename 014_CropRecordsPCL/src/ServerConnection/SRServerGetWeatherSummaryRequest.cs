/*
 * Requests a weather summary for one field over a time range. GetWeatherSummaryForField packs the
 * field ID, coordinates, range and preferred data source into a request DTO, awaits
 * SimpleServerRequest and returns the result DTO on transport success, null otherwise; the summary
 * itself sits one level down in the result's Result property.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;

using NodaTime;

using CropRecordsPCL.Sync;


namespace CropRecordsPCL.ServerConnection 
{
	public static class GetWeatherSummaryForFieldRequest 
	{
		public static async Task<GetWeatherSummaryForFieldResultDTO> GetWeatherSummaryForField(
        this MELLAREXServerConnection serverConnection ,
        Guid fieldId ,
        DateTime start ,
        DateTime end ,
        double latitude ,
        double longitude ,
        string weatherDataSource) {
			var requestDTO = new GetWeatherSummaryForFieldRequestDTO() {
                FieldId = fieldId,
                Latitude = latitude,
                Longitude = longitude,
                TimeStampStartTicks = start.Ticks, 
                TimeStampEndTicks = end.Ticks,
                PrimaryWeatherDataSource = weatherDataSource
			};

			var response = await serverConnection.SimpleServerRequest<
					GetWeatherSummaryForFieldRequestDTO, 
					GetWeatherSummaryForFieldResultDTO
				>(requestDTO).ConfigureAwait(false);

			if (!response.Success)
				return null;

			return response.Result;
		}
	}
	public class GetWeatherSummaryForFieldRequestDTO 
	{
        public Guid FieldId { get; set; } = Guid.Empty;
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public long TimeStampStartTicks { get; set; }
        public long TimeStampEndTicks { get; set; }
        public string PrimaryWeatherDataSource { get; set; } = string.Empty;
	}
    public class GetWeatherSummaryForFieldResultDTO 
    {
        public ServerSync_GetWeatherSummaryForField_Result Result { get; set; }
    }
}
