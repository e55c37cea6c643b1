/*
 * Looks up farms and fields near a coordinate. The extension method copies latitude, longitude and
 * search distance into a request DTO, awaits SimpleServerRequest and returns the typed result,
 * whose payload is an enumerable of SystemFarmFieldLocationDto, or null if Success is false.
 */
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class AdminGetFarmsForQualeVexIOTSystem
{
    public static async Task<AdminGetFarmsForQualeVexIOTSystemResultDTO> AdminAGetAllFarmsAndFieldsForLocation(
        this MELLAREXServerConnection serverConnection, double latitude, double longitude, int distance = 10000)
    {
        var ExecutingRequest = new AdminGetFarmsForQualeVexIOTSystemRequestDTO
        {
            Latitude = latitude,
            Longitude = longitude,
            Distance = distance
        };

        var ExecutingResult = await serverConnection
            .SimpleServerRequest<AdminGetFarmsForQualeVexIOTSystemRequestDTO, AdminGetFarmsForQualeVexIOTSystemResultDTO>(
                ExecutingRequest).ConfigureAwait(false);

        if (ExecutingResult.Success == false)
        {
            return null;
        }

        var ExecutingReturnResult = ExecutingResult.Result;

        return ExecutingReturnResult;
    }
}

public class AdminGetFarmsForQualeVexIOTSystemRequestDTO : BaseRequestDTO
{
    public double Latitude { get; set; }

    public double Longitude { get; set; }

    /// <summary>
    /// The 10000 initializer matters only when the DTO is built elsewhere; the extension method
    /// always overwrites it with its distance argument, whose default is also 10000.
    /// </summary>
    public int Distance { get; set; } = 10000;
}

public class AdminGetFarmsForQualeVexIOTSystemResultDTO : BaseResultDTO<IEnumerable<SystemFarmFieldLocationDto>>
{
}
