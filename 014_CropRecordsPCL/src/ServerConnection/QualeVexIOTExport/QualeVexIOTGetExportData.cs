/*
 * Requests export data over a date range for an int device serial. The method fills the request
 * DTO, forwards the caller's cancellation token to SimpleServerRequest, and returns the result, or
 * null when the request reports failure.
 */
namespace CropRecordsPCL.ServerConnection.QualeVexIOTExport;

public static class QualeVexIOTGetExportData
{
	public static async Task<QualeVexIOTExportDataResultDto?> GetQualeVexIOTExportDataAsync(this MELLAREXServerConnection serverConnection, int serial, DateTime startDate, DateTime endDate, CancellationToken cancellationToken = default)
	{
		QualeVexIOTExportDataRequestDto requestDto = new QualeVexIOTExportDataRequestDto()
		{
			Serial = serial,
            StartDate = startDate,
			EndDate = endDate
        };

		var serverRequestResult = await serverConnection.SimpleServerRequest<QualeVexIOTExportDataRequestDto, QualeVexIOTExportDataResultDto>(requestDto, cancellationToken).ConfigureAwait(false);

		return serverRequestResult is { Success: false }
			? null
			: serverRequestResult.Result;
	}
}
