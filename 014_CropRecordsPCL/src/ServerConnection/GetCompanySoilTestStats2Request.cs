/*
 * Retrieves one season's company-wide soil test and ground-truth counts, together with a per-farm
 * breakdown. The extension method sends the season, awaits the server, and returns its result DTO,
 * or null when the request wrapper reports failure. The Errors flag on a returned result is left
 * for the caller.
 */
using System;
using System.Collections.Generic;

using System.Threading.Tasks;
using Newtonsoft.Json;




namespace CropRecordsPCL.ServerConnection
{
    public class GetCompanySoilTestStats2RequestDTO
    {
        public string Season { get; set; } = "";
    }


    public class GetCompanySoilTestStats2ResultDTO
    {
        public bool Errors { get; set; }

        /// <summary>
        /// The counts are long values, set only by the server's response; a new instance starts
        /// them all at zero.
        /// </summary>
        public long NumToSoilTest { get; set; }
        public long NumReady { get; set; }
        public long NumSoilTested { get; set; }
        public long NumToGroundTruth { get; set; }
        public long NumGroundTruthed { get; set; }
        public long NumReadyToGroundTruth { get; set; }
        /// <summary>
        /// The per-farm entries use the sync layer's farm type and start as an empty list.
        /// </summary>
        public List<CropRecordsPCL.Sync.ServerSync_GetCompanySoilTestStatus_Farm_V1> Farms { get; set; } = new List<CropRecordsPCL.Sync.ServerSync_GetCompanySoilTestStatus_Farm_V1>();


    }

    public static class GetCompanySoilTestStats2Request
    {
        public static async Task<GetCompanySoilTestStats2ResultDTO> GetCompanySoilTestStats2(this MELLAREXServerConnection serverConnection, string season)
        {


            var requestDTO = new GetCompanySoilTestStats2RequestDTO()
            {
                Season = season
            };

            var requestResult = await serverConnection.SimpleServerRequest<GetCompanySoilTestStats2RequestDTO, GetCompanySoilTestStats2ResultDTO>(requestDTO, System.Threading.CancellationToken.None).ConfigureAwait(false);

            // Only the wrapper's Success is tested; a returned result with Errors true is passed
            // on unchanged.
            if (requestResult.Success == false) { return null; }


            return requestResult.Result;
        }
    }
}
