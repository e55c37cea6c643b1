/*
 * Extension method on MELLAREXServerConnection that wraps a system serial number in a request DTO,
 * sends it through SimpleServerRequest and unwraps the reply, returning null when the server
 * reports failure.
 */
using CropRecordsPCL.ServerConnection.QualeVexDigitalMatterIOT;
using System;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetAllSensorInfoForSystemSerialNumber
{
    public static async Task<GetAllSensorInfoForSystemSerialNumberResultDTO> GetSensorsForSystemSerialNumberAsync(this MELLAREXServerConnection serverConnection, int systemSerialNumber)
    {
        var ExecutingRequest = new GetAllSensorInfoForSystemSerialNumberRequestDTO()
        {
            Serial = systemSerialNumber
        };

        var ExecutingResult = await serverConnection.SimpleServerRequest<GetAllSensorInfoForSystemSerialNumberRequestDTO, GetAllSensorInfoForSystemSerialNumberResultDTO>(ExecutingRequest).ConfigureAwait(false);

        // Failure collapses to null, so callers get no error detail and must null-check the
        // returned value.
        if (ExecutingResult.Success == false)
        {
            return null;
        }

        var ExecutingReturnResult = ExecutingResult.Result;

        return ExecutingReturnResult;
    }


}
