/*
 * Subscribes to a set of farms by Guid, passing a string option for new farms. It returns the
 * reply's result strings, or null when the request fails.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    public class SubscribeToFarmsRequestDTO
    {
        public List<Guid> FarmIDs { get; set; } = new List<Guid>();

        /// <summary>
        /// A string, not a bool, so this code does not fix its accepted values and passes it
        /// through as given.
        /// </summary>
        public string SyncNewFarmsAutomatically { get; set; } = "";
    }

    public class SubscribeToFarmsResultDTO
    {
        /// <summary>
        /// There is no Errors flag, so the Results strings are all the reply carries.
        /// </summary>
        public List<string> Results { get; set; } = new List<string>();
    }

    public static class SubscribeToFarmsRequest
    {
        public static async Task<SubscribeToFarmsResultDTO?> SyncSubscribeToFarms(this MELLAREXServerConnection serverConnection, List<Guid> farmIDs, string syncNewFarmsAutomatically)
        {
            var rqDTO = new SubscribeToFarmsRequestDTO();

            rqDTO.FarmIDs = farmIDs;
            rqDTO.SyncNewFarmsAutomatically = syncNewFarmsAutomatically;

            var rqResult = await serverConnection.SimpleServerRequest<SubscribeToFarmsRequestDTO, SubscribeToFarmsResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }
    }
}
