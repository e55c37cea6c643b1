/*
 * Fetches the company affiliates from the server: an empty request goes through
 * SimpleServerRequest, and the typed result comes back, or null when the call's Success is false.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL.Sync;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyAffiliatesRequest
{
    public static async Task<GetCompanyAffiliatesResultDTO> GetCompanyAffiliates(this MELLAREXServerConnection serverConnection)
    {
        var request = new GetCompanyAffiliatesRequestDTO();

        var result = await serverConnection
            .SimpleServerRequest<GetCompanyAffiliatesRequestDTO, GetCompanyAffiliatesResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

/// <summary>
/// Has no properties, so every call sends an identical empty request.
/// </summary>
public class GetCompanyAffiliatesRequestDTO
{
}

public class GetCompanyAffiliatesResultDTO
{
    public bool Errors { get; set; }
    /// <summary>
    /// Starts as an empty list, so readers need no null check unless something assigns null to it.
    /// </summary>
    public List<ServerSync_GetCompanyAffiliates_Company_V1> CompanyAffiliates { get; set; } = new List<ServerSync_GetCompanyAffiliates_Company_V1>();
}
