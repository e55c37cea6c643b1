/*
 * Fetches per-farm responsibilities for one company in one season and returns the typed result, or
 * null when the call's Success is false. Both inputs are sent in the request DTO. The result has
 * its own CompanyID and Season fields next to the farm list, and this code does not compare them
 * with the inputs.
 */
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyResponsibilitiesRequest
{
    public static async Task<GetCompanyResponsibilitiesResultDTO> GetCompanyResponsibilities(this MELLAREXServerConnection serverConnection, Guid companyID, string season)
    {
        var request = new GetCompanyResponsibilitiesRequestDTO
        {
            CompanyID = companyID,
            Season = season
        };

        var result = await serverConnection
            .SimpleServerRequest<GetCompanyResponsibilitiesRequestDTO, GetCompanyResponsibilitiesResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class GetCompanyResponsibilitiesRequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string Season { get; set; } = "";
}

public class GetCompanyResponsibilitiesResultDTO
{
    public bool Errors { get; set; }
    public Guid CompanyID { get; set; } = Guid.Empty;
    public string Season { get; set; } = "";
    /// <summary>
    /// Starts as an empty list, so callers can iterate it without a null check unless it is
    /// reassigned.
    /// </summary>
    public List<ServerSync_GetCompanyResponsibilitiesResultFarm_V1> Farms { get; set; } = new List<ServerSync_GetCompanyResponsibilitiesResultFarm_V1>();
}
