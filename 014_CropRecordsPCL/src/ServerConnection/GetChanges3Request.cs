/*
 * Works like the queue-position change fetch but adds a filter. GetChangesTypeString turns the
 * ChangesType enum into a lowercase string before it goes into the request DTO with the count cap
 * and queue position. The method returns the result, or null when the request fails.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public class GetChanges3RequestDTO
    {
        public int MaxChanges { get; set; }

        public string QueueSeq { get; set; } = "";

        public string TypeOfChange { get; set; } = "";
    }

    public class GetChanges3ResultDTO
    {
        public bool Errors { get; set; }

        public List<string> Changes { get; set; } = new List<string>();
    }

    public static class GetChanges3Request
    {
        public static async Task<GetChanges3ResultDTO?> SyncGetChanges3(this MELLAREXServerConnection serverConnection, int maxChanges, string queueSeq, ChangesType changesType)
        {
            var typeOfChange = GetChangesTypeString(changesType);

            var rqDTO = new GetChanges3RequestDTO();

            rqDTO.MaxChanges = maxChanges;
            rqDTO.QueueSeq = queueSeq;
            rqDTO.TypeOfChange = typeOfChange;

            var rqResult = await serverConnection.SimpleServerRequest<GetChanges3RequestDTO, GetChanges3ResultDTO>(rqDTO, CancellationToken.None).ConfigureAwait(false);
            if (!rqResult.Success)
            {
                return null;
            }

            return rqResult.Result;
        }

        /// <summary>
        /// Maps GeneralInformation to "generalinformation" and UserSpecific to "userspecific". Any
        /// other value, including an integer cast to ChangesType outside the declared members,
        /// falls through to "both".
        /// </summary>
        private static string GetChangesTypeString(ChangesType changesType)
        {
            switch (changesType)
            {
                case ChangesType.GeneralInformation:
                    return "generalinformation";
                case ChangesType.UserSpecific:
                    return "userspecific";
                // A new ChangesType member added without its own case here is sent as "both".
                default:
                    return "both";
            }
        }
    }
}
