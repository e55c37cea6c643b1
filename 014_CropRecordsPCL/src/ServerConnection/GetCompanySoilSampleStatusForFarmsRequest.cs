/*
 * Asks the server for the soil-sample status of every farm in a season, passing a threshold with
 * the season. The answer is a dictionary from farm id to a SoilSampleStatus value. The extension
 * method returns it as is, or null when the request wrapper reports failure.
 */
using System;
using System.Collections.Generic;

using System.Threading.Tasks;
using Newtonsoft.Json;
using static CropRecordsPCL.SwatConstants;

namespace CropRecordsPCL.ServerConnection
{
    public class GetCompanySoilSampleStatusForFarmsRequestDTO
    {
        public string Season { get; set; } = "";
        /// <summary>
        /// An int with no initializer; it is sent as 0 unless the caller supplies a value, and the
        /// method always sets it.
        /// </summary>
        public int Threshold {  get; set; }
    }


    public static class GetCompanySoilSampleStatusForFarmsRequest
    {
        public static async Task<GetCompanySoilSampleStatusForFarmsResultDTO> GetCompanySoilSampleStatusForFarms(this MELLAREXServerConnection serverConnection, string season, int threshold)
        {


            var requestDTO = new GetCompanySoilSampleStatusForFarmsRequestDTO()
            {
                Season = season,
                Threshold = threshold
            };

            var requestResult = await serverConnection.SimpleServerRequest<GetCompanySoilSampleStatusForFarmsRequestDTO, GetCompanySoilSampleStatusForFarmsResultDTO>(requestDTO, System.Threading.CancellationToken.None).ConfigureAwait(false);

            if (requestResult.Success == false) { return null; }


            return requestResult.Result;
        }
    }
    /// <summary>
    /// Declared after the class that uses it; C# resolves types regardless of order within a file.
    /// </summary>
    public class GetCompanySoilSampleStatusForFarmsResultDTO
    {
        /// <summary>
        /// SoilSampleStatus comes from the static using of SwatConstants at the top of the file.
        /// </summary>
        public Dictionary<Guid, SoilSampleStatus> FarmStatuses { get; set; } = new();

        
    }
}
