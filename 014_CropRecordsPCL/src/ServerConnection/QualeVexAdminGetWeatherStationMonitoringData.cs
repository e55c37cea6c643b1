/*
 * Requests monitoring data for one weather station by integer serial, with optional cancellation,
 * and returns the result or null when Success is false.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using System;
using System.Threading.Tasks;
using System.Threading;

namespace CropRecordsPCL.ServerConnection;

public static class QualeVexAdminGetWeatherStationMonitoringData
{
    public static async Task<QualeVexAdminGetWeatherStationMonitoringDataResultDto> GetWeatherStationMonitoringDataAsync(this MELLAREXServerConnection serverConnection, int serialNumber, CancellationToken? ct = default)
    {
        var executingRequest = new QualeVexAdminGetWeatherStationMonitoringDataRequestDto()
        {
            SerialNumber = serialNumber
        };

        // A nullable token lets callers omit it; null is replaced by CancellationToken.None, which
        // never cancels, before the request is sent.
        var executingResult = await serverConnection.SimpleServerRequest<QualeVexAdminGetWeatherStationMonitoringDataRequestDto, QualeVexAdminGetWeatherStationMonitoringDataResultDto>(executingRequest, ct ?? CancellationToken.None).ConfigureAwait(false);

        if (executingResult.Success == false)
        {
            return null;
        }

        var executingReturnResult = executingResult.Result;

        return executingReturnResult;
    }


}
