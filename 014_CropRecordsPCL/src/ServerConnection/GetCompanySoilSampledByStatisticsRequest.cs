/*
 * Gets, for one season, how many fields each consultant has soil tested. The request holds only
 * the season. The result is a list of name and count pairs. The extension method returns the
 * server's list, or null when the request wrapper reports failure.
 */
using System;
using System.Collections.Generic;

using System.Threading.Tasks;
using Newtonsoft.Json;




namespace CropRecordsPCL.ServerConnection
{
    public class GetCompanySoilSampledByStatisticsRequestDTO
    {
        public string Season { get; set; } = "";
    }


    public class GetCompanySoilSampledByStatisticsConsultantDTO
    {
        /// <summary>
        /// Unlike the other strings in these DTOs, this one has no empty-string default, so a fresh
        /// instance holds null here.
        /// </summary>
        public string ConsultantName { get; set; }
        public int FieldsTested { get; set; }
    }

    public class GetCompanySoilSampledByStatisticsResultDTO
    {
        /// <summary>
        /// Starts as an empty list, so a result with no consultants can be iterated without a null
        /// check.
        /// </summary>
        public List<GetCompanySoilSampledByStatisticsConsultantDTO> Consultants { get; set; } = new List<GetCompanySoilSampledByStatisticsConsultantDTO>();


    }

    public static class GetCompanySoilSampledByStatisticsRequest
    {
        public static async Task<GetCompanySoilSampledByStatisticsResultDTO> GetCompanySoilSampledByStatistics(this MELLAREXServerConnection serverConnection, string season)
        {


            var requestDTO = new GetCompanySoilSampledByStatisticsRequestDTO()
            {
                Season = season
            };

            var requestResult = await serverConnection.SimpleServerRequest<GetCompanySoilSampledByStatisticsRequestDTO, GetCompanySoilSampledByStatisticsResultDTO>(requestDTO, System.Threading.CancellationToken.None).ConfigureAwait(false);

            // Null here means the request itself failed, which is different from a successful
            // result with zero consultants.
            if (requestResult.Success == false) { return null; }


            return requestResult.Result;
        }
    }
}
