/*
 * Request and result DTOs plus two extension methods for weather station data: the full data set
 * for one station by integer serial, and overviews of all stations. Each result type derives from
 * BaseResultDTO with its payload as the type argument: a full station DTO, an enumerable of
 * overviews, or an enumerable of monitoring entries. Both methods build the request, await
 * SimpleServerRequest with the request and result types, and return Result or null when Success is
 * false. The monitoring DTOs are used by GetWeatherStationMonitoringDataAsync.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenraTec.Models.QualeVex.QualeVexIOT.QualeVexIOTWeatherStation;

namespace CropRecordsPCL.ServerConnection;

public class QualeVexAdminGetFullWeatherStationDataRequestDto
{
    public int QualeVexIOTWeatherStationSerialNumber { get; set; }
}

public class QualeVexAdminGetFullWeatherStationDataResultDto : BaseResultDTO<QualeVexIOTFullWeatherStationDto>
{
}

/// <summary>
/// No members: the overview call takes no parameters.
/// </summary>
public class QualeVexAdminGetWeatherStationOverviewsRequestDto
{
}

public class QualeVexAdminGetWeatherStationOverviewsResultDto : BaseResultDTO<IEnumerable<QualeVexIOTWeatherStationOverviewDto>>
{
}

public class QualeVexAdminGetWeatherStationMonitoringDataRequestDto
{
    public int SerialNumber { get; set; }
}

/// <summary>
/// Monitoring data comes back as an enumerable payload; the item type is named SwaterWater, not
/// QualeVex.
/// </summary>
public class QualeVexAdminGetWeatherStationMonitoringDataResultDto
    : BaseResultDTO<IEnumerable<SwaterWaterIOTQueueMessageMonitoringDto>>
{
}

public static class QualeVexAdminGetWeatherStationData
{
    /// <summary>
    /// Takes the integer station serial and stores it in QualeVexIOTWeatherStationSerialNumber,
    /// which is a different property name from the monitoring request's SerialNumber.
    /// </summary>
    public static async Task<QualeVexAdminGetFullWeatherStationDataResultDto> GetFullWeatherStationDataAsync(
        this MELLAREXServerConnection serverConnection, int serialNumber)
    {
        var ExecutingRequest = new QualeVexAdminGetFullWeatherStationDataRequestDto
        {
            QualeVexIOTWeatherStationSerialNumber = serialNumber
        };

        var ExecutingResult =
            await serverConnection
                .SimpleServerRequest<QualeVexAdminGetFullWeatherStationDataRequestDto,
                    QualeVexAdminGetFullWeatherStationDataResultDto>(ExecutingRequest).ConfigureAwait(false);

        // Only Success is checked; Result is returned as it is when the check passes.
        if (ExecutingResult.Success == false)
        {
            return null;
        }

        var ExecutingReturnResult = ExecutingResult.Result;

        return ExecutingReturnResult;
    }

    /// <summary>
    /// Sends the empty overview request and returns the enumerable-bearing result, or null when
    /// Success is false; no station filter or cancellation token is passed.
    /// </summary>
    public static async Task<QualeVexAdminGetWeatherStationOverviewsResultDto> GetWeatherStationOverviewAsync(
        this MELLAREXServerConnection serverConnection)
    {
        var ExecutingRequest = new QualeVexAdminGetWeatherStationOverviewsRequestDto();

        var ExecutingResult =
            await serverConnection
                .SimpleServerRequest<QualeVexAdminGetWeatherStationOverviewsRequestDto,
                    QualeVexAdminGetWeatherStationOverviewsResultDto>(ExecutingRequest).ConfigureAwait(false);

        if (ExecutingResult.Success == false)
        {
            return null;
        }

        var ExecutingReturnResult = ExecutingResult.Result;

        return ExecutingReturnResult;
    }
}
