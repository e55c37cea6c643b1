/*
 * Fetches mapping statistics for one season: the season string goes into the request,
 * SimpleServerRequest carries it, and the method returns the per-farm list and totals, or null
 * when the call's Success is false.
 */
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyMappingStats2Request
{
    public static async Task<GetCompanyMappingStats2ResultDTO> GetCompanyMappingStats2(this MELLAREXServerConnection serverConnection, string season)
    {
        var request = new GetCompanyMappingStats2RequestDTO
        {
            Season = season
        };

        var result = await serverConnection
            .SimpleServerRequest<GetCompanyMappingStats2RequestDTO, GetCompanyMappingStats2ResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class GetCompanyMappingStats2RequestDTO
{
    public string Season { get; set; } = "";
}

public class GetCompanyMappingStats2ResultDTO
{
    public bool Errors { get; set; }
    public List<ServerSync_GetCompanyMappingStats_Farm_V1> Farms { get; set; } = new List<ServerSync_GetCompanyMappingStats_Farm_V1>();
    /// <summary>
    /// The counts, ReadyAreaTotal and RemainingAreaTotal are long, while MappedAreaTotal is a
    /// double, so code that combines the area totals has to convert between the two types.
    /// </summary>
    public long NumToMap { get; set; }
    public long NumReady { get; set; }
    public long ReadyAreaTotal { get; set; }
    public long RemainingAreaTotal { get; set; }
    public long NumMapped { get; set; }
    public double MappedAreaTotal { get; set; }
}
