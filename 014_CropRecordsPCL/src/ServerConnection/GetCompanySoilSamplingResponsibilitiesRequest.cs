/*
 * Fetches the soil-sampling responsibilities for each farm in a season, keyed by farm id. The
 * extension method builds the request from the season alone, sends it through SimpleServerRequest,
 * and returns the server's dictionary wrapper, or null when the request wrapper reports failure.
 */
using System;
using System.Collections.Generic;

using System.Threading.Tasks;
using CropRecordsPCL.Models;
using Newtonsoft.Json;


namespace CropRecordsPCL.ServerConnection
{
    public class GetCompanySoilSamplingResponsibilitiesRequestDTO
    {
        /// <summary>
        /// The extension method never sets this, so it is always sent as Guid.Empty; only Season
        /// comes from the caller.
        /// </summary>
        public Guid CompanyId { get; set; } = Guid.Empty;
        public string Season { get; set; } = String.Empty;


    }


    public class GetCompanySoilSamplingResponsibilitiesResultDTO
    {
        /// <summary>
        /// The dictionary is keyed by Guid and starts empty rather than null.
        /// </summary>
        public Dictionary<Guid, CompanyFarmResponsibilityDto> FarmAndResponsibilities { get; set; } = new Dictionary<Guid, CompanyFarmResponsibilityDto>();

       
    }

    public static class GetCompanySoilSamplingResponsibilitiesRequest
    {
        public static async Task<GetCompanySoilSamplingResponsibilitiesResultDTO> GetCompanySoilSamplingResponsibilities(this MELLAREXServerConnection serverConnection, string season)
        {

            var requestDTO = new GetCompanySoilSamplingResponsibilitiesRequestDTO()
            {
                Season = season
            };

            var requestResult = await serverConnection.SimpleServerRequest<GetCompanySoilSamplingResponsibilitiesRequestDTO, GetCompanySoilSamplingResponsibilitiesResultDTO>(requestDTO, System.Threading.CancellationToken.None).ConfigureAwait(false);

            if (requestResult.Success == false) { return null; }


            return requestResult.Result;
        }
    }
}
