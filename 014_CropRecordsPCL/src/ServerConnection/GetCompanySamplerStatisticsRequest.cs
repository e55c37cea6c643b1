/*
 * Fetches sampler statistics for one company and season by sending both through
 * SimpleServerRequest, and returns the result, or null when the call's Success is false.
 */
using System;
using System.Threading.Tasks;

#pragma warning disable CS1591

namespace CropRecordsPCL.ServerConnection
{
    public static class GetCompanySamplerStatisticsRequest
    {
        public static async Task<GetCompanySamplerStatisticsResultDTO> GetCompanySamplerStatistics(this MELLAREXServerConnection serverConnection, Guid companyId, string season)
        {
            var request = new GetCompanySamplerStatisticsRequestDTO()
            {
                CompanyId = companyId,
                Season = season
            };

            var result = await serverConnection.SimpleServerRequest<GetCompanySamplerStatisticsRequestDTO, GetCompanySamplerStatisticsResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }

    public class GetCompanySamplerStatisticsRequestDTO
    {
        public Guid CompanyId { get; set; } = Guid.Empty;
        /// <summary>
        /// Defaults to an empty string, but GetCompanySamplerStatistics overwrites it with its
        /// season argument on every call.
        /// </summary>
        public string Season { get; set; } = string.Empty;
    }
}
