/*
 * Requests the assigned sampler summary for one company and season, reusing the request and result
 * types nested under Company.GetCompanySamplerStatisticsRequest, and returns null when the call's
 * Success is false.
 */
using System.Threading.Tasks;

#pragma warning disable CS1591

namespace CropRecordsPCL.ServerConnection;

public static class GetCompanyAssignedSamplerSummaryRequest
{
    /// <summary>
    /// The season string is copied into the request as is, and there is no check on it or on
    /// companyId being Guid.Empty.
    /// </summary>
    public static async Task<Company.GetCompanySamplerStatisticsRequest.GetCompanyAssignedSamplerSummaryResultDTO> GetCompanyAssignedSamplerSummary(this MELLAREXServerConnection serverConnection, System.Guid companyId, string season)
    {
        var request = new Company.GetCompanySamplerStatisticsRequest.GetCompanyAssignedSamplerSummaryRequestDTO
        {
            CompanyId = companyId,
            Season = season
        };

        var result = await serverConnection.SimpleServerRequest<Company.GetCompanySamplerStatisticsRequest.GetCompanyAssignedSamplerSummaryRequestDTO, Company.GetCompanySamplerStatisticsRequest.GetCompanyAssignedSamplerSummaryResultDTO>(request).ConfigureAwait(false);

        if (!result.Success)
        {
            return null;
        }

        return result.Result;
    }
}
