/*
 * Requests device report data over a date range for one device serial, which is passed as a
 * string. The extension method copies its arguments into the request DTO, sends it through
 * SimpleServerRequest, and returns the result, or null when the request reports failure.
 */
namespace CropRecordsPCL.ServerConnection.QualeVexIOTDeviceReport;

public static class QualeVexAdminGetDeviceReportData
{
	public static async Task<QualeVexAdminGetIOTDeviceReportDataResultDTO?> GetQualeVexIOTDeviceReportData(this MELLAREXServerConnection serverConnection, string serial, DateTime startDate, DateTime endDate)
	{
		QualeVexAdminGetIOTDeviceReportDataRequestDTO requestDto = new QualeVexAdminGetIOTDeviceReportDataRequestDTO()
		{
			Serial = serial,
			StartDate = startDate,
			EndDate = endDate
		};

		var serverRequestResult = await serverConnection.SimpleServerRequest<QualeVexAdminGetIOTDeviceReportDataRequestDTO, QualeVexAdminGetIOTDeviceReportDataResultDTO>(requestDto).ConfigureAwait(false);

		return serverRequestResult is { Success: false }
			? null
			: serverRequestResult.Result;
	}
}
