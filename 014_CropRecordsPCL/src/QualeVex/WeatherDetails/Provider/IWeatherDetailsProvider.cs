/*
 * Answers two field weather queries, detailed V2 data and a summary, each taking a ServerSync
 * request object and returning its matching result type.
 */
using CropRecordsPCL.Sync;
using System.Threading.Tasks;

namespace CropRecordsPCL.QualeVex.WeatherDetails.Provider
{
	public interface IWeatherDetailsProvider
	{
		Task<ServerSync_GetWeatherDetailsForField_Result_V2> GetWeatherDetailsForFieldV2Async(ServerSync_GetWeatherDetailsForField_Request_V2 request);
		Task<ServerSync_GetWeatherSummaryForField_Result> GetWeatherSummaryForFieldAsync(ServerSync_GetWeatherSummaryForField_Request request);
	}
}
