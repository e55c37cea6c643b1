/*
 * Fetches a logistics report for a list of farms in one crop year: both inputs go into the
 * request, SimpleServerRequest carries it, and the result is returned, or null when the call's
 * Success is false.
 */
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyLogisticsRxReportRequest
{
    public static async Task<GetCompanyLogisticsRxReportResultDTO> GetCompanyLogisticsRxReport(this MELLAREXServerConnection serverConnection, long cropyear, List<Guid> farmIDs)
    {
        // A null farmIDs argument replaces the empty-list default with null.
        var request = new GetCompanyLogisticsRxReportRequestDTO
        {
            CropYear = cropyear,
            FarmIDs = farmIDs
        };

        var result = await serverConnection
            .SimpleServerRequest<GetCompanyLogisticsRxReportRequestDTO, GetCompanyLogisticsRxReportResultDTO>(request)
            .ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}

public class GetCompanyLogisticsRxReportRequestDTO
{
    public long CropYear { get; set; }
    public List<Guid> FarmIDs { get; set; } = new List<Guid>();
}

public class GetCompanyLogisticsRxReportResultDTO
{
    public bool Errors { get; set; }
    /// <summary>
    /// The result has its own CropYear, separate from the one sent, and nothing here checks that
    /// the two match.
    /// </summary>
    public long CropYear { get; set; }
    public List<ServerSync_GetCompanyLogisticsRxReport_Farm_V1> Farms { get; set; } = new List<ServerSync_GetCompanyLogisticsRxReport_Farm_V1>();
}
