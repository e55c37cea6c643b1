/*
 * Requests soil test sample names for every farm of one company. The extension method wraps the
 * company id, sends it through SimpleServerRequest, and returns the server's result, whose Farms
 * list holds one sync-layer entry per farm. A null return means the request wrapper reported
 * failure.
 */
using System;
using System.Collections.Generic;

using System.Threading.Tasks;
using Newtonsoft.Json;
using CropRecordsPCL.Sync;


namespace CropRecordsPCL.ServerConnection
{
    public class GetSoilTestSampleNamesForAllFarmsRequestDTO
    {
        public Guid CompanyID { get; set; } = Guid.Empty;


    }


    public class GetSoilTestSampleNamesForAllFarmsResultDTO
    {
        public bool Success { get; set; }
        public bool Errors { get; set; }

        /// <summary>
        /// Created empty, so a company with no farms yields an empty Farms list when the request
        /// succeeds.
        /// </summary>
        public List<ServerSync_GetSoilTestSampleNamesForAllFarmsResult_Farm_V1> Farms { get; set; } = new List<ServerSync_GetSoilTestSampleNamesForAllFarmsResult_Farm_V1>();


    }

    public static class GetSoilTestSampleNamesForAllFarmsRequest
    {
        public static async Task<GetSoilTestSampleNamesForAllFarmsResultDTO> GetSoilTestSampleNamesForAllFarms(this MELLAREXServerConnection serverConnection, Guid companyID)
        {

            var requestDTO = new GetSoilTestSampleNamesForAllFarmsRequestDTO()
            {
                CompanyID = companyID
            };

            var requestResult = await serverConnection.SimpleServerRequest<GetSoilTestSampleNamesForAllFarmsRequestDTO, GetSoilTestSampleNamesForAllFarmsResultDTO>(requestDTO, System.Threading.CancellationToken.None).ConfigureAwait(false);

            // This is the only failure check; Success and Errors on the returned DTO are left for
            // the caller.
            if (requestResult.Success == false) { return null; }


            return requestResult.Result;
        }
    }
}
