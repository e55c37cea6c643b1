/*
 * Fetches the company identifiers list from the server with an empty request and returns the typed
 * result, or null when the call's Success is false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyIdentifiersRequest
{
    public static async Task<GetCompanyIdentifiersResultDTO> GetCompanyIdentifiers(this MELLAREXServerConnection serverConnection)
    {
        var request = new GetCompanyIdentifiersRequestDTO();

        var result = await serverConnection
            .SimpleServerRequest<GetCompanyIdentifiersRequestDTO, GetCompanyIdentifiersResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class GetCompanyIdentifiersRequestDTO
{
}

public class GetCompanyIdentifiersResultDTO
{
    public bool Errors { get; set; }
    /// <summary>
    /// Starts as an empty list, so a result with no identifiers can be iterated without a null
    /// check.
    /// </summary>
    public List<ServerSync_GetCompanyIdentifiers_ID_V1> CompanyIdentifiers { get; set; } = new List<ServerSync_GetCompanyIdentifiers_ID_V1>();
}
