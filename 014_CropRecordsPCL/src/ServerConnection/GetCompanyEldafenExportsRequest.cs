/*
 * Fetches a list of exports for one company, with maxExports sent as the cap, and returns the
 * typed result, or null when the call's Success is false.
 */
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyEldafenExportsRequest
{
    public static async Task<GetCompanyEldafenExportsResultDTO> GetCompanyEldafenExports(this MELLAREXServerConnection serverConnection, Guid companyID, int maxExports)
    {
        var request = new GetCompanyEldafenExportsRequestDTO
        {
            CompanyID = companyID,
            MaxExports = maxExports
        };

        var result = await serverConnection
            .SimpleServerRequest<GetCompanyEldafenExportsRequestDTO, GetCompanyEldafenExportsResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class GetCompanyEldafenExportsRequestDTO
{
    public Guid CompanyID { get; set; } = Guid.Empty;
    /// <summary>
    /// Sent as given, with no range check here, so 0 or a negative number reaches the server
    /// unchanged.
    /// </summary>
    public int MaxExports { get; set; }
}

public class GetCompanyEldafenExportsResultDTO
{
    public bool Errors { get; set; }
    public bool Success { get; set; }
    /// <summary>
    /// Starts empty, so a result with no exports still has a list that can be iterated.
    /// </summary>
    public List<ServerSync_GetCompanyEldafenExportsResult_Export_V1> Exports { get; set; } = new List<ServerSync_GetCompanyEldafenExportsResult_Export_V1>();
}
