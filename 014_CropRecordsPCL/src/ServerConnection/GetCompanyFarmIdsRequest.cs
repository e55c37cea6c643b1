/*
 * Fetches the farm IDs belonging to one company and returns the result, or null when the call's
 * Success is false; the result's Success, Errors and ErrorMessage pass through unchecked.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyFarmIdsRequest
{
    public static async Task<GetCompanyFarmIdsResultDTO> GetCompanyFarmIds(this MELLAREXServerConnection serverConnection, Guid companyId)
    {
        var request = new GetCompanyFarmIdsRequestDTO
        {
            CompanyId = companyId
        };

        var result = await serverConnection
            .SimpleServerRequest<GetCompanyFarmIdsRequestDTO, GetCompanyFarmIdsResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class GetCompanyFarmIdsRequestDTO
{
    public Guid CompanyId { get; set; } = Guid.Empty;
}

public class GetCompanyFarmIdsResultDTO
{
    /// <summary>
    /// Unlike the lists in the other result types here, this one has no initializer, so it is null
    /// until assigned.
    /// </summary>
    public List<Guid> FarmIds { get; set; }
    public bool Success { get; set; }
    public bool Errors { get; set; }
    public string ErrorMessage { get; set; } = "";
}
