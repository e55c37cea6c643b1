/*
 * Fetches soil-sampling progress per business region for one season. The request DTO carries only
 * the season string. The server returns one row per region, and each row derives its remaining
 * count and display percentage from the stored numbers. A null return means the request wrapper
 * reported failure.
 */
using System;
using System.Collections.Generic;

using System.Threading.Tasks;
using Newtonsoft.Json;




namespace CropRecordsPCL.ServerConnection
{
    public class GetCompanySoilSampleBusinessRegionStatisticsRequestDTO
    {
        public string Season { get; set; } = "";
    }


    public class GetCompanySoilSampleBusinessRegionDTO
    {
        public string BusinessRegion { get; set; } = "";


        public int FieldsTotal { get; set; }
        public int Ready { get; set; }
        /// <summary>
        /// Computed, not stored: FieldsTotal 40 with Completed 15 gives 25. Ready has no part in
        /// it.
        /// </summary>
        public int Remaining { get { return FieldsTotal - Completed; } }
        public int Completed { get; set; }
        public int MultiDepthCount { get; set; }
        public int PriorityCount { get; set; }
        public int PercentageCompleted { get; set; }


        /// <summary>
        /// A negative PercentageCompleted shows as "N/A"; any other value shows as the number plus
        /// a percent sign, for example 75 becomes "75%" and 0 becomes "0%".
        /// </summary>
        public string PercentageCompletedString { get {
                if (PercentageCompleted < 0)
                {
                    return "N/A";
                }

                return PercentageCompleted.ToString() + "%";
            } }
    }

    public class GetCompanySoilSampleBusinessRegionStatisticsResultDTO
    {
        public List<GetCompanySoilSampleBusinessRegionDTO> BusinessRegions { get; set; } = new List<GetCompanySoilSampleBusinessRegionDTO>();


    }

    public static class GetCompanySoilSampleBusinessRegionStatisticsRequest
    {
        public static async Task<GetCompanySoilSampleBusinessRegionStatisticsResultDTO> GetCompanySoilSampleBusinessRegionStatistics(this MELLAREXServerConnection serverConnection, string season)
        {


            var requestDTO = new GetCompanySoilSampleBusinessRegionStatisticsRequestDTO()
            {
                Season = season
            };

            var requestResult = await serverConnection.SimpleServerRequest<GetCompanySoilSampleBusinessRegionStatisticsRequestDTO, GetCompanySoilSampleBusinessRegionStatisticsResultDTO>(requestDTO, System.Threading.CancellationToken.None).ConfigureAwait(false);

            // A failed request gives null rather than an empty BusinessRegions list, so callers
            // must check before iterating.
            if (requestResult.Success == false) { return null; }


            return requestResult.Result;
        }
    }
}
